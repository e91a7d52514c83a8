/*
 * Holds the fixed text, tooltip, glyph, color and commander for one toolbar button as read-only
 * properties that are set once in the constructor. Only the commander must be given; text defaults
 * to empty, the tooltip to null, and glyph and color to their default values.
 */
using System.Drawing;
using SolroRen.Graphics.Glyphs;
using SolroRen.UserInterface.Commands;

namespace SolroRen.UserInterface.Toolbar
{
    /// <summary>
    /// Immutable description; State is never set here, so it keeps its default value.
    /// </summary>
    internal class ToolbarButtonDescription : IToolbarButtonDescription
    {        
        public string Text { get; }
        public GlyphFigure Glyph { get; }
        public string Tooltip { get; }
        public Color Color { get; }
        public ICommander Commander { get; }
        public ToolbarButtonState State { get; }

        public ToolbarButtonDescription( ICommander commander, string text = "", string tooltip = null, GlyphFigure glyph = default, Color color = default)
        {
            this.Text = text;
            this.Tooltip = tooltip;
            this.Glyph = glyph;
            this.Color = color;
            Commander = commander;
        }
    }
}
