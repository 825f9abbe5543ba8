/*
 * Level settings for the 1910 stage: its background colour, its intro strings, and how biplane
 * waves and the closing zeppelin are spawned. addPlane picks a random screen edge, a heading from
 * that edge's table and a spot along the edge. It then adds a formation of 5, 3 or 1 biplanes to
 * the caller's list, depending on how many planes remain, and raises screen.nbFlyingObjects by the
 * same count. The year keeps no state beyond the shared screen and a colour that setColor can
 * replace.
 */
using System;
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Time_Pilot.FlyingObjects;

namespace Time_Pilot.Years
{
    class FirstYear: Year
    {
        TimePilotScreen screen;

        /// <summary>
        /// Returned by color and overwritten by setColor; it starts as the blue set here.
        /// </summary>
        private Color col = new Color(6, 104, 170);
        public FirstYear(TimePilotScreen s)
        {
            this.screen = s;
        }

        public override Color color()
        {
            return col;
        }

        public override int steps()
        {
            return 30;
        }

        public override void drawStartStrings() {
            screen.timedStrings.Add(new TimedString("1910 A.D", new Point(220, 230), TimePilotGame.font, Color.Yellow, true));
            screen.timedStrings.Add(new TimedString("PLAYER 1", new Point (220, 160), TimePilotGame.font, Color.White, false));
            // The stage number is read from the score when the strings are created, not when they
            // are drawn.
            screen.timedStrings.Add(new TimedString("STAGE " + screen.score.getLevel(), new Point (220, 260), TimePilotGame.font, Color.White, false));
        }

