/*
 * Immutable description of one tile: its text, tooltip, glyph, colour, category and the commander
 * that acts for it.
 */
using System.Drawing;
using SolroRen.Graphics.Glyphs;
using SolroRen.UserInterface.Commands;

namespace SolroRen.UserInterface.Tiles
{
    public class TileItem : ITileItem
    {
        public string Text { get; }
        public string Tooltip { get; }
        public GlyphFigure Glyph { get; }
        public Color Color { get; }
        public TileItemCategory Category { get; }
        public string Letter { get; }
        public ICommander Commander { get; }

        public TileItem(string text, string tooltip, GlyphFigure glyph, Color color, ICommander commander, TileItemCategory category = TileItemCategory.Default, string letter=null)
        {
            Text = text;
            Tooltip = tooltip;
            Glyph = glyph;
            Color = color;
            Commander = commander;
            Category = category;
            // Without a letter, the first character of text is used, so "Open" gives "O"; empty
            // text makes Substring throw.
            Letter = letter ?? text.Substring(0, 1);
        }
    }
}
