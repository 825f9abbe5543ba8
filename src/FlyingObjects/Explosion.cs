/*
 * Plays a short explosion animation in place. The object never moves: step only counts timeToLive
 * down from 7, and Draw picks a frame from that count.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Time_Pilot.FlyingObjects
{
    class Explosion : FlyingObject
    {
        private String type;
        private Rectangle[] spritesCoordFO = new Rectangle[3];
        private Rectangle[] spritesCoordTP = new Rectangle[3];
        public int timeToLive = 7;

        public Explosion(Point p, String t)
            : base(0, 0, p)
        {
            for (int i = 0; i < 3; i++)
            {
                spritesCoordFO[i] = new Rectangle(i * 38, 228, 38, 38);
            }
            for (int i = 0; i < 3; i++)
            {
                spritesCoordTP[i] = new Rectangle(i * 76, 190, 76, 38);
            }
            type = t;
        }

        public override void Draw(SpriteBatch theSpriteBatch, Texture2D texture)
        {
            // Type "a" draws 38-pixel square frames, and any other type draws 76-by-38 frames. The
            // frame is timeToLive % 3, so 7, 6, 5 show frames 1, 0, 2, and the cycle repeats.
            if (type.Equals("a"))
                theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 38, 38), spritesCoordFO[timeToLive % 3], Color.White);
            else
                theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 76, 38), spritesCoordTP[timeToLive % 3], Color.White);
        }

        public override void step()
        {
            timeToLive--;
        }
    }
}
