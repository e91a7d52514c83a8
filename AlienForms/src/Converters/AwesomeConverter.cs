/*
 * Maps each GlyphFigure to a fixed code point in the icon font and turns it into text for the
 * requested plane. Convert looks the code up through GetCode, then builds the string for the
 * plane. A figure without a case in GetCode makes Convert throw ArgumentOutOfRangeException, so a
 * figure added to GlyphFigure needs a code here before it can be shown.
 */
using System;
using SolroRen.Graphics.Glyphs;

namespace AlienForms
{
    /// <summary>
    /// The text of a glyph: its character in the Awesome icon fonts. The secondary plane of a
    /// duotone glyph is the same character moved by 0x100000.
    /// </summary>
    internal static class AwesomeConverter
    {
        public static string Convert(GlyphFigure figure, GlyphPlane plane)
        {
            int code = GetCode(figure);
            // For the primary plane the code fits in one UTF-16 char and is cast directly. Any
            // other plane adds 0x100000, which lands outside the basic plane, so ConvertFromUtf32
            // returns a surrogate pair: for example, 0xf007 becomes U+10F007, a two-char string.
            return plane == GlyphPlane.Primary ? ((char)code).ToString() : char.ConvertFromUtf32(0x100000 + code);
        }

        /// <summary>
        /// Every code returned here lies below 0x10000, which the primary cast in Convert relies
        /// on.
        /// </summary>
        private static int GetCode(GlyphFigure figure)
        {
            switch (figure)
            {
                case GlyphFigure.Cpu: return 0xf2db;
                case GlyphFigure.AboutAuthor: return 0xf007;
                case GlyphFigure.WindowsStore: return 0xf17a;
                case GlyphFigure.MacStore: return 0xf179;
                case GlyphFigure.GooglePlay: return 0xf3ab;
                case GlyphFigure.Email: return 0xf0e0;
                case GlyphFigure.Facebook: return 0xf09a;
                case GlyphFigure.YouTube: return 0xf167;
                case GlyphFigure.LinkedIn: return 0xf08c;
                case GlyphFigure.Share: return 0xf1e0;
                case GlyphFigure.EngineStop: return 0xf04d;
                case GlyphFigure.EngineLow: return 0xf243;
                case GlyphFigure.EngineHigh: return 0xf240;
                case GlyphFigure.Cat: return 0xf6be;
                case GlyphFigure.Search: return 0xf002;
                case GlyphFigure.Hamburger: return 0xf0c9;
                case GlyphFigure.Previous: return 0xf053;
                case GlyphFigure.Next: return 0xf054;
                case GlyphFigure.NewGame: return 0xf067;
                case GlyphFigure.Language: return 0xf1ab;
                case GlyphFigure.Theme: return 0xf042;
                case GlyphFigure.ScreenBack: return 0xf060;
                case GlyphFigure.Strategy: return 0xf0e8;
                case GlyphFigure.GoToBoard: return 0xf43c;
                case GlyphFigure.Stars: return 0xf005;
                case GlyphFigure.Books: return 0xf02d;
                case GlyphFigure.ChessClock: return 0xf017;
                case GlyphFigure.List: return 0xf03a;
                case GlyphFigure.BookInfoArrows: return 0xf362;
                case GlyphFigure.Coffee: return 0xf0f4;
                case GlyphFigure.Crossroads: return 0xf5eb;
                case GlyphFigure.Nibbler: return 0xf6ad;
                case GlyphFigure.Database: return 0xf1c0;
                case GlyphFigure.MoveUp: return 0xf077;
                case GlyphFigure.MoveDown: return 0xf078;
                case GlyphFigure.Cmd: return 0xf120;
                // Reached by any figure listed in GlyphFigure but not mapped above.
                default: throw new ArgumentOutOfRangeException(nameof(figure));
            }
        }
    }
}
