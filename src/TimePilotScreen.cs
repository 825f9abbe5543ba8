/*
 * Runs one game screen, holding the pilot, clouds, enemy planes, enemy bullets and bombs,
 * explosions, floating labels, the parachute and the boss plane. update steps each of them, spawns
 * planes, parachutes and the boss, and removes finished objects; Draw paints everything in layer
 * order. Hit handlers called by the flying objects award points and create explosions. They also
 * start one of two countdowns: a restart after the pilot dies, or a jump to the next year once the
 * boss falls with no enemies left. While cpt is positive, both methods only run the year-jump
 * animation and the rest of the world is frozen.
 */
using System;
using System.Collections;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Time_Pilot.FlyingObjects;
using Time_Pilot.Years;

namespace Time_Pilot
{
    class TimePilotScreen
    {

        public Score score;
        public TimePilot timepilot;
        /// <summary>
        /// Enemy bullets and bombs; update steps them and drops any that end or leave the 0..527 by
        /// 0..428 area.
        /// </summary>
        public ArrayList bullets = new ArrayList();
        private Year currentYear;
        private Color yearColor;
        private TimePilotGame theGame;
     
        private ArrayList planes = new ArrayList();
        private ArrayList explosions = new ArrayList();
        public ArrayList timedStrings = new ArrayList();

        /// <summary>
        /// Nine clouds, each given the pilot's opposite direction so they scroll against its
        /// heading.
        /// </summary>
        private Cloud[] clouds = new Cloud[9];

        /// <summary>
        /// Updates since the last plane wave, compared with the year's steps() to pace spawning.
        /// </summary>
        private int steps = 0;
        /// <summary>
        /// Limits the fire sound to one play per 11 fire calls.
        /// </summary>
        private int fireCpt = 10;
        /// <summary>
        /// Year-jump counter: set to 100 when a year is cleared and counted down by update; while
        /// it is above zero, Draw shows only the jump.
        /// </summary>
        private int cpt = 0;
        private float elaspedCounter = 0;
        /// <summary>
        /// Number of live planes, checked against maxFlyingObjects; it is decremented here when a
        /// finished plane is removed.
        /// </summary>
        public int nbFlyingObjects = 0;
        private int maxFlyingObjects = 8;
        /// <summary>
        /// startCpt counts down after the pilot is hit while ready is set; startCpt1 counts down
        /// after the boss falls while ready1 is set.
        /// </summary>
        private int startCpt;
        private int startCpt1 = 3;
        /// <summary>
        /// Enemies to shoot per year; raised by 10 each time the cycle returns to the first year.
        /// </summary>
        private int lefts = 50;
        private bool ready = false;
        private bool ready1 = false;
        private Parachute parachute = null;
        /// <summary>
        /// Updates spent without a parachute; one spawns once this passes 400.
        /// </summary>
        private int parachuteTimer = 0;
        private FinalPlane finalPlane = null;

        public TimePilotScreen(TimePilotGame game)
        {
            score = new Score();
            currentYear = new FirstYear(this);
            timepilot = new TimePilot(this);
            
            // Fixed starting layout; restart rebuilds the same nine clouds, so each life begins
            // with this background.
            clouds[0] = new Cloud(1, timepilot.oppositeDirection(), new Point(250, 100));
            clouds[1] = new Cloud(2, timepilot.oppositeDirection(), new Point(230, 220));
            clouds[6] = new Cloud(3, timepilot.oppositeDirection(), new Point(0, 0));

            clouds[3] = new Cloud(1, timepilot.oppositeDirection(), new Point(50, 300));
            clouds[4] = new Cloud(2, timepilot.oppositeDirection(), new Point(10, 100));
            clouds[7] = new Cloud(3, timepilot.oppositeDirection(), new Point(300, 300));

            clouds[2] = new Cloud(1, timepilot.oppositeDirection(), new Point(500, 300));
            clouds[5] = new Cloud(2, timepilot.oppositeDirection(), new Point(387, 400));
            clouds[8] = new Cloud(3, timepilot.oppositeDirection(), new Point(500, 470));

            currentYear.drawStartStrings();
            theGame = game;
        }

