/*
 * Assigns a background color to each tile of the dark theme, converting each color once at
 * construction. Settings, ContactUs, Engine and AboutAuthor each take the 700 shade of a different
 * palette.
 */
using SolroRen.Graphics.Colors.Palettes;
using SolroRen.Graphics.Colors.Themes;
using System;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DarkTheme
{
    internal class DarkTileTheme<PlatformColor> : ITileTheme<PlatformColor>
    {
        public PlatformColor Settings { get; }

        public PlatformColor Facebook { get; }
        public PlatformColor YouTube { get; }
        public PlatformColor ContactUs { get; }
        public PlatformColor Engine { get; }
        public PlatformColor AboutAuthor { get; }

        public DarkTileTheme(IColorPaletteFactory paletteFactory, Func<Color, PlatformColor> convert)
        {
            Settings = convert(paletteFactory.GetPalette(MaterialDesignPalette.Green).Mat700);

            // These two tiles use fixed RGB triples instead of palette shades. Color.FromArgb with
            // three arguments sets alpha to 255, so both colors are opaque.
            Facebook = convert(Color.FromArgb(59, 89, 152));
            YouTube = convert(Color.FromArgb(144, 3, 12));
            ContactUs = convert(paletteFactory.GetPalette(MaterialDesignPalette.Teal).Mat700);
            Engine = convert(paletteFactory.GetPalette(MaterialDesignPalette.LightBlue).Mat700);
            AboutAuthor = convert(paletteFactory.GetPalette(MaterialDesignPalette.DeepPurple).Mat700);
        }
    }
}
