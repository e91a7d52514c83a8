/*
 * Colors the dark theme's wall buttons by state, converting each palette shade once at
 * construction.
 */
using SolroRen.Graphics.Colors.Palettes;
using SolroRen.Graphics.Colors.Themes;
using System;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DarkTheme
{
    internal class DarkWallTheme<PlatformColor> : IWallButtonTheme<PlatformColor>
    {
        public PlatformColor Selected { get; }
        public PlatformColor ShareAction { get; }
        public PlatformColor Unselected { get; }
        public PlatformColor Action { get; }

        public DarkWallTheme(IColorPaletteFactory paletteFactory, Func<Color, PlatformColor> convert)
        {
            // Selected takes a yellow accent and Unselected a green shade, so the two states
            // differ in hue. Action and ShareAction both read Indigo A200, so they render
            // identically.
            Selected = convert(paletteFactory.GetPalette(MaterialDesignPalette.Yellow).MatA200);
            Unselected = convert(paletteFactory.GetPalette(MaterialDesignPalette.Green).Mat700);
            Action = convert(paletteFactory.GetPalette(MaterialDesignPalette.Indigo).MatA200);
            ShareAction = convert(paletteFactory.GetPalette(MaterialDesignPalette.Indigo).MatA200);
        }
    }
}
