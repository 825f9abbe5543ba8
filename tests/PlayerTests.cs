/*
 * Plays what a player meets on the fixture's shared game, reading private state through
 * Peek.Field. Some tests use the screen that Peek.StartGame leaves after pressing P; others build
 * a separate TimePilotScreen and step it with Peek.Update at 0.03 seconds per update, so counts of
 * updates stand for time. Tests that hold keys clear the static key list in a finally block, or
 * the key would stay held for every later test in the collection.
 */
using System.Collections;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Time_Pilot.FlyingObjects;
using Time_Pilot.Years;
using Xunit;

namespace Time_Pilot.Tests
{
    /// <summary>
    /// One test for each thing a player meets, through the screen that the game makes.
    /// </summary>
    [Collection("game")]
    public class PlayerTests
    {
        private readonly TestGame game;

        public PlayerTests(GameFixture fixture)
        {
            game = fixture.Game;
        }

        [Fact]
        public void PressingPOnTheIntroStartsANewGameIn1910()
        {
            TimePilotScreen screen = Peek.StartGame(game);

            // StartGame stops any running game before pressing P, so these values hold even after
            // an earlier test left a game going.
            Assert.True(Peek.Field<bool>(game, "startGame"));
            Assert.Equal(new[] { "1910 A.D", "PLAYER 1", "STAGE 1" }, Peek.Strings(screen));
            Assert.Equal(3, screen.score.getLives());
            Assert.Equal(0, screen.score.getPoints());
            Assert.Equal(1, screen.score.getLevel());
            Assert.Equal(50, screen.score.getLeft());

            Color[] pixels = game.DrawFrame();
            // Index y * 527 + x picks the pixel at (100, 50) of the 527-wide frame, expected in
            // the colour the rule tests give FirstYear.
            Assert.Equal(new Color(6, 104, 170), pixels[50 * 527 + 100]);
            // "1-UP: 0" from (10, 15), in white glyphs on the era colour.
            Color[] panel = Enumerable.Range(15, 17).SelectMany(y => Enumerable.Range(10, 56).Select(x => pixels[y * 527 + x])).ToArray();
            // The 56 columns are the seven glyphs at 8 pixels each, as the font test measures.
            Assert.Contains(Color.White, panel);
            Assert.Contains(new Color(6, 104, 170), panel);
        }

        [Fact]
        public void RightAndLeftKeysTurnThePlaneAndTheClouds()
        {
            TimePilotScreen screen = Peek.StartGame(game);
            try
            {
                Peek.HeldKeys().Add(Keys.Right);
                // Each turn is 30 degrees; 0.06 seconds in one call gives one turn, the next 0.03
                // gives none and a second 0.03 gives another, so held time adds up across calls.
                game.Keys(0.06f);
                Assert.Equal(30, screen.timepilot.getDirection());
                game.Keys(0.03f);
                Assert.Equal(30, screen.timepilot.getDirection());
                game.Keys(0.03f);
                Assert.Equal(60, screen.timepilot.getDirection());

                Peek.HeldKeys().Clear();
                Peek.HeldKeys().Add(Keys.Left);
                for (int i = 0; i < 3; i++)
                    game.Keys(0.06f);
                // Three left turns from 60 go to 30, then 0, then wrap to 330.
                Assert.Equal(330, screen.timepilot.getDirection());
            }
            finally
            {
                Peek.HeldKeys().Clear();
            }
            // 150 is 330 minus 180, opposite the plane's final heading.
            Assert.All(Peek.Field<Cloud[]>(screen, "clouds"), c => Assert.Equal(150, c.getDirection()));
        }

        [Fact]
        public void SpaceFiresAVolleyOfThree()
        {
            TimePilotScreen screen = Peek.StartGame(game);
            try
            {
                Peek.HeldKeys().Add(Keys.Space);
                // Two held calls of 0.03 seconds give one volley of three, not two.
                game.Keys(0.03f);
                game.Keys(0.03f);
            }
            finally
            {
                Peek.HeldKeys().Clear();
            }
            Assert.Equal(3, screen.timepilot.bullets.Count);
        }

