/*
 * Colors the wall buttons: Selected is Yellow A700 and Unselected is Green 700. Action and
 * ShareAction are both LightBlue A200, so the two action kinds look identical. All are converted
 * once through convert.
 */
using SolroRen.Graphics.Colors.Palettes;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DefaultTheme {
    internal class DefaultWallTheme<PlatformColor> : IWallButtonTheme<PlatformColor> {
        public PlatformColor Selected { get; }
        public PlatformColor Unselected { get; }
        public PlatformColor Action { get; }
        public PlatformColor ShareAction { get; }

        public DefaultWallTheme(IColorPaletteFactory paletteFactory, System.Func<Color, PlatformColor> convert) {
            Selected = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Yellow).MatA700);
            Unselected = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Green).Mat700);
            Action = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.LightBlue).MatA200);
            // Changing ShareAction's palette or shade here is enough to set it apart from Action.
            ShareAction = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.LightBlue).MatA200);
        }
    }
}
