/*
 * Checks the rules under play by calling the screen, the plane, the eras and the score directly,
 * without keys or drawing, on screens built per test. Each test traces its numbers step by step:
 * headings in 30-degree turns, bullets per volley and the cap past forty, formation sizes by room
 * left, points and lives per award, and each level's era, colour, boss and quota.
 */
using System;
using System.Collections;
using System.Linq;
using Microsoft.Xna.Framework;
using Time_Pilot.FlyingObjects;
using Time_Pilot.Years;
using Xunit;

namespace Time_Pilot.Tests
{
    /// <summary>
    /// The rules under what a player meets: turning, firing, waves, hits, lives and the era cycle.
    /// </summary>
    [Collection("game")]
    public class RuleTests
    {
        private readonly TestGame game;

        public RuleTests(GameFixture fixture)
        {
            game = fixture.Game;
        }

        /// <summary>
        /// Headings in list order, oldest bullet first.
        /// </summary>
        private static int[] Headings(ArrayList bullets)
        {
            return bullets.Cast<FlyingObject>().Select(b => b.getDirection()).ToArray();
        }

        [Fact]
        public void TurnsWrapAndBendOnlyTheNewestVolleyForThreeSteps()
        {
            TimePilotScreen screen = new TimePilotScreen(game);
            // Turns are 30 degrees and wrap: right from 0 gives 330, left brings it back.
            screen.right();
            Assert.Equal(330, screen.timepilot.getDirection());
            screen.left();
            Assert.Equal(0, screen.timepilot.getDirection());

            screen.fire();
            // A turn just after firing bends the volley 10 degrees the same way: left puts the
            // plane at 30 and the bullets at 10.
            screen.left();
            Assert.Equal(new[] { 10, 10, 10 }, Headings(screen.timepilot.bullets));
            screen.right();
            Assert.Equal(new[] { 0, 0, 0 }, Headings(screen.timepilot.bullets));

            // Three steps later the volley no longer bends.
            for (int i = 0; i < 3; i++)
                screen.timepilot.step();
            screen.left();
            Assert.Equal(new[] { 0, 0, 0 }, Headings(screen.timepilot.bullets));

            for (int i = 0; i < 5; i++)
                screen.timepilot.step();
            // Eight steps after the last volley, fire works again; the plane still faces 30 from
            // the earlier left, so the new bullets start at 30 and right bends only them to 20.
            screen.fire();
            screen.right();
            Assert.Equal(new[] { 0, 0, 0, 20, 20, 20 }, Headings(screen.timepilot.bullets));
        }

        [Fact]
        public void FiringWaitsEightStepsAndTheOldestHalfMakesRoomPastForty()
        {
            TimePilotScreen screen = new TimePilotScreen(game);
            ArrayList bullets = screen.timepilot.bullets;
            // The second fire, and one after seven steps, are ignored; the eighth step allows the
            // next volley, taking 3 bullets to 6.
            screen.fire();
            screen.fire();
            for (int i = 0; i < 7; i++)
                screen.timepilot.step();
            screen.fire();
            Assert.Equal(3, bullets.Count);
            screen.timepilot.step();
            screen.fire();
            Assert.Equal(6, bullets.Count);

            // Eleven more volleys of three bring 6 to 39.
            for (int volley = 3; volley <= 13; volley++)
            {
                for (int i = 0; i < 8; i++)
                    screen.timepilot.step();
                screen.fire();
            }
            Assert.Equal(39, bullets.Count);
            // One more volley would pass 40, so the oldest 19, half of 39 rounded down, go: the
            // next 20 move to the front and the new 3 follow, 23 in all.
            object[] before = bullets.ToArray();
            for (int i = 0; i < 8; i++)
                screen.timepilot.step();
            screen.fire();
            Assert.Equal(23, bullets.Count);
            Assert.Equal(before.Skip(19), bullets.Cast<object>().Take(20));
        }

        [Fact]
        public void EachEraSizesItsFormationByWhatIsLeftOfEight()
        {
            TimePilotScreen screen = new TimePilotScreen(game);
            Year[] years = { new FirstYear(screen), new SecondYear(screen), new ThirdYear(screen), new FourthYear(screen) };
            Type[] kinds = { typeof(Biplane), typeof(Spitfire), typeof(Helicopter), typeof(Mirage) };
            for (int y = 0; y < years.Length; y++)
            {
                // The first and fourth eras fly fives; the others, threes and ones.
                bool fives = y == 0 || y == 3;
                foreach (int left in new[] { 8, 5, 4, 3, 2, 1, 0, -1 })
                {
                    ArrayList planes = new ArrayList();
                    // Reset first, so the count shows only what addPlane added.
                    screen.nbFlyingObjects = 0;
                    years[y].addPlane(planes, left);

                    Assert.Equal(planes.Count, screen.nbFlyingObjects);
                    Assert.All(planes.Cast<object>(), p => Assert.IsType(kinds[y], p));
                    // With room for 5 a fives era sends 5, and with room for 3 or 4 it sends 3;
                    // the others send 3 or 1 whenever room is 3 or more; room of 1 or 2 gives 1,
                    // and zero or less gives none.
                    if (left >= 5 && fives)
                        Assert.Equal(5, planes.Count);
                    else if (left >= 3)
                        Assert.Contains(planes.Count, fives ? new[] { 3 } : new[] { 3, 1 });
                    else
                        Assert.Equal(left >= 1 ? 1 : 0, planes.Count);
                }
            }
        }

