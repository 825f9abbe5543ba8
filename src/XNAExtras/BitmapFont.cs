using System.Collections.Generic;
using System.Xml;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XNAExtras
{
    /// <summary>
    /// Draws text with the glyphs of a BMFont XML descriptor and the page images it names.
    /// </summary>
    public class BitmapFont
    {
        /// <summary>
        /// Folder of the descriptor, with its trailing separator; page files are read from it.
        /// </summary>
        private string m_strPath;
        private Dictionary<int, BitmapInfo> m_dictBitmapID2BitmapInfo = new Dictionary<int, BitmapInfo>();
        private Dictionary<int, Texture2D> m_dictBitmapID2Texture = new Dictionary<int, Texture2D>();
        private Dictionary<char, GlyphInfo> m_dictUnicode2GlyphInfo = new Dictionary<char, GlyphInfo>();
        /// <summary>
        /// Extra advance for a pair of characters, keyed by the first and then the second.
        /// </summary>
        private Dictionary<char, Dictionary<char, int>> m_dictKern = new Dictionary<char, Dictionary<char, int>>();
        private SpriteBatch m_sb;

        /// <summary>
        /// Kerning pairs count only while this is true.
        /// </summary>
        public bool KernEnable = false;

        public BitmapFont(string strConfigFile)
        {
            m_strPath = strConfigFile.Substring(0, strConfigFile.LastIndexOfAny(new char[] { '\\', '/' }) + 1);

            XmlDocument xml = new XmlDocument();
            using (System.IO.Stream stream = TitleContainer.OpenStream(strConfigFile))
                xml.Load(stream);

            XmlNode common = xml.SelectSingleNode("/font/common");
            foreach (XmlNode page in xml.SelectNodes("/font/pages/page"))
            {
                BitmapInfo bi = new BitmapInfo();
                bi.strFilename = page.Attributes["file"].Value;
                bi.nX = Attr(common, "scaleW");
                bi.nY = Attr(common, "scaleH");
                m_dictBitmapID2BitmapInfo[Attr(page, "id")] = bi;
            }

            foreach (XmlNode ch in xml.SelectNodes("/font/chars/char"))
            {
                GlyphInfo gi = new GlyphInfo();
                gi.nBitmapID = Attr(ch, "page");
                gi.nOriginX = Attr(ch, "x");
                gi.nOriginY = Attr(ch, "y");
                gi.nWidth = Attr(ch, "width");
                gi.nHeight = Attr(ch, "height");
                gi.nAdvanceWidth = Attr(ch, "xadvance");
                gi.nLeftSideBearing = Attr(ch, "xoffset");
                m_dictUnicode2GlyphInfo[(char)Attr(ch, "id")] = gi;
            }

            foreach (XmlNode kern in xml.SelectNodes("/font/kernings/kerning"))
            {
                char cFirst = (char)Attr(kern, "first");
                if (!m_dictKern.ContainsKey(cFirst))
                    m_dictKern[cFirst] = new Dictionary<char, int>();
                m_dictKern[cFirst][(char)Attr(kern, "second")] = Attr(kern, "amount");
            }
        }

        private static int Attr(XmlNode node, string strName)
        {
            return int.Parse(node.Attributes[strName].Value);
        }

        /// <summary>
        /// Loads the page images and keeps the SpriteBatch that DrawString draws with, inside the
        /// caller's own Begin and End.
        /// </summary>
        public void Reset(GraphicsDevice device, SpriteBatch sb)
        {
            m_sb = sb;
            foreach (KeyValuePair<int, BitmapInfo> kv in m_dictBitmapID2BitmapInfo)
            {
                using (System.IO.Stream stream = TitleContainer.OpenStream(m_strPath + kv.Value.strFilename))
                    m_dictBitmapID2Texture[kv.Key] = Texture2D.FromStream(device, stream);
            }
        }

        /// <summary>
        /// Kerning between cPrev and c; zero unless KernEnable is set and the font has the pair.
        /// </summary>
        private int Kern(char cPrev, char c)
        {
            Dictionary<char, int> dictSecond;
            int nKern = 0;
            if (KernEnable && m_dictKern.TryGetValue(cPrev, out dictSecond))
                dictSecond.TryGetValue(c, out nKern);
            return nKern;
        }

        /// <summary>
        /// Width in pixels of the string drawn in this font; characters the font lacks are skipped.
        /// </summary>
        public int MeasureString(string str)
        {
            int nWidth = 0;
            char cPrev = '\0';
            foreach (char c in str)
            {
                GlyphInfo gi;
                if (!m_dictUnicode2GlyphInfo.TryGetValue(c, out gi))
                    continue;
                nWidth += Kern(cPrev, c) + gi.nAdvanceWidth;
                cPrev = c;
            }
            return nWidth;
        }

        /// <summary>
        /// Draws the text from (x, y), tinted with color; a glyph that would end past x + nWidth
        /// stops the drawing.
        /// </summary>
        public void DrawString(int x, int y, Color color, string str, int nWidth)
        {
            int nX = x;
            char cPrev = '\0';
            foreach (char c in str)
            {
                GlyphInfo gi;
                if (!m_dictUnicode2GlyphInfo.TryGetValue(c, out gi))
                    continue;
                nX += Kern(cPrev, c);
                if (nX + gi.nAdvanceWidth > x + nWidth)
                    break;
                m_sb.Draw(m_dictBitmapID2Texture[gi.nBitmapID],
                    new Rectangle(nX + gi.nLeftSideBearing, y, gi.nWidth, gi.nHeight),
                    new Rectangle(gi.nOriginX, gi.nOriginY, gi.nWidth, gi.nHeight), color);
                nX += gi.nAdvanceWidth;
                cPrev = c;
            }
        }
    }
}
