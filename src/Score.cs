/*
 * Holds the player's score, lives, level and remaining-target counter, and draws them as a
 * heads-up display with text and small icons. Callers change the values through the setters and
 * counters, and Draw reads them back each frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNAExtras;

namespace Time_Pilot
{
    class Score
    {
        private int nbLives = 3;
        private int score = 0;
        /// <summary>
        /// toHit is only read through getHits and is never changed here.
        /// </summary>
        private int toHit = 10;
        private int nbLeft = 50;
        private int level = 1;
        private int nextBonus = 10000;

        private BitmapFont bmFont = TimePilotGame.font;
        private Rectangle miniTP = new Rectangle(305, 190, 38, 38);
        private Rectangle[] miniLevel = {
                    new Rectangle(419, 228, 38, 38),
                    new Rectangle(343, 190, 38, 38),
                    new Rectangle(381, 190, 38, 38),
                    new Rectangle(419, 190, 38, 38)
                };

        public void addPoints(int p)
        {
            // A life is won when the total passes nextBonus, which then rises by 50000: 10000,
            // 60000, 110000. One call grants at most one life.
            if((score += p) >nextBonus)
            {
                nbLives++;
                nextBonus +=50000;
                SoundPlayer.Play("sweep5");
            }
        }

        public int getHits()
        {
            return toHit;
        }

        public int getLeft()
        {
            return nbLeft;
        }

        public void setLeft(int i)
        {
            nbLeft = i;
        }

        public void removeOne()
        {
            if (nbLeft > 0)
                nbLeft--;
        }

        public int getLives()
        {
            return nbLives;
        }

        public void setLives(int n)
        {
            nbLives = n;
        }

        /// <summary>
        /// Unlike removeOne, this keeps no lower limit on lives.
        /// </summary>
        public void removeLive()
        {
            nbLives--;
        }

        public int getLevel()
        {
            return level;
        }

        public void setLevel(int i)
        {
            level = i;
        }

        public int getPoints()
        {
            return score;
        }

        public void Draw(SpriteBatch theSpriteBatch, Texture2D texture)
        {
            string s = "1-UP: " + getPoints();
            int wid = bmFont.MeasureString(s);
            bmFont.DrawString(10, 15, Color.White, s, wid);

            for (int i = 0; i < getLives(); i++)
                theSpriteBatch.Draw(texture, new Rectangle(200 + 30 * i, -10, 38, 38), miniTP, Color.White);

            s = "LEVEL: " + getLevel();
            wid = bmFont.MeasureString(s);
            bmFont.DrawString(440, 15, Color.White, s, wid);

            // Remaining targets are shown as one icon per 6 plus a partial icon 4 pixels wide per
            // leftover; for example, 50 gives 8 icons and an 8-pixel slice.
            int fulls = getLeft()/6;
            int special = getLeft() - fulls*6;

            int incre = 0;
            
            for (int j = 0; j < fulls; j++)
            {
                // The icon follows level % 4, so level 1 uses the second rectangle and level 4 the
                // first.
                theSpriteBatch.Draw(texture, new Rectangle(10 + 24 * j, 400, 38, 38), miniLevel[getLevel() %4], Color.White);
                incre++;
            }

            //special stuff
            if(special >0)
                theSpriteBatch.Draw(texture, new Rectangle(10+24*incre, 400, 4*special, 38), miniLevel[getLevel()%4], Color.White);
        }
    }
}
