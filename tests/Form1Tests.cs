/*
 * Drives a shown Form1 through its key and menu handlers, with no real keyboard or mouse, and
 * checks the pause flag and the window's closing.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace testDx2.Tests
{
    /// <summary>
    /// Form1: pausing with Space, and File > Exit.
    /// </summary>
    public class Form1Tests
    {
        [Fact]
        public void ReleasingSpacePausesAndReleasingItAgainGoesOn()
        {
            using (Game game = new Game())
            {
                // Space toggles the static Comm.nowPause; pressing A between the two Space presses
                // must leave it as it is.
                KeyUp(game.fm, Keys.Space);
                Assert.True(Comm.nowPause);
                KeyUp(game.fm, Keys.A);
                Assert.True(Comm.nowPause);
                KeyUp(game.fm, Keys.Space);
                Assert.False(Comm.nowPause);
            }
        }

        [Fact]
        public void FileExitClosesTheWindow()
        {
            using (Game game = new Game())
            {
                Game.Field<ToolStripMenuItem>(game.fm, "終了CToolStripMenuItem").PerformClick();
                Assert.False(game.fm.Created);
            }
        }

        /// <summary>
        /// Raises the form's KeyUp as a released key does.
        /// </summary>
        private static void KeyUp(Form1 fm, Keys key)
        {
            // OnKeyUp is protected on Control, so reflection calls it to raise KeyUp and run the
            // form's own handlers.
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fm, new object[] { new KeyEventArgs(key) });
        }
    }
}
