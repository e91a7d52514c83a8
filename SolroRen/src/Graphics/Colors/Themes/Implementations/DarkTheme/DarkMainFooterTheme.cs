/*
 * Sets the footer's three wave layers to Gray 900, 800 and 700, one shade step apart per wave, and
 * makes text and glyphs white. Values come from paletteFactory or from fixed colors and are
 * converted once through convert.
 */
using SolroRen.Graphics.Colors.Palettes;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DarkTheme {
    internal class DarkMainFooterTheme<PlatformColor> : IMainFooterTheme<PlatformColor> {
        public PlatformColor FirstWave { get; }
        public PlatformColor SecondWave { get; }
        public PlatformColor ThirdWave { get; }
        public PlatformColor TextColor { get; }
        public PlatformColor GlyphPrimaryColor { get; }

        public DarkMainFooterTheme(IColorPaletteFactory paletteFactory, System.Func<Color, PlatformColor> convert) {
            FirstWave = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat900);
            SecondWave = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat800);
            ThirdWave = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat700);
            TextColor = convert.Invoke(Color.White);
            GlyphPrimaryColor = convert.Invoke(Color.White);
        }
    }
}
