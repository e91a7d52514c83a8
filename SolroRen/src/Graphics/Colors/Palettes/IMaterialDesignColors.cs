/*
 * One palette as System.Drawing colors: fourteen shade properties, each paired with a Txt color of
 * the same shade name.
 */
using System.Drawing;

namespace SolroRen.Graphics.Colors.Palettes
{
    /// <summary>
    /// Accesses the colors from material design: https://material.io/tools/color/
    /// </summary>
    public interface IMaterialDesignColors
    {
        /// <summary>
        /// Ten numbered shades from 50 to 900, followed by four accent shades from A100 to A700.
        /// </summary>
        Color Mat50 { get; }
        Color Mat100 { get; }
        Color Mat200 { get; }
        Color Mat300 { get; }
        Color Mat400 { get; }
        Color Mat500 { get; }
        Color Mat600 { get; }
        Color Mat700 { get; }
        Color Mat800 { get; }
        Color Mat900 { get; }
        Color MatA100 { get; }
        Color MatA200 { get; }
        Color MatA400 { get; }
        Color MatA700 { get; }

        /// <summary>
        /// Mirrors the Mat list shade for shade, giving one Txt color for each Mat color.
        /// </summary>
        Color Txt50 { get; }
        Color Txt100 { get; }
        Color Txt200 { get; }
        Color Txt300 { get; }
        Color Txt400 { get; }
        Color Txt500 { get; }
        Color Txt600 { get; }
        Color Txt700 { get; }
        Color Txt800 { get; }
        Color Txt900 { get; }
        Color TxtA100 { get; }
        Color TxtA200 { get; }
        Color TxtA400 { get; }
        Color TxtA700 { get; }
    }
}
