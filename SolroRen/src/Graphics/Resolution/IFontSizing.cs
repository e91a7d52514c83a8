/*
 * Small, default and big font sizes, each in pixels and points, and each as an int with a float F
 * twin, twelve values in all.
 */
namespace SolroRen.Graphics.Resolution
{
    public interface IFontSizing
    {
        int SmallFontSizePixels { get; }
        float SmallFontSizePixelsF { get; }
        int SmallFontSizePoints { get; }
        float SmallFontSizePointsF { get; }
        int DefaultFontSizePixels { get; }
        float DefaultFontSizePixelsF { get; }
        int DefaultFontSizePoints { get; }
        float DefaultFontSizePointsF { get; }
        int BigFontSizePixels { get; }
        float BigFontSizePixelsF { get; }
        int BigFontSizePoints { get; }
        float BigFontSizePointsF { get; }
    }
}
