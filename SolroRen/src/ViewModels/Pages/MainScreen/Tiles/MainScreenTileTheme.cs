/*
 * Builds a tile whose command pops up a menu with two entries, made by ThemeItem for
 * ThemeName.Light and ThemeName.Dark. Each entry targets the main page and carries a callback that
 * passes its theme, cast to int, to IThemeRefreshing.Refresh. The tile colour and the entry
 * colours are fixed at construction, so they reflect the theme that was active then.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using SolroRen.Graphics.Colors.Themes;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Graphics.Colors.Themes.Menu;
using SolroRen.Graphics.Glyphs;
using SolroRen.Localization.Texts;
using SolroRen.Navigation;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.Menu.Implementations;
using SolroRen.UserInterface.Popups.Implementations;
using SolroRen.UserInterface.Tiles;

namespace SolroRen.ViewModels.Pages.MainScreen.Tiles
{
    /// <summary>
    /// Main-screen tile that opens a menu of the light and the dark theme; choosing one applies it
    /// and shows the main page again, built in the new colours.
    /// </summary>
    internal class MainScreenTileTheme : ITileItem
    {
        public TileItemCategory Category => TileItemCategory.Default;

        public string Letter => "T";

        public string Text => CommonTexts.TileTheme;

        public string Tooltip => null;

        public GlyphFigure Glyph => GlyphFigure.Theme;

        public Color Color { get; }

        public ICommander Commander { get; }

        public MainScreenTileTheme(IThemeFactory<Color> themeFactory, IThemeRefreshing themeRefreshing)
        {
            // Read once, so it stays the same if the theme changes later.
            Color = themeFactory.ThemeProvider.TileTheme.Settings;

            var items = new List<IMenuItem>
            {
                ThemeItem(CommonTexts.ThemeLight, ThemeName.Light, themeFactory, themeRefreshing),
                ThemeItem(CommonTexts.ThemeDark, ThemeName.Dark, themeFactory, themeRefreshing)
            };

            Commander = new SimpleCommanderForPopupObject(
                new SimplePopupObject(
                    new DefaultMenu(CommonTexts.TileTheme, items)));
        }

        /// <summary>
        /// The theme id is the ThemeName value: 0 light, 1 dark.
        /// </summary>
        private static IMenuItem ThemeItem(string text, ThemeName theme, IThemeFactory<Color> themeFactory, IThemeRefreshing themeRefreshing)
        {
            // With the dark theme active, the Dark entry gets WallTheme.Selected and the Light
            // entry gets WallTheme.Unselected.
            Color color = themeFactory.ThemeProvider.ThemeName == theme ? themeFactory.ThemeProvider.WallTheme.Selected : themeFactory.ThemeProvider.WallTheme.Unselected;
            return new MenuItem(text, null, GlyphFigure.Theme, color, MenuItemCategory.Misc,
                new SimpleCommanderForPageSwitch(TargetPage.Main, () =>
                {
                    // Refresh takes an int, so the enum is passed as its underlying value.
                    themeRefreshing.Refresh((int)theme);
                    // Nothing is awaited, so a completed task is returned.
                    return Task.CompletedTask;
                }));
        }
    }
}
