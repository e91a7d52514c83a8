/*
 * Supplies a fixed deep purple palette through IMaterialDesignColors: fourteen opaque shades, each
 * with a black or white text color of the same suffix. The constructor fills all twenty-eight
 * getter-only properties, parsing shades from ARGB hex strings and setting text colors by chained
 * assignment. An instance never changes after it is built.
 */
using System;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Palettes {
    internal class DeepPurplePalette : IMaterialDesignColors {
        public DeepPurplePalette() {
            Mat50 = Color.FromArgb(Convert.ToInt32(@"FFEDE7F6", 16));
            Mat100 = Color.FromArgb(Convert.ToInt32(@"FFD1C4E9", 16));
            Mat200 = Color.FromArgb(Convert.ToInt32(@"FFB39DDB", 16));
            Mat300 = Color.FromArgb(Convert.ToInt32(@"FF9575CD", 16));
            Mat400 = Color.FromArgb(Convert.ToInt32(@"FF7E57C2", 16));
            // Convert.ToInt32 in base 16 returns the 32-bit pattern as a negative int rather than
            // throwing, and Color.FromArgb reads FF673AB7 as alpha 255, red 103, green 58, blue
            // 183.
            Mat500 = Color.FromArgb(Convert.ToInt32(@"FF673AB7", 16));
            Mat600 = Color.FromArgb(Convert.ToInt32(@"FF5E35B1", 16));
            Mat700 = Color.FromArgb(Convert.ToInt32(@"FF512DA8", 16));
            Mat800 = Color.FromArgb(Convert.ToInt32(@"FF4527A0", 16));
            Mat900 = Color.FromArgb(Convert.ToInt32(@"FF311B92", 16));
            MatA100 = Color.FromArgb(Convert.ToInt32(@"FFB388FF", 16));
            MatA200 = Color.FromArgb(Convert.ToInt32(@"FF7C4DFF", 16));
            MatA400 = Color.FromArgb(Convert.ToInt32(@"FF651FFF", 16));
            MatA700 = Color.FromArgb(Convert.ToInt32(@"FF6200EA", 16));

            // Only shades 50 to 200 and accent A100 get black text in this palette.
            Txt50 = Txt100 = Txt200 = TxtA100 = Color.Black;
            // White covers the other ten, from shade 300 and accent A200 upward.
            Txt300 = Txt400 = Txt500 = Txt600 = Txt700 = Txt800 = Txt900 =
                TxtA200 = TxtA400 = TxtA700 = Color.White;
        }

        /// <summary>
        /// None of these has a setter, so every value must be assigned in the constructor or it
        /// reads as Color.Empty.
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
