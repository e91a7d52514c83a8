/*
 * Creates a result popup of a given kind, passing it input data in a commander dictionary.
 */
using SolroRen.UserInterface.Commands;

namespace SolroRen.Windows
{
    public interface IPopupForResultFactory
    {
        IPopupForResult CreateInstance(PopupWindows popupWindows, ICommanderDictionary inputData);
    }
}