        public override void addPlane(ArrayList b, int nbLeft)
        {
            // Heading tables with five angles each, one per entry edge: coord2 for the top, coord
            // for the bottom, coord3 for the right and coord4 for the left.
            int[] coord2 = { 30, 60, 90, 120, 150 };
            int[] coord = { 210, 240, 270, 300, 330 };

            int[] coord3 = { 120, 150, 180, 210, 240 };
            int[] coord4 = { 60, 30, 0, 330, 300 };

            // Formation offsets are subtracted from the leader's point, so on the left edge place5
            // (five planes) or place (three) puts the followers further left, behind the leader;
            // place7 and place3 serve the right edge, place6 and place4 the top, and place8 and
            // place2 the bottom.
            Point[] place3 = new Point[] { new Point(0, 0), new Point(20, -20), new Point(20, 20) };
            Point[] place = new Point[] { new Point(0, 0), new Point(-20, -20), new Point(-20, 20) };

            Point[] place2 = new Point[] { new Point(0, 0), new Point(-20, 20), new Point(20, 20) };
            Point[] place4 = new Point[] { new Point(0, 0), new Point(-20, -20), new Point(20, -20) };

            Point[] place5 = new Point[] { new Point(0, 0), new Point(20, -20), new Point(20, 20), new Point(30, -30), new Point(30, 30) };
            Point[] place7 = new Point[] { new Point(0, 0), new Point(-20, 20), new Point(20, 20), new Point(-30, 30), new Point(30, 30)  };

            Point[] place8 = new Point[] { new Point(0, 0), new Point(-20, 20), new Point(20, 20), new Point(-30, 30), new Point(30, 30) };
            Point[] place6 = new Point[] { new Point(0, 0), new Point(-20, -20), new Point(20, -20), new Point(-30, -30), new Point(30, -30) };

            int startX = 0, startY = 0, i = 0;
            // NextDouble is below 1, so exactly one of the four quarter ranges below matches and
            // an edge is always chosen.
            double rd = new Random().NextDouble();

            if (rd <= 0.25)
            {
                startX = -30;
                // NextDouble times 10 lies in [0,10), so taking %5 and casting to int gives an
                // index from 0 to 4; for example, 0.73 gives 7.3, then 2.3, then 2.
                i = coord4[(int) ((new Random().NextDouble() * 10) % 5)];
            }
            else if (rd > 0.25 && rd <= 0.5)
            {
                startX = 557;
                i = coord3[(int) ((new Random().NextDouble() * 10) % 5)];
            }
            else if (rd > 0.5 && rd <= 0.75)
            {
                startY = -30;
                i = coord2[(int) ((new Random().NextDouble() * 10) % 5)];
            }
            else if (rd > 0.75 && rd <= 1)
            {
                startY = 458;
                i = coord[(int) ((new Random().NextDouble() * 10) % 5)];
            }

            // Top and bottom entries leave startX at 0 and get a random X in 0..526; left and
            // right entries get a random Y in 0..427 instead. A random X can never equal -30 or
            // 557, so the edge tests below stay unambiguous.
            if (startX == 0) startX = (int) ((new Random().NextDouble() * 1000) % 527);
            else startY = (int) ((new Random().NextDouble() * 1000) % 428);

            // Larger formations take priority: 5 or more planes left spawns five, 3 or 4 spawns
            // three, 1 or 2 spawns one, and 0 or fewer spawns nothing. Only the five-plane wave
            // plays the biplane sound.
            if (nbLeft >= 5)
            {
                SoundPlayer.Play("biplane");
                if (startX == -30)
                {
                    for (int k = 0; k < 5; k++)
                    {
                        Biplane bip = new Biplane(i, new Point(startX - place5[k].X, startY - place5[k].Y), screen);
                        b.Add(bip);
                    }
                    screen.nbFlyingObjects += 5;
                }
                else if (startX == 557)
                {
                    for (int k = 0; k < 5; k++)
                    {
                        Biplane bip = new Biplane(i, new Point(startX - place7[k].X, startY - place7[k].Y), screen);
                        b.Add(bip);
                    }
                    screen.nbFlyingObjects += 5;
                }
                else if (startY == -30)
                {
                    for (int k = 0; k < 5; k++)
                    {
                        Biplane bip = new Biplane(i, new Point(startX - place6[k].X, startY - place6[k].Y), screen);
                        b.Add(bip);
                    }
                    screen.nbFlyingObjects += 5;
                }
                else if (startY == 458)
                {
                    for (int k = 0; k < 5; k++)
                    {
                        Biplane bip = new Biplane(i, new Point(startX - place8[k].X, startY - place8[k].Y), screen);
                        b.Add(bip);
                    }
                    screen.nbFlyingObjects += 5;
                }
            }
            else if (nbLeft >= 3)
            {
                if (startX == -30)
                {
                    for (int k = 0; k < 3; k++)
                    {
                        Biplane bip = new Biplane(i, new Point(startX - place[k].X, startY - place[k].Y), screen);
                        b.Add(bip);
                    }
                    screen.nbFlyingObjects += 3;
                }
                else if (startX == 557)
                {
                    for (int k = 0; k < 3; k++)
                    {
                        Biplane bip = new Biplane(i, new Point(startX - place3[k].X, startY - place3[k].Y), screen);
                        b.Add(bip);
                    }
                    screen.nbFlyingObjects += 3;
                }
                else if (startY == -30)
                {
                    for (int k = 0; k < 3; k++)
                    {
                        Biplane bip = new Biplane(i, new Point(startX - place4[k].X, startY - place4[k].Y), screen);
                        b.Add(bip);
                    }
                    screen.nbFlyingObjects += 3;
                }
                else if (startY == 458)
                {
                    for (int k = 0; k < 3; k++)
                    {
                        Biplane bip = new Biplane(i, new Point(startX - place2[k].X, startY - place2[k].Y), screen);
                        b.Add(bip);
                    }
                    screen.nbFlyingObjects += 3;
                }
            }
            else if (nbLeft >= 1)
            {
                    // A single plane needs no formation table and starts exactly on the chosen
                    // edge point.
                    Biplane bip = new Biplane(i, new Point(startX, startY), screen);
                    b.Add(bip);
                    screen.nbFlyingObjects++;
            }
        }

        public override FinalPlane addFinalPlane()
        {
            // With equal chance, the zeppelin enters from the left at x -60 heading 0 or from the
            // right at x 560 heading 180, at a random height from 0 to 525.
            if (new Random().NextDouble() > 0.5)
                return new Zepplin(0, new Point(-60, (int)((new Random().NextDouble() * 1000) % 526)), screen);
            else return new Zepplin(180, new Point(560, (int)((new Random().NextDouble() * 1000) % 526)), screen);
        }
        public override void setColor(Color c)
        {
            this.col = c;
        }


        
    }
}
