/*
 * Supplies the 1940 stage: its background colour, its opening captions, its Spitfire waves and a
 * B52 as the final plane. addPlane places a spawn point just outside a random edge with an
 * edge-specific heading. It then adds either a three-plane formation or a single Spitfire to the
 * caller's list and counts them in screen.nbFlyingObjects.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using System.Collections;
using Time_Pilot.FlyingObjects;

namespace Time_Pilot.Years
{
    class SecondYear : Year
    {
        private TimePilotScreen screen;
        /// <summary>
        /// Initial background colour, used to clear the screen while this year is current; setColor
        /// can overwrite it.
        /// </summary>
        private Color col = new Color(116,139,136);

        public SecondYear(TimePilotScreen s)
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
            // Captions are added to the screen's shared list; the stage line takes the level at
            // the moment of the call.
            screen.timedStrings.Add(new TimedString("1940 A.D", new Point(220, 230), TimePilotGame.font, Color.Yellow, true));
            screen.timedStrings.Add(new TimedString("PLAYER 1", new Point(220, 160), TimePilotGame.font, Color.White, false));
            screen.timedStrings.Add(new TimedString("STAGE " + screen.score.getLevel(), new Point(220, 260), TimePilotGame.font, Color.White, false));
        }

        public override void addPlane(ArrayList b, int nbLeft)
        {
            // Heading tables by entry edge: pos for the top, pos2 for the bottom, pos3 for the
            // right and pos4 for the left. One of five is picked by an index from 0 to 4.
            int[] pos = { 30, 60, 90, 120, 150 };
            int[] pos2 = { 210, 240, 270, 300, 330 };
            int[] pos3 = { 120, 150, 180, 210, 240 };
            int[] pos4 = { 60, 30, 0, 330, 300 };

            Point[] one = new Point[] { new Point(0, 0), new Point(20, -20), new Point(20, 20) };
            Point[] two = new Point[] { new Point(0, 0), new Point(-20, -20), new Point(-20, 20) };
            Point[] three = new Point[] { new Point(0, 0), new Point(-20, 20), new Point(20, 20) };
            Point[] four = new Point[] { new Point(0, 0), new Point(-20, -20), new Point(20, -20) };

            int posX = 0;
            int posY = 0;
            int direction = 0;
            double random = new Random().NextDouble();

            // Each quarter of the first draw picks an edge, 30 pixels beyond the 527x428 screen.
            if (random <= 0.25)//left
            {
                posX = -30;
                direction = pos4[(int)((new Random().NextDouble() * 10) % 5)];
            }
            else if (random > 0.25 && random <= 0.5)//right
            {
                posX = 527 + 30;
                direction = pos3[(int)((new Random().NextDouble() * 10) % 5)];
            }
            else if (random > 0.5 && random <= 0.75)//top
            {
                posY = -30;
                direction = pos[(int)((new Random().NextDouble() * 10) % 5)];
            }
            else if (random > 0.75 && random <= 1)//bottom
            {
                posY = 428 + 30;
                direction = pos2[(int)((new Random().NextDouble() * 10) % 5)];
            }
            // The coordinate along the edge is random: x in 0..526 for top and bottom, y in 0..427
            // for left and right.
            if (posX == 0)
                posX = (int)((new Random().NextDouble() * 1000) % 527.0);
            else
                posY = (int)((new Random().NextDouble() * 1000) % 428.0);

            // With three or more planes left, a fresh coin flip decides between a formation and a
            // single plane, so a three-plane wave comes only about half the time. With one or two
            // left the plane is always single, and with none nothing is added.
            if (nbLeft >= 3 && new Random().NextDouble() > 0.5)
            {
                SoundPlayer.Play("AIRPLANE");
                if (posX == -30)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        // Offsets are subtracted from the spawn point: entering at the top at x =
                        // 100, table four puts members at (120,-10) and (80,-10).
                        Spitfire avion = new Spitfire(direction, new Point(posX - two[i].X, posY - two[i].Y), screen);
                        b.Add(avion);
                    }
                    screen.nbFlyingObjects += 3;
                }
                else if (posX == 527 + 30)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        Spitfire avion = new Spitfire(direction, new Point(posX - one[i].X, posY - one[i].Y), screen);
                        b.Add(avion);
                    }
                    screen.nbFlyingObjects += 3;
                }
                else if (posY == -30)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        Spitfire avion = new Spitfire(direction, new Point(posX - four[i].X, posY - four[i].Y), screen);
                        b.Add(avion);
                    }
                    screen.nbFlyingObjects += 3;
                }
                else if (posY == 428 + 30)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        Spitfire avion = new Spitfire(direction, new Point(posX - three[i].X, posY - three[i].Y), screen);
                        b.Add(avion);
                    }
                    screen.nbFlyingObjects += 3;
                }
            }else if(nbLeft >=1)
            {
                Spitfire avion = new Spitfire(direction, new Point(posX, posY), screen);
                b.Add(avion);
                screen.nbFlyingObjects++;
            }
        }

        public override FinalPlane addFinalPlane()
        {
            // The plane enters from the left at x = -60 with heading 0, or from the right at x =
            // 560 with heading 180, at a random y from 0 to 525.
            if (new Random().NextDouble() > 0.5)
                return new B52(0, new Point(-60, (int)((new Random().NextDouble() * 1000) % (526))), screen);
            else
                return new B52(180, new Point(527 + 33, (int)((new Random().NextDouble() * 1000) % (526))), screen);
        }
    }
}
