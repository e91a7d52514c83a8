/*
 * Builds the main page toolbar, which has a single share button. Pressing it opens a popup menu
 * with two entries, and each entry hands a fixed store link to a link commander. Both menu items
 * take their colour from the wall theme's action colour at construction time.
 */
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Graphics.Glyphs;
using SolroRen.Localization.Texts;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.Menu.Implementations;
using SolroRen.UserInterface.Popups.Implementations;
using SolroRen.UserInterface.Toolbar;
using System.Collections.Generic;
using System.Drawing;

namespace SolroRen.ViewModels.Pages.MainScreen
{
    internal class MainPageToolbar : IToolbar
    {
        public IEnumerable<IToolbarButtonDescription> Buttons { get; }

        public MainPageToolbar(IThemeFactory<Color> themeFactory)
        {
            // Each entry uses its localized text both as the menu label and as the text passed
            // with the link. Both entries sit in the Board menu category.
            var menu = new List<IMenuItem>
            {
                new MenuItem(CommonTexts.ShareGooglePlayLink, null, GlyphFigure.Search, themeFactory.ThemeProvider.WallTheme.Action, MenuItemCategory.Board, new SimpleCommanderForLink(CommonTexts.ShareGooglePlayLink, "https://play.google.com/store/apps/details?id=com.example.player")),
                new MenuItem(CommonTexts.ShareEnginesGooglePlayLink, null, GlyphFigure.Search, themeFactory.ThemeProvider.WallTheme.Action, MenuItemCategory.Board, new SimpleCommanderForLink(CommonTexts.ShareEnginesGooglePlayLink, "https://play.google.com/store/apps/details?id=com.example.addons")),
            };

            // The menu is built before the toolbar button because the popup object wraps it
            // directly.
            IMenu shareMenu = new DefaultMenu(CommonTexts.ShareLinkToStoreTitle, menu);

            // The button has an empty caption and a transparent colour, so only the share glyph
            // shows.
            Buttons = new List<IToolbarButtonDescription>
            {
                new ToolbarButtonDescription(new SimpleCommanderForPopupObject(new SimplePopupObject(shareMenu)), string.Empty, null, GlyphFigure.Share, Color.Transparent)
            };
        }
    }
}
