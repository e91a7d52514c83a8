/*
 * Exposes the current IMenu of a type that has a dynamic menu.
 */
using SolroRen.UserInterface.Menu.Implementations;

namespace SolroRen.UserInterface.Menu
{
    public interface IDynamicMenu
    {
        IMenu Menu { get; }
    }
}
