/*
 * Maps a local file type to its tile glyph: player bases show the database glyph, position lists
 * show the new-game glyph, and any other value shows the cat glyph.
 */
using SolroRen.Graphics.Glyphs;

namespace SolroRen.Files
{
    static class LocalFileGlyphProvider
    {
        public static GlyphFigure GetGlyph(LocalFileType type)
        {
            switch (type)
            {
                case LocalFileType.PlayerBase:
                    return GlyphFigure.Database;

                case LocalFileType.PositionList:
                    return GlyphFigure.NewGame;

                default:
                    return GlyphFigure.Cat;
            }
        }
    }
}
