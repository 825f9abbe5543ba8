using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using System.Collections;

namespace Time_Pilot.FlyingObjects
{
    // Class representing a basic flying object. This class is the root of
    // all other flying objects. All flying objects have a speed, a direction
    // and a position. This class also provides basic accessors for these attributes.
    class FlyingObject
    {
        protected int speed; // Speed of the object
        protected int direction; // Direction followed by the object (between 0 and 360 degrees)
        protected Point position; // The position (x and y) of the object
        public bool endCourse = false;

        public FlyingObject()
        {
            speed = 0;
            direction = 0;
            position = new Point(0, 0);
        }

        public FlyingObject(int s, int d, Point p)
        {
            speed = s;
            direction = d;
            position = p;
        }

        public virtual void Draw(SpriteBatch spriteBatch, Texture2D texture) { }

        public void setSpeed(int s)
        {
            speed = s;
        }

        public int getSpeed()
        {
            return speed;
        }

        public void setDirection(int d)
        {
            direction = d;
        }

        public int getDirection()
        {
            return direction;
        }

        public void setPosition(Point p)
        {
            position = p;
        }

        public Point getPosition()
        {
            return position;
        }

        // Allows the plane to turn counter clock wise of 30 degrees
        public virtual void turnCounterClockWise()
        {
            // Wraps past 330 back to 0, so a heading that starts in [0, 359] stays there.
            direction = (direction + 30) % 360;
        }

        // Allows the plane to turn clock wise of 30 degrees
        public virtual void turnClockWise()
        {
            // C# % keeps the sign of the dividend, so (0 - 30) % 360 would give -30. Zero is
            // therefore mapped to 330 by hand.
            if (direction == 0)
                direction = 330;
            else
                direction = (direction - 30) % 360;
        }

        public void turnCounterClockWise(int d)
        {
            direction = (direction + d) % 360;
        }

        public void turnClockWise(int d)
        {
            // Adding 360 before the second modulo keeps the result in [0, 359] for any d. For
            // example, direction 5 and d 10 give (-5 + 360) % 360 = 355.
            direction = ((direction - d) % 360 + 360) % 360;
        }

        // Converts degree to radian
        public double rad(int d)
        {
            return Math.PI * d / 180;
        }

        // Makes the object go one step forward (following the rule this.speed + 2)
        public virtual void step() 
        {
            // Moves 2 + speed pixels along the heading. Screen Y grows downward, so 90 degrees
            // moves down. The cast truncates toward zero: speed 0 at 45 degrees gives 1.41, which
            // becomes 1 on each axis.
            position.X += (int)(Math.Cos(rad(direction)) * (2 + speed));
            position.Y += (int)(Math.Sin(rad(direction)) * (2 + speed));
        }

        # region Accessors
        public Point pos()
        {
            return position;
        }

        public int posX()
        {
            return position.X;
        }

        public int posY()
        {
            return position.Y;
        }
        # endregion

        /// <summary>
        /// Returns 0 if any bullet hit, 1 if the object touches the player, and 2 otherwise. A
        /// bullet hit takes precedence over touching the player.
        /// </summary>
        public virtual int isHitBy(ArrayList bullets)
        {
            ArrayList bulletsHit = new ArrayList();

            foreach (FlyingObject bullet in bullets) // Goes through all bullets present on screen
            {
                // Sprites are drawn from position - 38 to position, so position - 19 is the sprite
                // centre. A hit is a 30x30 box around it.
                if (Math.Abs(position.X - 19 - bullet.posX()) < 15 && Math.Abs(position.Y - 19 - bullet.posY()) < 15)
                { // In case the bullet hit the plane
                    bulletsHit.Add(bullet);
                }
            }

            // Removal happens in a second pass because removing from an ArrayList inside its own
            // foreach throws. Every bullet that hit is consumed.
            foreach (FlyingObject bullet in bulletsHit)
            {
                bullets.Remove(bullet);
            }

            if (bulletsHit.Count > 0) // If a bullet has hit, we return 0
            {
                return 0;
            }
            else if (Math.Abs(position.X - 19 - 244) < 22 && Math.Abs(position.Y - 19 - 195) < 22)
            { // In case the plane has hit the player
                return 1;
            }
            else
                return 2;
        }

        /// <summary>
        /// Samples 12 points, 10 px apart (120 px in all), along the heading. Returns true if any
        /// of them falls inside a fixed box around the player point.
        /// </summary>
        public virtual bool bulletWillHit()
        {
            int tpX = position.X;
            int tpY = position.Y;
            for (int i = 0; i < 12; i++)
            {
                tpX += (int)(Math.Cos(rad(direction)) * 10);
                tpY += (int)(Math.Sin(rad(direction)) * 10);

                if (tpX > 180 && tpX < 300 && tpY > 135 && tpY < 275)
                    return true;
            }
            return false;
        }

        public virtual void fire() {}

        public virtual void dropBomb() { }
    }
}
