/*
 * Default margin and its half, in pixels and points, each as an int and a float F, eight
 * properties in all.
 */
namespace SolroRen.Graphics.Resolution
{
    public interface IMargins
    {
        int DefaultMarginPixels { get; }
        float DefaultMarginPixelsF { get; }
        int DefaultMarginPoints { get; }
        float DefaultMarginPointsF { get; }
        int DefaultMarginPixelsHalf { get; }
        float DefaultMarginPixelsHalfF { get; }
        int DefaultMarginPointsHalf { get; }
        float DefaultMarginPointsHalfF { get; }
    }
}
