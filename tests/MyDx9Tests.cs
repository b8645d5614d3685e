using System.Drawing;
using Microsoft.DirectX.Direct3D;
using Xunit;

namespace testDx2.Tests
{
    /// <summary>
    /// MyDx9's drawing list.
    /// </summary>
    public class MyDx9Tests
    {
        [Fact]
        public void DrawTexRQueuesACentredScaledRotatedQuadAndDrawFillARectangleFromItsCorner()
        {
            using (Game game = new Game())
            {
                LinTex tex = DX.tm9.LoadTex(Comm.datDir + "star32.bmp");
                // The source rectangle is 8, 0, 16 by 32 on a 32-px texture, which gives u 0.25 to
                // 0.75 and v 0 to 1. Scaled 2 by 1 it becomes 32 × 32, centred on (100, 50), so it
                // spans 84 to 116 by 34 to 66.
                DX.dx9.DrawTexR(tex, 8, 0, 16, 32, 2.0f, 1.0f, 0.0f, 100, 50, 0xFFFFFFFF, BLmode.Normal, 0);
                DX.dx9.DrawTexR(tex, 0, 0, 32, 16, 1.0f, 1.0f, 0.25f, 100, 50, 0xFFFFFFFF, BLmode.Normal, 0);
                DX.dx9.DrawFill(10, 20, 30, 40, 0xFFFF0000, BLmode.Sub, 0);

                DrawPart[] list = Game.Field<DrawPart[]>(DX.dx9, "drawList");
                Assert.Equal(new[] { 0.25f, 0.0f, 0.75f, 1.0f }, new[] { list[0].ssx, list[0].ssy, list[0].sex, list[0].sey });
                Assert.Equal(new[] { 84.0f, 34.0f, 116.0f, 66.0f }, new[] { list[0].dx0, list[0].dy0, list[0].dx2, list[0].dy2 });
                // A quarter turn takes the top-left corner (−16, −8) to (8, −16).
                Assert.Equal(108.0f, list[1].dx0, 3);
                Assert.Equal(34.0f, list[1].dy0, 3);
                // DrawFill takes a corner and a size: (10, 20) plus 30 by 40 ends at (40, 60).
                Assert.Equal(new[] { 10.0f, 20.0f, 40.0f, 60.0f }, new[] { list[2].dx0, list[2].dy0, list[2].dx2, list[2].dy2 });
                Assert.Same(tex, list[0].texture);
                Assert.Equal(BLmode.Sub, list[2].blendMode);
            }
        }

        [Fact]
        public void RequestsPast1024InAFrameAreDropped()
        {
            using (Game game = new Game())
            {
                for (int i = 0; i < 1030; i++)
                {
                    DX.dx9.DrawFill(0, 0, 1, 1, 0xFFFFFFFF, BLmode.Normal, 0);
                }
                // 1030 requests leave dListN at 1024; the last six are dropped.
                Assert.Equal(1024, Game.Field<int>(DX.dx9, "dListN"));
            }
        }

        [Fact]
        public void RenderingDrawsTheListInOrderOnDarkBlueThenEmptiesIt()
        {
            using (Game game = new Game())
            {
                DX.dx9.DrawFill(0, 100, 50, 50, 0xFFFF0000, BLmode.Normal, 0);
                DX.dx9.DrawFill(25, 100, 50, 50, 0xFF00FF00, BLmode.Flash, 0);
                DX.dx9.Rendering();
                // Flash overwrites: source × 1 + destination × 0.
                RenderStates states = DX.dx9.dDevice.RenderState;
                Assert.Equal(new object[] { BlendOperation.Add, Blend.One, Blend.Zero }, new object[] { states.AlphaBlendOperation, states.SourceBlend, states.DestinationBlend });
                // The red fill alone covers x 10. At x 40 the later green fill, spanning 25 to 75,
                // lies on top.
                Assert.Equal(Color.FromArgb(255, 0, 0), Game.ScreenPixel(game.fm.PointToScreen(new Point(10, 120))));
                Assert.Equal(Color.FromArgb(0, 255, 0), Game.ScreenPixel(game.fm.PointToScreen(new Point(40, 120))));
                Assert.Equal(0, Game.Field<int>(DX.dx9, "dListN"));

                DX.dx9.Rendering();
                // A second Rendering with an empty list shows only the clear colour.
                Assert.Equal(Color.FromArgb(0x00, 0x11, 0x22), Game.ScreenPixel(game.fm.PointToScreen(new Point(10, 120))));
            }
        }
    }
}
