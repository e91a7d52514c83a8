/*
 * This is the light counterpart of DarkButtonImportanceTheme. Standard buttons use LightBlue
 * instead of Indigo, and outline buttons use light Gray shades with black content.
 */
using SolroRen.Graphics.Colors.Palettes;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DefaultTheme {
    internal class DefaultButtonImportanceTheme<PlatformColor> : IButtonImportanceTheme<PlatformColor> {
        public PlatformColor StandardPrimary { get; }
        public PlatformColor StandardPrimaryVariant { get; }
        public PlatformColor StandardOnPrimary { get; }
        public PlatformColor OutlinePrimary { get; }
        public PlatformColor OutlinePrimaryVariant { get; }
        public PlatformColor OutlineOnPrimary { get; }

        public DefaultButtonImportanceTheme(IColorPaletteFactory paletteFactory, System.Func<Color, PlatformColor> convert) {
            // StandardOnPrimary below reads TxtA200 from the same LightBlue palette, which pairs
            // its text with this MatA200 fill by shade.
            StandardPrimary = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.LightBlue).MatA200);
            StandardPrimaryVariant = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.LightBlue).Mat300);
            StandardOnPrimary = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.LightBlue).TxtA200);

            // Gray 200 and 300 match the Primary and PrimaryVariant of DefaultToolbarTheme.
            OutlinePrimary = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat200);
            OutlinePrimaryVariant = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat300);
            OutlineOnPrimary = convert.Invoke(Color.Black);
        }
    }
}
