/*
 * Colors the panel with Gray shades, Mat100 behind Mat900 text. Unlike the Brown dark version, it
 * uses two Mat entries rather than a Mat and Txt pair.
 */
using SolroRen.Graphics.Colors.Palettes;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DefaultTheme {
    internal class DefaultLeelaPanelTheme<PlatformColor> : ILeelaPanel<PlatformColor> {
        public PlatformColor Background { get; }
        public PlatformColor Text { get; }

        public DefaultLeelaPanelTheme(IColorPaletteFactory factory, System.Func<Color, PlatformColor> convert) {

            Background = convert.Invoke(factory.GetPalette(MaterialDesignPalette.Gray).Mat100);
            Text = convert.Invoke(factory.GetPalette(MaterialDesignPalette.Gray).Mat900);
        }
    }
}
