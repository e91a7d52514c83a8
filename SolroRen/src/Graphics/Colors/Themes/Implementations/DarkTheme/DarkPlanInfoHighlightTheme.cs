/*
 * Supplies the dark theme's plan-highlight colors: one color for each highlight state, plus a
 * black background and white text. Every color is converted once in the constructor through the
 * supplied delegate, so the properties hold ready platform colors and do no work when read.
 */
using SolroRen.Graphics.Colors.Palettes;
using SolroRen.Graphics.Colors.Themes;
using System;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DarkTheme
{
    internal class DarkPlanInfoHighlightTheme<PlatformColor> : IPlanHighlightTheme<PlatformColor>
    {
        public PlatformColor NoHighlight { get; }
        public PlatformColor Selected { get; }
        public PlatformColor MoreFrequent { get; }
        public PlatformColor SameFrequent { get; }
        public PlatformColor LessFrequent { get; }
        public PlatformColor Eliminated { get; }

        public PlatformColor Background { get; }
        public PlatformColor Text { get; }

        public DarkPlanInfoHighlightTheme(IColorPaletteFactory paletteFactory, Func<Color, PlatformColor> convert)
        {
            // Every highlight state uses the 500 shade of its palette. NoHighlight and
            // SameFrequent both read Gray 500, so they come out as the same color.
            NoHighlight = convert(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat500);
            Selected = convert(paletteFactory.GetPalette(MaterialDesignPalette.Yellow).Mat500);
            MoreFrequent = convert(paletteFactory.GetPalette(MaterialDesignPalette.Lime).Mat500);
            SameFrequent = convert(paletteFactory.GetPalette(MaterialDesignPalette.Gray).Mat500);
            LessFrequent = convert(paletteFactory.GetPalette(MaterialDesignPalette.Orange).Mat500);
            Eliminated = convert(paletteFactory.GetPalette(MaterialDesignPalette.Red).Mat500);

            // Background and text use fixed black and white instead of palette shades.
            Background = convert(Color.Black);
            Text = convert(Color.White);
        }
    }
}
