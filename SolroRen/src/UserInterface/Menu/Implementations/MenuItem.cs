/*
 * Holds one menu entry: its text, tooltip, glyph, color and category for display, and the
 * commander that selecting it runs. Each property is set once in the constructor, and no argument
 * is checked, so a null tooltip is kept as null.
 */
using System.Drawing;
using SolroRen.Graphics.Glyphs;
using SolroRen.UserInterface.Commands;

namespace SolroRen.UserInterface.Menu.Implementations
{
    public class MenuItem : IMenuItem
    {
        public string Text { get; }
        public string Tooltip { get; }
        public GlyphFigure Glyph { get; }
        public Color Color { get; }
        public MenuItemCategory Category { get; }
        public ICommander Commander { get; }

        public MenuItem(string text, string tooltip, GlyphFigure glyph, Color color, MenuItemCategory category, ICommander commander)
        {
            Text = text;
            Tooltip = tooltip;
            Glyph = glyph;
            Color = color;
            Category = category;
            Commander = commander;
        }
    }
}
