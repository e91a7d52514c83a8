/*
 * Defines a fixed deep orange palette for IMaterialDesignColors: fourteen opaque shades, each
 * paired by suffix with a black or white text color. Every value is set once in the constructor,
 * with shades parsed from ARGB hex strings and text colors set by chained assignment. The
 * getter-only properties keep them fixed for the life of the instance.
 */
using System;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Palettes {
    internal class DeepOrangePalette : IMaterialDesignColors {
        public DeepOrangePalette() {
            Mat50 = Color.FromArgb(Convert.ToInt32(@"FFFBE9E7", 16));
            Mat100 = Color.FromArgb(Convert.ToInt32(@"FFFFCCBC", 16));
            Mat200 = Color.FromArgb(Convert.ToInt32(@"FFFFAB91", 16));
            Mat300 = Color.FromArgb(Convert.ToInt32(@"FFFF8A65", 16));
            Mat400 = Color.FromArgb(Convert.ToInt32(@"FFFF7043", 16));
            // Base-16 parsing keeps the full 32 bits, so FFFF5722 becomes a negative int that
            // Color.FromArgb reads as alpha 255, red 255, green 87, blue 34.
            Mat500 = Color.FromArgb(Convert.ToInt32(@"FFFF5722", 16));
            Mat600 = Color.FromArgb(Convert.ToInt32(@"FFF4511E", 16));
            Mat700 = Color.FromArgb(Convert.ToInt32(@"FFE64A19", 16));
            Mat800 = Color.FromArgb(Convert.ToInt32(@"FFD84315", 16));
            Mat900 = Color.FromArgb(Convert.ToInt32(@"FFBF360C", 16));
            MatA100 = Color.FromArgb(Convert.ToInt32(@"FFFF9E80", 16));
            MatA200 = Color.FromArgb(Convert.ToInt32(@"FFFF6E40", 16));
            MatA400 = Color.FromArgb(Convert.ToInt32(@"FFFF3D00", 16));
            MatA700 = Color.FromArgb(Convert.ToInt32(@"FFDD2C00", 16));

            Txt50 = Txt100 = Txt200 = Txt300 = Txt400 = Txt500 =
                TxtA100 = TxtA200 = Color.Black;

            // Here the switch to white starts at shade 600 and includes accents A400 and A700,
            // while A100 and A200 stay black.
            Txt600 = Txt700 = Txt800 = Txt900 =
                TxtA400 = TxtA700 = Color.White;
        }

        /// <summary>
        /// All fourteen Txt properties are assigned above; any one left out would read as
        /// Color.Empty, because there is no setter.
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
