// Stand-in for Rg.Plugins.Popup's PopupPage (the package is not served): a ContentPage shown above
// the main page by PopupNavigation, with the appearing/disappearing hooks the app overrides.
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        /// <summary>Plays the page in and out; none means the page shows and goes at once.</summary>
        public IPopupAnimation Animation { get; set; }

        protected virtual void OnAppearingAnimationBegin()
        {
        }

        protected virtual void OnAppearingAnimationEnd()
        {
        }

        protected virtual void OnDisappearingAnimationBegin()
        {
        }

        protected virtual void OnDisappearingAnimationEnd()
        {
        }

        /// <summary>False lets the back key close the popup.</summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }

        internal void SendAppearingAnimationBegin() => OnAppearingAnimationBegin();
        internal void SendAppearingAnimationEnd() => OnAppearingAnimationEnd();
        internal void SendDisappearingAnimationBegin() => OnDisappearingAnimationBegin();
        internal void SendDisappearingAnimationEnd() => OnDisappearingAnimationEnd();
    }
}
