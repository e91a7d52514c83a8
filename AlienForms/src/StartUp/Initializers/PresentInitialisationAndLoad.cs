/*
 * Drives app startup. It registers services, then gives a three-part animation commander the
 * one-time initialization task from AppInitializationTaskProvider, along with callbacks that shade
 * the init page and the page that task publishes. The init page is created before the animation
 * starts because every callback reads it. The present step takes the page to show from the shared
 * command dictionary under "PresentPage".
 */
using SolroRen.DependencyServices;
using SolroRen.StartUp;
using SolroRen.Services;
using System.Threading.Tasks;
using SolroRen.Navigation;
using SolroRen.UserInterface.Commands.Implementations.Animations;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders.OneTask;
using AlienForms.Pages.InitialPage;
using SolroRen.UserInterface.Commands;
using SolroRen.Chess.Engines;

namespace AlienForms.StartUp.Initializers
{
    internal class PresentInitialisationAndLoad
    {
        private readonly IAlertMessage _alertMessage;
        private readonly IEngineProvider _engineListProvider;
        private InitPage _initPage;
        private readonly IPreferences _preferences;

        public PresentInitialisationAndLoad(IPreferences preferences, IAlertMessage alertMessage, IEngineProvider engineListProvider)
        {
            _alertMessage = alertMessage;
            _engineListProvider = engineListProvider;
            _preferences = preferences;
        }

        public void Run()
        {
            ServicesRegistrationInitializer.Run(_alertMessage, _engineListProvider, _preferences);

            SimpleCommanderForOneTask commander = new SimpleCommanderForOneTask(TaskTiming.OnceAsyncImmediatelyThenWait, AppInitializationTaskProvider.Get);

            _initPage = new InitPage();

            // ExecuteAsync is not awaited, so Run returns while initialization and animations
            // continue.
            new ThreePartsAnimationCommander(commander, PrimaryAnimation, CleanAnimation, PresentAnimationAsync).ExecuteAsync();
        }

        private Task CleanAnimation(ICommanderDictionary commanderDictionary)
        {
            return Task.Delay(2000);
        }

        private Task PrimaryAnimation()
        {
            return _initPage.ShadingBox.Shade(ShadingState.Invisible);
        }

        private async Task PresentAnimationAsync(ICommanderDictionary commanderDictionary)
        {
            await _initPage.ShadingBox.Shade(ShadingState.Visible);

            // AppInitializationTaskProvider stores the main page's shading box under this key. If
            // the value is absent or not an IShadingBox, the cast yields null and the next line
            // throws.
            IShadingBox newShadingBox = commanderDictionary.GetValue("PresentPage", null) as IShadingBox;

            await newShadingBox.LoadCompletedAsync();
            await newShadingBox.Shade(ShadingState.Invisible);
        }
    }
}
