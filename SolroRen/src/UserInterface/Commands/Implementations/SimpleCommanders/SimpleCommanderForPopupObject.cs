using System;
using System.Threading.Tasks;
using SolroRen.UserInterface.Popups;

namespace SolroRen.UserInterface.Commands.Implementations.SimpleCommanders
{
    /// <summary>
    /// Asks for a popup: FastInit leaves the popup object under "ShowPopup" for the button
    /// animation to show.
    /// </summary>
    public class SimpleCommanderForPopupObject : ICommander
    {
        private readonly IPopupObject _popupObject;

        public Func<ICommanderDictionary, Task> FastInit => ShowPopupAsync;
        public Func<ICommanderDictionary, Task> PostInitWork => null;

        public SimpleCommanderForPopupObject(IPopupObject popupObject)
        {
            _popupObject = popupObject;
        }

        private Task ShowPopupAsync(ICommanderDictionary commanderDictionary)
        {
            commanderDictionary.SetValue("ShowPopup", _popupObject);
            return Task.CompletedTask;
        }
    }
}
