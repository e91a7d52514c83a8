/*
 * Holds a fixed palette: ten tonal shades from Mat50 to Mat900, four accents from MatA100 to
 * MatA700, and a Txt color of black or white for each of them. The constructor parses every shade
 * from an ARGB hex string, and the get-only properties expose the values unchanged.
 */
using System.Drawing;

namespace SolroRen.Graphics.Colors.Palettes
{
	internal class PurplePalette : IMaterialDesignColors
	{
		public PurplePalette()
		{
			// Parsing with base 16 reads all eight digits as a two's-complement int, so an FF
			// prefix gives a negative value instead of an overflow exception. Color.FromArgb takes
			// that FF byte as alpha, which makes the color fully opaque.
			Mat50 = Color.FromArgb(System.Convert.ToInt32("FFF3E5F5", 16));
			Mat100 = Color.FromArgb(System.Convert.ToInt32("FFE1BEE7", 16));
			Mat200 = Color.FromArgb(System.Convert.ToInt32("FFCE93D8", 16));
			Mat300 = Color.FromArgb(System.Convert.ToInt32("FFBA68C8", 16));
			Mat400 = Color.FromArgb(System.Convert.ToInt32("FFAB47BC", 16));
			Mat500 = Color.FromArgb(System.Convert.ToInt32("FF9C27B0", 16));
			Mat600 = Color.FromArgb(System.Convert.ToInt32("FF8E24AA", 16));
			Mat700 = Color.FromArgb(System.Convert.ToInt32("FF7B1FA2", 16));
			Mat800 = Color.FromArgb(System.Convert.ToInt32("FF6A1B9A", 16));
			Mat900 = Color.FromArgb(System.Convert.ToInt32("FF4A148C", 16));

			MatA100 = Color.FromArgb(System.Convert.ToInt32("FFEA80FC", 16));
			MatA200 = Color.FromArgb(System.Convert.ToInt32("FFE040FB", 16));
			MatA400 = Color.FromArgb(System.Convert.ToInt32("FFD500F9", 16));
			MatA700 = Color.FromArgb(System.Convert.ToInt32("FFAA00FF", 16));

			// Black text is used only for Txt50, Txt100, Txt200 and TxtA100. From Txt300 upward,
			// and for TxtA200 to TxtA700, the text color is white.
			Txt50 = Txt100 = Txt200 = TxtA100 = Color.Black;
			Txt300 = Txt400 = Txt500 = Txt600 = Txt700 = Txt800 = Txt900 = TxtA200 = TxtA400 = TxtA700 = Color.White;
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
