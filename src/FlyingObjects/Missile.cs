/*
 * Flies a missile that circles in one randomly chosen sense, turning 2 degrees each step, while
 * drifting against the player's heading. It reports player-bullet hits or a collision with the
 * player to the screen as a projectile.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Time_Pilot.FlyingObjects
{
    class Missile : FlyingObject
    {
        private TimePilot tp;
        private TimePilotScreen screen;
        private bool ccw = false;
        private Rectangle[] spritesCoord = new Rectangle[12];

        public Missile(Point p, int dir, TimePilotScreen s) : base(4, 210, p)
        {
            screen = s;
            tp = screen.timepilot;
            // The 210 heading passed to the base constructor is replaced here by the launcher's
            // heading.
            direction = dir;
            
            if (new Random().NextDouble() > 0.5)
                ccw = true;

            for (int i = 0; i < 12; ++i)
                spritesCoord[i] = new Rectangle(i * 38, 418, 38, 38);
        }

        public override void step()
        {
            if (ccw)
                turnCounterClockWise(2);
            else
                turnClockWise(2);

            base.step();
            // base.step moves the missile 6 pixels (2 + speed 4) along its own heading, but this
            // drift uses speed alone, which is 4 pixels.
            position.X += (int)(Math.Cos(rad(tp.oppositeDirection())) * speed);
            position.Y += (int)(Math.Sin(rad(tp.oppositeDirection())) * speed);

            int valIsHit;
            if ((valIsHit = isHitBy(tp.bullets)) <= 1)
            {
                screen.projectileIsHit(this, valIsHit);
            }
        }

        public override void Draw(SpriteBatch theSpriteBatch, Texture2D texture)
        {
            theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 38, 38), spritesCoord[(direction / 30 + 3) % 12], Color.White);
        }
    }
}
