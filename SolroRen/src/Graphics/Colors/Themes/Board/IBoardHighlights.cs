/*
 * Green and red square colors in the platform color type.
 */
namespace SolroRen.Graphics.Colors.Themes.Board
{
    public interface IBoardHighlights<PlatformColor>
    {
        PlatformColor GreenSquare { get; }
        PlatformColor RedSquare { get; }
    }
}
