using System.Windows.Forms;

namespace testDx2
{
    /// <summary>
    /// FPS算出関連データ
    /// <para/>60FPS用だぞ
    /// </summary>
    static class FPS
    {
        /// <summary>
        /// Milliseconds per frame at 60 FPS, 1000 / 60.0 ≈ 16.67; the 60.0 stops integer division
        /// truncating it to 16.
        /// </summary>
        public static double waittime = 1000 / 60.0;
        public static int count = 0;
        public static int nowFPS = 60;
    }

    /// <summary>
    /// ゲーム関連の情報を集めておくクラスだ
    /// </summary>
    static class Comm
    {
        public static int cWhite;           //白の色の番号
        public static string projDir;       //プロジェクトフォルダ
        public static string datDir;        //データフォルダ

        public static int xx = 0;           //X位置
        public static int yy = 0;           //Y位置
        public static bool nowPause = false; //ポーズ中か？
    }
}
