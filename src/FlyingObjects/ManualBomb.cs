/*
 * A bomb that curves as it falls and drifts with the scrolling background. The constructor picks a
 * turning sense at random, and each update step turns the bomb, moves it and checks whether a
 * pilot bullet or the pilot hit it. Any hit is reported to the screen. Draw picks the sprite that
 * matches the turning sense.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using XNAExtras;

namespace Time_Pilot.FlyingObjects
{
    class ManualBomb : FlyingObject
    {
        private TimePilot timePilot;
        private TimePilotScreen screen;
        /// <summary>
        /// Chosen once at construction with even odds; a counter-clockwise bomb also starts at
        /// direction 330.
        /// </summary>
        private bool ccw = false;

        Rectangle[] spritesCoord = new Rectangle[]{
            new Rectangle(228,190,38,38),
            new Rectangle(266,190,38,38),
        };

        public ManualBomb(Point p, TimePilot t, TimePilotScreen s)
            : base(4, 210, p)
        {
            timePilot = t;
            screen = s;
            Random r = new Random();
            if (r.NextDouble() > 0.5)
            {
                ccw = true;
                direction = 330;
            }
        }

        /// <summary>
        /// Most important method of the class
        /// Step rotates the bomb if ccw or cw
        /// Moves it along with the scrolling and checks if it is hit
        /// </summary>
        public override void step()
        {
            // Turning stops once direction is exactly 90, after which each step only moves the
            // bomb.
            if (this.direction != 90)
            {
                if (ccw)
                    turnCounterClockWise(3);
                else
                    turnClockWise(3);
            }
            base.step();
            // Adds a scroll offset along the pilot's opposite heading, the same direction the
            // screen gives the clouds, so the bomb keeps its place against the background.
            this.position.X += (int)(System.Math.Cos(rad(timePilot.oppositeDirection())) * speed);
            this.position.Y += (int)(System.Math.Sin(rad(timePilot.oppositeDirection())) * speed);
            int valIsHit;
            // Results 0 and 1 go to projectileIsHit, which treats 0 as shot down for 10 points and
            // 1 as a hit on the pilot.
            if ( (valIsHit = isHitBy(timePilot.bullets)) <= 1 )
                screen.projectileIsHit(this, valIsHit);
        }

        public override void Draw(SpriteBatch theSpriteBatch, Texture2D texture)
        {
            if ( ccw )
                theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 38, 38), spritesCoord[1], Color.White);
            else
            theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 38, 38), spritesCoord[0], Color.White);
        }
    }
}
