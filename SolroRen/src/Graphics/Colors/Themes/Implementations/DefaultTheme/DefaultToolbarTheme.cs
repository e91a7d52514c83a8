/*
 * Defines the light toolbar colors. A Gray primary pair at 200 and 300 comes with its content
 * colors. A white and Gray 100 secondary pair comes with black content. Each value is converted
 * once through convert.
 */
using SolroRen.Graphics.Colors.Palettes;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DefaultTheme {
    internal class DefaultToolbarTheme<PlatformColor> : ILayoutTheme<PlatformColor> {
        /// <summary>
        /// Seven roles are set. Background, Surface, Error, Accent, OnBackground, OnSurface and
        /// OnError keep default(PlatformColor), because get-only properties take values only in
        /// this constructor.
        /// </summary>
        public DefaultToolbarTheme(IColorPaletteFactory paletteFactory, System.Func<Color, PlatformColor> convert) {
            Primary = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat200);
            PrimaryVariant = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat300);
            // Txt200 pairs with Primary's Mat200. OnPrimaryVariant, by contrast, is a plain Gray
            // Mat700 rather than a Txt entry.
            OnPrimary = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Txt200);
            OnPrimaryVariant = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat700);
            Secondary = convert.Invoke(Color.White);
            SecondaryVariant = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat100);
            OnSecondary = convert.Invoke(Color.Black);
        }

        public PlatformColor Primary { get; }
        public PlatformColor PrimaryVariant { get; }
        public PlatformColor Secondary { get; }
        public PlatformColor SecondaryVariant { get; }
        public PlatformColor Background { get; }
        public PlatformColor Surface { get; }
        public PlatformColor Error { get; }
        public PlatformColor OnPrimary { get; }
        public PlatformColor OnPrimaryVariant { get; }
        public PlatformColor OnSecondary { get; }
        public PlatformColor OnBackground { get; }
        public PlatformColor OnSurface { get; }
        public PlatformColor OnError { get; }
        public PlatformColor Accent { get; }
    }
}
