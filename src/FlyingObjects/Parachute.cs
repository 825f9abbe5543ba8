/*
 * Drops a parachute from a random point on the top edge. It sways between headings 80, 90 and 100
 * degrees while drifting against the player's heading, and its hit test ignores bullets and only
 * detects touching the player.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Time_Pilot.FlyingObjects
{
    class Parachute : FlyingObject
    {
        private TimePilotScreen screen;
        private int timeCounter = 0;
        private Rectangle[] spritesCoord;

        /// <summary>
        /// Speed 0 and heading 90 make it fall straight down at 2 pixels a step. The starting X is
        /// a random value in 0..526.
        /// </summary>
        public Parachute(TimePilotScreen s) : base(0, 90, new Point((int)(new Random().NextDouble() * 1000 % 527), 0))
        {
            screen = s;
            spritesCoord = new Rectangle[3];
            for (int i = 0; i < 3; i++)
                spritesCoord[i] = new Rectangle(38 + i * 38, 267, 38, 38);
        }

        public override void step()
        {
            if (timeCounter == 10)
            {
                // Every 11th step it swings 10 degrees, from 90 to 80 or 100 at random, and
                // otherwise back to 90, so the heading never leaves 80..100.
                if (direction == 90)
                {
                    if (new Random().NextDouble() > 0.5)
                        turnCounterClockWise(10);
                    else
                        turnClockWise(10);
                }
                else if (direction > 90)
                    turnClockWise(10);
                else if (direction < 90)
                    turnCounterClockWise(10);
                
                timeCounter = 0;
            }
            else
                timeCounter++;

            base.step();
            // Here the cast covers the whole sum, so with speed 0 the drift is the truncated
            // 4-pixel component.
            position.X += (int)(Math.Cos(rad(screen.timepilot.oppositeDirection())) * 4 + speed);
            position.Y += (int)(Math.Sin(rad(screen.timepilot.oppositeDirection())) * 4 + speed);
        }

        public override int isHitBy(System.Collections.ArrayList bullets)
        {
            // The player sits at 244,195, and the sprite center is 19 pixels up and left of
            // position; the margin is 10 pixels, narrower than the 22 used for planes.
            if (Math.Abs(position.X - 19 - 244) < 10 && Math.Abs(position.Y - 19 - 195) < 10)
            { // In case the plane has hit the player
                return 1;
            }
            else
                return 2;
        }

        public override void Draw(SpriteBatch theSpriteBatch, Texture2D texture)
        {
            // Nothing is drawn once speed is nonzero. Frame 0 is the straight drop, frame 1 is for
            // headings above 90 and frame 2 for headings below it.
            if (getSpeed() == 0)
            {
                if (direction == 90)
                    theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 38, 38), spritesCoord[0], Color.White);
                else if (direction > 90)
                    theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 38, 38), spritesCoord[1], Color.White);
                else if (direction < 90)
                    theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 38, 38), spritesCoord[2], Color.White);
            }
        }
    }
}
