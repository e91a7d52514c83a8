/*
 * View model that exposes its menu items as a List.
 */
using System.Collections.Generic;
using SolroRen.UserInterface.Menu.Implementations;

namespace SolroRen.ViewModels.Interfaces
{
    public interface IMenuViewModel
    {
        List<IMenuItem> MenuItems { get; }
    }
}
