/*
 * View model for the About page; it only exposes the back-button action its creator passes in.
 */
using SolroRen.Navigation;

namespace SolroRen.ViewModels.Pages.About
{
    public class AboutViewModel : IBackButtonActionSupport
    {
        public IBackButtonAction BackButtonAction { get; }

        public AboutViewModel(BackButtonAction backButtonAction)
        {
            BackButtonAction = backButtonAction;
        }
    }
}
