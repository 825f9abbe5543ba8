/*
 * Defines a boss plane that shares FinalPlane's movement and hit handling but draws a 76-pixel
 * sprite chosen by heading and fires faster bullets. Heading 0 picks one sprite, and any other
 * heading picks the second.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Time_Pilot.FlyingObjects
{
    class B52 : FinalPlane
    {
        private Rectangle bLeft = new Rectangle(304, 342, 76, 76);
        private Rectangle bRight = new Rectangle(380, 342, 76, 76);

        public B52(int d, Point p, TimePilotScreen s)
            :base(d, p, s)
        { }

        public override void Draw(SpriteBatch theSpriteBatch, Texture2D texture)
        {
            if (getDirection() == 0)
                theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 76, 76), bLeft, Color.White);
            else
                theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 76, 76), bRight, Color.White);

        }

        public override void fire()
        {
            // Only one bullet is live at a time: a new one is made when none exists or the last
            // one has left the 0..527 by 0..428 area.
            if (bullet == null || bullet.posX() < 0 || bullet.posX() > 527 || bullet.posY() < 0 || bullet.posY() > 428)
            {
                int b = (int)((new Random()).NextDouble() * 1000 % 360);
                bullet = new EnnemyBullet(this, b, screen.timepilot, 30, 25, 7);
                screen.bullets.Add(bullet);
            }
        }

    }
}
