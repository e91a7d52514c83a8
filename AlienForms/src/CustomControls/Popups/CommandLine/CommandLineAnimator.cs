/*
 * Builds a command-line popup in PrepareAsync on a task-pool task, and PresentAsync pushes that
 * popup with animation, so PrepareAsync must finish first or PresentAsync pushes a null page. The
 * popup receives HideMenuAsync as its after-close step, which runs a ButtonAnimator's present
 * preparation over the same shading box.
 */
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Popups;
using SolroRen.Navigation;
using SolroRen.UserInterface.Popups.CommandLine;

using System.Threading.Tasks;

using Rg.Plugins.Popup.Services;

namespace AlienForms.CustomControls.Popups.CommandLine
{
    internal class CommandLineAnimator : IPopupAnimator
    {
        private readonly IShadingBox _shadingBox;
        private readonly CommandLinePopupObject _commandLinePopupObject;
        private CommandLinePopup _commandLinePopup;

        public CommandLineAnimator(CommandLinePopupObject commandLinePopupObject, IShadingBox shadingBox)
        {
            _shadingBox = shadingBox;
            _commandLinePopupObject = commandLinePopupObject;
        }

        public Task PresentAsync(ICommanderDictionary _)
        {
            return PopupNavigation.Instance.PushAsync(_commandLinePopup, true);
        }

        public Task PrepareAsync(ICommanderDictionary _)
        {
            return Task.Run(() => {
                _commandLinePopup = new CommandLinePopup(HideMenuAsync, _shadingBox, _commandLinePopupObject);
            });
        }

        /// <summary>
        /// The popup calls this only after its own close has finished, and each call builds a new
        /// animator on the shared shading box.
        /// </summary>
        private async Task HideMenuAsync(ICommanderDictionary commanderDictionary)
        {
            await new ButtonAnimator(_shadingBox).PreparePresentActionAsync(commanderDictionary);
        }
    }
}
