/*
 * Builds a fixed palette of fourteen opaque colors: ten tonal shades from Mat50 to Mat900 and four
 * accents from MatA100 to MatA700. Each color is parsed from an eight-digit ARGB hex string and
 * paired with a Txt color. The constructor assigns everything once, and the get-only properties
 * keep the palette unchanged.
 */
using System.Drawing;

namespace SolroRen.Graphics.Colors.Palettes
{
	internal class YellowPalette : IMaterialDesignColors
	{
		public YellowPalette()
		{
			// Convert.ToInt32 with base 16 reads the digits as a two's-complement 32-bit value, so
			// an FF prefix yields a negative int without overflow. Color.FromArgb takes that top
			// byte as alpha 255, which makes the color fully opaque.
			Mat50 = Color.FromArgb(System.Convert.ToInt32("FFFFFDE7", 16));
			Mat100 = Color.FromArgb(System.Convert.ToInt32("FFFFF9C4", 16));
			Mat200 = Color.FromArgb(System.Convert.ToInt32("FFFFF59D", 16));
			Mat300 = Color.FromArgb(System.Convert.ToInt32("FFFFF176", 16));
			Mat400 = Color.FromArgb(System.Convert.ToInt32("FFFFEE58", 16));
			Mat500 = Color.FromArgb(System.Convert.ToInt32("FFFFEB3B", 16));
			Mat600 = Color.FromArgb(System.Convert.ToInt32("FFFDD835", 16));
			Mat700 = Color.FromArgb(System.Convert.ToInt32("FFFBC02D", 16));
			Mat800 = Color.FromArgb(System.Convert.ToInt32("FFF9A825", 16));
			Mat900 = Color.FromArgb(System.Convert.ToInt32("FFF57F17", 16));

			MatA100 = Color.FromArgb(System.Convert.ToInt32("FFFFFF8D", 16));
			MatA200 = Color.FromArgb(System.Convert.ToInt32("FFFFFF00", 16));
			MatA400 = Color.FromArgb(System.Convert.ToInt32("FFFFEA00", 16));
			MatA700 = Color.FromArgb(System.Convert.ToInt32("FFFFD600", 16));

			// Every text color, accents included, is black, so no Txt value in this palette is
			// white.
			Txt50 = Txt100 = Txt200 = Txt300 = Txt400 = Txt500 = Txt600 = Txt700 = Txt800 = Txt900 = TxtA100 = TxtA200 = TxtA400 = TxtA700 = Color.Black;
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
