/*
 * Xamarin.Forms page that builds a shading box and a MainBoardViewModel and hands its XAML
 * controls to that view model. It then forwards appearing, disappearing and back-button events to
 * the view model. The shading box and the view model share one TaskCompletionSource. The shading
 * box also receives the page's drawing, background-initialization and release callbacks. Engine
 * analysis arrives through a SimpleSyncArrayService built with 500 and EngineUpdate, and
 * EngineUpdate passes it to the engine view on the UI thread.
 */
using SolroRen.Chess.Book;
using SolroRen.Chess.Database;
using SolroRen.Chess.Engines;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Misc;
using SolroRen.Misc.Speed;
using SolroRen.Misc.Speed.Implementations;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.ViewModels.Pages.MainBoard;
using System.Drawing;
using System.Threading.Tasks;
using SolroRen.Board;
using AlienForms.CustomControls.Engine;
using AlienForms.CustomControls.ListView;
using AlienForms.Graphics.Themes;
using AlienForms.Navigation.ShadingBox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Color = Xamarin.Forms.Color;

namespace AlienForms.Pages.MainBoardPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainBoard : ContentPage, IShadingSupport
    {
        /// <summary>
        /// Created once in the constructor; lifecycle, back-button and release calls all delegate
        /// to this instance.
        /// </summary>
        private readonly MainBoardViewModel _viewModel;
        public IShadingBox ShadingBox { get; }

        private readonly IUserInterfaceRunner _userInterfaceRunner;

        public MainBoard
        (
            IAppEnabling appEnabling,
            IBitTree book,
            IGameDatabases gameDatabases,
            IThemeFactory<System.Drawing.Color> themeFactory,
            IUserInterfaceRunner userInterfaceRunner,
            IEngineProvider engineProvider,
            IPreferences preferences,
            IAppLiveCycle appLiveCycle,
            ITempDictionary tempDictionary
        )
        {
            InitializeComponent();

            // Objects that we could dispose but because it's a
            // Singleton page with the MainBoardViewModel it won't
            // be changed

            // Prepare shading stuff
            var taskCompletionSource = new TaskCompletionSource<bool>();
            // Built before the view model because the view model takes it as its first argument;
            // Free is the release callback, AppearingDrawAsync and InitSpecialControlsAsync are
            // the async hooks.
            ShadingBox = new XamarinShadingBox
            (
                shadingBox,
                appEnabling,
                taskCompletionSource,
                AppearingDrawAsync,
                InitSpecialControlsAsync,
                Free
            );

            // EngineUpdate reads this field, so it is set before the view model that receives
            // EngineUpdate is constructed.
            _userInterfaceRunner = userInterfaceRunner;

            // The same taskCompletionSource given to the shading box is passed here, and boardView
            // fills two parameters.
            _viewModel = new MainBoardViewModel
            (
                ShadingBox,
                appEnabling,
                book,
                userInterfaceRunner,
                engineProvider,
                gameDatabases,
                preferences,
                appLiveCycle,
                tempDictionary,
                new SimpleSyncArrayService<DefaultEngineAnalysisInfo>
                (
                    500, EngineUpdate
                ),
                ClearEngineOutput,
                taskCompletionSource,
                lvBook,
                lvMoves,
                floatingButton,
                boardView,
                boardView,
                themeFactory
            );

            // Assigning BindingContext triggers OnBindingContextChanged, which calls
            // MakeFirstDraw, so _viewModel must already be set at this point.
            BindingContext = _viewModel;
        }
        
        /// <summary>
        /// Task.Run unwraps the inner task, so the returned task completes only when all three
        /// background initializations have finished.
        /// </summary>
        private Task InitSpecialControlsAsync()
        {
            return Task.Run(() =>
            {
                return Task.WhenAll(lvBook.BackgroundInitializationAsync(), lvMoves.BackgroundInitializationAsync(), boardView.BackgroundInitializationAsync());
            });
        }
        
        private Task AppearingDrawAsync()
        {
            return _viewModel.AppearingDrawAsync();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            
            // ** This have to be changed if the MainBoardPage becomes a
            // ** more complex page (not singleton) or if dynamic
            // ** pages create new MainBoardViewModels
            // This is only called a single time with the first draw
            _viewModel.MakeFirstDraw();
        }

        /// <summary>
        /// Receives the whole analysis array and marshals the engine view refresh onto the UI
        /// thread.
        /// </summary>
        private void EngineUpdate(DefaultEngineAnalysisInfo[] ais)
        {
            _userInterfaceRunner.RunOnUIThread(() =>
            {
                engView.UpdateAll(ais);
            });
        }
        
        /// <summary>
        /// A negative numLines, such as -1, leaves the line count unchanged. Either way the view is
        /// then updated with -1 and null.
        /// </summary>
        private void ClearEngineOutput(int numLines)
        {
            if(numLines > -1)
                engView.SetNumLines(numLines);
            
            engView.Update(-1, null);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _viewModel.OnDisappearing();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _viewModel.OnAppearing();
        }
        
        #region Liberation

        /// <summary>
        /// Passed to the shading box as its release callback; the book is not released here.
        /// </summary>
        private void Free()
        {
            _viewModel.Free();
            boardView.Free();

            // ** Book is singleton for the whole app
        }

        #endregion

        protected override bool OnBackButtonPressed()
        {
            // The base handler is passed as a delegate, leaving the view model's back-button
            // action to decide whether the default behaviour runs.
            return _viewModel.BackButtonAction.BackButtonPressed(base.OnBackButtonPressed);
        }
    }
}
