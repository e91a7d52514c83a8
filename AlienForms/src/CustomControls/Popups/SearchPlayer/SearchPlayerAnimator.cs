/*
 * Shows a player-search popup in two steps. PrepareAsync starts the database load and builds the
 * popup on a worker task. PresentAsync then pushes that popup onto the popup navigation stack.
 * PresentAsync depends on PrepareAsync's task having completed, since the popup field is only
 * assigned there.
 */
using System.Threading.Tasks;
using SolroRen.Misc;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations;
using SolroRen.UserInterface.Popups;
using SolroRen.UserInterface.Popups.PlayerSearch;
using Rg.Plugins.Popup.Services;

namespace AlienForms.CustomControls.Popups.SearchPlayer
{
    class SearchPlayerAnimator : IPopupAnimator
    {
        private readonly IShadingBox _shadingBox;
        private readonly PlayerSearchPopupObject _playerSearchPopupObject;
        private readonly ITempDictionary _tempDictionary;

        private SearchPlayerPopup _searchPlayerPopup;

        public SearchPlayerAnimator(PlayerSearchPopupObject playerSearchPopupObject, IShadingBox shadingBox)
        {
            _tempDictionary = IOC.Resolve<ITempDictionary>();
            _shadingBox = shadingBox;
            _playerSearchPopupObject = playerSearchPopupObject;
        }

        public Task PresentAsync(ICommanderDictionary _)
        {
            // Pushes the popup stored by PrepareAsync, so that task must have finished first or
            // the field is still unset.
            return PopupNavigation.Instance.PushAsync(_searchPlayerPopup);
        }

        public Task PrepareAsync(ICommanderDictionary _)
        {
            // Called synchronously before the popup is built; the returned task covers only the
            // construction below.
            _playerSearchPopupObject.BeginLoadingDatabase();
            return Task.Run(() =>
            {
                // HideMenuAsync and the object's FreeDatabaseAsync are handed to the popup as
                // callbacks, alongside the shared shading box and temp dictionary.
                _searchPlayerPopup = new SearchPlayerPopup(HideMenuAsync, _playerSearchPopupObject.FreeDatabaseAsync, _shadingBox, _playerSearchPopupObject, _tempDictionary);
            });
        }

        private async Task HideMenuAsync(ICommanderDictionary commanderDictionary)
        {
            // A new ButtonAnimator over the same shading box is created per call, and only its
            // prepare step is run.
            await new ButtonAnimator(_shadingBox).PreparePresentActionAsync(commanderDictionary);
        }
    }
}
