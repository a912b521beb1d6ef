/*
 * Plays levels built from the editor's object classes in the game, each set up through
 * PlayEditorLevel, which exports them to bytes and resets the game's static resources. Each check
 * steps the level by a given number of seconds of fixed frames, then reads the star's fixed-point
 * position and flags. Together they cover landing, rolling, death, bumpers, the goal with its
 * collectibles, gravity items and the region query. The last two checks cover starting and pausing
 * the game in quick turns, and the fixed-point math the physics rests on.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using StarifficEditor;
using StarifficEditorGame;
using StarifficEditorGame.j2me_layer;
using Xunit;
using static StarifficTests.Fixtures;
using GameLevel = StarifficEditorGame.Level;

namespace StarifficTests
{
    public class GameTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void StarFallsOntoAWallAndStaysOnIt(bool sphere)
        {
            StarifficEditor.LevelObject wall = Floor(ObjectSpecialMode.Normal);
            if (sphere)
            {
                LevelObjectSphere s = new LevelObjectSphere();
                s.X = 0; s.Y = 100; s.Radius = 50;   // its top at y = 50, like the floor's
                wall = s;
            }
            // The goal at (300, 0) lies far from the landing point, so reaching home plays no part
            // here.
            GameLevel level = PlayEditorLevel(MakeLevel(300, 0, wall));

            Run(level, 2);
            float landed = ToFloat(level.star.getY());
            // The star's lower corners (10.25 * cos 36 below its centre) rest on y = 50.
            Assert.InRange(landed, 40f, 43.5f);
            Assert.False(level.star.is_dead);
            if (sphere) return;   // a ball's top is no place to stay on
            Run(level, 2);
            // Two more seconds must leave the star within a unit of where it landed and near x =
            // 0, with no sliding or sinking on a flat floor.
            Assert.InRange(ToFloat(level.star.getY()), landed - 1, landed + 1);
            Assert.InRange(ToFloat(level.star.getX()), -2f, 2f);
        }

        [Fact]
        public void StarRollsAlongTheFloorOnTheArrowKeys()
        {
            GameLevel level = PlayEditorLevel(MakeLevel(300, 0, Floor(ObjectSpecialMode.Normal)));
            // One second first lets the star settle on the floor before the turns.
            Run(level, 1);
            for (int i = 0; i < 10; i++)
            {
                // Ten turns to the right, 0.2 s apart, must carry the star more than 10 units
                // right while y stays in the resting band.
                level.star.addRotation(GameLevel.DIR_RIGHT);
                Run(level, 0.2f);
            }
            Assert.True(ToFloat(level.star.getX()) > 10, "x = " + ToFloat(level.star.getX()));
            Assert.InRange(ToFloat(level.star.getY()), 38f, 45f);
        }

        [Fact]
        public void DeathWallAndLeavingTheLevelKillTheStar()
        {
            GameLevel level = PlayEditorLevel(MakeLevel(300, 0, Floor(ObjectSpecialMode.Death)));
            // With a death floor the star dies on landing, within the first second.
            Run(level, 1);
            Assert.True(level.star.is_dead);

            // With no walls the star is alive after one second of falling and dead by three, once
            // it has left the level.
            level = PlayEditorLevel(MakeLevel(300, 0));
            Run(level, 1);
            Assert.False(level.star.is_dead);
            Run(level, 2);
            Assert.True(level.star.is_dead);
        }

        [Fact]
        public void BumperThrowsTheStarBackUp()
        {
            GameLevel level = PlayEditorLevel(MakeLevel(300, 0, Floor(ObjectSpecialMode.Bumper)));
            // y grows downward, so the smallest y after the hit is the highest point reached.
            float highest_after_hit = float.MaxValue;
            bool hit = false;
            for (int i = 0; i < 60; i++)
            {
                Run(level, 1f / 30);
                float y = ToFloat(level.star.getY());
                // Below the floor line y > 35 means the star has reached the floor, where it rests
                // near 41. Sixty steps of 1/30 s cover two seconds.
                if (y > 35) hit = true;
                else if (hit) highest_after_hit = System.Math.Min(highest_after_hit, y);
            }
            // The star must rise above y = 30 again, more than 5 units above the hit band.
            Assert.True(highest_after_hit < 30, "highest after the hit: " + highest_after_hit);
        }

        [Fact]
        public void GoalStaysShutWhileACollectibleIsLeft()
        {
            // The goal sits where the star lands; the collectible lies out of reach.
            GameLevel level = PlayEditorLevel(MakeLevel(0, 42, Floor(ObjectSpecialMode.Normal),
                Item(LevelObjectItem.ItemTypeEnum.Collectible, 150, 40, LevelObjectItem.DirEnum.Down)));
            // The collectible is counted as soon as the level loads.
            Assert.Equal(1, level.collectibles_left);
            Run(level, 2);
            Assert.False(level.star.is_at_home);

            // Collected on the way down, the goal then takes the star home and the clock stops.
            level = PlayEditorLevel(MakeLevel(0, 42, Floor(ObjectSpecialMode.Normal),
                Item(LevelObjectItem.ItemTypeEnum.Collectible, 0, 40, LevelObjectItem.DirEnum.Down)));
            Run(level, 2);
            Assert.Equal(0, level.collectibles_left);
            Assert.True(level.star.is_at_home);
            // Once the star is home, play_time must stop rising.
            int time = level.play_time;
            Run(level, 1);
            Assert.Equal(time, level.play_time);

            // Sparkling at home leaves room in the particle pool: one more particle still shows.
            level.particles.addParticle(new int[] { FP.toFP(100), FP.toFP(100) }, new int[2], Color.Blue.ToArgb(), FP.ONE);
            Bitmap bitmap = new Bitmap(200, 200);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
                level.particles.render(new javax.microedition.lcdui.Graphics(g), 0, 0, FP.ONE, FP.ONE);
            Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(100, 100).ToArgb());
        }

        [Fact]
        public void GravityItemTurnsGravity()
        {
            GameLevel level = PlayEditorLevel(MakeLevel(300, 0, Floor(ObjectSpecialMode.Normal),
                Item(LevelObjectItem.ItemTypeEnum.GravityDir, 0, 40, LevelObjectItem.DirEnum.Left)));
            // Gravity starts downward. The item lies where the star lands, at (0, 40).
            Assert.Equal(GameLevel.DIR_DOWN, level.gravity_dir);
            Run(level, 1.5f);
            Assert.Equal(GameLevel.DIR_LEFT, level.gravity_dir);
            // Left gravity is a negative x vector with no y part. Half a second later the star
            // must have moved more than 5 units left.
            Assert.True(level.gravity_vec[0] < 0 && level.gravity_vec[1] == 0);
            float x = ToFloat(level.star.getX());
            Run(level, 0.5f);
            Assert.True(ToFloat(level.star.getX()) < x - 5);
        }

        [Fact]
        public void RegionFetchFindsOnlyTheObjectsInTheBox()
        {
            LevelObjectSphere far = new LevelObjectSphere();
            far.X = 600; far.Y = 60; far.Radius = 10;
            GameLevel level = PlayEditorLevel(MakeLevel(300, 0, Floor(ObjectSpecialMode.Normal), far));
            // The same vector goes to every call, and the counts show each call replaces what it
            // held.
            java.util.Vector found = new java.util.Vector();

            // A box around the far sphere at (600, 60) finds only that sphere.
            level.regionFetch(new BoundingBox(FP.toFP(550), FP.toFP(0), FP.toFP(100), FP.toFP(100)), found);
            Assert.Equal(1, found.size());
            Assert.IsType<WallSphere>(found.elementAt(0));

            // A box over the floor's many slots still lists the floor once, and never the star.
            level.regionFetch(new BoundingBox(FP.toFP(-100), FP.toFP(-20), FP.toFP(200), FP.toFP(100)), found);
            Assert.Equal(1, found.size());
            Assert.IsType<WallRectangle>(found.elementAt(0));

            // A box far from every object yields an empty vector.
            level.regionFetch(new BoundingBox(FP.toFP(5000), FP.toFP(5000), FP.toFP(10), FP.toFP(10)), found);
            Assert.Equal(0, found.size());
        }

        [Fact]
        public async Task APauseRightAfterPlayLevelStartsTheGameStopsIt()
        {
            // As Play Level starts the game, each time paused before the update thread has begun.
            GameControl control = OnUiThread(() => new GameControl());
            sbyte[] level = (sbyte[])(Array)MakeLevel(300, 0).Export();
            sbyte[] meshes = (sbyte[])(Array)new StarifficEditor.Meshes("").Export();
            Task run = Task.Run(() =>
            {
                for (int i = 0; i < 20; i++) { control.StartGame(level, meshes); control.midlet.doPauseApp(); }
            });
            // WhenAny returns the first task to finish. If the five-second delay wins, the start
            // and pause loop hung and the assertion fails.
            Assert.Same(run, await Task.WhenAny(run, Task.Delay(5000)));
            // After the last pause the control still shows the game's ScreenCanvas.
            Assert.IsType<ScreenCanvas>(control.displayable);
        }

        [Fact]
        public void FixedPointRulesTheGameRestsOn()
        {
            Assert.Equal(FP.toFP(6), FP.mul(FP.toFP(2), FP.toFP(3)));
            Assert.Equal(FP.toFP(-1.5f), FP.div(FP.toFP(3), FP.toFP(-2)));
            // toInt rounds down, so -1.5 gives -2. toCeilInt rounds up, so 1.25 gives 2 and an
            // exact 1 stays 1.
            Assert.Equal(-2, FP.toInt(FP.toFP(-1.5f)));
            Assert.Equal(2, FP.toCeilInt(FP.toFP(1.25f)));
            Assert.Equal(1, FP.toCeilInt(FP.ONE));
            Assert.Equal(FP.toFP(3), FP.sqrt(FP.toFP(9)));
            // A negative input to sqrt gives 0.
            Assert.Equal(0, FP.sqrt(-5));
            // Sine and cosine are checked to within 2 raw units of their exact values.
            Assert.InRange(FP.sin(FP.PI / 6), FP.SIN30 - 2, FP.SIN30 + 2);
            Assert.InRange(FP.cos(FP.PI), -FP.ONE - 2, -FP.ONE + 2);
            // 5.5 shows as 05:50, with the half second written as 50.
            Assert.Equal("05:50", MiscUtils.timeToString(FP.toFP(5.5f)));
        }
    }
}
