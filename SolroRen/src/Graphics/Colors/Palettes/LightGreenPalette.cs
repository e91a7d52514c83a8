/*
 * Holds a fixed light green palette behind IMaterialDesignColors: fourteen opaque shades, each
 * with a same-suffix text color of black or white. All values are set in the constructor, with
 * shades parsed from ARGB hex strings and text colors set by chained assignment. Getter-only
 * properties keep them from changing later.
 */
using System;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Palettes {
    internal class LightGreenPalette : IMaterialDesignColors {
        public LightGreenPalette() {
            Mat50 = Color.FromArgb(Convert.ToInt32(@"FFF1F8E9", 16));
            Mat100 = Color.FromArgb(Convert.ToInt32(@"FFDCEDC8", 16));
            Mat200 = Color.FromArgb(Convert.ToInt32(@"FFC5E1A5", 16));
            Mat300 = Color.FromArgb(Convert.ToInt32(@"FFAED581", 16));
            Mat400 = Color.FromArgb(Convert.ToInt32(@"FF9CCC65", 16));
            // Convert.ToInt32 in base 16 returns a negative int for a leading FF instead of
            // overflowing, and Color.FromArgb reads FF8BC34A as alpha 255, red 139, green 195,
            // blue 74.
            Mat500 = Color.FromArgb(Convert.ToInt32(@"FF8BC34A", 16));
            Mat600 = Color.FromArgb(Convert.ToInt32(@"FF7CB342", 16));
            Mat700 = Color.FromArgb(Convert.ToInt32(@"FF689F38", 16));
            Mat800 = Color.FromArgb(Convert.ToInt32(@"FF558B2F", 16));
            Mat900 = Color.FromArgb(Convert.ToInt32(@"FF33691E", 16));
            MatA100 = Color.FromArgb(Convert.ToInt32(@"FFCCFF90", 16));
            MatA200 = Color.FromArgb(Convert.ToInt32(@"FFB2FF59", 16));
            MatA400 = Color.FromArgb(Convert.ToInt32(@"FF76FF03", 16));
            MatA700 = Color.FromArgb(Convert.ToInt32(@"FF64DD17", 16));

            // Twelve of the fourteen text colors are black here, covering shades 50 to 700 and
            // every accent.
            Txt50 = Txt100 = Txt200 = Txt300 = Txt400 = Txt500 = Txt600 =
                Txt700 = TxtA100 = TxtA200 = TxtA400 = TxtA700 = Color.Black;

            // Only shades 800 and 900 get white.
            Txt800 = Txt900 = Color.White;
        }

        /// <summary>
        /// These are getter-only, so any Txt or Mat value the constructor skipped would stay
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
