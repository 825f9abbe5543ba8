/*
 * Models the player's plane, which stays at a fixed spot while the world moves against its
 * heading, and owns the list of its bullets. fire adds a volley of three bullets under a cooldown,
 * step counts the cooldowns down and moves the bullets, and turns made right after firing also
 * bend the newest volley. Once endCourse is set, drawing, stepping and turning do nothing.
 */
using System;
using System.Collections;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Time_Pilot.FlyingObjects
{
    class TimePilot : FlyingObject
    {
        private TimePilotScreen screen;
        public ArrayList bullets = new ArrayList();
        private Rectangle[] spritesCoord = new Rectangle[12];
        /// <summary>
        /// Cap on the bullets kept; a volley is only appended freely while fewer than maxBullets -
        /// 3 are held.
        /// </summary>
        private int maxBullets = 40;
        /// <summary>
        /// hotFire is the cooldown of 8 steps between volleys. rafCount is a 3-step window after a
        /// volley during which turns bend it.
        /// </summary>
        int hotFire = 0;
        int rafCount = 0;

        public TimePilot(TimePilotScreen s)
            : base(0, 0, new Point(263, 214))
        {
            for (int i = 0; i < 12; i++)
            {
                spritesCoord[i] = new Rectangle(i * 38, 0, 38, 38);
            }
            screen = s;
        }

        public override void Draw(SpriteBatch theSpriteBatch, Texture2D texture)
        {
            if (!endCourse)
            {
                theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 38, 38), spritesCoord[((direction / 30) + 3) % 12], Color.White);
                foreach (FlyingObject fo in bullets)
                {
                    theSpriteBatch.Draw(texture, new Rectangle(fo.posX(), fo.posY(), 4, 4), new Rectangle(140, 250, 4, 4), Color.White);
                }
            }
        }

        /// <summary>
        /// Draws a fixed sprite frame in a jumpSize square whose bottom-right corner is the pilot's
        /// position.
        /// </summary>
        public void DrawJump(SpriteBatch theSpriteBatch, Texture2D texture, int jumpSize)
        {
            theSpriteBatch.Draw(texture, new Rectangle(posX() - jumpSize, posY() - jumpSize, jumpSize, jumpSize), spritesCoord[2], Color.White);
        }

        /// <summary>
        /// Heading the world moves in; for example, 90 gives 270 and 270 gives 90.
        /// </summary>
        public int oppositeDirection()
        {
            return (direction + 180) % 360;
        }

        public override void fire()
        {
            if (hotFire == 0)
            {
                rafCount = 3;
                hotFire = 8;
                TPBullet b1 = new TPBullet(this);
                TPBullet b2 = new TPBullet(this,50);
                TPBullet b3 = new TPBullet(this, 90);
                // At 37 or more bullets, the oldest half is dropped first; for example, 38 becomes
                // 19, then 22 with the new volley.
                if (bullets.Count < maxBullets - 3)
                {
                    bullets.Add(b1);
                    bullets.Add(b2);
                    bullets.Add(b3);
                }
                else if (bullets.Count > 0)
                {
                    // The oldest half of the bullets makes room for the new volley.
                    bullets.RemoveRange(0, bullets.Count / 2);
                    bullets.Add(b1);
                    bullets.Add(b2);
                    bullets.Add(b3);
                }
            }
        }

        public void isHit()
        {
            screen.tpIsHit();
        }



        /// <summary>
        /// The pilot's own position is never moved here, only its bullets and counters.
        /// </summary>
        public override void step()
        {
            if (!endCourse)
            {
                if (hotFire > 0)
                    hotFire--;
                if (rafCount > 0)
                    rafCount--;

                foreach (FlyingObject fo in bullets)
                {
                    fo.step();
                }
            }
        }

        public override void turnCounterClockWise()
        {
            if (!endCourse)
            {
                base.turnCounterClockWise();
                if (rafCount > 0)
                {
                    // Only the last three entries, the most recent volley, are turned by 10.
                    int i = 0;
                    foreach (FlyingObject fo in bullets)
                    {
                        if (i >= bullets.Count - 3)
                        {
                            fo.turnCounterClockWise(10);
                        }
                        i++;
                    }
                }
            }
        }

        public override void turnClockWise()
        {
            if (!endCourse)
            {
                base.turnClockWise();
                if (rafCount > 0)
                {
                    int i = 0;
                    foreach (FlyingObject fo in bullets)
                    {
                        if (i >= bullets.Count - 3)
                        {
                            fo.turnClockWise(10);
                        }
                        i++;
                    }
                }
            }
        }
    }
}
