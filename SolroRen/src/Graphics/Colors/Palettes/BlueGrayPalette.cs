/*
 * Holds the blue-gray set of fourteen shades and fourteen text colors behind
 * IMaterialDesignColors. All values are fixed in the constructor, and the properties have no
 * setters, so one instance can be handed to every theme that asks the factory for BlueGray. Each
 * Mat shade pairs by suffix with a Txt color. Unlike the amber palette, the text colors here
 * change from black to white partway down the numbered shades.
 */
using System.Drawing;

namespace SolroRen.Graphics.Colors.Palettes
{
    internal class BlueGrayPalette : IMaterialDesignColors
    {
        /// <summary>
        /// The hex strings are parsed in base 16 into 32-bit ARGB values, with the high FF byte
        /// making each color opaque. Convert.ToInt32 reads strings above int.MaxValue as negative
        /// two's-complement ints, and FromArgb reads them bit for bit.
        /// </summary>
        public BlueGrayPalette()
        {
            Mat50 = Color.FromArgb(System.Convert.ToInt32("FFECEFF1", 16));
            Mat100 = Color.FromArgb(System.Convert.ToInt32("FFCFD8DC", 16));
            Mat200 = Color.FromArgb(System.Convert.ToInt32("FFB0BEC5", 16));
            Mat300 = Color.FromArgb(System.Convert.ToInt32("FF90A4AE", 16));
            Mat400 = Color.FromArgb(System.Convert.ToInt32("FF78909C", 16));
            Mat500 = Color.FromArgb(System.Convert.ToInt32("FF607D8B", 16));
            Mat600 = Color.FromArgb(System.Convert.ToInt32("FF546E7A", 16));
            Mat700 = Color.FromArgb(System.Convert.ToInt32("FF455A64", 16));
            Mat800 = Color.FromArgb(System.Convert.ToInt32("FF37474F", 16));
            Mat900 = Color.FromArgb(System.Convert.ToInt32("FF263238", 16));
            // The four accent shades all receive the same value, so code that picks MatA100 or
            // MatA700 from this palette gets identical colors.
            MatA100 = Color.FromArgb(System.Convert.ToInt32("FFFFFFFF", 16));
            MatA200 = Color.FromArgb(System.Convert.ToInt32("FFFFFFFF", 16));
            MatA400 = Color.FromArgb(System.Convert.ToInt32("FFFFFFFF", 16));
            MatA700 = Color.FromArgb(System.Convert.ToInt32("FFFFFFFF", 16));

            // The accent shades and shades 50 through 300 use black text.
            TxtA100 = TxtA200 = TxtA400 = TxtA700 = Txt50 = Txt100 = Txt200 = Txt300 = Color.Black;
            // From shade 400 down, text switches to white. For example, a caller drawing on Mat400
            // and reading Txt400 gets white.
            Txt400 = Txt500 = Txt600 = Txt700 = Txt800 = Txt900 = Color.White;
        }

        /// <summary>
        /// These get-only properties are written only by the constructor.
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
