/*
 * Assembles the tiles shown on the main screen. There are nine fixed tiles in a set order,
 * followed by one tile for each local file reported by the file list provider. The constructor
 * hands each tile the services it needs. The list is built once, so files added later do not
 * appear until a new instance is created.
 */
using SolroRen.Chess.Engines;
using SolroRen.Files.Download;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Graphics.Colors.Themes.Menu;
using SolroRen.Localization.Languages;
using SolroRen.Services;
using SolroRen.Services.Platforms;
using SolroRen.UserInterface.Tiles;
using SolroRen.ViewModels.Pages.MainScreen.Tiles;
using System.Collections.Generic;
using System.Drawing;

namespace SolroRen.ViewModels.Pages.MainScreen
{
    internal class MainScreenTileList : ITileList
    {
        public IEnumerable<ITileItem> Items { get; }

        public MainScreenTileList(
        IEngineProvider engineProvider,
        IPlatformInfo platformInfo,
        IEmailWriter emailWriter,
        IThemeFactory<Color> themeFactory,
        ISupportedLanguages supportedLanguages,
        IThemeRefreshing themeRefreshing,
        ILocalFileListProvider localFileListProvider
        )
        {
            // The order here is the display order: engine, language, theme, cmd, about author, two
            // social tiles, market, then contact.
            var items = new List<ITileItem>
            {
                new MainScreenTileEngine(engineProvider, themeFactory),
                new MainScreenTileLanguage(supportedLanguages, themeFactory),
                new MainScreenTileTheme(themeFactory, themeRefreshing),
                new MainScreenTileCmd(themeFactory),
                new MainScreenTileAboutAuthor(themeFactory),
                new MainScreenTileFacebook(themeFactory),
                new MainScreenTileYoutube(themeFactory),
                new MainScreenTileMarket(platformInfo),
                new MainScreenTileContactUs(emailWriter, themeFactory),
            };

            // File tiles always come after the fixed ones. With two local files the list holds 9 +
            // 2 = 11 items, and with none it stays at nine.
            items.AddRange(MainScreenLocalFileTilesProvider.GetTiles(localFileListProvider));

            Items = items;
        }
    }
}
