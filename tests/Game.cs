using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The game keeps its state in statics (DX, Comm, FPS), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace testDx2.Tests
{
    /// <summary>
    /// The program's parts joined as Program.Main joins them, with the form shown.
    /// </summary>
    internal sealed class Game : IDisposable
    {
        /// <summary>
        /// This folder: the build copies testDx2.exe and dat/ here.
        /// </summary>
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;

        public readonly Form1 fm;
        public readonly GameMain gm;

        public Game()
        {
            fm = new Form1();
            // Form1 builds datDir from the test host's folder, not the program's.
            Comm.datDir = Path.Combine(Dir, "dat") + Path.DirectorySeparatorChar;
            DX.dx9 = new MyDx9(fm);
            DX.tm9 = new TexManager(DX.dx9.dDevice);
            gm = new GameMain(fm);
            fm.Show();
            Application.DoEvents();
        }

        public Life[] Lives
        {
            get { return Field<Life[]>(gm, "lives"); }
        }

        public int[,] Ground
        {
            get { return Field<int[,]>(gm, "ground"); }
        }

        public void Dispose()
        {
            DX.dx9.Dispose();
            fm.Dispose();
            // Lets the window's removal reach the X server.
            Application.DoEvents();
        }

        /// <summary>
        /// A private field's value.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// What the screen shows in a rectangle.
        /// </summary>
        public static Bitmap Snapshot(Rectangle area)
        {
            Bitmap bmp = new Bitmap(area.Width, area.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.CopyFromScreen(area.Location, Point.Empty, area.Size);
            }
            return bmp;
        }

        /// <summary>
        /// The colour on the screen at a point.
        /// </summary>
        public static Color ScreenPixel(Point p)
        {
            using (Bitmap bmp = Snapshot(new Rectangle(p, new Size(1, 1))))
            {
                return bmp.GetPixel(0, 0);
            }
        }

        /// <summary>
        /// Runs xdotool, which drives the X display as a user does, and returns what it printed.
        /// </summary>
        public static string XDo(string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        /// <summary>
        /// Starts the built program as a user does and waits for its window.
        /// </summary>
        public static Process Start(out string window)
        {
            Process game = Process.Start(new ProcessStartInfo("mono", "testDx2.exe") { WorkingDirectory = Dir, UseShellExecute = false });
            window = XDo("search --sync --name ^Form1$").Split('\n')[0];
            Thread.Sleep(1500);
            return game;
        }
    }
}
