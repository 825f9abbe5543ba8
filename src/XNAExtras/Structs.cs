namespace XNAExtras
{
    /// <summary>
    /// Used for Reading BMFont *.fnt Configuration Files
    /// </summary>
    struct BitmapInfo
    {
        /// <summary>
        /// Source bitmap name and its X and Y values from the .fnt file.
        /// </summary>
        public string strFilename;
        public int nX;
        public int nY;
    }

    /// <summary>
    /// Used for Reading BMFont *.fnt Configuration Files
    /// </summary>
    struct GlyphInfo
    {
        /// <summary>
        /// Fields of one glyph record in a BMFont .fnt file.
        /// </summary>
        public int nBitmapID;
        public int nOriginX;
        public int nOriginY;
        public int nWidth;
        public int nHeight;
        public int nAdvanceWidth;
        public int nLeftSideBearing;
    }

}
