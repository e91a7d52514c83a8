/*
 * A button that also has a menu item category.
 */
using SolroRen.UserInterface.Common;

namespace SolroRen.UserInterface.Menu.Implementations
{
    public interface IMenuItem : IButton
    {
        MenuItemCategory Category { get; }
    }
}
