using System.Drawing;
using System.IO;
using Xunit;

namespace testDx2.Tests
{
    /// <summary>
    /// TexManager: loading and freeing textures.
    /// </summary>
    public class TexManagerTests
    {
        [Fact]
        public void LoadTexLinksTheSameNameAndRemoveTexFreesAtNoLink()
        {
            using (Game game = new Game())
            {
                string file = Image(32, 16);
                LinTex tex = DX.tm9.LoadTex(file);
                Assert.Equal(new[] { 32, 16, 1 }, new[] { tex.width, tex.height, tex.linkNum });
                Assert.Same(tex, DX.tm9.LoadTex(file));
                Assert.Equal(2, tex.linkNum);

                DX.tm9.RemoveTex(tex);
                Assert.NotNull(tex.tex);
                DX.tm9.RemoveTex(tex);
                Assert.Null(tex.tex);

                // Freed, the name loads anew, and removing the freed one again changes nothing.
                LinTex again = DX.tm9.LoadTex(file);
                Assert.NotNull(again.tex);
                DX.tm9.RemoveTex(tex);
                Assert.Equal(1, again.linkNum);
            }
        }

        [Fact]
        public void LoadTexRefusesSidesThatAreNotPowersOfTwo()
        {
            using (Game game = new Game())
            {
                Assert.Null(DX.tm9.LoadTex(Image(48, 32)));
                Assert.Null(DX.tm9.LoadTex(Image(32, 12)));
            }
        }

        /// <summary>
        /// Writes a blank image of that size and gives its file name.
        /// </summary>
        private static string Image(int width, int height)
        {
            string file = Path.Combine(Path.GetTempPath(), "testDx2-" + width + "x" + height + ".bmp");
            using (Bitmap bmp = new Bitmap(width, height))
            {
                bmp.Save(file);
            }
            return file;
        }
    }
}
