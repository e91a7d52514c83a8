/*
 * Screen width and height in pixels and points, plus a density; every value is offered as an int
 * and a float.
 */
namespace SolroRen.Graphics.Resolution
{
    public interface IMetrics
    {
        int WidthPixels { get; }
        float WidthPixelsF { get; }
        int HeightPixels { get; }
        float HeightPixelsF { get; }
        int WidthPoints { get; }
        float WidthPointsF { get; }
        int HeightPoints { get; }
        float HeightPointsF { get; }
        int Density { get; }
        float DensityF { get; }
    }
}
