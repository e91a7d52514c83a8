/*
 * Defines a fixed light blue palette as an IMaterialDesignColors: fourteen opaque shades and a
 * black or white text color for each, linked by suffix. The constructor parses the shades from
 * eight-digit ARGB hex strings, then assigns the text colors in two chained statements. The
 * properties have getters only, so the values stay as built.
 */
using System;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Palettes {
    internal class LightBluePalette : IMaterialDesignColors {
        public LightBluePalette() {
            Mat50 = Color.FromArgb(Convert.ToInt32(@"FFE1F5FE", 16));
            Mat100 = Color.FromArgb(Convert.ToInt32(@"FFB3E5FC", 16));
            Mat200 = Color.FromArgb(Convert.ToInt32(@"FF81D4FA", 16));
            Mat300 = Color.FromArgb(Convert.ToInt32(@"FF4FC3F7", 16));
            Mat400 = Color.FromArgb(Convert.ToInt32(@"FF29B6F6", 16));
            // Parsing in base 16 keeps all 32 bits, so FF03A9F4 is a negative int that
            // Color.FromArgb turns into alpha 255, red 3, green 169, blue 244.
            Mat500 = Color.FromArgb(Convert.ToInt32(@"FF03A9F4", 16));
            Mat600 = Color.FromArgb(Convert.ToInt32(@"FF039BE5", 16));
            Mat700 = Color.FromArgb(Convert.ToInt32(@"FF0288D1", 16));
            Mat800 = Color.FromArgb(Convert.ToInt32(@"FF0277BD", 16));
            Mat900 = Color.FromArgb(Convert.ToInt32(@"FF01579B", 16));
            MatA100 = Color.FromArgb(Convert.ToInt32(@"FF80D8FF", 16));
            MatA200 = Color.FromArgb(Convert.ToInt32(@"FF40C4FF", 16));
            MatA400 = Color.FromArgb(Convert.ToInt32(@"FF00B0FF", 16));
            MatA700 = Color.FromArgb(Convert.ToInt32(@"FF0091EA", 16));

            // Ten entries get black: shades 50 to 600 and accents A100, A200 and A400.
            Txt50 = Txt100 = Txt200 = Txt300 = Txt400 = Txt500 = Txt600 =
                TxtA100 = TxtA200 = TxtA400 = Color.Black;

            // Accent A700 is the only accent paired with white in this palette.
            Txt700 = Txt800 = Txt900 = TxtA700 = Color.White;
        }

        /// <summary>
        /// Only the constructor can assign these; any it omitted would read as Color.Empty.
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
