/*
 * Defines the light menu colors: a white Primary with Gray 900 content on it, and a Gray 200
 * Background. The Background's On color is the same palette's Txt200 entry.
 */
using SolroRen.Graphics.Colors.Palettes;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DefaultTheme {
    internal class DefaultMenuTheme<PlatformColor> : ILayoutTheme<PlatformColor> {
        /// <summary>
        /// Just four roles are set. The rest of ILayoutTheme keeps default(PlatformColor), because
        /// these get-only properties accept values only in the constructor.
        /// </summary>
        public DefaultMenuTheme(IColorPaletteFactory paletteFactory, System.Func<Color, PlatformColor> convert) {
            Primary = convert.Invoke(Color.White);
            // Primary is a fixed white with no Txt partner, so OnPrimary uses Gray Mat900
            // directly.
            OnPrimary = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat900);
            Background = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat200);
            OnBackground = convert.Invoke(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Txt200);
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
