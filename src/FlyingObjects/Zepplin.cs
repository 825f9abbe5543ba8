/*
 * Draws a final-stage plane as a 76-pixel sprite cut from the shared texture, picking one of two
 * sheet cells by its heading.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Time_Pilot.FlyingObjects
{
    class Zepplin : FinalPlane
    {
        private Rectangle zepLeft = new Rectangle(152, 342, 76, 76);
        private Rectangle zepRight = new Rectangle(228, 342, 76, 76);

        public Zepplin(int d, Point p, TimePilotScreen s) : base(d, p, s) { }

        public override void Draw(SpriteBatch theSpriteBatch, Texture2D texture)
        {
            // Heading 0 uses the left cell and any other heading uses the right one; the 38-pixel
            // offset centres the 76x76 square on the plane's position.
            if (getDirection() == 0)
                theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 76, 76), zepLeft, Color.White);
            else
                theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 76, 76), zepRight, Color.White);
        }
    }
}
