/*
 * Defines the light list-view theme: a white primary, Gray 900 content on it, a Gray 100 variant
 * and a LightBlue accent. Each is converted once through convert.
 */
using SolroRen.Graphics.Colors.Palettes;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DefaultTheme {
    internal class DefaultListViewTheme<PlatformColor> : ILayoutTheme<PlatformColor> {
        /// <summary>
        /// Only these four ILayoutTheme roles are set. Background, Surface, Error, the Secondary
        /// roles and the other On roles stay default(PlatformColor), because get-only properties
        /// can be assigned only here.
        /// </summary>
        public DefaultListViewTheme(IColorPaletteFactory paletteFactory, System.Func<Color, PlatformColor> convert) {
            Primary = convert.Invoke(Color.White);
            OnPrimary = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat900);
            PrimaryVariant = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat100);
            // This is the same LightBlue MatA200 that DefaultButtonImportanceTheme uses for
            // StandardPrimary.
            Accent = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.LightBlue).MatA200);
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
