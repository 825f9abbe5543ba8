/*
 * Models a common enemy plane that turns randomly, drifts against the pilot's heading, wraps
 * around the screen, and reports hits to the screen. step handles turning, wrapping, movement and
 * collision in that order, and fire keeps at most one live bullet.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Time_Pilot.FlyingObjects
{
    class Spitfire : FlyingObject
    {

        private TimePilotScreen screen;
        private TimePilot tp;
        private EnnemyBullet bullet = null;
        /// <summary>
        /// Counts the steps since the last random turn. At 17 the plane turns and the count
        /// restarts, so a turn comes every 18 steps.
        /// </summary>
        private int timeCounter = 0;
        private Rectangle[] spritesCoord = new Rectangle[12];


        public Spitfire(int d, Point p, TimePilotScreen s)
            : base(1, d, p)
        {
            tp = s.timepilot;
            screen = s;
            for (int i = 0; i < 12; i++)
            {
                spritesCoord[i] = new Rectangle(i * 38, 76, 38, 38);
            }
        }

        public override void step()
        {
            if (timeCounter == 17)
            {
                if (new Random().NextDouble() > 0.5)
                    turnClockWise();
                else
                    turnCounterClockWise();
                timeCounter = 0;
            }
            else
                timeCounter++;
            //Wrap around horizontally
            if (position.X < -100)
                position.X = 547;
            else if (position.X > 547)
                position.X = -100;


            //Wrap around vertically
            if (position.Y < -100)
                position.Y = 448;
            else if (position.Y > 448)
                position.Y = -100;
            else
            {
                //Else move in curr. dir
                base.step();
                position.X += (int)(Math.Cos(rad(tp.oppositeDirection())) * (3 + speed));
                position.Y += (int)(Math.Sin(rad(tp.oppositeDirection())) * (3 + speed));
                // Collision is only tested on steps where no vertical wrap happened; a result of 0
                // or 1 is passed to planeIsHit.
                int valIsHit;
                //Collide detection
                if ((valIsHit =isHitBy(tp.bullets)) <= 1)
                {
                    screen.planeIsHit(this,valIsHit);
                }
            }

        }

        public override void fire()
        {
            if (bullet == null || bullet.posX() < 0 || bullet.posX() > 527 || bullet.posY() < 0 || bullet.posY() > 428)
            {
                // This shot flies along the plane's own heading at speed 7, with no extra offset.
                bullet = new EnnemyBullet(this, tp, 7);
                screen.bullets.Add(bullet);
            }
        }


        public override void Draw(SpriteBatch theSpriteBatch, Texture2D texture)
        {
            // Sprite index is ((direction / 30) + 3) % 12: heading 0 gives 3, 90 gives 6, and 270
            // gives 0.
            theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 38, 38), spritesCoord[((direction / 30) + 3) % 12], Color.White);

        }
    }
}
