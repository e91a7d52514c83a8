/*
 * Styles a toolbar button from its box view, frame, Awesome glyph and figure.
 */
using SolroRen.Graphics.Glyphs;
using AlienForms.CustomControls.Glyphs;
using Xamarin.Forms;

namespace AlienForms.CustomControls.Toolbox.Shaders
{
    public interface IToolbarButtonShader
    {
        void ShadeButton(BoxView boxView, Frame frame, Awesome glyph, GlyphFigure figure);
    }
}
