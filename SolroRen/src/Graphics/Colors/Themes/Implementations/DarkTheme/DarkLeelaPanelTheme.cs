/*
 * Colors the panel with the Brown palette's Mat600 and the matching Txt600 entry for text. Each is
 * converted once in the constructor through convert.
 */
using SolroRen.Graphics.Colors.Palettes;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DarkTheme {
    internal class DarkLeelaPanelTheme<PlatformColor> : ILeelaPanel<PlatformColor> {
        public PlatformColor Background { get; }
        public PlatformColor Text { get; }

        public DarkLeelaPanelTheme(IColorPaletteFactory factory, System.Func<Color, PlatformColor> convert) {
            Background = convert.Invoke(factory.GetPalette(MaterialDesignPalette.Brown).Mat600);
            Text = convert.Invoke(factory.GetPalette(MaterialDesignPalette.Brown).Txt600);
        }
    }
}
