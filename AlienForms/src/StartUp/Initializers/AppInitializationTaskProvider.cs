using SolroRen.Navigation;
using SolroRen.StartUp;
using SolroRen.UserInterface.Commands;
using SolroRen.Services;
using AlienForms.Pages.MainBoardPage;
using AlienForms.Pages.MainScreenPage;
using System;
using System.Threading.Tasks;

namespace AlienForms.StartUp.Initializers
{
    internal class AppInitializationTaskProvider
    {
        /// <summary>
        /// Runs the start-up work on the thread pool so the caller's thread is never blocked while
        /// configuration loads.
        /// </summary>
        public static Task Get(ICommanderDictionary commanderDictionary)
        {
            return Task.Run(async () =>
            {
                Task configurationTask = new StartUpInit().InitAsync();

                // The splash stays up at least 2250 ms even when configuration finishes sooner, so
                // the fade is never cut short.
                Task waitABit = Task.Delay(2250);
                await Task.WhenAll(new Task[] { configurationTask, waitABit });

                // The board page is one instance for the app's life: it keeps its game while the
                // user visits other pages.
                IOC.RegisterInstance(IOC.Resolve<MainBoard>());

                // MainPage is resolved only after configuration completes, so it is built with the
                // loaded settings.
                IShadingBox shadingBox = IOC.Resolve<MainPage>().ShadingBox;
                // The fade-in step reads this key back, so the key string must match on both
                // sides.
                commanderDictionary.SetValue("PresentPage", shadingBox);
            });
        }
    }
}
