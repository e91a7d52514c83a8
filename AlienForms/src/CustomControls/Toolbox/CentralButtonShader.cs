/*
 * Styles a toolbar button as the raised central one: a shadowed, rounded frame in the secondary
 * toolbar color, inset on frame and box by a shared margin, with the hamburger glyph paint applied
 * to the given figure.
 */
using SolroRen.Graphics.Glyphs;
using AlienForms.Graphics.Resolution;
using AlienForms.Graphics.Themes;
using AlienForms.CustomControls.Glyphs;
using AlienForms.CustomControls.Toolbox.Shaders;
using Xamarin.Forms;

namespace AlienForms.CustomControls.Toolbox
{
    class CentralButtonShader: IToolbarButtonShader
    {
        /// <summary>
        /// Computed once, when the type is first used, so later changes to the metrics it reads do
        /// not reach it.
        /// </summary>
        static Thickness _thickness = new Thickness(Metrics.ScreenWidth/30, Metrics.DefaultListSpacing, Metrics.ScreenWidth/30, Metrics.DefaultListSpacing);
        
        public void ShadeButton(BoxView boxView, Frame frame, Awesome glyph, GlyphFigure figure)
        {
            frame.BackgroundColor = ToolbarTheme.Secondary;
            frame.HasShadow = true;
            frame.CornerRadius = Metrics.DefaultPadding;
            Thickness margin = _thickness;
            boxView.Margin = margin; 
            boxView.CornerRadius = Metrics.DefaultPadding;
            frame.Margin = margin;
            
            glyph.Figure = figure;
            glyph.Paint = AwesomeStyles.Hamburger;
        }
    }
}
