/*
 * Holds a menu's title and item list as given; the list reference is stored, not copied, so later
 * changes to it show through MenuItems.
 */
using System.Collections.Generic;

namespace SolroRen.UserInterface.Menu.Implementations
{
    public class DefaultMenu : IMenu
    {
        public string Title { get; }

        public IEnumerable<IMenuItem> MenuItems { get; }

        public DefaultMenu(string title, List<IMenuItem> menuItems)
        {
            Title = title;
            MenuItems = menuItems;
        }
    }
}
