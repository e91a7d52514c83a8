/*
 * Holds the blue set of fourteen shades and fourteen text colors behind IMaterialDesignColors. The
 * constructor parses every shade and assigns every text color once, and the properties have no
 * setters, so the single instance kept by ColorPaletteFactory is shared by all themes. Each Mat
 * property pairs by suffix with a Txt property. The change from black to white text happens at a
 * different point for the numbered shades than for the accent shades.
 */
using System.Drawing;

namespace SolroRen.Graphics.Colors.Palettes
{
    internal class BluePalette : IMaterialDesignColors
    {
        /// <summary>
        /// Each string is read in base 16 as a 32-bit ARGB value whose leading FF byte is full
        /// alpha. Values above int.MaxValue come back from Convert.ToInt32 as negative ints, and
        /// Color.FromArgb still reads their bits as intended.
        /// </summary>
        public BluePalette()
        {
            Mat50 = Color.FromArgb(System.Convert.ToInt32("FFE3F2FD", 16));
            Mat100 = Color.FromArgb(System.Convert.ToInt32("FFBBDEFB", 16));
            Mat200 = Color.FromArgb(System.Convert.ToInt32("FF90CAF9", 16));
            Mat300 = Color.FromArgb(System.Convert.ToInt32("FF64B5F6", 16));
            Mat400 = Color.FromArgb(System.Convert.ToInt32("FF42A5F5", 16));
            Mat500 = Color.FromArgb(System.Convert.ToInt32("FF2196F3", 16));
            Mat600 = Color.FromArgb(System.Convert.ToInt32("FF1E88E5", 16));
            Mat700 = Color.FromArgb(System.Convert.ToInt32("FF1976D2", 16));
            Mat800 = Color.FromArgb(System.Convert.ToInt32("FF1565C0", 16));
            Mat900 = Color.FromArgb(System.Convert.ToInt32("FF0D47A1", 16));
            MatA100 = Color.FromArgb(System.Convert.ToInt32("FF82B1FF", 16));
            MatA200 = Color.FromArgb(System.Convert.ToInt32("FF448AFF", 16));
            MatA400 = Color.FromArgb(System.Convert.ToInt32("FF2979FF", 16));
            MatA700 = Color.FromArgb(System.Convert.ToInt32("FF2962FF", 16));

            // Black text goes with the lighter numbered shades 50 through 500 and with only the
            // first accent shade, A100.
            Txt50 = Txt100 = Txt200 = Txt300 = Txt400 = Txt500 = TxtA100 = Color.Black;
            // White text starts at shade 600 and at accent A200. For example, Mat600 pairs with
            // Txt600, which is white, while Mat500 pairs with black.
            Txt600 = Txt700 = Txt800 = Txt900 = TxtA200 = TxtA400 = TxtA700 = Color.White;
        }

        /// <summary>
        /// These get-only properties are set once in the constructor and never change afterward.
        /// </summary>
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
