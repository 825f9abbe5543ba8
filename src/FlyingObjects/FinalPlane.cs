/*
 * Base for the boss planes. The plane drifts against the pilot's heading, wraps around the screen
 * edges, fires one bullet at a time in a random direction, and reports hits to the screen. Each
 * step moves the plane, then tests it against the pilot's bullets and calls
 * screen.finalPlaneIsHit, with repeat calls that grow with the number of hits taken.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections;

namespace Time_Pilot.FlyingObjects
{
    class FinalPlane : FlyingObject
    {
        public TimePilotScreen screen;
        /// <summary>
        /// Counts the pilot bullets that have struck this plane; it is never reset here.
        /// </summary>
        private int nbHits = 0;
        public EnnemyBullet bullet = null;
        public Boolean notDone = true;

        public FinalPlane(int d, Point p, TimePilotScreen s):base(1, d, p)
        {
            screen = s;
            notDone = true;
        }

        public override void fire()
        {
            if (bullet == null || bullet.posX() < 0 || bullet.posX() > 527 || bullet.posY() < 0 || bullet.posY() > 428)
            {
                // Random angle from 0 to 359; for example, 0.8 gives 800 % 360 = 80.
                int b = (int)((new Random()).NextDouble() * 1000 % 360);
                bullet = new EnnemyBullet(this, b, screen.timepilot, 30, 25, 4);
                screen.bullets.Add(bullet);
            }
        }

        public override void step()
        {
            //Wrap around horizontally
            if (posX() < -100)
                position.X = 580;
            else if (posX() > 580)
                position.X = -100;


            //Wrap around vertically
            if (posY() < -100)
                position.Y = 448;
            else if (posY() > 448)
                position.Y = -100;
            else
            {
                //Else move in curr. dir
                base.step();
                position.X += (int)(Math.Cos(rad(screen.timepilot.oppositeDirection())) * (3 + speed));
                position.Y += (int)(Math.Sin(rad(screen.timepilot.oppositeDirection())) * (3 + speed));
            }
            int valIsHit;
            //Collide detection
            if ((valIsHit = isHitBy(screen.timepilot.bullets)) <= 1)
            {
                screen.finalPlaneIsHit(this,valIsHit, nbHits);
            }
            // Every 6 hits add one extra zero-valued report per step; for example, after 13 hits
            // two extra calls are made each step.
            for (int j = 0; j < (nbHits/6); j++)
            {
                screen.finalPlaneIsHit(this, 0, nbHits);
            }
        }

        /// <summary>
        /// Returns 0 when a pilot bullet struck, taking at most one bullet per call because of the
        /// break. Returns 1 when the plane overlaps the pilot's centre at (244, 195), and 2
        /// otherwise.
        /// </summary>
        public override int isHitBy(ArrayList bullets)
        {
            ArrayList toRemove = new ArrayList();
            foreach(FlyingObject b in bullets)
            {
                if(Math.Abs(position.X - b.posX()) < 25 && Math.Abs(position.Y - b.posY()) < 19)
                {
                    toRemove.Add(b);
                    nbHits++;
                    break;
                }
            }
            foreach (FlyingObject b in toRemove)
            {
                bullets.Remove(b);
            }
            // One bullet counts as one hit, and it is used up.
            if (toRemove.Count > 0)
                return 0;
            if (Math.Abs(position.X - 244) < 50 && Math.Abs(position.Y - 195) < 22)
            {
                return 1;
            }
            return 2;
        }

        public override Boolean bulletWillHit()
        {
            return true;
        }
    }
}
