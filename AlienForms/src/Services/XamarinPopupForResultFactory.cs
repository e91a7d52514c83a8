/*
 * Creates a new popup-for-result object on each call; neither the window kind nor the input data
 * is passed to it.
 */
using SolroRen.UserInterface.Commands;
using SolroRen.Windows;

namespace AlienForms.Services
{
    internal class XamarinPopupForResultFactory : IPopupForResultFactory
    {
        public IPopupForResult CreateInstance(PopupWindows popupWindows, ICommanderDictionary inputData)
        {
            return new XamarinPopupForResult();
        }
    }
}
