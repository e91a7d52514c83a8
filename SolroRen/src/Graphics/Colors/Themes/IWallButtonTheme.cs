/*
 * Wall button colors for action, share action, selected and unselected.
 */
namespace SolroRen.Graphics.Colors.Themes
{
    public interface IWallButtonTheme<PlatformColor>
    {
        PlatformColor Action { get; }
        PlatformColor ShareAction { get; }
        PlatformColor Selected { get; }
        PlatformColor Unselected { get; }
    }
}
