/*
 * One platform color for each of ArrowType's first seven values, plus one Nibbler color and its
 * text color.
 */
namespace SolroRen.Graphics.Colors.Themes
{
    public interface IArrowTheme<PlatformColor>
    {
        PlatformColor GreenArrow { get; }
        PlatformColor RedArrow { get; }
        PlatformColor LcTip { get; }
        PlatformColor GameMove { get; }
        PlatformColor Trick { get; }
        PlatformColor Strategy { get; }
        PlatformColor Crossroads { get; }
        PlatformColor Nibbler { get; }
        PlatformColor NibblerText { get; }
    }
}
