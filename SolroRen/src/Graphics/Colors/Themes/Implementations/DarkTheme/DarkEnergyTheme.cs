/*
 * Sets all three energy states, Low, High and Stopped, to white through convert, so in the dark
 * theme they look the same. DefaultEnergyTheme does the same with black.
 */
using SolroRen.Graphics.Colors.Palettes;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DarkTheme {
    internal class DarkEnergyTheme<PlatformColor> : IEnergyTheme<PlatformColor> {
        public PlatformColor Low { get; }
        public PlatformColor High { get; }
        public PlatformColor Stopped { get; }

        public DarkEnergyTheme(IColorPaletteFactory paletteFactory, System.Func<Color, PlatformColor> convert) {
            Low = convert.Invoke(Color.White);
            High = convert.Invoke(Color.White);
            Stopped = convert.Invoke(Color.White);
        }
    }
}
