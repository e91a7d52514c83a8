/*
 * List view that also tracks a selected index, which can be set alone or together with a new items
 * source.
 */
using System.Collections.Generic;
using SolroRen.Misc;

namespace SolroRen.UserInterface.ListView
{
    public interface ISelectableListView : IListView, ISpecialControl, IFreeResources
    {
        void SelectIndex(int index);
        void SetItemsSourceAndSelection(IEnumerable<object> items, int selection);
        int Selection { get; }
    }
}
