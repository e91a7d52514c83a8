/*
 * Styles a toolbar button in its plain state: a primary-color frame without shadow, zero margins
 * on both frame and box, and the toolbar glyph paint on the given figure.
 */
using SolroRen.Graphics.Glyphs;
using AlienForms.Graphics.Themes;
using AlienForms.CustomControls.Glyphs;
using AlienForms.CustomControls.Toolbox.Shaders;
using Xamarin.Forms;
using AlienForms.Graphics.Resolution;

namespace AlienForms.CustomControls.Toolbox
{
    class StandardButtonShader : IToolbarButtonShader
    {
        public void ShadeButton(BoxView boxView, Frame frame, Awesome glyph, GlyphFigure figure)
        {
            frame.BackgroundColor = ToolbarTheme.Primary;
            frame.HasShadow = false;
            frame.Margin = 0;
            boxView.Margin = 0;

            glyph.Figure = figure;
            glyph.Paint = AwesomeStyles.Toolbar;
        }

    }
}
