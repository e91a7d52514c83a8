/*
 * Colors for the plan states none, selected, more, same or less frequent, and eliminated, plus
 * background and text.
 */
namespace SolroRen.Graphics.Colors.Themes
{
    public interface IPlanHighlightTheme<PlatformColor>
    {
        PlatformColor NoHighlight { get; }
        PlatformColor Selected { get; }
        PlatformColor MoreFrequent { get; }
        PlatformColor SameFrequent { get; }
        PlatformColor LessFrequent { get; }
        PlatformColor Eliminated { get; }
        PlatformColor Background { get; }
        PlatformColor Text { get; }
    }
}
