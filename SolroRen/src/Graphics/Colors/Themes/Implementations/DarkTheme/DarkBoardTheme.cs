/*
 * Supplies dark board colors through one object that implements four board interfaces: theme,
 * arrows, highlights and selected square. A single instance can therefore serve each of those
 * roles. Every value is a Material palette shade from paletteFactory, converted once in the
 * constructor.
 */
using SolroRen.Graphics.Colors.Palettes;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DarkTheme {
    internal class DarkBoardTheme<PlatformColor> : Board.IBoardTheme<PlatformColor>, Board.IBoardArrows<PlatformColor>, Board.IBoardHighlights<PlatformColor>, Board.IBoardSelectedSquare<PlatformColor> {
        public PlatformColor LightSquare { get; }
        public PlatformColor DarkSquare { get; }
        public PlatformColor GreenArrow { get; }
        public PlatformColor RedArrow { get; }
        public PlatformColor GreenSquare { get; }
        public PlatformColor RedSquare { get; }
        public PlatformColor SelectionColor { get; }
        public PlatformColor Background { get; }

        public DarkBoardTheme(IColorPaletteFactory paletteFactory, System.Func<Color, PlatformColor> convert) {
            LightSquare = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat200);
            // Light and dark squares come from the same Gray palette, at 200 and 500, so their
            // contrast depends only on the gap between those shades.
            DarkSquare = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat500);

            GreenArrow = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.LightGreen).Mat400);
            RedArrow = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Red).Mat400);
            
            // The square highlights reuse the exact shades of the arrows above. Changing one pair
            // without the other makes arrows and squares differ.
            GreenSquare = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.LightGreen).Mat400);
            RedSquare = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Red).Mat400);
            
            SelectionColor = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Yellow).MatA100);
            Background = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat800);
        }
    }
}
