using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace testDx2.Tests
{
    /// <summary>
    /// GameMain: planting by click, the life of plants, and creatures.
    /// </summary>
    public class GameMainTests
    {
        [Fact]
        public void HoldingTheLeftButtonPlantsOneWhitePlantAtTheCursor()
        {
            using (Game game = new Game())
            {
                Point at = game.fm.PointToScreen(new Point(150, 100));
                // The point is turned into screen coordinates because xdotool moves the X pointer,
                // not the form's. Button 1 stays down across all ten frames.
                Game.XDo("mousemove --sync " + at.X + " " + at.Y + " mousedown 1");
                try
                {
                    for (int frame = 0; frame < 10; frame++)
                    {
                        Thread.Sleep(20);
                        Application.DoEvents();
                        game.gm.MainLoop();
                    }
                }
                finally
                {
                    // Released in finally, so a failed assertion leaves no button held for the
                    // tests that follow.
                    Game.XDo("mouseup 1");
                }

                Life[] plants = Array.FindAll(game.Lives, l => l.isLiving == 1 && l.animaType == 0);
                // Ten frames with the button held still make a single white plant at the cursor.
                // Checking animaType 0 keeps the seeded creatures out of the count.
                Assert.Single(plants);
                Assert.Equal(150.0f, plants[0].x);
                Assert.Equal(100.0f, plants[0].y);
                Assert.Equal(0xFFFFFFFF, plants[0].color);
            }
        }

        [Fact]
        public void NewPlantRefusesPointsOutside640x480()
        {
            using (Game game = new Game())
            {
                // A return of -1 means refused: x must be 0 to 639 and y 0 to 479. The far corner
                // gets a slot index.
                Assert.Equal(-1, game.gm.NewPlant(-1, 0));
                Assert.Equal(-1, game.gm.NewPlant(640, 0));
                Assert.Equal(-1, game.gm.NewPlant(0, 480));
                Assert.True(game.gm.NewPlant(639, 479) >= 0);
            }
        }

        [Fact]
        public void APlantEatsFromItsCellWhichRefillsOneAFrameUpTo35()
        {
            using (Game game = new Game())
            {
                int p = game.gm.NewPlant(100, 70);     // cell [2, 2]
                Assert.True(game.gm.DoPlant(p));
                // The cell starts full at 35 and the plant takes one, leaving 34.
                Assert.Equal(34, game.Ground[2, 2]);
                Assert.Equal(33, game.Lives[p].lifePoint);

                // An empty cell costs the plant a lifePoint; past geneSpan it loses one more.
                game.Ground[2, 2] = 0;
                game.gm.DoPlant(p);
                Assert.Equal(32, game.Lives[p].lifePoint);
                // With age set to geneSpan, the next DoPlant counts the plant as past it, so 32
                // minus two gives 30.
                game.Lives[p].age = game.Lives[p].geneSpan;
                game.gm.DoPlant(p);
                Assert.Equal(30, game.Lives[p].lifePoint);

                game.Ground[10, 10] = 10;
                // One MainLoop refills cell [10, 10] by one, from 10 to 11, while a cell already
                // at 35 stays there.
                game.gm.MainLoop();
                Assert.Equal(11, game.Ground[10, 10]);
                Assert.Equal(35, game.Ground[0, 0]);
            }
        }

        [Fact]
        public void AtGeneSpanAPlantBearsAChildNearbyOnScreen()
        {
            using (Game game = new Game())
            {
                Life[] lives = game.Lives;
                // The bottom-left corner makes the expected ranges one-sided: the child must land
                // within 25 px right of and above the parent, kept on screen.
                int p = game.gm.NewPlant(0, 479);
                lives[p].age = lives[p].geneSpan - 1;
                // Between a third and two thirds of its lifeMax, a parent bears a child like itself.
                lives[p].lifePoint = 20;
                game.gm.DoPlant(p);

                int child = Array.FindIndex(lives, l => l.isLiving == 1 && l.animaType == 0 && l.age == 0);
                Assert.InRange(lives[child].x, 0.0f, 25.0f);
                Assert.InRange(lives[child].y, 454.0f, 479.0f);
                Assert.InRange(lives[child].lifetime, 87, 93);
                Assert.InRange(lives[child].color, 0xFFFFFFFF - 100, 0xFFFFFFFF);
                Assert.Equal(33, lives[child].lifeMax);

                // A parent below a third of its lifeMax bears a weaker child, in the freed slot.
                lives[child].isLiving = 0;
                lives[p].age = lives[p].geneSpan - 1;
                lives[p].lifePoint = 10;
                game.gm.DoPlant(p);
                // The asserts read lives[child] again, so the new child must take the slot just
                // freed. Its lifetime range sits 2 below the first child's.
                Assert.Equal(1, lives[child].isLiving);
                Assert.Equal(36, lives[child].lifeMax);
                Assert.Equal(lives[p].geneSpan - 2, lives[child].geneSpan);
                Assert.InRange(lives[child].lifetime, 85, 91);
            }
        }

        [Fact]
        public void APlantDiesPastItsLifetimeOrBelowOneLifePointAndItsSlotIsReused()
        {
            using (Game game = new Game())
            {
                int p = game.gm.NewPlant(10, 10);
                game.Lives[p].age = game.Lives[p].lifetime;
                // An age equal to lifetime is enough to die; DoPlant then returns false and clears
                // isLiving.
                Assert.False(game.gm.DoPlant(p));
                Assert.Equal(0, game.Lives[p].isLiving);

                Assert.Equal(p, game.gm.NewPlant(20, 20));
                // Cell [0, 0], the one under (20, 20), is emptied, so the plant loses its last
                // lifePoint and dies.
                game.Ground[0, 0] = 0;
                game.Lives[p].lifePoint = 1;
                Assert.False(game.gm.DoPlant(p));
                Assert.Equal(0, game.Lives[p].isLiving);
            }
        }

        [Fact]
        public void LivingPlantsAreDrawnAdditivelyTheirSizePulsingEveryTwoFrames()
        {
            using (Game game = new Game())
            {
                game.gm.NewPlant(300, 200);
                float[] widths = new float[4];
                for (int frame = 0; frame < 4; frame++)
                {
                    game.gm.MainLoop();
                    // The part is found by the rectangle it covers around (300, 200). Rendering
                    // below empties drawList each frame, so only this frame's requests are
                    // searched.
                    DrawPart part = Array.Find(Game.Field<DrawPart[]>(DX.dx9, "drawList"), d => d.isUsed && d.dx0 < 300 && d.dx1 > 300 && d.dy0 < 200 && d.dy2 > 200);
                    Assert.Equal(BLmode.Add, part.blendMode);
                    // Widths are rounded to one decimal; the base width 31 times 1.1 gives 34.1.
                    widths[frame] = (float)Math.Round(part.dx1 - part.dx0, 1);
                    DX.dx9.Rendering();
                }
                // Ages 1 to 4: scale 1.1, 1.0, 1.0, 1.1.
                Assert.Equal(new[] { 34.1f, 31.0f, 31.0f, 34.1f }, widths);
            }
        }

        [Fact]
        public void TenRedCreaturesAreSeededAndMoveStraightAtLegPowerOver100PxAFrame()
        {
            using (Game game = new Game())
            {
                Life[] lives = game.Lives;
                Assert.Equal(10, Array.FindAll(lives, l => l.isLiving == 1).Length);
                Assert.All(Array.FindAll(lives, l => l.isLiving == 1), l => Assert.Equal(0xFFFF0000, l.color));

                game.gm.MainLoop();     // each picks its heading
                for (int i = 0; i < 10; i++)
                {
                    Assert.Equal(10, lives[i].animaType);
                    // Each creature is moved to the centre, far from every edge, so no turn-back
                    // changes the distance travelled.
                    lives[i].x = 320;
                    lives[i].y = 240;
                }
                game.gm.MainLoop();
                game.gm.MainLoop();
                for (int i = 0; i < 10; i++)
                {
                    // After two frames each creature is 1.0 px from the centre, to three decimals,
                    // whatever heading it took.
                    Assert.Equal(1.0, Math.Sqrt((lives[i].x - 320) * (lives[i].x - 320) + (lives[i].y - 240) * (lives[i].y - 240)), 3);
                }
            }
        }

        [Fact]
        public void CreaturesTurnBackAtTheScreensEdges()
        {
            using (Game game = new Game())
            {
                Life[] lives = game.Lives;
                lives[0].stage1 = 1;
                lives[0].x = 640;
                lives[0].y = 0;
                lives[0].vx = 0.5f;
                lives[0].vy = -0.5f;
                // At the right edge moving right and at the top edge moving up, both velocity
                // signs flip.
                game.gm.DoAnimal(0);
                Assert.Equal(new[] { -0.5f, 0.5f }, new[] { lives[0].vx, lives[0].vy });
                game.gm.DoAnimal(0);
                // The next call moves the creature by the flipped velocity: 640 − 0.5 = 639.5 and
                // 0 + 0.5 = 0.5.
                Assert.Equal(new[] { 639.5f, 0.5f }, new[] { lives[0].x, lives[0].y });
            }
        }
    }
}
