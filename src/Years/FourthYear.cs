/*
 * Supplies the 1982 stage: its background colour, its opening captions and its enemy waves.
 * addPlane spawns Mirage formations just off a randomly chosen screen edge. It adds them to the
 * caller's list and raises screen.nbFlyingObjects by the same count. addFinalPlane returns a
 * Hawacs entering from the left or the right. Formation size shrinks with the number of planes the
 * caller says are still left.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using System.Collections;
using Time_Pilot.FlyingObjects;

namespace Time_Pilot.Years
{
    class FourthYear : Year
    {
        private TimePilotScreen screen;
        /// <summary>
        /// Initial background colour; the game clears the screen with it while this year is
        /// current, and setColor can replace it.
        /// </summary>
        private Color col = new Color(124,109,146);

        public FourthYear(TimePilotScreen s)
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
            return 10;
        }
        public override void drawStartStrings()
        {
            // Only the year caption passes true; the stage number is read from the score when the
            // captions are built.
            screen.timedStrings.Add(new TimedString("1982 A.D", new Point(220, 230), TimePilotGame.font, Color.Yellow, true));
            screen.timedStrings.Add(new TimedString("PLAYER 1", new Point(220, 160), TimePilotGame.font, Color.White, false));
            screen.timedStrings.Add(new TimedString("STAGE " + screen.score.getLevel(), new Point(220, 260), TimePilotGame.font, Color.White, false));
        }

        public override void addPlane(ArrayList b, int nbLeft)
        {
            // Headings per entry edge: pos for the top, pos2 for the bottom, pos3 for the right
            // and pos4 for the left, each with five choices.
            int[] pos = {30, 60, 90, 120, 150};
            int[] pos2 = {210, 240, 270, 300, 330};
            int[] pos3 = {120, 150, 180, 210, 240};
            int[] pos4 = {60, 30, 0, 330, 300};

            // Member offsets, subtracted from the leader's position; entry 0 is the leader itself.
            Point[] one = new Point[]{new Point(0,0), new Point(20,-20), new Point(20,20)};
            Point[] two = new Point[]{new Point(0,0), new Point(-20,-20), new Point(-20,20)};
            Point[] three = new Point[] { new Point(0, 0), new Point(-20, 20), new Point(20, 20) };
            Point[] four = new Point[] { new Point(0, 0), new Point(-20, -20), new Point(20, -20) };

            Point[] five = new Point[] { new Point(0, 0), new Point(20, -20), new Point(20, 20), new Point(30,-30), new Point(30,30) };
            Point[] six = new Point[] { new Point(0, 0), new Point(-20, 20), new Point(20, 20), new Point(-30,30), new Point(30,30) };
            Point[] seven = new Point[] { new Point(0, 0), new Point(-20, 20), new Point(20, 20), new Point(-30,30), new Point(30,30) };
            Point[] eight = new Point[] { new Point(0, 0), new Point(-20,-20), new Point(20, -20), new Point(-30, -30), new Point(30, -30) };

            int posX = 0;
            int posY = 0;
            int direction=0;
            double random = new Random().NextDouble();

            // One draw splits into four equal bands, one per edge; the spawn sits 30 pixels
            // outside the 527x428 screen.
            if (random <= 0.25)//left
            {
                posX = -30;
                // NextDouble times 10, modulo 5, then truncated gives an index from 0 to 4. For
                // example, 0.73 gives 7.3, then 2.3, then index 2, which is heading 0.
                direction = pos4[(int)((new Random().NextDouble() * 10) % 5)];
            }
            else if (random > 0.25 && random <= 0.5)//right
            {
                posX = 527+30;
                direction = pos3[(int)((new Random().NextDouble() * 10) % 5)];
            }
            else if (random > 0.5 && random <= 0.75)//top
            {
                posY = -30;
                direction = pos[(int)((new Random().NextDouble() * 10) % 5)];
            }
            else if (random > 0.75 && random <= 1)//bottom
            {
                posY = 428+30;
                direction = pos2[(int)((new Random().NextDouble() * 10) % 5)];
            }
            // Top and bottom leave posX at 0, so a random x is chosen; left and right get a random
            // y instead. For example, 0.9 gives 900 % 527 = 373.
            if(posX == 0)
                posX = (int)((new Random().NextDouble() * 1000) % 527.0);
            else
                posY = (int)((new Random().NextDouble() * 1000) % 428.0);

            // Five or more planes left gives a five-plane wave, three or four a three-plane wave,
            // one or two a single plane, and zero or fewer adds nothing.
            if (nbLeft >= 5)
            {
                SoundPlayer.Play("f-16");

                // The edge is recognised again from the coordinate fixed above. The random
                // coordinate lies in 0..526 or 0..427, so it never equals these edge values.
                if (posX == -30)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        // From the left edge at y = 200, offsets (20,-20) and (30,30) put members
                        // at (-50,220) and (-60,170).
                        Mirage avion = new Mirage(direction, new Point(posX - five[i].X, posY - five[i].Y), screen);
                        b.Add(avion);
                    }
                    screen.nbFlyingObjects += 5;
                }
                else if (posX == 527+30)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        Mirage avion = new Mirage(direction, new Point(posX - six[i].X, posY - six[i].Y), screen);
                        b.Add(avion);
                    }
                    screen.nbFlyingObjects += 5;
                }
                else if (posY == -30)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        Mirage avion = new Mirage(direction, new Point(posX - eight[i].X, posY - eight[i].Y), screen);
                        b.Add(avion);
                    }
                    screen.nbFlyingObjects += 5;
                }
                else if (posY == 428+30)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        Mirage avion = new Mirage(direction, new Point(posX - seven[i].X, posY - seven[i].Y), screen);
                        b.Add(avion);
                    }
                    screen.nbFlyingObjects += 5;
                }
            }
            else if (nbLeft >= 3)
            {
                if (posX == -30)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        // Three-plane waves use tables one to four. From the left, offsets
                        // (-20,-20) and (-20,20) give members at (-10, y+20) and (-10, y-20).
                        Mirage avion = new Mirage(direction, new Point(posX - two[i].X, posY - two[i].Y), screen);
                        b.Add(avion);
                    }
                    screen.nbFlyingObjects += 3;
                }
                else if (posX == 527+30)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        Mirage avion = new Mirage(direction, new Point(posX - one[i].X, posY - one[i].Y), screen);
                        b.Add(avion);
                    }
                    screen.nbFlyingObjects += 3;
                }
                else if (posY == -30)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        Mirage avion = new Mirage(direction, new Point(posX - four[i].X, posY - four[i].Y), screen);
                        b.Add(avion);
                    }
                    screen.nbFlyingObjects += 3;
                }
                else if (posY == 428+30)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        Mirage avion = new Mirage(direction, new Point(posX - three[i].X, posY - three[i].Y), screen);
                        b.Add(avion);
                    }
                    screen.nbFlyingObjects += 3;
                }
            }
            else if (nbLeft >= 1)
            {
                // A single plane sits exactly at the spawn point with the chosen heading.
                Mirage avion = new Mirage(direction, new Point(posX, posY), screen);
                b.Add(avion);
                screen.nbFlyingObjects++;
            }
        }

        public override FinalPlane addFinalPlane()
        {
            // Heading 0 starts the plane 60 pixels left of the screen, heading 180 at x = 560. Its
            // y is (NextDouble * 1000) % 526, so 0 to 525; for example, 0.6 gives 74.
            if(new Random().NextDouble() > 0.5)
                return new Hawacs(0, new Point(-60, (int)((new Random().NextDouble() * 1000) % (526))), screen);
            else
                return new Hawacs(180, new Point(527+33, (int)((new Random().NextDouble() * 1000) % (526))), screen);
        }
    }
}
