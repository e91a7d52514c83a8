/*
 * Big board size in pixels and points, each as an int and a float.
 */
namespace SolroRen.Graphics.Resolution
{
    public interface IBoardSizing
    {
        int BigBoardSizePixels { get; }
        float BigBoardSizePixelsF { get; }
        int BigBoardSizePoints { get; }
        float BigBoardSizePointsF { get; }
    }
}
