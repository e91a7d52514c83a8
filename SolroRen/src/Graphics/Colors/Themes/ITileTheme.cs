/*
 * One color per tile: settings, engine, Facebook, YouTube, contact and about-author.
 */
namespace SolroRen.Graphics.Colors.Themes
{
    public interface ITileTheme<PlatformColor>
    {
        PlatformColor Settings { get; }
        PlatformColor Engine { get; }
        PlatformColor Facebook { get; }
        PlatformColor YouTube { get; }
        PlatformColor ContactUs { get; }
        PlatformColor AboutAuthor { get; }
    }
}
