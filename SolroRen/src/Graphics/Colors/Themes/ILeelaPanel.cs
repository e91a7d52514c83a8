/*
 * Background and text colors for the Leela panel.
 */
namespace SolroRen.Graphics.Colors.Themes
{
    public interface ILeelaPanel<PlatformColor>
    {
        PlatformColor Background { get; }
        PlatformColor Text { get; }
    }
}
