using System.Threading.Tasks;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.UserInterface.Popups;

namespace SolroRen.UserInterface.Commands
{
    /// <summary>
    /// The clean and present parts of a button's animated command, read from the commander's
    /// dictionary: a page switch ("ChangePage") covers the current page and shows the page left
    /// under "PresentPage" once it has loaded; a popup ("ShowPopup") shades the page partly and
    /// shows the popup over it; otherwise the current page is uncovered.
    /// </summary>
    public class ButtonAnimator
    {
        private const string PopupAnimatorKey = "PopupAnimator";
        private readonly IShadingBox _currentPage;

        public ButtonAnimator(IShadingBox currentPage)
        {
            _currentPage = currentPage;
        }

        public async Task PreparePresentActionAsync(ICommanderDictionary commanderDictionary)
        {
            if (commanderDictionary.HasValue("ChangePage"))
            {
                await _currentPage.Shade(ShadingState.Visible);
            }
            else if (commanderDictionary.GetValue("ShowPopup", null) is IPopupObject popupObject)
            {
                await _currentPage.Shade(ShadingState.Partial);
                IPopupAnimator animator = IOC.Resolve<IPopupAnimatorFactory>().GetInstance(popupObject, _currentPage);
                await animator.PrepareAsync(commanderDictionary);
                commanderDictionary.SetValue(PopupAnimatorKey, animator);
            }
        }

        public async Task PresentAnimationAsync(ICommanderDictionary commanderDictionary)
        {
            if (commanderDictionary.GetValue("PresentPage", null) is IShadingBox newPage)
            {
                await newPage.LoadCompletedAsync();
                await newPage.Shade(ShadingState.Invisible);
            }
            else if (commanderDictionary.GetValue(PopupAnimatorKey, null) is IPopupAnimator animator)
            {
                await animator.PresentAsync(commanderDictionary);
            }
            else
            {
                // Also a page switch whose page could not be built ends here, on the current page.
                await _currentPage.Shade(ShadingState.Invisible);
            }
        }
    }
}
