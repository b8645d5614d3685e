using System;
using System.Diagnostics;
using System.Drawing;
using Xunit;

namespace testDx2.Tests
{
    /// <summary>
    /// Program.Main, run as a user runs it: mono testDx2.exe.
    /// </summary>
    public class ProgramTests
    {
        [Fact]
        public void StartShowsTheDarkBlueWindowWithTheFrameRate()
        {
            string window;
            using (Process game = Game.Start(out window))
            {
                try
                {
                    string geometry = Game.XDo("getwindowgeometry --shell " + window);
                    Assert.Contains("WIDTH=640\n", geometry);
                    Assert.Contains("HEIGHT=464\n", geometry);
                    Point origin = new Point(Value(geometry, "X"), Value(geometry, "Y"));

                    Assert.Equal(Color.FromArgb(0x00, 0x11, 0x22), Game.ScreenPixel(new Point(origin.X + 600, origin.Y + 440)));
                    // "FPS: n" is written in white at the top left.
                    int white = 0;
                    for (int x = 0; x < 60; x++)
                    {
                        for (int y = 0; y < 16; y++)
                        {
                            if (Game.ScreenPixel(new Point(origin.X + x, origin.Y + y)).R > 200) white++;
                        }
                    }
                    Assert.True(white > 20, white + " white pixels");
                }
                finally
                {
                    game.Kill();
                }
            }
        }

        private static int Value(string shell, string name)
        {
            foreach (string line in shell.Split('\n'))
            {
                if (line.StartsWith(name + "=")) return int.Parse(line.Substring(name.Length + 1));
            }
            throw new ArgumentException(name);
        }
    }
}
