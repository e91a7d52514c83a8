/*
 * Builds one fixed set of colors: ten shades Mat50 through Mat900, four accents MatA100 through
 * MatA700, and a black or white Txt color paired with each of those fourteen. Every value is set
 * once in the constructor and exposed through get-only properties, so an instance never changes
 * after creation.
 */
using System.Drawing;

namespace SolroRen.Graphics.Colors.Palettes
{
	internal class LimePalette : IMaterialDesignColors
	{
		public LimePalette()
		{
			// Convert.ToInt32 with base 16 reads the eight hex digits as a two's-complement 32-bit
			// value. A string led by FF therefore comes out negative instead of overflowing.
			// Color.FromArgb then takes that top byte as alpha 255, which makes the color fully
			// opaque.
			Mat50 = Color.FromArgb(System.Convert.ToInt32("FFF9FBE7", 16));
			Mat100 = Color.FromArgb(System.Convert.ToInt32("FFF0F4C3", 16));
			Mat200 = Color.FromArgb(System.Convert.ToInt32("FFE6EE9C", 16));
			Mat300 = Color.FromArgb(System.Convert.ToInt32("FFDCE775", 16));
			Mat400 = Color.FromArgb(System.Convert.ToInt32("FFD4E157", 16));
			Mat500 = Color.FromArgb(System.Convert.ToInt32("FFCDDC39", 16));
			Mat600 = Color.FromArgb(System.Convert.ToInt32("FFC0CA33", 16));
			Mat700 = Color.FromArgb(System.Convert.ToInt32("FFAFB42B", 16));
			Mat800 = Color.FromArgb(System.Convert.ToInt32("FF9E9D24", 16));
			Mat900 = Color.FromArgb(System.Convert.ToInt32("FF827717", 16));

			MatA100 = Color.FromArgb(System.Convert.ToInt32("FFF4FF81", 16));
			MatA200 = Color.FromArgb(System.Convert.ToInt32("FFEEFF41", 16));
			MatA400 = Color.FromArgb(System.Convert.ToInt32("FFC6FF00", 16));
			MatA700 = Color.FromArgb(System.Convert.ToInt32("FFAEEA00", 16));

			// Only Txt900 is white; the other thirteen text colors, accents included, are black.
			Txt50 = Txt100 = Txt200 = Txt300 = Txt400 = Txt500 = Txt600 = Txt700 = Txt800 = TxtA100 = TxtA200 = TxtA400 = TxtA700 = Color.Black;
			Txt900 = Color.White;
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
