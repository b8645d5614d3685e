using System;
using System.Windows.Forms;

namespace testDx2
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            using (Form1 fm = new Form1())
            {

                //DX初期化
                using (MyDx9 myDx9 = DX.dx9 = new MyDx9(fm))
                {
                    // Created after the device exists, because it is built from DX.dx9.dDevice.
                    DX.tm9 = new TexManager(DX.dx9.dDevice);

                    GameMain gm = new GameMain(fm);
                    fm.Show();

                    int worktimer = System.Environment.TickCount;
                    double nowframe = worktimer;
                    while (fm.Created)
                    {
                        // The frame runs only once the tick count reaches the scheduled time, so
                        // frames are paced by FPS.waittime rather than by how fast the loop spins.
                        if (System.Environment.TickCount >= nowframe)
                        {
                            //計算
                            gm.MainLoop();

                            //描画
                            DX.dx9.Rendering();

                            //FPS計算
                            FPS.count++;
                            // Once per elapsed second the frame count is published and reset;
                            // worktimer advances by exactly 1000 so the window does not drift.
                            if (nowframe > worktimer)
                            {
                                FPS.nowFPS = FPS.count;
                                worktimer += 1000;
                                FPS.count = 0;
                            }

                            // Adding to the schedule instead of resetting it from the current tick
                            // lets late frames catch up on later passes.
                            nowframe += FPS.waittime;
                        }

                        // The body runs at least once per pass so window messages are pumped even
                        // when not paused; while Comm.nowPause is set and the form is there, the
                        // loop stays here and no frame runs.
                        do
                        {
                            // While paused, the schedule and the FPS window move with the clock, so
                            // going on runs no missed frames.
                            if (Comm.nowPause)
                            {
                                worktimer += System.Environment.TickCount - (int)nowframe;
                                nowframe = System.Environment.TickCount;
                            }
                            System.Threading.Thread.Sleep(0);
                            Application.DoEvents();
                        } while (Comm.nowPause && fm.Created);
                    }
                }
            }
        }
    }

}
