/*
 * Models an enemy shot that spawns near its shooter, moves each step, drifts against the pilot's
 * heading, and reports a hit to the pilot when it reaches the pilot's drawn centre. The three
 * constructors differ only in the extra spawn offset and in whether the flight direction comes
 * from the shooter or is passed in.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Time_Pilot.FlyingObjects
{
    class EnnemyBullet : FlyingObject
    {
        TimePilot timePilot;

        public EnnemyBullet(FlyingObject b, TimePilot tp, int speed)
            : base(speed, b.getDirection(), new Point((int)(b.posX() - 19 + 10 * Math.Cos(b.getDirection() * Math.PI / 180)), (int)(b.posY() - 19 + 10 * Math.Sin(b.getDirection() * Math.PI / 180))))
        {
            timePilot = tp;
        }

        public EnnemyBullet(FlyingObject b, TimePilot tp, int xRel, int yRel, int speed)
            : base(speed, b.getDirection(), new Point((int)(b.posX() - 19 + xRel + 10 * Math.Cos(b.getDirection() * Math.PI / 180)), (int)(b.posY() - 19 + yRel + 10 * Math.Sin(b.getDirection() * Math.PI / 180))))
        {
            timePilot = tp;
        }

        /// <summary>
        /// The flight direction is dir, yet the 10-pixel lead offset still follows the shooter's
        /// own heading.
        /// </summary>
        public EnnemyBullet(FlyingObject b, int dir, TimePilot tp, int xRel, int yRel, int speed)
            : base(speed, dir, new Point((int)(b.posX() - 19 + xRel + 10 * Math.Cos(b.getDirection() * Math.PI / 180)), (int)(b.posY() - 19 + yRel + 10 * Math.Sin(b.getDirection() * Math.PI / 180))))
        {
            timePilot = tp;
        }



        public override void step()
        {
            base.step();
            position.X += (int)(Math.Cos(rad(timePilot.oppositeDirection())) * 4);
            position.Y += (int)(Math.Sin(rad(timePilot.oppositeDirection())) * 4);
            // (244, 195) is the centre of the 38-pixel square the pilot is drawn in from its fixed
            // spot (263, 214). Coming within 12 pixels on both axes counts as a hit and ends the
            // bullet.
            if (Math.Abs(position.X - 244) < 12 && Math.Abs(position.Y - 195) < 12)
            {
                timePilot.isHit();
                endCourse = true;
            }
        }

        public override void Draw(SpriteBatch theSpriteBatch, Texture2D texture)
        {
            theSpriteBatch.Draw(texture, new Rectangle(position.X, position.Y, 4, 4), new Rectangle(140, 250, 4, 4), Color.Yellow);
        }
    }
}
