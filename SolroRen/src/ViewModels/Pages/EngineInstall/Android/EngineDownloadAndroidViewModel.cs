/*
 * Keeps the Android engine download page in step with what is installed. While the page is shown,
 * it listens for the app resuming; on resume it refreshes the engine provider and then presents
 * the available engines on the UI thread through the injected presenter. OnAppearing and
 * OnDisappearing must be paired, or the handler stays attached to the app lifecycle after the page
 * is gone.
 */
using SolroRen.UserInterface.Common;
using SolroRen.Chess.Engines;
using SolroRen.Presenters;
using SolroRen.Navigation;
using SolroRen.Services;

namespace SolroRen.ViewModels.Pages.EngineInstall.Android
{
    public class EngineDownloadAndroidViewModel:IBackButtonActionSupport
    {
        private readonly IEngineProvider _engineProvider;
        private readonly IObjectPresenter _engineInstallInfoPresenter;
        private readonly IAppLiveCycle _appLiveCycle;
        private readonly IUserInterfaceRunner _userInterfaceRunner;

        public IBackButtonAction BackButtonAction { get; }

        public EngineDownloadAndroidViewModel(IUserInterfaceRunner userInterfaceRunner, IAppLiveCycle appLiveCycle, IEngineProvider engineProvider, IObjectPresenter engineInstallInfoPresenter, IBackButtonAction backButtonAction)
        {
            BackButtonAction = backButtonAction;
            _engineProvider = engineProvider;
            _appLiveCycle = appLiveCycle;
            _userInterfaceRunner = userInterfaceRunner;
            this._engineInstallInfoPresenter = engineInstallInfoPresenter;
        }

        public void OnAppearing()
        {
            // The handler is subscribed only while the page is visible, so a resume while another
            // page is showing triggers no refresh.
            _appLiveCycle.Resume += OnResume;
        }

        public void OnDisappearing()
        {
            _appLiveCycle.Resume -= OnResume;
        }

        private void OnResume()
        {
            _engineProvider.Refresh();
            // Refresh runs first on the resuming thread, so when Present later runs on the UI
            // thread it reads the updated AvailableEngines.
            _userInterfaceRunner.RunOnUIThread(Present);
        }

        private void Present()
        {
            _engineInstallInfoPresenter.PresentAsync(_engineProvider.AvailableEngines);
        }
    }
}
