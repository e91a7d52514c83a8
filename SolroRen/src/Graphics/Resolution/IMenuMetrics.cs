/*
 * Wall button height and wall width, each in pixels and points, as an int with a float F twin.
 */
namespace SolroRen.Graphics.Resolution
{
    public interface IMenuMetrics
    {
        int WallButtonHeightPixels { get; }
        float WallButtonHeightPixelsF { get; }
        int WallButtonHeightPoints { get; }
        float WallButtonHeightPointsF { get; }
        int WallButtonWallWidthPixels { get; }
        float WallButtonWallWidthPixelsF { get; }
        int WallButtonWallWidthPoints { get; }
        float WallButtonWallWidthPointsF { get; }
    }
}