        /// <summary>
        /// Draws the flying objects
        /// </summary>
        /// <param name="spriteBatch"></param>
        public void Draw(SpriteBatch spriteBatch)
        {
            if (cpt > 0)
            {
                GamePadState pad = GamePad.GetState(PlayerIndex.One);
                // On the first jump frame the year's colour is cached, the jump sound starts and
                // the pad vibrates gently.
                if (cpt == 100)
                {
                    yearColor = currentYear.color();
                    SoundPlayer.Play("space2");
                    if (pad.IsConnected) GamePad.SetVibration(PlayerIndex.One, 0.3f, 0.3f);
                }
                // The year colour flashes white when cpt is a multiple of 3; the last frame, cpt
                // 1, is not, so the jump ends on the cached colour, and vibration stops there.
                if (cpt % 3 == 0) currentYear.setColor(Color.White);
                else currentYear.setColor(yearColor);
                // cpt * 4 runs from 400 on the first frame down to 4 on the last.
                timepilot.DrawJump(spriteBatch, theGame.getSprites(), cpt * 4);
                if (cpt == 1)
                {
                    if (pad.IsConnected) GamePad.SetVibration(PlayerIndex.One, 0.0f, 0.0f);
                }
}
            else
            {
                // Later draws land on top, so clouds cover the pilot and the score is painted over
                // everything else.
                timepilot.Draw(spriteBatch, theGame.getSprites());
                for (int i = 0; i < clouds.Length; i++)
                {
                    clouds[i].Draw(spriteBatch, theGame.getSprites());
                }
                foreach (FlyingObject bullet in bullets)
                {
                    bullet.Draw(spriteBatch, theGame.getSprites());
                }
                foreach (FlyingObject plane in planes)
                {
                    plane.Draw(spriteBatch, theGame.getSprites());
                }
                foreach (FlyingObject explosion in explosions)
                {
                    explosion.Draw(spriteBatch, theGame.getSprites());
                }
                foreach (TimedString s in timedStrings)
                {
                    s.Draw(spriteBatch, theGame.getSprites());
                }
                if (finalPlane != null)
                    finalPlane.Draw(spriteBatch, theGame.getSprites());
                if (parachute != null)
                    parachute.Draw(spriteBatch, theGame.getSprites());
                score.Draw(spriteBatch, theGame.getSprites());
            }
        }

