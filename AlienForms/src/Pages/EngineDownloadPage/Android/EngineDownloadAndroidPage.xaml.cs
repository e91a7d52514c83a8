/*
 * Sets up the Android engine download page. The constructor wraps the XAML shadingBox in a
 * XamarinShadingBox and adds buttons to grMain. It puts the returned commander into a
 * BackButtonAction and gives that, along with statePresenter, to the view model, which becomes the
 * binding context. Page appearing, disappearing and hardware back events are passed on to the view
 * model.
 */
using System.Threading.Tasks;
using SolroRen.Chess.Engines;
using SolroRen.Misc;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.ViewModels.Pages.EngineInstall.Android;
using AlienForms.Navigation.ShadingBox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlienForms.Pages.EngineDownloadPage.Android
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EngineDownloadAndroidPage : ContentPage, IShadingSupport
    {
        /// <summary>
        /// Given to the shading box and completed only as the constructor's last step, after
        /// construction and presentation have started.
        /// </summary>
        private readonly TaskCompletionSource<bool> _initTask;
        private readonly EngineDownloadAndroidViewModel _viewModel;
        public IShadingBox ShadingBox { get; }

        public EngineDownloadAndroidPage(IUserInterfaceRunner userInterfaceRunner,
            IAppLiveCycle appLiveCycle, IAppEnabling appEnabling, IEngineProvider engineProvider,
            ITempDictionary tempDictionary)
        {
            InitializeComponent();
            _initTask = new TaskCompletionSource<bool>();
            // The appearing and special-control callbacks below do nothing. Only Free does work,
            // by releasing topImage.
            ShadingBox = new XamarinShadingBox(shadingBox, appEnabling, _initTask, AppearingDrawAsync,
                InitSpecialControlsAsync, Free);
            // ShadingBox must be assigned before this line, because the buttons and the back
            // action both receive it.
            IBackButtonAction backButtonAction = new BackButtonAction(
                EngineDownloadAndroidButtonToGridAdding.AddButtons(grMain, ShadingBox, tempDictionary), ShadingBox,
                appEnabling);
            _viewModel = new EngineDownloadAndroidViewModel(userInterfaceRunner, appLiveCycle, engineProvider,
                statePresenter, backButtonAction);
            BindingContext = _viewModel;
            // Started without being awaited, so the constructor does not wait for the engine list
            // to finish presenting.
            statePresenter.PresentAsync(engineProvider.AvailableEngines);
            _initTask.SetResult(true);
        }

        private Task AppearingDrawAsync()
        {
            return Task.CompletedTask;
        }

        private Task InitSpecialControlsAsync()
        {
            return Task.CompletedTask;
        }

        private void Free()
        {
            topImage.Free();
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

        /// <summary>
        /// The base handler is passed as a delegate, and the back action decides whether the
        /// default back behaviour runs.
        /// </summary>
        protected override bool OnBackButtonPressed() => _viewModel.BackButtonAction.BackButtonPressed(base.OnBackButtonPressed);
    }
}
