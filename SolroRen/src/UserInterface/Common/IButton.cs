/*
 * Describes a button by its commander, text, tooltip, glyph and color. It also defines the
 * Standard or Outline importance that wide buttons carry.
 */
using System.Drawing;
using SolroRen.Graphics.Glyphs;

namespace SolroRen.UserInterface.Common
{
    public enum ButtonImportance
    {
        Standard,
        Outline
    }

    public interface IButton
    {
        Commands.ICommander Commander { get; }
        string Text { get; }
        string Tooltip { get; }
        GlyphFigure Glyph { get; }
        Color Color { get; }
    }
}
