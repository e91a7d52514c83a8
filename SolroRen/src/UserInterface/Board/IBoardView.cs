/*
 * Board view that repaints the items it is given and raises ClickEvent with the clicked index. It
 * also presents objects and frees resources.
 */
using SolroRen.Misc;
using SolroRen.Presenters;

namespace SolroRen.UserInterface.Board
{
    public delegate void BoardClickInfo( int index );

    public interface IBoardView : ISpecialControl, IFreeResources, IObjectPresenter
    {
        void Update(params object[] itemsToPaint);
        
        event BoardClickInfo ClickEvent;
    }
}
