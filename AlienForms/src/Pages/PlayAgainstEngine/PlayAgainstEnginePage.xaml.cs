/*
 * Sets up a page whose shading box and view model are given the same TaskCompletionSource, the
 * board view and shared services. The shading box also receives three page callbacks: a draw when
 * the page appears, background board initialization, and cleanup. The view model also handles the
 * first draw and back-button presses.
 */
using System.Drawing;
using System.Threading.Tasks;
using SolroRen.Chess.Engines;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Misc;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.ViewModels.Pages.PlayWithEngine;
using AlienForms.CustomControls.Board;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlienForms.Pages.PlayAgainstEngine
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayAgainstEnginePage : IShadingSupport
    {
        private readonly PlayWithEngineViewModel _viewModel;
        public IShadingBox ShadingBox { get; }

        /// <summary>
        /// Handed to both the shading box and the view model, so both hold the same task instance.
        /// </summary>
        private readonly TaskCompletionSource<bool> _initTask;

        public PlayAgainstEnginePage(IAppEnabling appEnabling,
                                     IUserInterfaceRunner userInterfaceRunner,
                                     IEngineProvider engineProvider,
                                     ITempDictionary tempDictionary,
                                     IThemeFactory<System.Drawing.Color> themeFactory)
        {
            // This call must come first: shadingBox and boardView are XAML-named fields that stay
            // null until InitializeComponent assigns them.
            InitializeComponent();
            _initTask = new TaskCompletionSource<bool>();
            ShadingBox = new Navigation.ShadingBox.XamarinShadingBox(shadingBox,
                                                                     appEnabling,
                                                                     _initTask,
                                                                     AppearingDrawAsync,
                                                                     InitSpecialControlsAsync,
                                                                     Free);
            _viewModel = new PlayWithEngineViewModel(ShadingBox,
                                                     appEnabling,
                                                     _initTask,
                                                     userInterfaceRunner,
                                                     engineProvider,
                                                     tempDictionary,
                                                     boardView,
                                                     boardView,
                                                     themeFactory);
            // Setting BindingContext raises OnBindingContextChanged, which calls MakeFirstDraw, so
            // _viewModel must already be assigned above.
            BindingContext = _viewModel;
        }
        /// <summary>
        /// Passed to the shading box as its cleanup callback; it frees the view model first, then
        /// the board view.
        /// </summary>
        private void Free()
        {
            _viewModel.Free();
            boardView.Free();
        }
        private Task InitSpecialControlsAsync()
        {
            // Task.Run starts the board's initialization on a thread-pool thread, and the returned
            // task completes only when that awaited initialization finishes.
            return Task.Run(async () =>
            {
                await boardView.BackgroundInitializationAsync();
            });
        }

        private Task AppearingDrawAsync()
        {
            return _viewModel.AppearingDrawAsync();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            _viewModel.MakeFirstDraw();
        }

        protected override bool OnBackButtonPressed()
        {
            // The base handler is passed as a delegate, and the view model's back action returns
            // the value that tells the platform whether the press was handled.
            return _viewModel.BackButtonAction.BackButtonPressed(base.OnBackButtonPressed);
        }
    }
}
