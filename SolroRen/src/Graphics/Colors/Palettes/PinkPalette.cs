/*
 * Builds a fixed palette of ten tonal shades and four accent shades, all from eight-digit ARGB hex
 * strings. Each shade gets a matching Txt color of black or white. Everything is set once in the
 * constructor, and the get-only properties keep the palette unchanged for its lifetime.
 */
using System.Drawing;

namespace SolroRen.Graphics.Colors.Palettes
{
	internal class PinkPalette : IMaterialDesignColors
	{
		public PinkPalette()
		{
			// With base 16, Convert.ToInt32 treats the eight digits as a two's-complement 32-bit
			// value, so strings starting with FF give negative ints without overflow.
			// Color.FromArgb uses the top byte as alpha, so each color is opaque.
			Mat50 = Color.FromArgb(System.Convert.ToInt32("FFFCE4EC", 16));
			Mat100 = Color.FromArgb(System.Convert.ToInt32("FFF8BBD0", 16));
			Mat200 = Color.FromArgb(System.Convert.ToInt32("FFF48FB1", 16));
			Mat300 = Color.FromArgb(System.Convert.ToInt32("FFF06292", 16));
			Mat400 = Color.FromArgb(System.Convert.ToInt32("FFEC407A", 16));
			Mat500 = Color.FromArgb(System.Convert.ToInt32("FFE91E63", 16));
			Mat600 = Color.FromArgb(System.Convert.ToInt32("FFD81B60", 16));
			Mat700 = Color.FromArgb(System.Convert.ToInt32("FFC2185B", 16));
			Mat800 = Color.FromArgb(System.Convert.ToInt32("FFAD1457", 16));
			Mat900 = Color.FromArgb(System.Convert.ToInt32("FF880E4F", 16));

			MatA100 = Color.FromArgb(System.Convert.ToInt32("FFFF80AB", 16));
			MatA200 = Color.FromArgb(System.Convert.ToInt32("FFFF4081", 16));
			MatA400 = Color.FromArgb(System.Convert.ToInt32("FFF50057", 16));
			MatA700 = Color.FromArgb(System.Convert.ToInt32("FFC51162", 16));

			// The text colors split in two. Txt50 to Txt300 and TxtA100 are black, while Txt400 to
			// Txt900 and the other three accents are white.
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
