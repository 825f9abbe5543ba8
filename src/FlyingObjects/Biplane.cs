/*
 * Moves one enemy biplane each frame: it turns at random, wraps past the screen edges and drifts
 * against the player's heading, then reports hits to the screen. Firing and bombing each keep one
 * live projectile, and a new one is made only after that projectile leaves the 0..527 by 0..428
 * area.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Time_Pilot.FlyingObjects
{
    class Biplane : FlyingObject
    {
        private TimePilot tp;
        private TimePilotScreen screen;
        private EnnemyBullet bullet = null;
        private ManualBomb bomb = null;
        private int timeCounter = 0;
        private Rectangle[] spritesCoord = new Rectangle[12];

        public Biplane(int d, Point p, TimePilotScreen s) : base(1, d, p)
        {
            tp = s.timepilot;
            screen = s;
            for (int i = 0; i < 12; i++)
                spritesCoord[i] = new Rectangle(i * 38, 38, 38, 38);
        }

        public override void step()
        {
            Random r = new Random();
            // The counter runs from 0 to 17, so a random 30-degree turn comes every 18th step.
            if (timeCounter == 17)
            {
                if (r.NextDouble() > 0.5)
                    turnClockWise();
                else
                    turnCounterClockWise();

                timeCounter = 0;
            }
            else
                timeCounter++;

            if (position.X < -100)
                position.X = 547;
            else if (position.X > 547)
                position.X = -100;

            // When Y has just wrapped, this step skips movement and the hit test; an X wrap alone
            // does not skip them.
            if (position.Y < -100)
                position.Y = 448;
            else if (position.Y > 448)
                position.Y = -100;
            else
            {
                base.step();
                // base.step has already moved 3 pixels (2 + speed) along the plane's own heading;
                // this adds up to 4 more along the opposite of the player's heading.
                position.X += (int)(Math.Cos(rad(tp.oppositeDirection())) * (3 + speed));
                position.Y += (int)(Math.Sin(rad(tp.oppositeDirection())) * (3 + speed));
                int valIsHit;
                // isHitBy gives 0 for a hit by a player bullet, 1 for touching the player and 2
                // otherwise, so only 0 and 1 reach the screen.
                if ((valIsHit = isHitBy(tp.bullets)) <= 1)
                {
                    screen.planeIsHit(this, valIsHit);
                }
            }
        }

        public override void fire()
        {
            if (bullet == null || bullet.posX() < 0 || bullet.posX() > 527 || bullet.posY() < 0 || bullet.posY() > 428)
            {
                bullet = new EnnemyBullet(this, tp, 4);
                screen.bullets.Add(bullet);
            }
        }

        public override void dropBomb()
        {
            // The old bomb must be off-screen on either axis before a new one is dropped.
            if (bomb == null || ((bomb.posX() < 0 || bomb.posX() > 527) || (bomb.posY() < 0 || bomb.posY() > 428)))
            {
                bomb = new ManualBomb(new Point(position.X, position.Y), tp, screen);
                screen.bullets.Add(bomb);
                SoundPlayer.Play("BOMB");
            }
        }

        public override void Draw(SpriteBatch theSpriteBatch, Texture2D texture)
        {
            // The sprite is drawn up and to the left of position, so position is its bottom-right
            // corner. Heading 0 picks frame 3, and heading 270 picks (9+3)%12 = 0.
            theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 38, 38), spritesCoord[(direction / 30 + 3) % 12], Color.White);
        }
    }
}
