/*
 * Holds one fixed cyan palette: fourteen opaque shade colors and fourteen text colors, one per
 * shade with the same suffix, exposed as read-only properties of IMaterialDesignColors. The
 * constructor parses every shade from an eight-digit ARGB hex string and then sets each text color
 * to black or white. No value changes afterwards.
 */
using System;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Palettes {
    internal class CyanPalette : IMaterialDesignColors {
        public CyanPalette() {
            // Convert.ToInt32 with base 16 keeps all 32 bits, so a leading FF yields a negative
            // int instead of overflowing. Color.FromArgb splits that int into alpha, red, green
            // and blue bytes, so FFE0F7FA becomes alpha 255, red 224, green 247, blue 250.
            Mat50 = Color.FromArgb(Convert.ToInt32(@"FFE0F7FA", 16));
            Mat100 = Color.FromArgb(Convert.ToInt32(@"FFB2EBF2", 16));
            Mat200 = Color.FromArgb(Convert.ToInt32(@"FF80DEEA", 16));
            Mat300 = Color.FromArgb(Convert.ToInt32(@"FF4DD0E1", 16));
            Mat400 = Color.FromArgb(Convert.ToInt32(@"FF26C6DA", 16));
            Mat500 = Color.FromArgb(Convert.ToInt32(@"FF00BCD4", 16));
            Mat600 = Color.FromArgb(Convert.ToInt32(@"FF00ACC1", 16));
            Mat700 = Color.FromArgb(Convert.ToInt32(@"FF0097A7", 16));
            Mat800 = Color.FromArgb(Convert.ToInt32(@"FF00838F", 16));
            Mat900 = Color.FromArgb(Convert.ToInt32(@"FF006064", 16));
            MatA100 = Color.FromArgb(Convert.ToInt32(@"FF84FFFF", 16));
            MatA200 = Color.FromArgb(Convert.ToInt32(@"FF18FFFF", 16));
            MatA400 = Color.FromArgb(Convert.ToInt32(@"FF00E5FF", 16));
            MatA700 = Color.FromArgb(Convert.ToInt32(@"FF00B8D4", 16));

            // Chained assignment runs right to left and gives all eleven of these Color.Black;
            // only shades 700 to 900 get white below.
            Txt50 = Txt100 = Txt200 = Txt300 = Txt400 = Txt500 = Txt600 =
                TxtA100 = TxtA200 = TxtA400 = TxtA700 = Color.Black;

            Txt700 = Txt800 = Txt900 = Color.White;
        }

        /// <summary>
        /// These are getter-only, so only the constructor can set them; any property it skipped
        /// would stay Color.Empty.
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
