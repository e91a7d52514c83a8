/*
 * Gives each arrow and move kind its dark-theme color. Each value is the 500 entry of a Material
 * palette from paletteFactory, converted with convert, and all values are fixed at construction.
 */
using SolroRen.Graphics.Colors.Palettes;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DarkTheme {
    internal class DarkArrowTheme<PlatformColor> : IArrowTheme<PlatformColor> {
        public PlatformColor GreenArrow { get; }
        public PlatformColor RedArrow { get; }
        public PlatformColor LcTip { get; }
        public PlatformColor GameMove { get; }
        public PlatformColor Trick { get; }
        public PlatformColor Strategy { get; }
        public PlatformColor Crossroads { get; }
        public PlatformColor Nibbler { get; }
        public PlatformColor NibblerText { get; }

        /// <summary>
        /// GameMove, Strategy, Crossroads and Nibbler all share Yellow Mat500, so they look the
        /// same on screen. Giving one of them its own shade only means changing its line here.
        /// </summary>
        public DarkArrowTheme(IColorPaletteFactory paletteFactory, System.Func<Color, PlatformColor> convert) {
            GreenArrow = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Green).Mat500);
            RedArrow = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Red).Mat500);
            LcTip = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Blue).Mat500);
            GameMove= convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Yellow).Mat500);
            Trick= convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Orange).Mat500);
            Strategy= convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Yellow).Mat500);
            Crossroads= convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Yellow).Mat500);
            Nibbler= convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Yellow).Mat500);
            // Txt500 comes from the same Yellow palette as Nibbler's Mat500, so the two pair up by
            // shade.
            NibblerText = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Yellow).Txt500);
        }
    }
}