        [Fact]
        public void AWaveOfFiveBiplanesComesAfterTheErasSteps()
        {
            TimePilotScreen screen = new TimePilotScreen(game);
            ArrayList planes = Peek.Field<ArrayList>(screen, "planes");

            // Thirty updates leave the sky empty; the thirty-first brings the first wave.
            Peek.Update(screen, 30);
            Assert.Empty(planes);
            Peek.Update(screen, 1);
            Assert.Equal(5, planes.Count);
            Assert.All(planes.Cast<object>(), p => Assert.IsType<Biplane>(p));
            Assert.Equal(5, screen.nbFlyingObjects);

            // The start strings expire at 35 updates and leave the count of planes as it was.
            Peek.Update(screen, 10);
            Assert.Empty(screen.timedStrings);
            Assert.Equal(planes.Count, screen.nbFlyingObjects);
        }

        [Fact]
        public void ShootingAPlaneExplodesItForFiftyPoints()
        {
            TimePilotScreen screen = new TimePilotScreen(game);
            ArrayList planes = Peek.Field<ArrayList>(screen, "planes");
            planes.Add(new Biplane(0, new Point(100, 100), screen));
            screen.nbFlyingObjects = 1;
            // ShootAt starts the bullet 10 pixels left, at (71, 81), so one step carries it to
            // (81, 81), close enough to hit the plane at (100, 100).
            Peek.ShootAt(screen, 81, 81);

            Peek.Update(screen, 1);

            Assert.Empty(planes);
            Assert.Equal(0, screen.nbFlyingObjects);
            Assert.Empty(screen.timepilot.bullets);
            Assert.Single(Peek.Field<ArrayList>(screen, "explosions"));
            Assert.Equal(50, screen.score.getPoints());
            // A plane downed scores 50 and lowers the quota from 50 to 49.
            Assert.Equal(49, screen.score.getLeft());
        }

        [Fact]
        public void BeingHitCostsALifeAndTheFieldIsClearedFiftyUpdatesLater()
        {
            TimePilotScreen screen = new TimePilotScreen(game);
            // left turns the plane from 0 to 30, so the check of 0 after the respawn shows a
            // reset.
            screen.left();
            // (263, 214) is the middle of the 527 by 428 screen, where the player's plane sits, so
            // the biplane rams it on the first update.
            Biplane rammer = new Biplane(0, new Point(263, 214), screen);
            Peek.Field<ArrayList>(screen, "planes").Add(rammer);
            screen.nbFlyingObjects = 1;

            Peek.Update(screen, 1);
            Assert.Equal(2, screen.score.getLives());
            Assert.True(rammer.endCourse);
            Assert.True(screen.timepilot.endCourse);

            // The plane stays down for 50 more updates and returns on the 51st.
            Peek.Update(screen, 50);
            Assert.True(screen.timepilot.endCourse);
            Peek.Update(screen, 1);
            Assert.False(screen.timepilot.endCourse);
            Assert.Equal(0, screen.timepilot.getDirection());
            Assert.Equal(new[] { "PLAYER 1", "READY" }, Peek.Strings(screen));
            Assert.Empty(Peek.Field<ArrayList>(screen, "planes"));

            // A shot after the respawn takes the second life, so the restored plane can be hit
            // again.
            EnnemyBullet shot = new EnnemyBullet(screen.timepilot, screen.timepilot, 0);
            shot.setPosition(new Point(244, 195));
            screen.bullets.Add(shot);
            Peek.Update(screen, 1);
            Assert.Equal(1, screen.score.getLives());
            Assert.True(screen.timepilot.endCourse);
        }

        [Fact]
        public void PassingTenThousandGivesOneLife()
        {
            TimePilotScreen screen = new TimePilotScreen(game);
            // Reaching exactly 10000 gives nothing; the life comes once the score passes it.
            screen.score.addPoints(10000);
            Assert.Equal(3, screen.score.getLives());
            screen.score.addPoints(50);
            Assert.Equal(4, screen.score.getLives());
        }

