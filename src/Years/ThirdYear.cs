/*
 * Describes the 1970 stage: its color, its step target, its start captions, the spawning of
 * helicopters from a random screen edge, either alone or in squads of three, and the choice of
 * final plane. Each helicopter is added to the caller's list and counted in
 * screen.nbFlyingObjects.
 */
using System;
using System.Collections;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Time_Pilot.FlyingObjects;

namespace Time_Pilot.Years
{
    class ThirdYear : Year
    {
        private TimePilotScreen screen;
        Color col = new Color(0x9A, 0x65, 0x98);

        public ThirdYear(TimePilotScreen s)
        {
            screen = s;
        }

        public override Color color()
        {
            return col;
        }

        public override void setColor(Color c)
        {
            col = c;
        }

        public override int steps()
        {
            return 17; // Incremented by 2 at every plane killed
        }

        public override void drawStartStrings()
        {
            screen.timedStrings.Add(new TimedString("1970 A.D", new Point(220, 230), TimePilotGame.font, Color.Yellow, true));
            screen.timedStrings.Add(new TimedString("PLAYER 1", new Point(220, 160), TimePilotGame.font, Color.White, false));
            screen.timedStrings.Add(new TimedString("STAGE " + screen.score.getLevel(), new Point(220, 260), TimePilotGame.font, Color.White, false));
        }

        public override void addPlane(ArrayList planes, int nbLeft)
        {
            // Each table holds five headings for one entry edge, all pointing into the screen:
            // rightDir for the left edge, leftDir for the right edge, downDir for the top edge and
            // upDir for the bottom edge.
            int[] downDirHelicopter = { 30, 60, 90, 120, 150 };
            int[] upDirHelicopter = { 210, 240, 270, 300, 330 };
            int[] leftDirHelicopter = { 120, 150, 180, 210, 240 };
            int[] rightDirHelicopter = { 60, 30, 0, 330, 300 };
            
            Point[] leftDir = { new Point(0, 0), new Point(20, -20), new Point(20, 20) };
            Point[] rightDir = { new Point(0, 0), new Point(-20, -20), new Point(-20, 20) };
            Point[] upDir = { new Point(0, 0), new Point(-20, 20), new Point(20, 20) };
            Point[] downDir = { new Point(0, 0), new Point(-20, -20), new Point(20, -20) };

            int xHelicopter = 0;
            int yHelicopter = 0;
            int dir = 0;
            // r picks the entry edge by quarters: up to 0.25 the left edge at x -30, then the
            // right edge at x 557, the top at y -30 and the bottom at y 458, each outside the 527
            // by 428 area.
            double r = new Random().NextDouble();
            if (r <= 0.25)
            {
                xHelicopter = -30;
                // (int)(NextDouble * 10) lies in 0..9, so % 5 gives an index from 0 to 4 into the
                // five headings; 7, for instance, picks index 2, heading 0.
                dir = rightDirHelicopter[(int)(new Random().NextDouble() * 10) % 5];
            }
            else if (r > 0.25 && r <= 0.5)
            {
                xHelicopter = 557;
                dir = leftDirHelicopter[(int)(new Random().NextDouble() * 10) % 5];
            }
            else if (r > 0.5 && r <= 0.75)
            {
                yHelicopter = -30;
                dir = downDirHelicopter[(int)(new Random().NextDouble() * 10) % 5];
            }
            else if (r > 0.75 && r <= 1)
            {
                yHelicopter = 458;
                dir = upDirHelicopter[(int)(new Random().NextDouble() * 10) % 5];
            }

            // An x still at 0 means the top or bottom edge was chosen, so x is randomized in
            // 0..526. Otherwise y is randomized in 0..427 along the side edge.
            if (xHelicopter == 0)
                xHelicopter = (int)((1000 * new Random().NextDouble()) % 527);
            else
                yHelicopter = (int)((1000 * new Random().NextDouble()) % 428);
            
            // With fewer than three planes left no squad is formed, and with none left nothing is
            // spawned.
            if (nbLeft >= 3 && new Random().NextDouble() > 0.5)
            { // In case we want to add a squad of 3 helicopters (it happens only 50% of the time)
                SoundPlayer.Play("bo-ch47");
                // The edge is recognized by its fixed coordinate, which the random coordinate can
                // never equal because it is never negative and never above 526.
                if (xHelicopter == -30)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        // Each wingman sits at the leader's point minus an offset; from the left
                        // edge at y 200 this gives (-30,200), (-10,220) and (-10,180).
                        Helicopter heli = new Helicopter(dir, new Point(xHelicopter - rightDir[i].X, yHelicopter - rightDir[i].Y), screen);
                        planes.Add(heli);
                    }
                    screen.nbFlyingObjects += 3; // Need to increase the number of flying objects because they are 3 instead of 1
                }
                else if (xHelicopter == 557)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        // From the right edge the offsets place the wingmen at x 537, 20 pixels
                        // inward, one above and one below the leader.
                        Helicopter heli = new Helicopter(dir, new Point(xHelicopter - leftDir[i].X, yHelicopter - leftDir[i].Y), screen);
                        planes.Add(heli);
                    }
                    screen.nbFlyingObjects += 3;
                }
                else if (yHelicopter == -30)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        // From the top the wingmen move 20 pixels down to y -10, one on each side
                        // of the leader.
                        Helicopter heli = new Helicopter(dir, new Point(xHelicopter - downDir[i].X, yHelicopter - downDir[i].Y), screen);
                        planes.Add(heli);
                    }
                    screen.nbFlyingObjects += 3;
                }
                else if (yHelicopter == 458)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        // From the bottom they move up to y 438, again 20 pixels to each side.
                        Helicopter heli = new Helicopter(dir, new Point(xHelicopter - upDir[i].X, yHelicopter - upDir[i].Y), screen);
                        planes.Add(heli);
                    }
                    screen.nbFlyingObjects += 3;
                }
            }
            else if (nbLeft >= 1)
            { // Must be at least equal to 1
                Helicopter heli = new Helicopter(dir, new Point(xHelicopter, yHelicopter), screen);
                planes.Add(heli);
                screen.nbFlyingObjects++;
            }
        }

        public override FinalPlane addFinalPlane()
        {
            // A coin flip sends the final Banana in from the left at x -60 with heading 0, or from
            // the right at x 560 with heading 180, with y random in 0..525.
            if (new Random().NextDouble() > 0.5)
                return new Banana(0, new Point(-60, (int)(new Random().NextDouble() * 1000 % 526)), screen);
            else
                return new Banana(180, new Point(560, (int)(new Random().NextDouble() * 1000 % 526)), screen);
        }
    }
}
