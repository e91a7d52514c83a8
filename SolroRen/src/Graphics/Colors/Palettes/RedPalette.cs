/*
 * Defines a fixed palette of fourteen opaque colors, ten tonal shades and four accents, each
 * parsed from an eight-digit ARGB hex string. Each shade is paired with a Txt color of black or
 * white. The values are assigned only in the constructor and read through get-only properties.
 */
using System.Drawing;

namespace SolroRen.Graphics.Colors.Palettes
{
	internal class RedPalette : IMaterialDesignColors
	{
		public RedPalette()
		{
			// Convert.ToInt32 with base 16 interprets the digits as a two's-complement 32-bit
			// value, so a leading FF produces a negative int rather than overflowing.
			// Color.FromArgb reads the highest byte as alpha, giving 255 and full opacity.
			Mat50 = Color.FromArgb(System.Convert.ToInt32("FFFFEBEE", 16));
			Mat100 = Color.FromArgb(System.Convert.ToInt32("FFFFCDD2", 16));
			Mat200 = Color.FromArgb(System.Convert.ToInt32("FFEF9A9A", 16));
			Mat300 = Color.FromArgb(System.Convert.ToInt32("FFE57373", 16));
			Mat400 = Color.FromArgb(System.Convert.ToInt32("FFEF5350", 16));
			Mat500 = Color.FromArgb(System.Convert.ToInt32("FFF44336", 16));
			Mat600 = Color.FromArgb(System.Convert.ToInt32("FFE53935", 16));
			Mat700 = Color.FromArgb(System.Convert.ToInt32("FFD32F2F", 16));
			Mat800 = Color.FromArgb(System.Convert.ToInt32("FFC62828", 16));
			Mat900 = Color.FromArgb(System.Convert.ToInt32("FFB71C1C", 16));

			MatA100 = Color.FromArgb(System.Convert.ToInt32("FFFF8A80", 16));
			MatA200 = Color.FromArgb(System.Convert.ToInt32("FFFF5252", 16));
			MatA400 = Color.FromArgb(System.Convert.ToInt32("FFFF1744", 16));
			MatA700 = Color.FromArgb(System.Convert.ToInt32("FFD50000", 16));

			// Txt50 to Txt300 and TxtA100 are black. Txt400 upward and the remaining three accents
			// are white.
			Txt50 = Txt100 = Txt200 = Txt300 = TxtA100 = Color.Black;
			Txt400 = Txt500 = Txt600 = Txt700 = Txt800 = Txt900 = TxtA200 = TxtA400 = TxtA700 = Color.White;
		}
		public Color Mat50 { get; }

		public Color Mat100 { get; }

		public Color Mat200 { get; }

		public Color Mat300 { get; }

		public Color Mat400 { get; }

		public Color Mat500 { get; }

		public Color Mat600 { get; }

		public Color Mat700 { get; }

		public Color Mat800 { get; }

		public Color Mat900 { get; }

		public Color MatA100 { get; }

		public Color MatA200 { get; }

		public Color MatA400 { get; }

		public Color MatA700 { get; }

		public Color Txt50 { get; }

		public Color Txt100 { get; }

		public Color Txt200 { get; }

		public Color Txt300 { get; }

		public Color Txt400 { get; }

		public Color Txt500 { get; }

		public Color Txt600 { get; }

		public Color Txt700 { get; }

		public Color Txt800 { get; }

		public Color Txt900 { get; }

		public Color TxtA100 { get; }

		public Color TxtA200 { get; }

		public Color TxtA400 { get; }

		public Color TxtA700 { get; }
	}
}
