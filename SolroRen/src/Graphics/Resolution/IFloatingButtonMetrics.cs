/*
 * Floating button metrics: a base value plus X and Y values, each in pixels and points, and each
 * as an int with a float F twin, twelve in all.
 */
namespace SolroRen.Graphics.Resolution
{
    public interface IFloatingButtonMetrics
    {
        int FloatingButtonPixels { get; }
        float FloatingButtonPixelsF { get; }
        int FloatingButtonPoints { get; }
        float FloatingButtonPointsF { get; }
        int FloatingButtonPixelsX { get; }
        float FloatingButtonPixelsXF { get; }
        int FloatingButtonPointsX { get; }
        float FloatingButtonPointsXF { get; }
        int FloatingButtonPixelsY { get; }
        float FloatingButtonPixelsYF { get; }
        int FloatingButtonPointsY { get; }
        float FloatingButtonPointsYF { get; }
    }
}
