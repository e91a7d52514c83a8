/*
 * Holds a ThemeProvider and sets a theme by integer ID.
 */
namespace SolroRen.Graphics.Colors.Themes.Factories
{
    public interface IThemeFactory<PlatformColor>
    {
        IThemeProvider<PlatformColor> ThemeProvider { get; }
        void SetTheme(int themeID);
    }
}
