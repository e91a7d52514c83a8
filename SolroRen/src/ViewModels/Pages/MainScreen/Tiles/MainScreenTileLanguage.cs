/*
 * Builds, in the constructor, a tile whose command pops up a menu with one entry per language in
 * ISupportedLanguages.Languages. Each entry's command targets the main page and carries a callback
 * that assigns its language to CurrentLanguage. The entry colours and the tile colour are fixed
 * when the tile is constructed, while Text is read from CommonTexts on every access.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Graphics.Glyphs;
using SolroRen.Localization.Languages;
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
    /// Main-screen tile that opens a menu of the languages; choosing one switches the texts and
    /// shows the main page again, built in the new language.
    /// </summary>
    internal class MainScreenTileLanguage : ITileItem
    {
        public TileItemCategory Category => TileItemCategory.Default;

        public string Letter => "L";

        public string Text => CommonTexts.TileLanguage;

        public string Tooltip => null;

        public GlyphFigure Glyph => GlyphFigure.Language;

        public Color Color { get; }

        public ICommander Commander { get; }

        public MainScreenTileLanguage(ISupportedLanguages supportedLanguages, IThemeFactory<Color> themeFactory)
        {
            // Captured once, so a later theme switch does not change this instance's colour.
            Color = themeFactory.ThemeProvider.TileTheme.Settings;

            var items = new List<IMenuItem>();
            // Each iteration has its own language variable, so every callback below sets the
            // language of its own entry and not the last one in the list.
            foreach (ILanguage language in supportedLanguages.Languages)
            {
                // The current language is drawn in the selected color, the others unselected.
                Color color = language == supportedLanguages.CurrentLanguage ? themeFactory.ThemeProvider.WallTheme.Selected : themeFactory.ThemeProvider.WallTheme.Unselected;
                items.Add(new MenuItem(language.DisplayName, null, GlyphFigure.Language, color, MenuItemCategory.Misc,
                    new SimpleCommanderForPageSwitch(TargetPage.Main, () =>
                    {
                        supportedLanguages.CurrentLanguage = language;
                        // A completed task is returned because the callback does all its work
                        // synchronously.
                        return Task.CompletedTask;
                    })));
            }

            Commander = new SimpleCommanderForPopupObject(
                new SimplePopupObject(
                    new DefaultMenu(CommonTexts.TileLanguage, items)));
        }
    }
}
