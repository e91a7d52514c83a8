/*
 * Adds two wide buttons to an existing grid, both wrapped with the same shading box: a package
 * button in row 3 and a go-back button in row 4. The back button's target page is read from
 * temporary data, and its commander is returned to the caller.
 */
using SolroRen.Misc;
using SolroRen.Navigation;
using SolroRen.UserInterface.Commands;
using AlienForms.CustomControls.Buttons;
using Xamarin.Forms;
using SolroRen.ViewModels.Pages.EngineInstall.Android;

namespace AlienForms.Pages.EngineDownloadPage.Android
{
    class EngineDownloadAndroidButtonToGridAdding
    {
        public static ICommander AddButtons(Grid grid, IShadingBox shadingBox, ITempDictionary tempDictionary)
        {
            var ourPackageButton = new EngineDownloadAndroidOurPackageButton();
            var button = new WideButton(ourPackageButton, shadingBox);
            Grid.SetRow(button, 3);
            grid.Children.Add(button);

            // TargetPage.AboutAuthor is passed as the default return page for the lookup.
            var back = (TargetPage)tempDictionary.GetTempData("IntegrityPageToReturn", TargetPage.AboutAuthor, false);
            var androidBackButton = new EngineDownloadAndroidGoBackButton(back);
            button = new WideButton(androidBackButton, shadingBox);
            Grid.SetRow(button, 4);
            grid.Children.Add(button);

            return androidBackButton.Commander;
        }
    }
}