        [Fact]
        public void AParachuteComesAfter400UpdatesAndTouchingItGives500()
        {
            TimePilotScreen screen = new TimePilotScreen(game);
            // A plane that is already down can't be hit, so random waves can't reset the timer.
            screen.timepilot.endCourse = true;

            // After 401 updates there is no parachute; the 402nd brings one.
            Peek.Update(screen, 401);
            Assert.Null(Peek.Field<Parachute>(screen, "parachute"));
            Peek.Update(screen, 1);
            Parachute parachute = Peek.Field<Parachute>(screen, "parachute");
            Assert.NotNull(parachute);

            // Moved onto the player's plane in the middle, so the next update collects it.
            parachute.setPosition(new Point(263, 214));
            Peek.Update(screen, 1);
            Assert.Null(Peek.Field<Parachute>(screen, "parachute"));
            Assert.Equal(500, screen.score.getPoints());
            Assert.Contains("500", Peek.Strings(screen));
        }

        [Fact]
        public void TheBossFallsOnItsFortyFifthHitAndThe1940EraFollows()
        {
            TimePilotScreen screen = Peek.StartGame(game);
            // A quota of zero makes the next update bring the era's boss.
            screen.score.setLeft(0);
            // A full sky adds no waves that could take the bullets meant for the boss, and a plane
            // that is already down can't be hit by the boss's random shots.
            screen.nbFlyingObjects = 8;
            screen.timepilot.endCourse = true;
            Peek.Update(screen, 1);
            FinalPlane boss = Peek.Field<FinalPlane>(screen, "finalPlane");
            Assert.IsType<Zepplin>(boss);
            boss.setPosition(new Point(400, 100));

            // Each of the 44 shots hits and is used up, but none scores or downs the boss.
            for (int i = 0; i < 44; i++)
            {
                Peek.ShootAt(screen, boss.posX(), boss.posY());
                Peek.Update(screen, 1);
            }
            Assert.Same(boss, Peek.Field<FinalPlane>(screen, "finalPlane"));
            Assert.Empty(screen.timepilot.bullets);
            Assert.Equal(0, screen.score.getPoints());
            Peek.ShootAt(screen, boss.posX(), boss.posY());
            Peek.Update(screen, 1);
            Assert.Equal(1000, screen.score.getPoints());

            // The era changes on the third update after the 45th hit: 1500 more makes 2500, the
            // level becomes 2 and cpt starts at 100.
            Peek.Update(screen, 2);
            Assert.IsType<FirstYear>(screen.getYear());
            Peek.Update(screen, 1);
            Assert.Equal(2500, screen.score.getPoints());
            Assert.Equal(2, screen.score.getLevel());
            Assert.IsType<SecondYear>(screen.getYear());
            Assert.Equal(new[] { "1940 A.D", "PLAYER 1", "STAGE 2" }, Peek.Strings(screen));
            Assert.Equal(100, Peek.Field<int>(screen, "cpt"));

            game.DrawFrame();
            // After 100 more updates cpt is 0 and the colour is SecondYear's.
            Peek.Update(screen, 100);
            Assert.Equal(0, Peek.Field<int>(screen, "cpt"));
            Assert.Equal(new Color(116, 139, 136), screen.getYear().color());
        }

        [Fact]
        public void LosingTheLastLifeEndsTheGameWithTheScore()
        {
            TimePilotScreen screen = Peek.StartGame(game);
            screen.score.setLives(1);
            screen.score.addPoints(150);

            screen.tpIsHit();
            // The first three strings are the start ones; the game-over lines with the score
            // follow.
            Assert.Equal(new[] { "GAME OVER", "YOU SCORED 150" }, Peek.Strings(screen).Skip(3));

            // The game stays started for 50 updates after the loss, and startGame turns false on
            // the 51st.
            Peek.Update(screen, 50);
            Assert.True(Peek.Field<bool>(game, "startGame"));
            Peek.Update(screen, 1);
            Assert.False(Peek.Field<bool>(game, "startGame"));
            Assert.True(screen.timepilot.endCourse);
        }
    }
}
