/*
 * Each call wraps the given item list, unchanged, in a new MenuViewModel.
 */
using System.Collections.Generic;
using SolroRen.ViewModels.Interfaces;
using SolroRen.UserInterface.Menu.Implementations;

namespace SolroRen.ViewModels.Providers;

public class DefaultMenuViewModelProvider : IMenuViewModelProvider
{
    public IMenuViewModel Create(List<IMenuItem> items)
    {
        return new MenuViewModel(items);
    }
}
