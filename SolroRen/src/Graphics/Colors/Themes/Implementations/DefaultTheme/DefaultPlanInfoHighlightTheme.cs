/*
 * Maps each plan-frequency state to the 500 shade of a Material palette, on a white background
 * with black text. All values are converted once, in the constructor.
 */
using SolroRen.Graphics.Colors.Palettes;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DefaultTheme {
    internal class DefaultPlanInfoHighlightTheme<PlatformColor> : IPlanHighlightTheme<PlatformColor> {
        public PlatformColor NoHighlight { get; }
        public PlatformColor Selected { get; }
        public PlatformColor MoreFrequent { get; }
        public PlatformColor SameFrequent { get; }
        public PlatformColor LessFrequent { get; }
        public PlatformColor Eliminated { get; }
        public PlatformColor Background { get; }
        public PlatformColor Text { get; }

        public DefaultPlanInfoHighlightTheme(IColorPaletteFactory paletteFactory, System.Func<Color, PlatformColor> convert) {
            // NoHighlight and SameFrequent both use Gray Mat500, so the two states cannot be told
            // apart by color.
            NoHighlight = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat500);
            Selected = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Yellow).Mat500);
            // Frequency runs Lime for more, Gray for same, Orange for less and Red for eliminated.
            MoreFrequent = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Lime).Mat500);
            SameFrequent = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat500);
            LessFrequent = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Orange).Mat500);
            Eliminated = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Red).Mat500);

            Background = convert.Invoke(Color.White);
            Text = convert.Invoke(Color.Black);
        }
    }
}
