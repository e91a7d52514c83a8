/*
 * Adds the data-files page's download and back buttons to rows 3 and 4 of the given grid, each
 * wrapped in a WideButton that shares the page's shading box. The back button's destination is
 * read from temp data and falls back to TargetPage.Main. Only the back button's commander is
 * returned.
 */
using SolroRen.Misc;
using SolroRen.Navigation;
using SolroRen.Presenters;
using SolroRen.UserInterface.Commands;
using SolroRen.ViewModels.Pages.DataFiles;
using AlienForms.CustomControls.Buttons;
using Xamarin.Forms;


namespace AlienForms.Pages.DownloadFiles
{
    internal class DownloadFilesButtonToGridAdding
    {
        public static ICommander AddButtons(Grid grid, IShadingBox shadingBox,
            IObjectPresenter progressPresenter, ITempDictionary tempDictionary)
        {
            var downloadButton = new WideButton(new DataFilesDownloadButton(progressPresenter), shadingBox);
            Grid.SetRow(downloadButton, 3);
            grid.Children.Add(downloadButton);
            // The cast assumes any value stored under this key is a TargetPage.
            var returnPageObject = (TargetPage)tempDictionary.GetTempData("IntegrityPageToReturn", TargetPage.Main, false);
            var goBackButton = new DataFilesGoBackButton(returnPageObject);
            var backButton = new WideButton(goBackButton, shadingBox);
            Grid.SetRow(backButton, 4);
            grid.Children.Add(backButton);
            // This is the back button's commander, not the download button's, so the caller can
            // reuse it for back navigation.
            return goBackButton.Commander;
        }
    }
}
