/*
 * Selected square color in the platform color type.
 */
namespace SolroRen.Graphics.Colors.Themes.Board
{
    public interface IBoardSelectedSquare<PlatformColor>
    {
        PlatformColor SelectionColor { get; }
    }
}
