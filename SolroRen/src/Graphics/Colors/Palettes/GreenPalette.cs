/*
 * Represents a fixed green palette behind IMaterialDesignColors: fourteen opaque shades, each
 * paired by suffix with a black or white text color. The constructor is the only place values are
 * set. It converts eight-digit ARGB hex strings into shades and uses chained assignment for the
 * text colors.
 */
using System;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Palettes {
    internal class GreenPalette : IMaterialDesignColors {
        public GreenPalette() {
            Mat50 = Color.FromArgb(Convert.ToInt32(@"FFE8F5E9", 16));
            Mat100 = Color.FromArgb(Convert.ToInt32(@"FFC8E6C9", 16));
            Mat200 = Color.FromArgb(Convert.ToInt32(@"FFA5D6A7", 16));
            Mat300 = Color.FromArgb(Convert.ToInt32(@"FF81C784", 16));
            Mat400 = Color.FromArgb(Convert.ToInt32(@"FF66BB6A", 16));
            // Base-16 conversion keeps the high bit, so FF4CAF50 becomes a negative int;
            // Color.FromArgb then yields alpha 255, red 76, green 175, blue 80.
            Mat500 = Color.FromArgb(Convert.ToInt32(@"FF4CAF50", 16));
            Mat600 = Color.FromArgb(Convert.ToInt32(@"FF43A047", 16));
            Mat700 = Color.FromArgb(Convert.ToInt32(@"FF388E3C", 16));
            Mat800 = Color.FromArgb(Convert.ToInt32(@"FF2E7D32", 16));
            Mat900 = Color.FromArgb(Convert.ToInt32(@"FF1B5E20", 16));
            MatA100 = Color.FromArgb(Convert.ToInt32(@"FFB9F6CA", 16));
            MatA200 = Color.FromArgb(Convert.ToInt32(@"FF69F0AE", 16));
            MatA400 = Color.FromArgb(Convert.ToInt32(@"FF00E676", 16));
            MatA700 = Color.FromArgb(Convert.ToInt32(@"FF00C853", 16));

            // These ten, shades 50 to 500 and every accent, all get Color.Black through one
            // right-to-left chained assignment.
            Txt50 = Txt100 = Txt200 = Txt300 = Txt400 = Txt500 =
                TxtA100 = TxtA200 = TxtA400 = TxtA700 = Color.Black;

            // Only shades 600 to 900 are paired with white.
            Txt600 = Txt700 = Txt800 = Txt900 = Color.White;
        }

        /// <summary>
        /// These are getter-only auto-properties, so the constructor must assign each one or it
        /// keeps Color.Empty.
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
