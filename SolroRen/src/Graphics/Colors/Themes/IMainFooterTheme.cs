/*
 * Footer colors: three wave colors, a text color and a primary glyph color.
 */
namespace SolroRen.Graphics.Colors.Themes
{
    public interface IMainFooterTheme<PlatformColor>
    {
        PlatformColor FirstWave { get; }
        PlatformColor SecondWave { get; }
        PlatformColor ThirdWave { get; }
        PlatformColor TextColor { get; }
        PlatformColor GlyphPrimaryColor { get; }
    }
}
