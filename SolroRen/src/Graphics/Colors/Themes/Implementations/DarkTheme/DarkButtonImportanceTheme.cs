/*
 * Fixes the dark-theme button colors in the constructor. Standard buttons use the Indigo palette,
 * while outline buttons use dark Gray shades with white content. Each value is passed through
 * convert.
 */
using SolroRen.Graphics.Colors.Palettes;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DarkTheme {
    internal class DarkButtonImportanceTheme<PlatformColor> : IButtonImportanceTheme<PlatformColor> {
        public PlatformColor StandardPrimary { get; }
        public PlatformColor StandardPrimaryVariant { get; }
        public PlatformColor StandardOnPrimary { get; }
        public PlatformColor OutlinePrimary { get; }
        public PlatformColor OutlinePrimaryVariant { get; }
        public PlatformColor OutlineOnPrimary { get; }

        public DarkButtonImportanceTheme(IColorPaletteFactory paletteFactory, System.Func<Color, PlatformColor> convert) {
            StandardPrimary = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Indigo).MatA200);
            StandardPrimaryVariant = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Indigo).Mat300);
            // TxtA200 pairs by shade with StandardPrimary's MatA200 from the same Indigo palette.
            StandardOnPrimary = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Indigo).TxtA200);

            // Gray 900 and 800 are the same pair that DarkMainFooterTheme uses for its first two
            // waves.
            OutlinePrimary = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat900);
            OutlinePrimaryVariant = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat800);
            OutlineOnPrimary = convert.Invoke(Color.White);
        }
    }
}
