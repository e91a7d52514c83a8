/*
 * Builds a menu view model from a given list of menu items.
 */
using System.Collections.Generic;
using SolroRen.UserInterface.Menu.Implementations;
using SolroRen.ViewModels.Interfaces;

namespace SolroRen.ViewModels.Providers
{
    public interface IMenuViewModelProvider
    {
        IMenuViewModel Create(List<IMenuItem> items);
    }
}
