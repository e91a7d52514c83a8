/*
 * Builds centred, zero-margin labels that draw a glyph figure in one of the Awesome font families,
 * as either one label or a primary and secondary pair sharing the duotone family. It also makes
 * them fill an absolute layout without catching taps. Text comes from AwesomeConverter for each
 * glyph plane, and GetFamily turns the family enum into a font family name.
 */
using SolroRen.Graphics.Glyphs;
using Xamarin.Forms;

namespace AlienForms.CustomControls.Glyphs.Implementations
{
    internal class GlyphInitializer
    {
        /// <summary>
        /// Proportional bounds (0,0,1,1), which with AbsoluteLayoutFlags.All mean the full width
        /// and height of the layout.
        /// </summary>
        private readonly Rectangle _fullRectangle;

        public GlyphInitializer()
        {
            _fullRectangle = new Rectangle(0d, 0d, 1d, 1d);
        }

        public void SetFullLayoutBoundsForAbsView(Label primaryLabel, Label secondaryLabel = null)
        {
            Label label = primaryLabel;
            // Runs once for the primary label, and a second time for the secondary one only when
            // it is given.
            for (int i = 0; i < 2; ++i)
            {
                // Input-transparent labels let taps reach the views beneath them.
                label.InputTransparent = true;
                AbsoluteLayout.SetLayoutBounds(label, _fullRectangle);
                AbsoluteLayout.SetLayoutFlags(label, AbsoluteLayoutFlags.All);
                if (secondaryLabel == null)
                    break;
                label = secondaryLabel;
            }
        }

        /// <summary>
        /// The label is returned through an out parameter, and margin and padding are zeroed so the
        /// glyph sits centred in its bounds.
        /// </summary>
        public void InitSimpleGlyph(GlyphFigure figure, AwesomeFamily family, double fontSize, Color color, out Label label)
        {
            label = new Label
            {
                Margin = default(Thickness),
                Padding = default(Thickness),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = AwesomeConverter.Convert(figure, GlyphPlane.Primary),
                FontSize = fontSize,
                TextColor = color,
                FontFamily = GetFamily(family)
            };
        }

        /// <summary>
        /// Both labels get the same text size, alignment and font so that their two planes overlay
        /// exactly; only the colours differ.
        /// </summary>
        public void InitDuotoneGlyph(GlyphFigure figure, double fontSize, Color color1, Color color2,
            out Label primaryLabel, out Label secondaryLabel)
        {
            primaryLabel = new Label();
            secondaryLabel = new Label();
            primaryLabel.Text = AwesomeConverter.Convert(figure, GlyphPlane.Primary);
            secondaryLabel.Text = AwesomeConverter.Convert(figure, GlyphPlane.Secondary);
            primaryLabel.FontSize = fontSize;
            secondaryLabel.FontSize = fontSize;
            primaryLabel.TextColor = color1;
            secondaryLabel.TextColor = color2;
            primaryLabel.Margin = default(Thickness);
            primaryLabel.Padding = default(Thickness);
            primaryLabel.VerticalTextAlignment = TextAlignment.Center;
            primaryLabel.HorizontalTextAlignment = TextAlignment.Center;
            secondaryLabel.Margin = default(Thickness);
            secondaryLabel.Padding = default(Thickness);
            secondaryLabel.VerticalTextAlignment = TextAlignment.Center;
            secondaryLabel.HorizontalTextAlignment = TextAlignment.Center;
            var family = GetFamily(AwesomeFamily.Duotone);
            primaryLabel.FontFamily = family;
            secondaryLabel.FontFamily = family;
        }

        /// <summary>
        /// Any enum value outside the six listed throws ArgumentOutOfRangeException instead of
        /// returning a default font.
        /// </summary>
        private string GetFamily(AwesomeFamily family)
        {
            switch (family)
            {
                case AwesomeFamily.Solid:
                    return "AwesomeSolid";
                case AwesomeFamily.Duotone:
                    return "AwesomeDuotone";
                case AwesomeFamily.Brands:
                    return "AwesomeBrands";
                case AwesomeFamily.Light:
                    return "AwesomeLight";
                case AwesomeFamily.Regular:
                    return "AwesomeRegular";
                case AwesomeFamily.Thin:
                    return "AwesomeThin";
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(family));
            }
        }
    }
}
