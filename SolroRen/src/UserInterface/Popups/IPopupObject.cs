/*
 * Exposes the untyped object that a popup carries.
 */
namespace SolroRen.UserInterface.Popups
{
    public interface IPopupObject
    {
        object PopupObject { get; }

    }
}
