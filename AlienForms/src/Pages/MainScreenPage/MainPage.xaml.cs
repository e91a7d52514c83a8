/*
 * Builds the main screen once the XAML controls exist. It wraps the shading element in a shading
 * box, adds a go-to-board button and a tile list to the main grid, then binds a view model. The
 * shading box gets this page's drawing, control-setup and cleanup callbacks.
 */
using SolroRen.Services;
using SolroRen.Services.Platforms;
using System.ComponentModel;
using Xamarin.Forms;
using SolroRen.Chess.Engines;
using SolroRen.Graphics.Colors.Themes.Factories;
using System.Drawing;
using AlienForms.Navigation.ShadingBox;
using AlienForms.CustomControls.Toolbox;
using SolroRen.ViewModels.Pages.MainScreen;
using SolroRen.Localization.Languages;
using SolroRen.Graphics.Colors.Themes.Menu;
using SolroRen.Misc;
using SolroRen.Files.Download;
using System.Threading.Tasks;
using AlienForms.CustomControls.BigMainImage;
using AlienForms.Graphics.Resolution;
using AlienForms.Graphics.Themes;
using SolroRen.Navigation;
using AlienForms.CustomControls.Tiles;
using SolroRen.UserInterface.Tiles;

namespace AlienForms.Pages.MainScreenPage
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [DesignTimeVisible(false)]
    public partial class MainPage : ContentPage, IShadingSupport
    {
        private readonly MainPageViewModel _viewModel;
        public IShadingBox ShadingBox { get; }

        public MainPage(IAppEnabling appEnabling, IEngineProvider engineProvider, IPlatformInfo platformInfo, IEmailWriter emailWriter,
            IThemeFactory<System.Drawing.Color> themeFactory, ISupportedLanguages supportedLanguages, IThemeRefreshing themeRefreshing, ITempDictionary tempDictionary, ILocalFileListProvider localFileListProvider)
        {
            InitializeComponent();
            // Uses the XAML-created shadingBox, so it must follow InitializeComponent; the three
            // page methods are handed over as callbacks, and the special-controls one does
            // nothing.
            ShadingBox = new XamarinShadingBox(shadingBox, appEnabling, null, AppearingDrawAsync, InitSpecialControlsAsync, Free);
            GoToBoardButtonAdding.AddButtonToGrid(mainGrid, ShadingBox);
            // Takes the shading box, so ShadingBox must be assigned first.
            _viewModel = new MainPageViewModel(engineProvider, ShadingBox, platformInfo, emailWriter, themeFactory, supportedLanguages, themeRefreshing, tempDictionary, localFileListProvider);
            MainScreenTileListAdding.AddTileList(mainGrid, ShadingBox, _viewModel.TileList);
            // Assigned last because setting BindingContext triggers OnBindingContextChanged, which
            // calls MakeFirstDraw on _viewModel.
            BindingContext = _viewModel;
        }

        private Task InitSpecialControlsAsync()
        {
            return Task.CompletedTask;
        }

        private Task AppearingDrawAsync()
        {
            return _viewModel.AppearingDrawAsync();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Runs whenever the binding context changes, so a later change would draw again.
            _viewModel.MakeFirstDraw();
        }

        private void Free()
        {
            // Reached through the cleanup callback given to the shading box.
            mainImage.Free();
        }
    }
}
