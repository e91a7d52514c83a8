/*
 * Carries a fixed indigo palette for IMaterialDesignColors, made of fourteen opaque shades and
 * fourteen black or white text colors matched to them by suffix. Shades come from ARGB hex strings
 * parsed in the constructor, and text colors come from two chained assignments there. Nothing can
 * reassign them later, because every property is getter-only.
 */
using System;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Palettes {
    internal class IndigoPalette : IMaterialDesignColors {
        public IndigoPalette() {
            Mat50 = Color.FromArgb(Convert.ToInt32(@"FFE8EAF6", 16));
            Mat100 = Color.FromArgb(Convert.ToInt32(@"FFC5CAE9", 16));
            Mat200 = Color.FromArgb(Convert.ToInt32(@"FF9FA8DA", 16));
            Mat300 = Color.FromArgb(Convert.ToInt32(@"FF7986CB", 16));
            Mat400 = Color.FromArgb(Convert.ToInt32(@"FF5C6BC0", 16));
            // Convert.ToInt32 with base 16 gives the raw 32-bit value, which is negative when it
            // starts with FF, and Color.FromArgb reads FF3F51B5 as alpha 255, red 63, green 81,
            // blue 181.
            Mat500 = Color.FromArgb(Convert.ToInt32(@"FF3F51B5", 16));
            Mat600 = Color.FromArgb(Convert.ToInt32(@"FF3949AB", 16));
            Mat700 = Color.FromArgb(Convert.ToInt32(@"FF303F9F", 16));
            Mat800 = Color.FromArgb(Convert.ToInt32(@"FF283593", 16));
            Mat900 = Color.FromArgb(Convert.ToInt32(@"FF1A237E", 16));
            MatA100 = Color.FromArgb(Convert.ToInt32(@"FF8C9EFF", 16));
            MatA200 = Color.FromArgb(Convert.ToInt32(@"FF536DFE", 16));
            MatA400 = Color.FromArgb(Convert.ToInt32(@"FF3D5AFE", 16));
            MatA700 = Color.FromArgb(Convert.ToInt32(@"FF304FFE", 16));

            // Black text is kept for only four entries: shades 50 to 200 and accent A100.
            Txt50 = Txt100 = Txt200 = TxtA100 = Color.Black;

            // Each remaining Txt property, ten in all, is set to white.
            Txt300 = Txt400 = Txt500 = Txt600 = Txt700 = Txt800 =
                Txt900 = TxtA200 = TxtA400 = TxtA700 = Color.White;
        }

        /// <summary>
        /// With no setters, any value the constructor missed would read as Color.Empty.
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
