/*
 * Builds the light scheme's arrow colours once, in the constructor. Each property takes a 700
 * shade of one palette from the factory and passes it through convert into the platform's colour
 * type. NibblerText takes the matching text shade instead. The properties are get-only, so an
 * instance never changes after it is built.
 */
using SolroRen.Graphics.Colors.Palettes;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DefaultTheme {
    /// <summary>
    /// Arrow colours for the light scheme, at shade 700 so they stand out on light squares.
    /// </summary>
    internal class DefaultArrowTheme<PlatformColor> : IArrowTheme<PlatformColor> {
        public PlatformColor GreenArrow { get; }
        public PlatformColor RedArrow { get; }
        /// <summary>
        /// Blue sets the tip arrow apart from the amber move arrows.
        /// </summary>
        public PlatformColor LcTip { get; }
        public PlatformColor GameMove { get; }
        public PlatformColor Trick { get; }
        public PlatformColor Strategy { get; }
        public PlatformColor Crossroads { get; }
        public PlatformColor Nibbler { get; }
        public PlatformColor NibblerText { get; }

        public DefaultArrowTheme(IColorPaletteFactory paletteFactory, System.Func<Color, PlatformColor> convert) {
            GreenArrow = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Green).Mat700);
            RedArrow = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Red).Mat700);
            LcTip = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Blue).Mat700);
            GameMove = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Amber).Mat700);
            // Orange 700 keeps tricks apart from the amber arrows around it.
            Trick = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Orange).Mat700);
            // Strategy, Crossroads and Nibbler take the same Amber 700 as GameMove, so all four
            // come out in one colour.
            Strategy = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Amber).Mat700);
            Crossroads = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Amber).Mat700);
            Nibbler = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Amber).Mat700);
            // Txt700 pairs with the Amber 700 shade of Nibbler, so the text stays readable on it.
            NibblerText = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Amber).Txt700);
        }
    }
}
