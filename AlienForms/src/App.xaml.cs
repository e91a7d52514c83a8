/*
 * Starts the application by initialising IOC and the XAML component, then running the start-up
 * initializer, and forwards sleep and resume events to the resolved DefaultLiveCycle.
 */
using SolroRen.Chess.Engines;
using SolroRen.Services;
using SolroRen.Services.Implementations;
using AlienForms.StartUp.Initializers;
using Xamarin.Forms;

namespace AlienForms
{
    public partial class App : Application
    {
        public App(IPreferences preferences, SolroRen.DependencyServices.IAlertMessage alertMessage, IEngineProvider engineListProvider)
        {
            IOC.Init();

            InitializeComponent();

            // The three injected services go straight to the initializer rather than through IOC.
            new PresentInitialisationAndLoad(preferences, alertMessage, engineListProvider).Run();
        }

        protected override void OnSleep()
        {
            (IOC.Resolve<IAppLiveCycle>() as DefaultLiveCycle).RaiseSleep();
        }

        protected override void OnResume()
        {
            (IOC.Resolve<IAppLiveCycle>() as DefaultLiveCycle).RaiseResume();
        }
    }
}
