using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace testDx2
{
    /// <summary>
    /// これがメインの画面(フォーム)だ
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// フォームの初期化
        /// </summary>
        public Form1()
        {
            InitializeComponent();

            //初期化設定
            Comm.projDir = Application.StartupPath + Path.DirectorySeparatorChar;
            // Both paths end in the directory separator so file names append directly; datDir
            // depends on projDir being set first.
            Comm.datDir = Comm.projDir + "dat" + Path.DirectorySeparatorChar;
            Comm.cWhite = Color.White.ToArgb();

        }

        /// <summary>
        /// メニューから終了
        /// </summary>
        private void 終了CToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// キー話したときの動作
        /// </summary>
        private void Form1_KeyUp(object sender, KeyEventArgs e)
        {
            //スペースキーでポーズ
            if (e.KeyData == Keys.Space)
            {
                // Key release fires once per press, so holding space does not keep toggling.
                Comm.nowPause = !Comm.nowPause;
            }

        }
    }
}
