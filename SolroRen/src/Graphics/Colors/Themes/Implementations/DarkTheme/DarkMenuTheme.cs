/*
 * Builds the dark menu colors from the Gray palette alone. Primary and Background take Mat800 and
 * Mat900, and each On color takes the Txt entry of the same shade. Every value is converted once.
 */
using SolroRen.Graphics.Colors.Palettes;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DarkTheme {
    internal class DarkMenuTheme<PlatformColor> : ILayoutTheme<PlatformColor> {
        /// <summary>
        /// Only four roles are assigned. The remaining get-only properties, such as Surface, Error
        /// and Accent, hold default(PlatformColor) and can be given a value only in this
        /// constructor.
        /// </summary>
        public DarkMenuTheme(IColorPaletteFactory paletteFactory, System.Func<Color, PlatformColor> convert) {
            Primary = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat800);
            OnPrimary = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Txt800);
            Background = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat900);
            OnBackground = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Txt900);
        }

        public PlatformColor Primary { get; }
        public PlatformColor PrimaryVariant { get; }
        public PlatformColor Secondary { get; }
        public PlatformColor SecondaryVariant { get; }
        public PlatformColor Background { get; }
        public PlatformColor Surface { get; }
        public PlatformColor Error { get; }
        public PlatformColor OnPrimary { get; }
        public PlatformColor OnSecondary { get; }
        public PlatformColor OnBackground { get; }
        public PlatformColor OnSurface { get; }
        public PlatformColor OnError { get; }
        public PlatformColor OnPrimaryVariant { get; }
        public PlatformColor Accent { get; }
    }
}
