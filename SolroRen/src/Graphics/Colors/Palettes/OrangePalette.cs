/*
 * Builds a fixed palette of fourteen opaque colors, ten tonal shades and four accents, each parsed
 * from an eight-digit ARGB hex string. Each of these shades is paired with a Txt color of black or
 * white. All values are assigned in the constructor and exposed through get-only properties, so a
 * palette cannot change after construction.
 */
using System.Drawing;

namespace SolroRen.Graphics.Colors.Palettes
{
	internal class OrangePalette : IMaterialDesignColors
	{
		public OrangePalette()
		{
			// Each hex string is parsed as a two's-complement int, so leading FF digits yield a
			// negative number rather than an overflow. Color.FromArgb reads that top byte as the
			// alpha channel, giving full opacity.
			Mat50 = Color.FromArgb(System.Convert.ToInt32("FFFFF3E0", 16));
			Mat100 = Color.FromArgb(System.Convert.ToInt32("FFFFE0B2", 16));
			Mat200 = Color.FromArgb(System.Convert.ToInt32("FFFFCC80", 16));
			Mat300 = Color.FromArgb(System.Convert.ToInt32("FFFFB74D", 16));
			Mat400 = Color.FromArgb(System.Convert.ToInt32("FFFFA726", 16));
			Mat500 = Color.FromArgb(System.Convert.ToInt32("FFFF9800", 16));
			Mat600 = Color.FromArgb(System.Convert.ToInt32("FFFB8C00", 16));
			Mat700 = Color.FromArgb(System.Convert.ToInt32("FFF57C00", 16));
			Mat800 = Color.FromArgb(System.Convert.ToInt32("FFEF6C00", 16));
			Mat900 = Color.FromArgb(System.Convert.ToInt32("FFE65100", 16));

			// The four accent shades are parsed the same way and stored apart from the ten tonal
			// shades.
			MatA100 = Color.FromArgb(System.Convert.ToInt32("FFFFD180", 16));
			MatA200 = Color.FromArgb(System.Convert.ToInt32("FFFFAB40", 16));
			MatA400 = Color.FromArgb(System.Convert.ToInt32("FFFF9100", 16));
			MatA700 = Color.FromArgb(System.Convert.ToInt32("FFFF6D00", 16));

			// The next line sets Txt900 to white, which leaves it the only white text color.
			Txt50 = Txt100 = Txt200 = Txt300 = Txt400 = Txt500 = Txt600 = Txt700 = Txt800 = Txt900 = TxtA100 = TxtA200 = TxtA400 = TxtA700 = Color.Black;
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
