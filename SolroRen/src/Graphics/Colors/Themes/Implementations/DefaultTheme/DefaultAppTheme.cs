/*
 * Builds a fixed light colour set in the constructor. Each colour starts as a System.Drawing Color
 * (white, black, a hex ARGB value or a shade from a factory palette) and passes through convert
 * into the platform colour type. The properties are get-only, so nothing changes after
 * construction.
 */
using SolroRen.Graphics.Colors.Palettes;
using System;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DefaultTheme {
    /// <summary>
    /// Base layout colours for the light scheme. Secondary and SecondaryVariant are not set and
    /// keep default(PlatformColor).
    /// </summary>
    internal class DefaultAppTheme<PlatformColor> : ILayoutTheme<PlatformColor> {

        /// <summary>
        /// A palette is looked up from the factory anew for each palette-based colour, seven
        /// lookups in all, and convert runs once per assigned colour.
        /// </summary>
        public DefaultAppTheme(IColorPaletteFactory paletteFactory, Func<Color, PlatformColor> convert) {
            // White background with black text; the Gray 100 surface sits just below it.
            Background = convert.Invoke(Color.White);
            OnBackground = convert.Invoke(Color.Black);
            Surface = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat100);
            OnSurface = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Txt100);

            // The primary colours follow the LightBlue palette used by the light buttons.
            Primary = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.LightBlue).MatA200);
            PrimaryVariant = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.LightBlue).Mat300);
            OnPrimary = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.LightBlue).TxtA200);
            // Unlike OnPrimary, this takes a Gray shade rather than a LightBlue text shade.
            OnPrimaryVariant = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat700);

            Accent = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Indigo).Mat500);

            // Base-16 Convert.ToInt32 reads the eight digits as a two's-complement value, so the
            // leading FF gives a negative int instead of overflowing. FromArgb then takes that FF
            // as the alpha byte, so the colour is fully opaque.
            Error = convert.Invoke(Color.FromArgb(Convert.ToInt32("FFB00020", 16)));
            OnError = convert.Invoke(Color.White);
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
        public PlatformColor Accent { get; }
        public PlatformColor OnPrimaryVariant { get; }
    }
}
