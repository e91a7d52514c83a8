/*
 * Adds the labels built by the glyph style provider to an absolute layout, secondary first so that
 * the primary label is drawn above it.
 */
using SolroRen.Graphics.Glyphs;
using AlienForms.Graphics.Resolution;
using Xamarin.Forms;

namespace AlienForms.CustomControls.Glyphs
{
    internal class GlyphLabels
    {
        public static void SetGlyph(
            AbsoluteLayout absLayout, IGlyphStyleProvider glyphStyleProvider, 
            AwesomeStyles style, GlyphFigure figure)
        {
            var labels = glyphStyleProvider.InitLabels(style, figure);

            var primaryLabel = (Label)labels["PrimaryLabel"];
            var secondaryLabel = (Label)labels["SecondaryLabel"];
            // A null secondary label is skipped, and only the primary is added.
            if (secondaryLabel != null)
            {
                absLayout.Children.Add(secondaryLabel);
            }
            absLayout.Children.Add(primaryLabel);
        }
    }
}
