/*
 * Builds the dark layout colors once, in the constructor. Each role is read from a Material
 * palette obtained through paletteFactory, or taken from a fixed System.Drawing color, and passed
 * through convert to become the platform color type. The get-only properties then just return
 * those stored values.
 */
using SolroRen.Graphics.Colors.Palettes;
using System;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DarkTheme {
    internal class DarkAppTheme<PlatformColor> : ILayoutTheme<PlatformColor> {

        /// <summary>
        /// Get-only auto-properties can be assigned only here, so any role that should be themed
        /// must be set in this constructor. Secondary, SecondaryVariant and OnSecondary are not
        /// set, so they hold default(PlatformColor).
        /// </summary>
        public DarkAppTheme(IColorPaletteFactory paletteFactory, Func<Color, PlatformColor> convert) {
            Background = convert.Invoke(Color.Black);
            OnBackground = convert.Invoke(Color.White);
            Surface = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat900);
            OnSurface = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Txt900);

            Primary = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Indigo).MatA200);
            PrimaryVariant = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Indigo).Mat500);
            OnPrimary = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Indigo).TxtA200);
            // This comes from the Gray palette, not from Indigo as PrimaryVariant does.
            OnPrimaryVariant = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat400);

            Accent = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.LightBlue).Mat200);

            // The hex text is parsed in base 16 into a signed int, where eight digits fit as a
            // two's-complement value. FromArgb(int) reads the top byte FF as alpha 255, so the
            // color is fully opaque.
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
