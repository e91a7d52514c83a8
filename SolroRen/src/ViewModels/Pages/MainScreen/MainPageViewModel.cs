/*
 * Main screen page model. The constructor builds the tile list and the toolbar, keeps the shading
 * box, and records in the temp dictionary that the integrity page should return to the main page.
 * The page draws no board, so its appearing and first-draw hooks do nothing. The view only reads
 * the three properties.
 */
using SolroRen.Chess.Engines;
using SolroRen.Files.Download;
using SolroRen.Graphics;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Graphics.Colors.Themes.Menu;
using SolroRen.Localization.Languages;
using SolroRen.Misc;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.Services.Platforms;
using SolroRen.UserInterface.Toolbar;
using SolroRen.UserInterface.Tiles;
using System.Drawing;
using System.Threading.Tasks;

namespace SolroRen.ViewModels.Pages.MainScreen
{
    public class MainPageViewModel : IFullPage, IToolbarSupport, IShadingSupport
    {
        public IToolbar Toolbar { get; }

        public ITileList TileList { get; }

        public IShadingBox ShadingBox { get; }

        public MainPageViewModel(
        IEngineProvider engineProvider,
        IShadingBox shadingBox,
        IPlatformInfo platformInfo,
        IEmailWriter emailWriter,
        IThemeFactory<Color> themeFactory,
        ISupportedLanguages supportedLanguages,
        IThemeRefreshing themeRefreshing,
        ITempDictionary tempDictionary,
        ILocalFileListProvider localFileListProvider
        )
        {
            // This is written on every construction of the main page, so a later integrity page
            // reading this key goes back here rather than to a page stored earlier.
            tempDictionary.SetTempData("IntegrityPageToReturn", TargetPage.Main);
            TileList = new MainScreenTileList(engineProvider, platformInfo, emailWriter, themeFactory, supportedLanguages, themeRefreshing, localFileListProvider);
            Toolbar = new MainPageToolbar(themeFactory);
            ShadingBox = shadingBox;
        }

        /// <summary>
        /// Nothing needs preparing when the page appears, so an already completed task is returned.
        /// </summary>
        public Task AppearingDrawAsync()
        {
            return Task.CompletedTask;
        }

        public void MakeFirstDraw() { }
    }
}
