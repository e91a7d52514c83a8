/*
 * Provides a fixed gray palette through IMaterialDesignColors as fourteen opaque shades and
 * fourteen black or white text colors paired by suffix. The constructor parses each shade from an
 * ARGB hex string and assigns every text color once. After that the getter-only properties hold
 * those values unchanged.
 */
using System;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Palettes {
    internal class GrayPalette : IMaterialDesignColors {
        public GrayPalette() {
            Mat50 = Color.FromArgb(Convert.ToInt32(@"FFFAFAFA", 16));
            Mat100 = Color.FromArgb(Convert.ToInt32(@"FFF5F5F5", 16));
            Mat200 = Color.FromArgb(Convert.ToInt32(@"FFEEEEEE", 16));
            Mat300 = Color.FromArgb(Convert.ToInt32(@"FFE0E0E0", 16));
            Mat400 = Color.FromArgb(Convert.ToInt32(@"FFBDBDBD", 16));
            // A leading FF makes the base-16 result negative, which Color.FromArgb accepts as the
            // full ARGB word: FF9E9E9E gives alpha 255 and 158 for red, green and blue.
            Mat500 = Color.FromArgb(Convert.ToInt32(@"FF9E9E9E", 16));
            Mat600 = Color.FromArgb(Convert.ToInt32(@"FF757575", 16));
            Mat700 = Color.FromArgb(Convert.ToInt32(@"FF616161", 16));
            Mat800 = Color.FromArgb(Convert.ToInt32(@"FF424242", 16));
            Mat900 = Color.FromArgb(Convert.ToInt32(@"FF212121", 16));
            // All four accent entries parse the same string, so each holds opaque white with every
            // channel at 255.
            MatA100 = Color.FromArgb(Convert.ToInt32(@"FFFFFFFF", 16));
            MatA200 = Color.FromArgb(Convert.ToInt32(@"FFFFFFFF", 16));
            MatA400 = Color.FromArgb(Convert.ToInt32(@"FFFFFFFF", 16));
            MatA700 = Color.FromArgb(Convert.ToInt32(@"FFFFFFFF", 16));

            // Black text goes to every accent and to shades 50 through 500.
            TxtA100 = TxtA200 = TxtA400 = TxtA700 = Txt50 = Txt100 = Txt200 =
            Txt300 = Txt400 = Txt500 = Color.Black;

            Txt600 = Txt700 = Txt800 = Txt900 = Color.White;
        }

        /// <summary>
        /// These are read-only after construction; any of them not assigned above would stay
        /// Color.Empty.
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
