/*
 * Shows a menu as a popup. PrepareAsync builds the MenuPopupPage on a worker task, and
 * PresentAsync pushes the field it sets, so PrepareAsync must complete first. The page gets
 * HideMenuAsync, which runs a ButtonAnimator's PreparePresentActionAsync with the same shading
 * box.
 */
using SolroRen.Navigation;
using SolroRen.UserInterface;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Menu.Implementations;
using SolroRen.UserInterface.Popups;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;

namespace AlienForms.CustomControls.Menu
{
    class MenuAnimator : IPopupAnimator
    {
        private readonly IShadingBox _shadingBox;
        private readonly IMenu _menu;
        private MenuPopupPage _menuPopupPage;
        public MenuAnimator(IMenu menu, IShadingBox shadingBox)
        {
            this._menu = menu;
            this._shadingBox = shadingBox;
        }

        public Task PresentAsync(ICommanderDictionary presentingCommanderDictionary)
        {
            return PopupNavigation.Instance.PushAsync(this._menuPopupPage);
        }


        public Task PrepareAsync(ICommanderDictionary prepareCommanderDictionary)
        {
            return Task.Run(() =>
            {
                this._menuPopupPage = new MenuPopupPage(this._menu, this.HideMenuAsync, this._shadingBox);
            });
        }

        /// <summary>
        /// Passed to the page as its post-pop cleanup; the page awaits it only after its
        /// disappearing animation ends.
        /// </summary>
        private async Task HideMenuAsync(ICommanderDictionary commanderDictionary)
        {
            await new ButtonAnimator(this._shadingBox).PreparePresentActionAsync(commanderDictionary);
        }
    }
}
