/*
 * Collects every dark-theme color set the UI reads: thirteen sub-themes covering layout areas,
 * board, energy, plan highlighting, arrows, buttons, walls, tiles, footer and LeelaPanelTheme,
 * plus a fixed ThemeName of Dark. The constructor builds all of them at once from the same palette
 * factory and conversion delegate, so every platform color is produced when the provider is
 * created and none later. DefaultThemeFactory creates a new provider of this kind each time
 * SetTheme receives the dark ID.
 */
using SolroRen.Graphics.Colors.Palettes;
using SolroRen.Graphics.Colors.Themes.Board;
using SolroRen.Graphics.Colors.Themes;
using System;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DarkTheme
{
    public class DarkThemeProvider<PlatformColor> : IThemeProvider<PlatformColor>
    {
        /// <summary>
        /// Because this property is expression-bodied, it reports Dark without storing a field.
        /// </summary>
        public ThemeName ThemeName => ThemeName.Dark;
        public ILayoutTheme<PlatformColor> DefaultTheme { get; }
        public ILayoutTheme<PlatformColor> ToolbarTheme { get; }
        public ILayoutTheme<PlatformColor> MenuTheme { get; }
        public ILayoutTheme<PlatformColor> ListViewTheme { get; }

        public IBoardTheme<PlatformColor> DefaultBoardTheme { get; }

        public IEnergyTheme<PlatformColor> EnergyTheme { get; }

        public IPlanHighlightTheme<PlatformColor> PlanHighlightTheme { get; }

        public IArrowTheme<PlatformColor> ArrowTheme { get; }
        public IButtonImportanceTheme<PlatformColor> ButtonTheme { get; }

        public IWallButtonTheme<PlatformColor> WallTheme { get; }

        public ITileTheme<PlatformColor> TileTheme { get; }

        public IMainFooterTheme<PlatformColor> MainFooterTheme { get; }

        public ILeelaPanel<PlatformColor> LeelaPanelTheme { get; }

        /// <summary>
        /// DefaultThemeFactory passes the same palette factory to both providers, so palette
        /// lookups here return the same shared palette instances the default theme uses. The
        /// convert delegate runs once for each color while the sub-themes are constructed.
        /// </summary>
        public DarkThemeProvider(IColorPaletteFactory factory, Func<Color, PlatformColor> convert)
        {
            // Each layout area gets its own ILayoutTheme instance, so toolbar, menu and list view
            // colors can change without touching the app-wide colors.
            DefaultTheme = new DarkAppTheme<PlatformColor>(factory, convert);
            ToolbarTheme = new DarkToolbarTheme<PlatformColor>(factory, convert);
            MenuTheme = new DarkMenuTheme<PlatformColor>(factory, convert);
            ListViewTheme = new DarkListViewTheme<PlatformColor>(factory, convert);

            DefaultBoardTheme = new DarkBoardTheme<PlatformColor>(factory, convert);

            EnergyTheme = new DarkEnergyTheme<PlatformColor>(factory, convert);
            PlanHighlightTheme = new DarkPlanInfoHighlightTheme<PlatformColor>(factory, convert);

            ArrowTheme = new DarkArrowTheme<PlatformColor>(factory, convert);
            ButtonTheme = new DarkButtonImportanceTheme<PlatformColor>(factory, convert);

            WallTheme = new DarkWallTheme<PlatformColor>(factory, convert);
            TileTheme = new DarkTileTheme<PlatformColor>(factory, convert);
            MainFooterTheme = new DarkMainFooterTheme<PlatformColor>(factory, convert);

            LeelaPanelTheme = new DarkLeelaPanelTheme<PlatformColor>(factory, convert);
        }
    }
}
