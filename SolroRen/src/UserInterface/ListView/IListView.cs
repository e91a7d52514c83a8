/*
 * List control filled from any sequence of objects. Items are read back by index and counted,
 * ClickEvent reports a clicked index, and a click can be animated at a given index.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SolroRen.Misc;

namespace SolroRen.UserInterface.ListView
{
    public delegate void ListClickInfo( int index );

    public interface IListView : ISpecialControl, IFreeResources
    {
        void SetItemsSource(IEnumerable<object> items);
        object GetItem(int index);
        event ListClickInfo ClickEvent;
        Task AnimateClick(int index);
        int GetItemsCount();
    }
}
