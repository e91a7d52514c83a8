/*
 * Builds a fixed brown colour set of ten shades and four accent slots, each paired with a text
 * colour that reads on it. The constructor sets every value once, and the properties are
 * read-only, so a palette never changes after it is built.
 */
using System.Drawing;

namespace SolroRen.Graphics.Colors.Palettes
{
    /// <summary>
    /// Brown palette. It has no accent shades, so A100 to A700 are all white with black text.
    /// </summary>
    internal class BrownPalette : IMaterialDesignColors
    {
        /// <summary>
        /// Convert.ToInt32 with base 16 keeps the 32-bit pattern, so "FFD7CCC8" becomes a negative
        /// int. FromArgb reads that int bit by bit as alpha FF, red D7, green CC and blue C8.
        /// </summary>
        public BrownPalette()
        {
            // Hex strings parse as AARRGGBB. The "FF" prefix makes every shade fully opaque.
            Mat50 = Color.FromArgb(System.Convert.ToInt32("FFEFEBE9", 16));
            Mat100 = Color.FromArgb(System.Convert.ToInt32("FFD7CCC8", 16));
            Mat200 = Color.FromArgb(System.Convert.ToInt32("FFBCAAA4", 16));
            Mat300 = Color.FromArgb(System.Convert.ToInt32("FFA1887F", 16));
            Mat400 = Color.FromArgb(System.Convert.ToInt32("FF8D6E63", 16));
            Mat500 = Color.FromArgb(System.Convert.ToInt32("FF795548", 16));
            Mat600 = Color.FromArgb(System.Convert.ToInt32("FF6D4C41", 16));
            Mat700 = Color.FromArgb(System.Convert.ToInt32("FF5D4037", 16));
            Mat800 = Color.FromArgb(System.Convert.ToInt32("FF4E342E", 16));
            Mat900 = Color.FromArgb(System.Convert.ToInt32("FF3E2723", 16));
            // The four accent slots hold the same opaque white.
            MatA100 = Color.FromArgb(System.Convert.ToInt32("FFFFFFFF", 16));
            MatA200 = Color.FromArgb(System.Convert.ToInt32("FFFFFFFF", 16));
            MatA400 = Color.FromArgb(System.Convert.ToInt32("FFFFFFFF", 16));
            MatA700 = Color.FromArgb(System.Convert.ToInt32("FFFFFFFF", 16));

            // The text colour switches earlier than in most palettes. From shade 300 upward it is
            // white.
            TxtA100 = TxtA200 = TxtA400 = TxtA700 = Txt50 = Txt100 = Txt200 = Color.Black;
            // A chained assignment gives every property on the left the same value.
            Txt300 = Txt400 = Txt500 = Txt600 = Txt700 = Txt800 = Txt900 = Color.White;
        }

        /// <summary>
        /// Get-only auto-properties can be set only in the constructor.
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

        /// <summary>
        /// Each text colour matches the shade with the same suffix, so Txt300 is the text colour
        /// for Mat300.
        /// </summary>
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
