/*
 * Assembles the light theme. The constructor creates one object per UI area and passes the same
 * palette factory and color converter to each. The provider then exposes those objects through
 * get-only properties. Every part is built eagerly, so each palette lookup and conversion happens
 * once, when the provider is created, and ThemeName reports Light.
 */
using SolroRen.Graphics.Colors.Palettes;
using SolroRen.Graphics.Colors.Themes.Board;
using System.Drawing;

namespace SolroRen.Graphics.Colors.Themes.Implementations.DefaultTheme {
    /// <summary>
    /// This class is public, while the theme classes it builds are internal, so outside code
    /// reaches them only through these interface-typed properties.
    /// </summary>
    public class DefaultThemeProvider<PlatformColor> : IThemeProvider<PlatformColor> {
        /// <summary>
        /// This is a fixed value computed on each read and does not depend on the constructor.
        /// </summary>
        public ThemeName ThemeName => ThemeName.Light;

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
        /// convert is shared by every part, so all colors use one mapping to PlatformColor. If any
        /// part's constructor throws, construction fails and no provider is returned.
        /// </summary>
        public DefaultThemeProvider(IColorPaletteFactory factory, System.Func<Color, PlatformColor> convert) {
            DefaultTheme = new DefaultAppTheme<PlatformColor>(factory, convert);
            ToolbarTheme = new DefaultToolbarTheme<PlatformColor>(factory, convert);
            MenuTheme = new DefaultMenuTheme<PlatformColor>(factory, convert);
            ListViewTheme = new DefaultListViewTheme<PlatformColor>(factory, convert);
            DefaultBoardTheme = new DefaultBoardTheme<PlatformColor>(factory, convert);
            EnergyTheme = new DefaultEnergyTheme<PlatformColor>(factory, convert);
            PlanHighlightTheme = new DefaultPlanInfoHighlightTheme<PlatformColor>(factory, convert);
            ArrowTheme = new DefaultArrowTheme<PlatformColor>(factory, convert);
            ButtonTheme = new DefaultButtonImportanceTheme<PlatformColor>(factory, convert);
            WallTheme = new DefaultWallTheme<PlatformColor>(factory, convert);
            TileTheme = new DefaultTileTheme<PlatformColor>(factory, convert);
            MainFooterTheme = new DefaultMainFooterTheme<PlatformColor>(factory, convert);
            LeelaPanelTheme = new DefaultLeelaPanelTheme<PlatformColor>(factory, convert);
        }
    }
}
