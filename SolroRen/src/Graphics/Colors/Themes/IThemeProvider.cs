/*
 * Bundles the color themes for one ThemeName, all in the same generic PlatformColor type, so one
 * provider serves one color type. The layout theme appears four times, for the default, toolbar,
 * menu and list views, and every other theme appears once.
 */
using SolroRen.Graphics.Colors.Themes.Board;

namespace SolroRen.Graphics.Colors.Themes
{
    /// <summary>
    /// Contains color themes for all components of an application
    /// </summary>
    public interface IThemeProvider<PlatformColor>
    {
        /// <summary>
        /// Light or Dark, from the ThemeName enum.
        /// </summary>
        ThemeName ThemeName { get; }

        ILayoutTheme<PlatformColor> DefaultTheme { get; }
        ILayoutTheme<PlatformColor> ToolbarTheme { get; }
        ILayoutTheme<PlatformColor> MenuTheme { get; }
        ILayoutTheme<PlatformColor> ListViewTheme { get; }
        IBoardTheme<PlatformColor> DefaultBoardTheme { get; }
        IEnergyTheme<PlatformColor> EnergyTheme { get; }
        IPlanHighlightTheme<PlatformColor> PlanHighlightTheme { get; }
        IArrowTheme<PlatformColor> ArrowTheme { get; }
        IButtonImportanceTheme<PlatformColor> ButtonTheme { get; }
        IWallButtonTheme<PlatformColor> WallTheme { get; }
        ITileTheme<PlatformColor> TileTheme { get; }
        IMainFooterTheme<PlatformColor> MainFooterTheme { get; }
        ILeelaPanel<PlatformColor> LeelaPanelTheme { get; }
    }
}