        /// <summary>
        /// Update the screen
        /// </summary>
        /// <param name="elapsed"></param>
        public void update(float elapsed)
        {
            elaspedCounter += elapsed;

            // During the jump animation only this counter moves.
            if (cpt > 0)
            {
                cpt--;
            }
            else
            {
                // This test runs before the decrement below, so a death that sets startCpt to 50
                // restarts on the 51st update after the hit; restart clears ready, which halts the
                // countdown.
                if (startCpt == 0 && ready)
                    restart(true);
                if (ready)
                    startCpt--;
                if (ready1)
                    startCpt1--;
                // startCpt1 is decremented before this test, so starting from 3 the year advances
                // on the third update after the boss falls, adding 1500 points and one level and
                // then starting the 100-frame jump.
                if (ready1 && startCpt1 == 0)
                {
                    score.addPoints(1500);
                    score.setLevel(score.getLevel() + 1);
                    nextYear();
                    startCpt1 = 3;
                    ready1 = false;
                    cpt = 100;
                }
                
                timepilot.step();
                
                // parachuteTimer grows only while no parachute exists, so a new one arrives about
                // 400 updates after the last one fell below y 500 or was collected.
                if (parachuteTimer > 400 && parachute == null)
                {
                    parachute = new Parachute(this);
                    parachuteTimer = 0;
                }

                if (parachute != null)
                {
                    parachute.step();
                    if ( parachute.posY() > 500 )
                        parachute = null;
                }
                else
                    parachuteTimer += 1;

                

                for (int i = 0; i < clouds.Length; i++) { clouds[i].step(); }

                // Finished objects are gathered first and removed after the loop, because changing
                // an ArrayList while a foreach walks it throws an exception.
                ArrayList toDelete = new ArrayList();

                foreach (FlyingObject bullet in bullets)
                {
                    if (bullet.endCourse || bullet.posX() < 0 || bullet.posX() > 527 || bullet.posY() < 0 || bullet.posY() > 428)
                        toDelete.Add(bullet);
                    else
                        bullet.step();
                }

                foreach (FlyingObject bullet in toDelete)
                {
                    bullets.Remove(bullet);
                }

                // While there is room, a wave comes every steps() updates and asks the year for up
                // to the free slots; with 5 planes alive it asks for 8 - 5 = 3.
                if (nbFlyingObjects <= maxFlyingObjects && steps == currentYear.steps())
                {
                    currentYear.addPlane(planes, (maxFlyingObjects - nbFlyingObjects));
                    steps = 0;
                }
                else
                    steps++;

                Random r = new Random();
                foreach (FlyingObject plane in planes)
                {
                    plane.step();
                    // A plane in firing position fires with a 1% chance per update and then drops
                    // a bomb 70% of the time, which is 0.7% per update.
                    if (plane.bulletWillHit() && r.NextDouble() > 0.99)
                    {
                        plane.fire();
                        SoundPlayer.Play("MULTGUN");
                        if ( (r.NextDouble() > 0.3) )
                        {
                            plane.dropBomb();
                        }
                    }
                }

                if (parachute != null)
                {
                    // isHitBy(null) returning 1 counts as the parachute being collected: 500
                    // points and a blinking "500" label at its position.
                    if (parachute.isHitBy(null) == 1)
                    {
                        score.addPoints(500);
                        TimedString s = new TimedString("500", parachute.getPosition(), TimePilotGame.font, Color.White, true);
                        SoundPlayer.Play("zap3");
                        timedStrings.Add(s);
                        parachute = null;
                    }
                }

                // The boss appears once no enemies are left to shoot, or at level 2, whenever no
                // boss is present.
                if ((score.getLeft() == 0 && finalPlane == null) || (score.getLevel() == 2 && finalPlane == null) )
                    finalPlane = currentYear.addFinalPlane();

                if (finalPlane != null)
                {
                    // Unlike the planes, the boss tries to fire whenever bulletWillHit holds; its
                    // own fire method decides whether a new bullet is made.
                    if (finalPlane.bulletWillHit())
                        finalPlane.fire();
                    finalPlane.step();
                }

                ArrayList temp = new ArrayList();
                foreach (Explosion explosion in explosions)
                {
                    if (explosion.timeToLive > 0)
                        explosion.step();
                    else
                        temp.Add(explosion);
                }

                foreach (FlyingObject explosion in temp)
                {
                    explosions.Remove(explosion);
                }

                ArrayList objectsToDelete = new ArrayList();
                foreach (FlyingObject plane in planes)
                {
                    if (plane.endCourse)
                        objectsToDelete.Add(plane);
                }

                foreach (FlyingObject plane in objectsToDelete)
                {
                    planes.Remove(plane);
                    // Keeps nbFlyingObjects in step with the planes list, so spawning sees the
                    // right number of free slots.
                    nbFlyingObjects--;
                }


                ArrayList ss = new ArrayList();
                foreach (TimedString s in timedStrings)
                {
                    if ( s.timeToLive() > 0 )
                        s.step();
                    else
                        ss.Add(s);
                }
                foreach (TimedString s in ss)
                {
                    timedStrings.Remove(s);
                }

                elaspedCounter = 0;
            }
        }

        /// <summary>
        /// Called from TimePLiot input
        /// </summary>
        public void right()
        {
            // Clouds are redirected after each turn, so the background keeps scrolling against the
            // new heading.
            timepilot.turnClockWise();
            for (int i = 0; i < clouds.Length; i++)
                clouds[i].setDirection(timepilot.oppositeDirection());
        }

        /// <summary>
        /// Called from TimePLiot input
        /// </summary>
        public void left()
        {
            timepilot.turnCounterClockWise();
            for (int i = 0; i < clouds.Length; i++)
                clouds[i].setDirection(timepilot.oppositeDirection());
        }

        /// <summary>
        /// Called from TimePilot input, is ued for the fire sound
        /// </summary>
        public void fire()
        {
            timepilot.fire();
            // The pilot fires on every call, but the sound plays only when fireCpt reaches 0:
            // first on the 11th call, then every 11 calls.
            if (fireCpt == 0)
            {
                SoundPlayer.Play("dp_timepilot_rapidfire");
                fireCpt = 10;
            }
            else
                fireCpt--;
        }


        /// <summary>
        /// Returns the current year
        /// </summary>
        /// <returns></returns>
        public Year getYear()
        {
            return currentYear;
        }


