namespace SolroRen.UserInterface.Popups.Implementations
{
    /// <summary>
    /// Carries the object a popup shows, such as a menu.
    /// </summary>
    public class SimplePopupObject : IPopupObject
    {
        public object PopupObject { get; }

        public SimplePopupObject(object popupObject)
        {
            PopupObject = popupObject;
        }
    }
}