        [Fact]
        public void ShootingABombOrAMissileGivesTen()
        {
            TimePilotScreen screen = new TimePilotScreen(game);
            screen.bullets.Add(new ManualBomb(new Point(100, 100), screen.timepilot, screen));
            screen.bullets.Add(new Missile(new Point(300, 300), 0, screen));
            // As in the plane test, each shot lands 19 pixels up and left of its target and hits.
            Peek.ShootAt(screen, 81, 81);
            Peek.ShootAt(screen, 281, 281);

            Peek.Update(screen, 1);

            // Each earns 10 points and an explosion but, unlike a plane, leaves the quota at 50.
            Assert.Equal(20, screen.score.getPoints());
            Assert.Equal(2, Peek.Field<ArrayList>(screen, "explosions").Count);
            Assert.Equal(50, screen.score.getLeft());
            Peek.Update(screen, 1);
            Assert.Empty(screen.bullets);
        }

        [Fact]
        public void AnEnemyDropsOneBombAtATimeAndTheNextOnceTheLastLeavesBySide()
        {
            TimePilotScreen screen = new TimePilotScreen(game);
            FlyingObject[] droppers = { new Biplane(0, new Point(200, 100), screen),
                new Helicopter(0, new Point(200, 100), screen), new Mirage(0, new Point(200, 100), screen) };
            foreach (FlyingObject plane in droppers)
            {
                // Two calls in a row still leave a single bomb.
                plane.dropBomb();
                plane.dropBomb();
                FlyingObject first = Assert.Single(screen.bullets.Cast<FlyingObject>());

                // Off the left edge at mid-height: the screen sweeps it, and the plane drops anew.
                first.setPosition(new Point(-5, 200));
                // Once the update removes the swept bomb, the plane may drop again.
                Peek.Update(screen, 1);
                plane.dropBomb();
                Assert.NotSame(first, Assert.Single(screen.bullets.Cast<FlyingObject>()));
                screen.bullets.Clear();
            }
        }

        [Fact]
        public void TheNextLifeComes50000LaterAndOneAwardGivesOneLife()
        {
            Score score = new TimePilotScreen(game).score;
            // 10001 passes the first mark; the next lies 50000 higher, so 60000 gives nothing yet
            // and 60001 gives the fifth life.
            score.addPoints(10001);
            score.addPoints(49999);
            Assert.Equal(4, score.getLives());
            score.addPoints(1);
            Assert.Equal(5, score.getLives());

            Score big = new TimePilotScreen(game).score;
            // One award of 500000 adds only one life.
            big.addPoints(500000);
            Assert.Equal(4, big.getLives());
        }

        [Fact]
        public void TheBossFallingWithTheQuotaMetClearsEachPlaneOnce()
        {
            TimePilotScreen screen = new TimePilotScreen(game);
            ArrayList planes = Peek.Field<ArrayList>(screen, "planes");
            planes.Add(new Biplane(0, new Point(100, 400), screen));
            planes.Add(new Biplane(0, new Point(400, 400), screen));
            screen.nbFlyingObjects = 2;
            screen.score.setLeft(0);

            // Every plane in flight is marked ended at once; the next update removes each and
            // brings the count to 0.
            screen.finalPlaneIsHit(new Zepplin(0, new Point(100, 100), screen), 0, 45);
            Assert.All(planes.Cast<FlyingObject>(), p => Assert.True(p.endCourse));
            Peek.Update(screen, 1);
            Assert.Empty(planes);
            Assert.Equal(0, screen.nbFlyingObjects);
        }

        [Fact]
        public void ErasCycleWithTheirColourBossAndAQuotaTenHigherEachRound()
        {
            TimePilotScreen screen = new TimePilotScreen(game);
            Assert.IsType<Zepplin>(screen.getYear().addFinalPlane());
            var eras = new[] {
                (2, typeof(SecondYear), new Color(116, 139, 136), "1940 A.D", typeof(B52), 50),
                (3, typeof(ThirdYear), new Color(0x9A, 0x65, 0x98), "1970 A.D", typeof(Banana), 50),
                (4, typeof(FourthYear), new Color(124, 109, 146), "1982 A.D", typeof(Hawacs), 50),
                (5, typeof(FirstYear), new Color(6, 104, 170), "1910 A.D", typeof(Zepplin), 60),
                (9, typeof(FirstYear), new Color(6, 104, 170), "1910 A.D", typeof(Zepplin), 70) };
            // Levels 2, 3 and 4 bring the other three eras and level 5 restarts the cycle at
            // FirstYear; the quota stays 50 through the first round and grows by 10 each round, 60
            // at level 5 and 70 at level 9.
            foreach (var (level, year, colour, label, boss, left) in eras)
            {
                screen.score.setLevel(level);
                screen.nextYear();
                Assert.IsType(year, screen.getYear());
                Assert.Equal(colour, screen.getYear().color());
                Assert.Equal(new[] { label, "PLAYER 1", "STAGE " + level }, Peek.Strings(screen));
                Assert.IsType(boss, screen.getYear().addFinalPlane());
                Assert.Equal(left, screen.score.getLeft());
            }
        }
    }
}
