/*
 * Chooses a popup animator by the runtime type of the wrapped popup object. It checks plain menus,
 * dynamic menus, player-search and command-line objects in that order; the first match wins and
 * any other type yields null.
 */
using SolroRen.UserInterface.Popups;
using SolroRen.UserInterface.Popups.CommandLine;
using SolroRen.UserInterface.Popups.PlayerSearch;
using AlienForms.CustomControls.Popups.CommandLine;
using AlienForms.CustomControls.Popups.SearchPlayer;
using SolroRen.Navigation;

namespace AlienForms.CustomControls.Menu
{
    class XamarinPopupAnimatorFactory : IPopupAnimatorFactory
    {
        public IPopupAnimator GetInstance(IPopupObject popupObject, IShadingBox shadingBox)
        {
            if(popupObject.PopupObject is SolroRen.UserInterface.Menu.Implementations.IMenu)
            {
                return new MenuAnimator(popupObject.PopupObject as SolroRen.UserInterface.Menu.Implementations.IMenu, shadingBox);
            }
            if(popupObject.PopupObject is SolroRen.UserInterface.Menu.IDynamicMenu)
            {
                // A dynamic menu is shown through its Menu property, with the same animator as a
                // plain menu.
                return new MenuAnimator((popupObject.PopupObject as SolroRen.UserInterface.Menu.IDynamicMenu).Menu, shadingBox);
            }
            if(popupObject.PopupObject is PlayerSearchPopupObject)
            {
                return new SearchPlayerAnimator(popupObject.PopupObject as PlayerSearchPopupObject, shadingBox);
            }
            if (popupObject.PopupObject is CommandLinePopupObject)
            {
                return new CommandLineAnimator(popupObject.PopupObject as CommandLinePopupObject, shadingBox);
            }
            // Callers get null for unrecognised objects and must check for it.
            return null;
        }
    }
}
