/*
 * Defines a boss plane that reuses FinalPlane's movement and hit handling, fires faster bullets,
 * and alternates between two animation frames while drawing. The frame state lives in flag and cpt
 * and advances inside Draw, so the animation speed follows the draw rate, not step.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Time_Pilot.FlyingObjects
{
    class Hawacs : FinalPlane
    {
        private Rectangle[] hawacs = {
                    new Rectangle(0,494, 76, 76),
                    new Rectangle(76,494,76,76),
                    new Rectangle(152, 494, 76, 76),
                    new Rectangle(228, 494, 76, 76)
                };
        /// <summary>
        /// flag selects the frame (0 or 1). cpt counts the draws left before switching, from 3 down
        /// to 0, so each frame lasts four draws.
        /// </summary>
        private int flag = 0;
        private int cpt = 3;

        public Hawacs(int d, Point p, TimePilotScreen s)
            : base(d, p, s)
        { }

        public override void Draw(SpriteBatch theSpriteBatch, Texture2D texture)
        {
            if (flag == 0) //frame 1
            {
                // Heading 0 uses the first sprite of the pair, and any other heading uses the
                // second.
                if (getDirection() == 0)
                    theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 76, 76), hawacs[0], Color.White);
                else
                    theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 76, 76), hawacs[1], Color.White);
                if (cpt == 0)
                {
                    flag = 1;
                    cpt = 3;
                }
                else
                    cpt--;
            }
            else if (flag == 1)//frame 2
            {
                if (getDirection() == 0)
                    theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 76, 76), hawacs[2], Color.White);
                else
                    theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 76, 76), hawacs[3], Color.White);
                if (cpt == 0)
                {
                    flag = 0;
                    cpt = 3;
                }
                else
                    cpt--;
            }
        }

        public override void fire()
        {
            if (bullet == null || bullet.posX() < 0 || bullet.posX() > 527 || bullet.posY() < 0 || bullet.posY() > 428)
            {
                // Random angle from 0 to 359. The bullet starts 30 pixels right of and 25 below
                // the usual spawn point and moves at speed 7.
                int b = (int)((new Random()).NextDouble() * 1000 % 360);
                bullet = new EnnemyBullet(this, b, screen.timepilot, 30, 25, 7);
                screen.bullets.Add(bullet);
            }
        }
    }
}
