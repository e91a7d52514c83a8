/*
 * A view that accepts data of any type through SendData.
 */
namespace SolroRen.UserInterface.Common
{
    public interface IChameleonView
    {
        void SendData( object data );
    }
}
