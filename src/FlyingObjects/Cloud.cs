/*
 * Background cloud that drifts in a straight line, wraps across the play area edges and draws one
 * of three sprite sizes chosen by its speed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Time_Pilot.FlyingObjects
{
    class Cloud : FlyingObject
    {
        private Rectangle[] spritesCoord = new Rectangle[3];

        public Cloud(int s, int d, Point p) : base(s, d, p)
        {
            // Sprites are indexed by speed minus one, so speed must be 1 to 3: speed 1 gets the
            // largest 136x71 cloud and speed 3 the smallest 38x38.
            spritesCoord[2] = new Rectangle(0, 267, 38, 38);
            spritesCoord[1] = new Rectangle(0, 305, 75, 33);
            spritesCoord[0] = new Rectangle(0, 339, 136, 71);
        }

        public override void step()
        {
            // On a wrapping frame that axis only jumps to the far side; otherwise it moves by 2
            // plus speed times the heading's cosine or sine, truncated to int.
            if (position.X < -140 ) position.X = 547;
            else if (position.X > 547) position.X = -136;
            else
                position.X += (int)(Math.Cos(rad(direction)) * (2 + this.speed));
            if (position.Y < -80) position.Y = 448;
            else if (position.Y > 448) position.Y = -71;
            else
                position.Y += (int)(Math.Sin(rad(direction)) * (2 + this.speed));
        }

        public override void Draw(SpriteBatch theSpriteBatch, Texture2D texture)
        {
            theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, spritesCoord[speed - 1].Width, 
                spritesCoord[speed - 1].Height), spritesCoord[speed - 1],
                Color.White);
            
        }
    }
}
