/*
 * Gives list views a dark layout theme: a black primary, Gray 100 content on it, a Gray 900
 * variant and an Indigo accent. All are converted once at construction.
 */
using SolroRen.Graphics.Colors.Palettes;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DarkTheme {
    internal class DarkListViewTheme<PlatformColor> : ILayoutTheme<PlatformColor> {
        /// <summary>
        /// Only Primary, OnPrimary, PrimaryVariant and Accent are set. The other ILayoutTheme roles
        /// are get-only properties with no initializer, so they keep default(PlatformColor), and
        /// any new role must be assigned here.
        /// </summary>
        public DarkListViewTheme(IColorPaletteFactory paletteFactory, System.Func<Color, PlatformColor> convert) {
            Primary = convert.Invoke(Color.Black);
            OnPrimary = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat100);
            PrimaryVariant = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat900);
            // This is the same Indigo MatA200 that DarkAppTheme uses for Primary.
            Accent = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Indigo).MatA200);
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
