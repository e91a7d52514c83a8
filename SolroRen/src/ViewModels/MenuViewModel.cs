/*
 * Wraps a caller-supplied list of menu items, keeping the same list reference, so later changes to
 * that list show through.
 */
using SolroRen.UserInterface.Menu.Implementations;
using SolroRen.ViewModels.Interfaces;
using System.Collections.Generic;

namespace SolroRen.ViewModels
{
    public class MenuViewModel : IMenuViewModel
    {
        public MenuViewModel(List<IMenuItem> menuItems)
        {
            MenuItems = menuItems;
        }

        public List<IMenuItem> MenuItems { get; }
    }
}
