/*
 * Gives the dark toolbar a gray scheme drawn from the Gray palette's 700 and 800 shades, with
 * plain black as the secondary color. Each color is looked up and converted once in the
 * constructor.
 */
using SolroRen.Graphics.Colors.Palettes;
using SolroRen.Graphics.Colors.Themes;
using System;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DarkTheme
{
    internal class DarkToolbarTheme<PlatformColor> : ILayoutTheme<PlatformColor>
    {
        public DarkToolbarTheme(IColorPaletteFactory paletteFactory, Func<Color, PlatformColor> convert)
        {
            Primary = convert(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat800);
            PrimaryVariant = convert(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat700);

            // OnPrimary uses Txt800, the text color the Gray palette pairs with the Mat800 shade
            // used for Primary. If Primary moves to another shade, this suffix should move with
            // it.
            OnPrimary = convert(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Txt800);

            Secondary = convert(Color.Black);
            // SecondaryVariant reuses Primary's Gray 800, and OnSecondary repeats OnPrimary's text
            // color.
            SecondaryVariant = convert(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat800);
            OnSecondary = convert(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Txt800);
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
