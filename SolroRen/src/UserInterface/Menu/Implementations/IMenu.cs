/*
 * Describes a menu as a title plus a sequence of menu items.
 */
using System.Collections.Generic;
using SolroRen.Graphics.Glyphs;

namespace SolroRen.UserInterface.Menu.Implementations
{
    public interface IMenu
    {
        string Title { get; }

        IEnumerable<IMenuItem> MenuItems { get; }
    }
}
