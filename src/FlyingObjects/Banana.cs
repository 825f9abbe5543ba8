/*
 * Draws a boss-type plane and fires its bullets. The plane animates by swapping between two sprite
 * poses, changing every four draw calls. It fires one enemy bullet at a time into the screen's
 * shared bullet list, where the screen steps the bullet and removes it.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Time_Pilot.FlyingObjects;

namespace Time_Pilot.FlyingObjects
{
    class Banana : FinalPlane
    {
        /// <summary>
        /// Source rectangles in the sprite sheet: indices 0 and 1 hold the first pose and 2 and 3
        /// the second, and within each pair direction 0 picks the even index.
        /// </summary>
        Rectangle[] bananas = new Rectangle[]{
            new Rectangle(152,266,76,76), //right 1
            new Rectangle(228,266,76,76), //left 1
            new Rectangle(304,266,76,76), //right 2
            new Rectangle(380,266,76,76)  //left 2
	    };

        /// <summary>
        /// flag selects the pose (0 or 1) and cpt counts the draw calls left before switching, so
        /// each pose lasts four calls (cpt 3, 2, 1, 0).
        /// </summary>
        private int flag = 0;
        private int cpt = 3;

        public Banana(int d, Point p, TimePilotScreen s)
            : base(d, p, s)
        {
        }

        public override void Draw(SpriteBatch theSpriteBatch, Texture2D texture)
        {
            if (flag == 0)
            {
                // The 76-pixel frame is moved back by half its size, so it is centred on the
                // plane's position.
                if (getDirection() == 0)
                    theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 76, 76), bananas[0], Color.White);
                else
                    theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 76, 76), bananas[1], Color.White);

                if (cpt == 0)
                {
                    flag = 1;
                    cpt = 3;
                }
                else
                    cpt--;
            }
            else if (flag == 1)
            {
                if (getDirection() == 0)
                    theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 76, 76), bananas[2], Color.White);
                else
                    theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 76, 76), bananas[3], Color.White);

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
            // Only one bullet is in flight at a time: a new one is made when there is none or the
            // last one has left the 0..527 by 0..428 area, the same bounds the screen uses to
            // remove bullets.
            if (bullet == null || bullet.posX() < 0 || bullet.posX() > 527 || bullet.posY() < 0 || bullet.posY() > 428)
            {
                Random r = new Random();
                // Scaling to 0..1000 and taking the remainder by 360 gives a whole-degree
                // direction from 0 to 359.
                int dir = (int)((r.NextDouble() * 1000) % 360);
                bullet = new EnnemyBullet(this, dir, screen.timepilot, 30, 25, 7);
                screen.bullets.Add(bullet);
            }
        }
    }
}
