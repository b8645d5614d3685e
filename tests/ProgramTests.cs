/*
 * Runs the built program in its own mono process and checks it only from outside. xdotool finds,
 * focuses and closes the window and sends keys, and screen captures of the client area are counted
 * for colours. The process is killed in finally, or when it fails to end in time, so no window
 * outlives a test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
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
                    Rectangle client = Client(window);
                    Assert.Equal(new Size(640, 464), client.Size);
                    // Dark blue but for the creatures; "FPS: n" is written in white at the top left.
                    int blue = 0, white = 0;
                    using (Bitmap frame = Game.Snapshot(client))
                    {
                        // Sampling every fourth pixel gives 160 × 116 = 18,560 points, and over
                        // 90% of them (16,704) must be exactly dark blue.
                        for (int x = 0; x < 640; x += 4)
                        {
                            for (int y = 0; y < 464; y += 4)
                            {
                                if (frame.GetPixel(x, y) == Color.FromArgb(0x00, 0x11, 0x22)) blue++;
                            }
                        }
                        for (int x = 0; x < 60; x++)
                        {
                            for (int y = 0; y < 16; y++)
                            {
                                // White text has a blue channel above 200, while the dark blue
                                // background's is 0x22, so this counts text pixels in the 60 × 16
                                // corner.
                                if (frame.GetPixel(x, y).B > 200) white++;
                            }
                        }
                    }
                    Assert.True(blue > 160 * 116 * 9 / 10, blue + " dark blue pixels");
                    Assert.True(white > 20, white + " white pixels");
                }
                finally
                {
                    game.Kill();
                }
            }
        }

        [Fact]
        public void ClosingTheWindowEndsTheProgramPausedOrNot()
        {
            foreach (bool paused in new[] { false, true })
            {
                string window;
                using (Process game = Game.Start(out window))
                {
                    if (paused)
                    {
                        // The window is focused first so that the space key reaches the game.
                        Game.XDo("windowfocus --sync " + window + " key space");
                        Thread.Sleep(200);
                        // Paused, the creatures stand still.
                        byte[] before = Png(Client(window));
                        Thread.Sleep(500);
                        // Identical encoded captures half a second apart show that no frame
                        // changed while paused.
                        Assert.Equal(before, Png(Client(window)));
                    }
                    Game.XDo("windowclose " + window);
                    // The program gets five seconds to end on its own. A hung process is killed
                    // before the assert so it doesn't linger.
                    bool ended = game.WaitForExit(5000);
                    if (!ended) game.Kill();
                    Assert.True(ended, paused ? "paused" : "running");
                }
            }
        }

        [Fact]
        public void GoingOnAfterAPauseRunsNoMissedFrames()
        {
            string window;
            using (Process game = Game.Start(out window))
            {
                try
                {
                    Rectangle client = Client(window);
                    Game.XDo("windowfocus --sync " + window + " key space");
                    // Three seconds paused is roughly 180 frames' worth of time that a catch-up
                    // would replay.
                    Thread.Sleep(3000);
                    HashSet<Point> paused = Red(client);
                    int before = paused.Count;
                    // Going on for 300 ms, about 18 frames, moves a creature some 9 px, so much of
                    // it stays where it stood; running the missed frames as fast as they go would
                    // take it further.
                    Game.XDo("key space");
                    Thread.Sleep(300);
                    Game.XDo("key space");
                    Thread.Sleep(100);
                    paused.IntersectWith(Red(client));
                    // More than a third of the red samples taken during the pause must still be
                    // red after 300 ms of running.
                    Assert.True(paused.Count > before / 3, paused.Count + " of " + before + " red pixels stayed");
                }
                finally
                {
                    game.Kill();
                }
            }
        }

        /// <summary>
        /// Every other pixel in each direction that is creature red.
        /// </summary>
        private static HashSet<Point> Red(Rectangle area)
        {
            HashSet<Point> red = new HashSet<Point>();
            using (Bitmap frame = Game.Snapshot(area))
            {
                // Stepping by two in both directions samples a quarter of the pixels, and only
                // exact opaque red counts.
                for (int x = 0; x < area.Width; x += 2)
                {
                    for (int y = 0; y < area.Height; y += 2)
                    {
                        if (frame.GetPixel(x, y) == Color.FromArgb(255, 0, 0)) red.Add(new Point(x, y));
                    }
                }
            }
            return red;
        }

        /// <summary>
        /// The window's client area on the screen.
        /// </summary>
        private static Rectangle Client(string window)
        {
            string[] lines = Game.XDo("getwindowgeometry --shell " + window).Split('\n');
            // xdotool's shell output has lines of NAME=value, so each value is the text after the
            // name and '='. A missing name throws.
            Func<string, int> value = name => int.Parse(Array.Find(lines, l => l.StartsWith(name + "=")).Substring(name.Length + 1));
            return new Rectangle(value("X"), value("Y"), value("WIDTH"), value("HEIGHT"));
        }

        private static byte[] Png(Rectangle area)
        {
            using (Bitmap bmp = Game.Snapshot(area))
            {
                // ImageConverter encodes the bitmap to bytes, so equal arrays mean equal captures.
                return (byte[])new ImageConverter().ConvertTo(bmp, typeof(byte[]));
            }
        }
    }
}
