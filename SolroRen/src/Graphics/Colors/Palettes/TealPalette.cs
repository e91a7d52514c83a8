/*
 * Builds a fixed palette of ten tonal shades and four accent shades, all parsed from eight-digit
 * ARGB hex strings. Each shade is paired with a black or white Txt color. The constructor sets
 * every value once, and the get-only properties keep an instance unchanged afterwards.
 */
using System.Drawing;

namespace SolroRen.Graphics.Colors.Palettes
{
	internal class TealPalette : IMaterialDesignColors
	{
		public TealPalette()
		{
			// A base-16 Convert.ToInt32 takes the eight digits as a two's-complement int, so
			// strings beginning with FF become negative values instead of overflowing.
			// Color.FromArgb treats that leading byte as alpha, making the color opaque.
			Mat50 = Color.FromArgb(System.Convert.ToInt32("FFE0F2F1", 16));
			Mat100 = Color.FromArgb(System.Convert.ToInt32("FFB2DFDB", 16));
			Mat200 = Color.FromArgb(System.Convert.ToInt32("FF80CBC4", 16));
			Mat300 = Color.FromArgb(System.Convert.ToInt32("FF4DB6AC", 16));
			Mat400 = Color.FromArgb(System.Convert.ToInt32("FF26A69A", 16));
			Mat500 = Color.FromArgb(System.Convert.ToInt32("FF009688", 16));
			Mat600 = Color.FromArgb(System.Convert.ToInt32("FF00897B", 16));
			Mat700 = Color.FromArgb(System.Convert.ToInt32("FF00796B", 16));
			Mat800 = Color.FromArgb(System.Convert.ToInt32("FF00695C", 16));
			Mat900 = Color.FromArgb(System.Convert.ToInt32("FF004D40", 16));

			MatA100 = Color.FromArgb(System.Convert.ToInt32("FFA7FFEB", 16));
			MatA200 = Color.FromArgb(System.Convert.ToInt32("FF64FFDA", 16));
			MatA400 = Color.FromArgb(System.Convert.ToInt32("FF1DE9B6", 16));
			MatA700 = Color.FromArgb(System.Convert.ToInt32("FF00BFA5", 16));

			// Txt50 to Txt400 and all four accent text colors are black. White starts at Txt500
			// and covers every shade up to Txt900.
			Txt50 = Txt100 = Txt200 = Txt300 = Txt400 = TxtA100 = TxtA200 = TxtA400 = TxtA700 = Color.Black;
			Txt500 = Txt600 = Txt700 = Txt800 = Txt900 = Color.White;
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
