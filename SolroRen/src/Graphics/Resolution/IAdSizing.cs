/*
 * Ad image and row sizes, each in pixels and points, and each as an int with a float F twin.
 */
namespace SolroRen.Graphics.Resolution
{
    public interface IAdSizing
    {
        int AdImageSizePixels { get; }
        float AdImageSizePixelsF { get; }
        int AdRowHeightPixels { get; }
        float AdRowHeightPixelsF { get; }
        int AdImageSizePoints { get; }
        float AdImageSizePointsF { get; }
        int AdRowHeightPoints { get; }
        float AdRowHeightPointsF { get; }
    }
}
