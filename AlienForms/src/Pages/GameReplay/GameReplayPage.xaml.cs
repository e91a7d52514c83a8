/*
 * Code-behind for the game replay page. It builds the XAML controls, creates a shading box and a
 * GameReplayViewModel that share one TaskCompletionSource, and binds the page to that view model.
 * The shading box is given page callbacks for drawing on appearance, for background setup of the
 * move list and board view, and for freeing the board view. Page lifecycle events and the back
 * button are passed on to the view model.
 */
using System.Drawing;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using SolroRen.Board;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.UserInterface.ListView;
using SolroRen.ViewModels;
using SolroRen.ViewModels.Pages;
using SolroRen.ViewModels.Pages.GameReplay;
using AlienForms.Graphics.Themes;
using AlienForms.Navigation;
using AlienForms.Navigation.ShadingBox;
using AlienForms.Graphics.Resolution;
using System.Runtime;
using SolroRen.Chess.Engines;
using SolroRen.Misc;
using SolroRen.UserInterface.Board;
using AlienForms.CustomControls.Board;
using SkiaSharp;
using SolroRen.Logging;

namespace AlienForms.Pages.GameReplay
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GameReplayPage : ContentPage, IShadingSupport
    {
        private readonly GameReplayViewModel _viewModel;
        public IShadingBox ShadingBox { get; }

        public GameReplayPage(
            IAppEnabling appEnabling,
            IThemeFactory<System.Drawing.Color> themeFactory,
            IUserInterfaceRunner userInterfaceRunner,
            IEngineProvider engineProvider,
            ITempDictionary tempDictionary
            )
        {
            // This must run first because shadingBox, boardView and lvMoves are XAML controls that
            // are passed to the constructors below.
            InitializeComponent();
            // The shading box and the view model share this so both work with one initialization
            // signal.
            var initTask = new TaskCompletionSource<bool>();
            ShadingBox = new XamarinShadingBox(
                shadingBox,
                appEnabling,
                initTask,
                AppearingDrawAsync,
                InitSpecialControlsAsync,
                Free
            );
            // boardView is passed twice, filling two separate constructor parameters.
            _viewModel = new GameReplayViewModel(
                ShadingBox,
                userInterfaceRunner,
                boardView,
                themeFactory,
                tempDictionary,
                appEnabling,
                engineProvider,
                lvMoves,
                boardView,
                initTask
            ); 
            BindingContext = _viewModel;
        }

        private Task AppearingDrawAsync()
        {
            return _viewModel.AppearingDrawAsync();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Setting BindingContext in the constructor raises this after _viewModel is assigned,
            // so _viewModel is not null here.
            _viewModel.MakeFirstDraw();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _viewModel.OnAppeared();
        }

        private Task InitSpecialControlsAsync()
        {
            // Task.Run starts both initializations off the calling thread. WhenAll completes when
            // both finish and faults if either one fails.
            return Task.Run(() =>
            {
                return Task.WhenAll(lvMoves.BackgroundInitializationAsync(), boardView.BackgroundInitializationAsync());
            });
        }

        private void Free() => boardView.Free();

        protected override bool OnBackButtonPressed()
        {
            // The view model decides how to handle the back press, and base.OnBackButtonPressed is
            // passed to it as a delegate it can call.
            return _viewModel.BackButtonAction.BackButtonPressed(base.OnBackButtonPressed);
        }

        private void OnMoveSelect(int index) => _viewModel.RequestIndex(index);

    }
}