        /// <summary>
        /// Called when a plne is hit, check if tp is hit or not
        /// </summary>
        /// <param name="bp"></param>
        /// <param name="res"></param>
        public void planeIsHit(FlyingObject bp, int res)
        {
            // res 0 means a pilot bullet downed the plane (explosion, 50 points and removeOne);
            // res 1 means the plane touched the pilot, and it explodes only if that hit counted.
            switch (res)
            {
                case 0:
                    explosions.Add(new Explosion(bp.getPosition(), "a"));
                    SoundPlayer.Play("EXPLOS");
                    bp.endCourse = true;
                    bp = null;
                    score.addPoints(50);
                    score.removeOne();
                    break;
                case 1:
                    //hit tp
                    if (tpIsHit())
                    {
                        explosions.Add(new Explosion(bp.getPosition(), "a"));
                        SoundPlayer.Play("EXPLOS");
                        bp.endCourse = true;
                        bp = null;
                    }
                    break;
                default:
                    break;
            }
            
        }

        /// <summary>
        /// If tp is hit, explodes and calls respawn
        /// </summary>
        /// <returns></returns>
        public bool tpIsHit()
        {
            // endCourse is set on the first hit, so further hits before the restart return false
            // and cannot take a second life.
            if (!timepilot.endCourse)
            {
                explosions.Add(new Explosion(new Point(244, 215), "tp"));
                GamePadState pad = GamePad.GetState(PlayerIndex.One);
                if (pad.IsConnected) GamePad.SetVibration(PlayerIndex.One, 1.0f, 1.0f);
                SoundPlayer.Play("XPLODE2");
                // Pilot bullets are cleared, a life is taken, and setting ready with startCpt 50
                // starts the countdown that update uses to call restart.
                timepilot.bullets = new ArrayList();
                score.removeLive();
                timepilot.endCourse = true;
                ready = true;
                startCpt = 50;
                // With no lives left these labels are shown, and the restart that the countdown
                // triggers ends the game through stopThatGame.
                if (score.getLives() == 0)
                {
                    timedStrings.Add(new TimedString("GAME OVER", new Point(210, 160), TimePilotGame.font, Color.Yellow, true));
                    timedStrings.Add(new TimedString("YOU SCORED " + score.getPoints(), new Point(180, 200), TimePilotGame.font, Color.Red, false));
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Called when a projectile (body oe enny bullet) is hit
        /// </summary>
        /// <param name="p"></param>
        /// <param name="res"></param>
        public void projectileIsHit( FlyingObject bomb, int res )
        {
            // Same scheme as planeIsHit for bombs and bullets, worth 10 points and without
            // removeOne.
            switch (res)
            {
                case 0:
                    explosions.Add(new Explosion(bomb.getPosition(), "a"));
                    SoundPlayer.Play("EXPLOSIN");
                    bomb.endCourse = true;
                    bomb = null; 
                    score.addPoints(10);
                    break;
                case 1:
                    //hit tp
                    if (tpIsHit())
                    {
                        explosions.Add(new Explosion(bomb.getPosition(), "a"));
                        SoundPlayer.Play("EXPLOSIN");
                        bomb.endCourse = true;
                        bomb = null;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Called when the final plane is hit
        /// </summary>
        /// <param name="bp"></param>
        /// <param name="res"></param>
        /// <param name="nbHits"></param>
        public void finalPlaneIsHit(FlyingObject bp, int res, int nbHits)
        {
            // Both offsets share one random sign, so each lies from -24 to 24 and both point the
            // same way; for example, draws of 0.4 and 0.8 with sign -1 give -10 and -20.
            Random r = new Random();
            int v = 1;
            if (r.NextDouble() > 0.5)
                v = -1;
            int val = (int)(r.NextDouble() * 25) * v;
            int val1 = (int)(r.NextDouble() * 25) * v;
            switch (res)
            {
                case 0:
                    explosions.Add(new Explosion(new Point(bp.posX() + 19 + val, bp.posY() + 19 + val1), "a"));
                    // Exactly the 45th hit destroys the boss; notDone makes sure the 1000 points
                    // are awarded only once.
                    if (nbHits == 45)
                    {
                        if (finalPlane != null)
                        {
                            if (finalPlane.notDone)
                            {
                                score.addPoints(1000);
                                finalPlane.notDone = false;
                                if (score.getLeft() > 0)
                                {
                                    TimedString s = new TimedString("1000", finalPlane.getPosition(), TimePilotGame.font, Color.White, true);
                                    timedStrings.Add(s);
                                }
                            }
                        }

                        explosions.Add(new Explosion(new Point(bp.posX() + 19, bp.posY() + 19), "l"));
                        finalPlane = null;
                        // With no enemies left the year is cleared: every bullet and plane is
                        // ended, the planes explode, and ready1 starts the countdown to nextYear.
                        if (!(score.getLeft() > 0))
                        {
                            foreach (FlyingObject fo in bullets)
                                fo.endCourse = true;
                            foreach (FlyingObject plane in planes)
                            {
                                explosions.Add(new Explosion(plane.getPosition(), "a"));
                                plane.endCourse = true;
                            }
                            ready1 = true;
                        }
                        
                    }
                    break;
                case 1:
                    //hit tp
                    if (tpIsHit())
                    {
                        explosions.Add(new Explosion(new Point(bp.posX() + 19 + val, bp.posY() + 19 + val1), "a"));
                        SoundPlayer.Play("EXPLOS");
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Restart, delete memory, reinitialize screen
        /// with start strings (if playable)
        /// </summary>
        /// <param name="s"></param>
        public void restart(bool s)
        {
            // Resets every list and counter for a fresh start; with no lives left the game is
            // stopped instead.
            if (score.getLives() > 0)
            {
                timedStrings = new ArrayList();
                planes = new ArrayList();
                explosions = new ArrayList();
                bullets = new ArrayList();
                parachuteTimer = 0;
                nbFlyingObjects = 0;
                steps = 0;
                finalPlane = null;
                parachute = null;

                timepilot.endCourse = false;
                timepilot.bullets = new ArrayList();
                timepilot.setDirection(0);

                clouds[0] = new Cloud(1, timepilot.oppositeDirection(), new Point(250, 100));
                clouds[1] = new Cloud(2, timepilot.oppositeDirection(), new Point(230, 220));
                clouds[6] = new Cloud(3, timepilot.oppositeDirection(), new Point(0, 0));

                clouds[3] = new Cloud(1, timepilot.oppositeDirection(), new Point(50, 300));
                clouds[4] = new Cloud(2, timepilot.oppositeDirection(), new Point(10, 100));
                clouds[7] = new Cloud(3, timepilot.oppositeDirection(), new Point(300, 300));

                clouds[2] = new Cloud(1, timepilot.oppositeDirection(), new Point(500, 300));
                clouds[5] = new Cloud(2, timepilot.oppositeDirection(), new Point(387, 400));
                clouds[8] = new Cloud(3, timepilot.oppositeDirection(), new Point(500, 470));

                // s is true after a death, so the start labels are shown and the full vibration
                // from tpIsHit is stopped; nextYear passes false and leaves stopping vibration to
                // the jump animation.
                if (s)
                {
                    timedStrings.Add(new TimedString("PLAYER 1", new Point(220, 160), TimePilotGame.font, Color.White, false));
                    timedStrings.Add(new TimedString("READY", new Point(230, 230), TimePilotGame.font, Color.White, false));
                    GamePadState pad = GamePad.GetState(PlayerIndex.One);
                    if (pad.IsConnected) GamePad.SetVibration(PlayerIndex.One, 0.0f, 0.0f);
                }
                ready = false;
            }
            else
            {
                theGame.stopThatGame();
            }
        }

        /// <summary>
        /// Called when the final plane fas been shot
        /// </summary>
        public void nextYear()
        {
            // Years repeat in a cycle of four by level: level 5 gives 5 % 4 = 1, the first year
            // again, and raises lefts from 50 to 60.
            switch (score.getLevel() % 4)
            {
                case 1:
                    currentYear = new FirstYear(this);
                    lefts += 10;
                    break;
                case 2:
                    currentYear = new SecondYear(this);
                    break;
                case 3:
                    currentYear = new ThirdYear(this);
                    break;
                case 0:
                    currentYear = new FourthYear(this);
                    break;
                default:
                    break;
            }
            score.setLeft(lefts);
            // restart replaces timedStrings, so drawStartStrings runs after it and anything it
            // adds there is kept.
            restart(false);
            currentYear.drawStartStrings();
        }
    }
}
