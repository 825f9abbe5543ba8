/*
 * Runs one slow enemy helicopter: a random 30-degree turn every 26th step, wrap-around 100 pixels
 * beyond the screen, movement along its heading plus a drift opposite the player's heading, and
 * hit reports to the screen. Its gun and its missile launcher each allow one live projectile, and
 * a new one is made once that projectile leaves the 0..527 by 0..428 area.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Time_Pilot.Years;

namespace Time_Pilot.FlyingObjects
{
    class Helicopter : FlyingObject
    {
        private TimePilot tp;
        private TimePilotScreen screen;
        private EnnemyBullet bullet = null;
        private Missile missile = null;
        private int timeCounter = 0;
        private Rectangle[] spritesCoord = new Rectangle[12];
        public Helicopter(int d, Point p, TimePilotScreen s) : base(1, d, p) // Low speed
        {
            tp = s.timepilot;
            screen = s;
            for (int i = 0; i < 12; i++)
                spritesCoord[i] = new Rectangle(i * 38, 152, 38, 38);
        }

        public override void step()
        {
            if (timeCounter == 25)
            {
                if (new Random().NextDouble() > 0.5)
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

            // A Y wrap skips this step's movement and hit test; an X wrap does not.
            if (position.Y < -100)
                position.Y = 448;
            else if (position.Y > 448)
                position.Y = -100;
            else
            {
                base.step();
                position.X += (int)(Math.Cos(rad(tp.oppositeDirection())) * (3 + speed));
                position.Y += (int)(Math.Sin(rad(tp.oppositeDirection())) * (3 + speed));
                int valIsHit;
                // A 0 means a player bullet struck and was removed from tp.bullets, and 1 means
                // the helicopter touched the player. A 2, no contact, is ignored.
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
                bullet = new EnnemyBullet(this, tp, 6);
                screen.bullets.Add(bullet);
            }
        }

        public override void dropBomb()
        {
            // Like the bullet, the old missile must be off-screen on either axis before a new one
            // is dropped.
            if (missile == null || ((missile.posX() < 0 || missile.posX() > 527) || (missile.posY() < 0 || missile.posY() > 428)))
            {
                // The missile starts at a copy of the helicopter's position and takes the
                // helicopter's current heading.
                missile = new Missile(new Point(position.X, position.Y), direction, screen);
                screen.bullets.Add(missile);
                SoundPlayer.Play("missile");
            }
        }

        public override void Draw(SpriteBatch theSpriteBatch, Texture2D texture)
        {
            // The frame index (direction / 30 + 3) % 12 maps heading 90 to frame 6 and heading 330
            // to (11+3)%12 = 2.
            theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 38, 38), spritesCoord[(direction / 30 + 3) % 12], Color.White);
        }
    }
}
