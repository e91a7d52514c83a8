/*
 * Maps a navigation target to the shading box of the page that shows it. Most pages are resolved
 * from the IOC container and the engine install page from its own provider. The caller gets only
 * the shading box, through which it fades pages in and out.
 */
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.UserInterface.Commands;
using AlienForms.Pages.About;
using AlienForms.Pages.BookInfoPage;
using AlienForms.Pages.DownloadFiles;
using AlienForms.Pages.EngineDownloadPage;
using AlienForms.Pages.GameReplay;
using AlienForms.Pages.MainBoardPage;
using AlienForms.Pages.MainScreenPage;
using AlienForms.Pages.PlayAgainstEngine;
using AlienForms.Pages.PlayerSearchResults;
using AlienForms.Pages.PositionList;
using Xamarin.Forms;

namespace AlienForms.Pages.Util
{
    internal class XamarinPagePresenter : IPagePresenter
    {
        /// <summary>
        /// Returns the shading box of the requested page. Current and any unlisted value give null,
        /// so callers must handle null.
        /// </summary>
        public IShadingBox InitPage(TargetPage page, ICommanderDictionary dictionary)
        {
            // A page is resolved only when its case is reached, so the services it depends on must
            // be registered at start-up before the first navigation to it.
            switch (page)
            {
                case TargetPage.Current:
                    return null;

                case TargetPage.Main:
                    return IOC.Resolve<MainPage>().ShadingBox;

                case TargetPage.Board:
                    // Start-up registers the resolved board page as an instance, so this returns
                    // that same page, and its game survives navigation away and back.
                    return IOC.Resolve<MainBoard>().ShadingBox;

                case TargetPage.BookInfo:
                    return IOC.Resolve<BookInfo>().ShadingBox;

                case TargetPage.DataFiles:
                    return IOC.Resolve<DownloadFilesPage>().ShadingBox;

                case TargetPage.AboutAuthor:
                    return IOC.Resolve<AboutPage>().ShadingBox;

                case TargetPage.EngineInstall:
                    // The engine install page comes from a per-platform provider, not from the
                    // container.
                    return PlatformEngineInstallPageProvider.Get().ShadingBox;

                case TargetPage.PlayAgainstEngine:
                    return IOC.Resolve<PlayAgainstEnginePage>().ShadingBox;

                case TargetPage.Replay:
                    return IOC.Resolve<GameReplayPage>().ShadingBox;

                case TargetPage.SearchPlayer:
                    return IOC.Resolve<PlayerGamesPage>().ShadingBox;

                case TargetPage.PositionList:
                    return IOC.Resolve<PositionListPage>().ShadingBox;
            }

            return null;
        }
    }
}
