/*
 * Green and red arrow colors in the platform color type.
 */
namespace SolroRen.Graphics.Colors.Themes.Board
{
    public interface IBoardArrows<PlatformColor>
    {
        PlatformColor GreenArrow { get; }
        PlatformColor RedArrow { get; }
    }
}
