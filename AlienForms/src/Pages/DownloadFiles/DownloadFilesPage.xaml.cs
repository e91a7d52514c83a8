/*
 * Code-behind for the data-download page: the constructor wires the shading box, progress state,
 * download buttons and back-button handling, then binds a DataFilesViewModel. The init
 * TaskCompletionSource goes to the shading box and is completed only after this wiring.
 */
using SolroRen.Misc;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.ViewModels.Pages.DataFiles;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlienForms.Pages.DownloadFiles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DownloadFilesPage : ContentPage, IShadingSupport
    {
        private readonly TaskCompletionSource<bool> _initTask;
        private readonly DataFilesViewModel _viewModel;

        public IShadingBox ShadingBox { get; }

        public DownloadFilesPage(IAppEnabling appEnabling, ITempDictionary tempDictionary)
        {
            InitializeComponent();
            _initTask = new TaskCompletionSource<bool>();

            // The shading box gets the init task and three callbacks; the draw and init callbacks
            // do nothing here, and Free releases topImage.
            ShadingBox = new Navigation.ShadingBox.XamarinShadingBox(shadingBox, appEnabling, _initTask, AppearingDrawAsync,
                InitSpecialControlsAsync, Free);

            var state = new DataFilesProgress(statePresenter);
            IBackButtonAction backButtonAction = new BackButtonAction(DownloadFilesButtonToGridAdding.AddButtons(grMain, ShadingBox, state, tempDictionary), ShadingBox, appEnabling);

            _viewModel = new DataFilesViewModel(state, backButtonAction);

            BindingContext = _viewModel;
            // Set last, so anything awaiting the init task sees a fully built page with its view
            // model bound.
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

        protected override bool OnBackButtonPressed()
        {
            // The base handler is passed as a delegate so the action decides whether to fall back
            // to default back navigation; its bool goes back to the platform.
            return _viewModel.BackButtonAction.BackButtonPressed(() => base.OnBackButtonPressed());
        }
    }
}
