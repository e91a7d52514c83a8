/*
 * Sets all three energy states, Low, High and Stopped, to black through convert, so the light
 * theme does not tell them apart by color. DarkEnergyTheme uses white instead.
 */
using SolroRen.Graphics.Colors.Palettes;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DefaultTheme {
    internal class DefaultEnergyTheme<PlatformColor> : IEnergyTheme<PlatformColor> {
        public PlatformColor Low { get; }
        public PlatformColor High { get; }
        public PlatformColor Stopped { get; }

        public DefaultEnergyTheme(IColorPaletteFactory paletteFactory, System.Func<Color, PlatformColor> convert) {
            Low = convert.Invoke(Color.Black);
            High = convert.Invoke(Color.Black);
            Stopped = convert.Invoke(Color.Black);
        }
    }
}
