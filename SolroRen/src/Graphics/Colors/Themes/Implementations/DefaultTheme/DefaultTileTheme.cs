/*
 * Gives each tile a fixed color. Most tiles use the 700 shade of a Material palette, while
 * Facebook and YouTube use explicit RGB values. All are converted once through convert.
 */
using SolroRen.Graphics.Colors.Palettes;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DefaultTheme {
    internal class DefaultTileTheme<PlatformColor> : ITileTheme<PlatformColor> {
        public PlatformColor Settings { get; }
        public PlatformColor Facebook { get; }
        public PlatformColor YouTube { get; }
        public PlatformColor ContactUs { get; }
        public PlatformColor Engine { get; }
        public PlatformColor AboutAuthor { get; }

        public DefaultTileTheme(IColorPaletteFactory paletteFactory, System.Func<Color, PlatformColor> convert) {
            Settings = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Green).Mat700);
            // FromArgb with three arguments sets alpha to 255, so these explicit colors are fully
            // opaque.
            Facebook = convert.Invoke(Color.FromArgb(59, 89, 152));
            YouTube = convert.Invoke(Color.FromArgb(144, 3, 12));
            ContactUs = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Teal).Mat700);
            Engine = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.LightBlue).Mat700);
            AboutAuthor = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.DeepPurple).Mat700);
        }
    }
}
