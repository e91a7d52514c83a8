/*
 * Builds the light scheme's board colours once: squares, arrows, square highlights, the selected
 * square and the background. Each is a palette shade from the factory, turned into the platform
 * colour by convert. One object implements all four board interfaces, so the same instance can
 * serve each of them.
 */
using SolroRen.Graphics.Colors.Palettes;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DefaultTheme {
    internal class DefaultBoardTheme<PlatformColor> : Board.IBoardTheme<PlatformColor>, Board.IBoardArrows<PlatformColor>, Board.IBoardHighlights<PlatformColor>, Board.IBoardSelectedSquare<PlatformColor> {
        public PlatformColor LightSquare { get; }
        public PlatformColor DarkSquare { get; }
        public PlatformColor GreenArrow { get; }
        public PlatformColor RedArrow { get; }
        public PlatformColor GreenSquare { get; }
        public PlatformColor RedSquare { get; }
        public PlatformColor SelectionColor { get; }
        public PlatformColor Background { get; }

        public DefaultBoardTheme(IColorPaletteFactory paletteFactory, System.Func<Color, PlatformColor> convert) {
            // Brown 100 and Brown 400 on the Gray 100 background of the light scheme.
            LightSquare = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Brown).Mat100);
            DarkSquare = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Brown).Mat400);

            // Shade 600 here is lighter than the 700 used for the green and red arrows of the
            // arrow theme.
            GreenArrow = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Green).Mat600);
            RedArrow = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Red).Mat600);

            // The highlights reuse the arrows' Green and Red 600, so a marked square matches the
            // colour of its arrow.
            GreenSquare = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Green).Mat600);
            RedSquare = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Red).Mat600);

            // An accent shade of yellow, so the selected square stands apart from the brown
            // squares and the green and red marks.
            SelectionColor = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Yellow).MatA200);
            Background = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat100);
        }
    }
}
