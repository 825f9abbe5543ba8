/*
 * A short-lived text label such as a score or a game message. The screen steps it once per update
 * and removes it once timeToLive is no longer positive. Draw renders it with a bitmap font, either
 * steadily or blinking.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Time_Pilot.Years;
using XNAExtras;

namespace Time_Pilot.FlyingObjects
{
    class TimedString : FlyingObject
    {

        private string me;
        private BitmapFont bmFont;
        private bool blink;
        private Color color;
        /// <summary>
        /// cpt is the remaining lifetime in steps, so a label lasts 35 updates; timer drives the
        /// blink cycle.
        /// </summary>
        private int cpt = 35;
        private int timer = 12;
        

        public TimedString(string s, Point p, BitmapFont font, Color c, bool b)
            : base(0, 90, p)
        {
            me = s;
            bmFont = font;
            blink = b;
            color = c;
        }

        public string getString()
        {
            return me;
        }

        public int timeToLive()
        {
            return cpt;
        }

        public override void step()
        {
            cpt--;
        }
        
        public override void Draw(SpriteBatch theSpriteBatch, Texture2D texture)
        {
            int offset = bmFont.MeasureString(me);
            if (!blink)
            {
                bmFont.DrawString(position.X, position.Y, color, me, offset);
            }
            else
            {
                // In blink mode the text shows while timer runs from 12 down to 4 and hides for 3,
                // 2 and 1; reaching 0 resets timer to 12, which gives 9 visible and 3 hidden draws
                // per cycle.
                if (timer >= 4)
                {
                    bmFont.DrawString(position.X, position.Y, color, me, offset);
                    timer--;
                }
                else
                {
                    timer--;
                    if (timer == 0) timer = 12;
                }
            }
        }
    }
}
