/*
 * Popup page listing a menu's items as WallButtons under its title. A button press calls
 * HideMenuRequest, which marks the button as the cause and pops the page. The button's cleanup
 * then waits on _popCompleted, set when the disappearing animation ends, before running the
 * cleanup passed in by the caller. When the page is dismissed some other way, the shading box is
 * made invisible before that signal is set.
 */
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Menu.Implementations;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using SolroRen.Navigation;
using Xamarin.Forms.Xaml;
using AlienForms.CustomControls.Toolbox;

namespace AlienForms.CustomControls.Menu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPopupPage : PopupPage
    {
        private readonly Func<ICommanderDictionary, Task> _postPopCleaningAnimation;
        /// <summary>
        /// Completed once, in OnDisappearingAnimationEnd; SetResult throws if the source is already
        /// completed.
        /// </summary>
        private readonly TaskCompletionSource<bool> _popCompleted;
        private readonly IShadingBox _shadingBox;
        private bool _disappearingSourceIsButton;

        public MenuPopupPage(IMenu menu, Func<ICommanderDictionary, Task> postPopCleaningAnimation, IShadingBox shadingBox)
        {
            this._shadingBox = shadingBox;
            InitializeComponent();
            this._popCompleted = new TaskCompletionSource<bool>();
            this._postPopCleaningAnimation = postPopCleaningAnimation;
            this.txtTitle.Text = menu.Title;
            ButtonAnimator buttonAnimator = new ButtonAnimator(shadingBox);
            foreach(IMenuItem menuItem in menu.MenuItems)
            {
                this.itemsStack.Children.Add(new WallButton(menuItem, this.HideMenuRequest, CleanNextAnimationAsync, buttonAnimator.PresentAnimationAsync));
            }
            this._disappearingSourceIsButton = false;
        }

        private void HideMenuRequest()
        {
            this._disappearingSourceIsButton = true;
            // The pop task is not awaited; the flag is set first so that
            // OnDisappearingAnimationEnd sees it.
            PopupNavigation.Instance.PopAsync(true);
        }

        private async Task CleanNextAnimationAsync(ICommanderDictionary howToDoIt)
        {
            await this._popCompleted.Task;
            await this._postPopCleaningAnimation(howToDoIt);
        }

        protected override async void OnDisappearingAnimationEnd()
        {
            base.OnDisappearingAnimationEnd();
            if(!this._disappearingSourceIsButton)
            {
                await this._shadingBox.Shade(ShadingState.Invisible);
            }
            this._popCompleted.SetResult(true);
        }

    }
}
