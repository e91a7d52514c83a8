/*
 * Holds a fixed set of fourteen amber shades and fourteen text colors behind the
 * IMaterialDesignColors interface. The constructor sets every get-only property once, so an
 * instance never changes after it is created and can be shared by any number of theme classes.
 * ColorPaletteFactory creates one instance, and theme classes read single shades from it, such as
 * Mat500 or Mat700, before passing them through their own conversion delegate. Each Mat property
 * pairs by suffix with a Txt property.
 */
using System.Drawing;

namespace SolroRen.Graphics.Colors.Palettes
{
    internal class AmberPalette : IMaterialDesignColors
    {
        /// <summary>
        /// Each hex string is parsed in base 16 into a 32-bit ARGB value, and Color.FromArgb reads
        /// the top byte as alpha. Every string here starts with FF, so all fourteen shades are
        /// fully opaque. Convert.ToInt32 with base 16 reads values above int.MaxValue as two's
        /// complement, so a string such as "FFFFF8E1" becomes a negative int whose bits FromArgb
        /// still reads as intended.
        /// </summary>
        public AmberPalette()
        {
            Mat50 = Color.FromArgb(System.Convert.ToInt32("FFFFF8E1", 16));
            Mat100 = Color.FromArgb(System.Convert.ToInt32("FFFFECB3", 16));
            Mat200 = Color.FromArgb(System.Convert.ToInt32("FFFFE082", 16));
            Mat300 = Color.FromArgb(System.Convert.ToInt32("FFFFD54F", 16));
            Mat400 = Color.FromArgb(System.Convert.ToInt32("FFFFCA28", 16));
            Mat500 = Color.FromArgb(System.Convert.ToInt32("FFFFC107", 16));
            Mat600 = Color.FromArgb(System.Convert.ToInt32("FFFFB300", 16));
            Mat700 = Color.FromArgb(System.Convert.ToInt32("FFFFA000", 16));
            Mat800 = Color.FromArgb(System.Convert.ToInt32("FFFF8F00", 16));
            Mat900 = Color.FromArgb(System.Convert.ToInt32("FFFF6F00", 16));
            MatA100 = Color.FromArgb(System.Convert.ToInt32("FFFFE57F", 16));
            MatA200 = Color.FromArgb(System.Convert.ToInt32("FFFFD740", 16));
            MatA400 = Color.FromArgb(System.Convert.ToInt32("FFFFC400", 16));
            MatA700 = Color.FromArgb(System.Convert.ToInt32("FFFFAB00", 16));

            // The chained assignment gives every text color, including those for the darkest
            // shades, the same Color.Black value.
            Txt50 = Txt100 = Txt200 = Txt300 = Txt400 = Txt500 = Txt600 = 
                Txt700 = Txt800 = Txt900 = TxtA100 = TxtA200 = TxtA400 = TxtA700 = Color.Black;
        }

        /// <summary>
        /// These are get-only auto-properties, so they can be assigned only in the constructor
        /// above.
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
