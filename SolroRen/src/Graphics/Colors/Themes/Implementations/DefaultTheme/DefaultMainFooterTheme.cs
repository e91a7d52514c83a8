/*
 * Colors the default theme's footer: three waves in neighbouring gray shades, plus black for text
 * and glyphs. All colors are converted once at construction.
 */
using SolroRen.Graphics.Colors.Palettes;
using System;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DefaultTheme
{
    internal class DefaultMainFooterTheme<PlatformColor> : IMainFooterTheme<PlatformColor>
    {
        public PlatformColor FirstWave { get; }
        public PlatformColor SecondWave { get; }
        public PlatformColor ThirdWave { get; }
        public PlatformColor TextColor { get; }
        public PlatformColor GlyphPrimaryColor { get; }

        public DefaultMainFooterTheme(IColorPaletteFactory paletteFactory, Func<Color, PlatformColor> convert)
        {
            // The waves step down the Gray palette by one shade each: 300, then 200, then 100.
            FirstWave = convert(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat300);
            SecondWave = convert(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat200);
            ThirdWave = convert(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat100);
            // Text and glyphs use fixed black instead of the Gray palette's paired Txt colors.
            TextColor = convert(Color.Black);
            GlyphPrimaryColor = convert(Color.Black);
        }
    }
}
