/*
 * Layout color roles: primary and secondary with their variants, background, surface, error and
 * accent, plus matching On colors. IThemeProvider holds four of these, for the default, toolbar,
 * menu and list views.
 */
namespace SolroRen.Graphics.Colors.Themes
{
    public interface ILayoutTheme<PlatformColor>
    {
        PlatformColor Primary { get; }
        PlatformColor PrimaryVariant { get; }
        PlatformColor Secondary { get; }
        PlatformColor SecondaryVariant { get; }
        PlatformColor Background { get; }
        PlatformColor Surface { get; }
        PlatformColor Error { get; }
        PlatformColor OnPrimary { get; }
        PlatformColor OnPrimaryVariant { get; }
        PlatformColor OnSecondary { get; }
        PlatformColor OnBackground { get; }
        PlatformColor OnSurface { get; }
        PlatformColor OnError { get; }
        PlatformColor Accent { get; }
    }
}
