/*
 * Shows a search box that looks up a player's games in the current database and then switches to
 * the player search page. Past searches are kept in the shared temp dictionary. OnAppearing
 * refills the box when the database matches the last one searched, and OnSearch resets the result
 * state when the database or the name has changed. Closing follows the command-line popup's
 * pattern, with _popCompleted holding back the cleaning step until the disappearing animation
 * ends.
 */
using System;
using System.Threading.Tasks;

using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.Animations;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.Navigation;
using SolroRen.UserInterface.Popups.PlayerSearch;
using SolroRen.Misc;
using AlienForms.Graphics.Resolution;
using AlienForms.Graphics.Themes;
using SolroRen.Localization.Texts;

using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlienForms.CustomControls.Popups.SearchPlayer
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchPlayerPopup : PopupPage
    {
        private readonly Func<ICommanderDictionary, Task> _postPopCleaningAnimation;
        private readonly TaskCompletionSource<bool> _popCompleted;
        private readonly ITempDictionary _tempDictionary;
        private readonly PlayerSearchPopupObject _playerSearchPopupObject;
        private readonly IShadingBox _shadingBox;
        /// <summary>
        /// Called only when the popup closes some way other than a search, alongside removing the
        /// shading.
        /// </summary>
        private readonly Func<Task> _freeResourcesAsync;
        private readonly IAnimatedCommander _searchCommander;
        /// <summary>
        /// Set by HideMenuRequest so that OnDisappearingAnimationEnd can tell a search-triggered
        /// close from any other close.
        /// </summary>
        private bool _disappearingSourceIsButton;

        public SearchPlayerPopup(Func<ICommanderDictionary, Task> postPopCleaningAnimation, Func<Task> freeResourcesAsync, IShadingBox shadingBox, PlayerSearchPopupObject playerSearchPopupObject, ITempDictionary tempDictionary)
        {
            _tempDictionary = tempDictionary;
            _playerSearchPopupObject = playerSearchPopupObject;
            _shadingBox = shadingBox;
            _freeResourcesAsync = freeResourcesAsync;
            InitializeComponent();
            _popCompleted = new TaskCompletionSource<bool>();
            _postPopCleaningAnimation = postPopCleaningAnimation;

            ButtonAnimator animator = new ButtonAnimator(_shadingBox);

            ICommander commander = new SimpleCommanderForPageSwitch(TargetPage.SearchPlayer);

            // The search flows as page switch to the player search results, then cleaning after the popup
            // closes, then the button's present animation.
            _searchCommander =
                new ThreePartsAnimationCommander(commander, null, CleanAnimationAsync, animator.PresentAnimationAsync);
        }

        /// <summary>
        /// Focus is set only after the appearing animation ends, not in OnAppearing.
        /// </summary>
        protected override void OnAppearingAnimationEnd()
        {
            base.OnAppearingAnimationEnd();
            searchBar.Focus();
        }

        private void HideMenuRequest()
        {
            _disappearingSourceIsButton = true;
            PopupNavigation.Instance.PopAsync(true);
        }

        private async Task CleanAnimationAsync(ICommanderDictionary howToDoIt)
        {
            await _popCompleted.Task;
            await _postPopCleaningAnimation(howToDoIt);
        }

        protected override async void OnDisappearingAnimationEnd()
        {
            base.OnDisappearingAnimationEnd();

            if (!_disappearingSourceIsButton)
            {
                Task shadingTask = _shadingBox.Shade(ShadingState.Invisible);
                Task freeingTask = _freeResourcesAsync();

                // Shading removal and resource freeing run at the same time, and the completion
                // signal waits for both.
                await Task.WhenAll(shadingTask, freeingTask);
            }
            
            _popCompleted.SetResult(true);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // A stored entry that is not a string becomes null through as, so the names match only
            // when both hold the same text or both are null.
            string dbName = _tempDictionary.GetTempData("ReplayGameMoveToBoardDbName", string.Empty, false) as string;
            string dbName2 = _playerSearchPopupObject.GetDbName();

            if (dbName == dbName2)
            {
                searchBar.Text = _tempDictionary.GetTempData("ReplayGameLastPlayerName", string.Empty, false) as string;
            }
        }

        private void OnSearch(object sender, EventArgs e)
        {
            // A null box text becomes empty and surrounding spaces are dropped, so "  abc " is
            // searched for and stored as "abc".
            string playerName = (searchBar.Text ?? string.Empty).Trim();

            string previousPlayerName = _tempDictionary.GetTempData("ReplayGameLastPlayerName", string.Empty, false) as string;
            string dbName1 = _tempDictionary.GetTempData("ReplayGameMoveToBoardDbName", string.Empty, false) as string;
            string dbName2 = _playerSearchPopupObject.GetDbName();

            // Example: searching "abc" again in the same database keeps the stored side flag,
            // selected game index and mask. A new name or a new database sets
            // PlayerSearchResultsWhiteLooking to true, the index to 0 and the mask to null.
            if (dbName1 != dbName2 || playerName != previousPlayerName)
            {
                _tempDictionary.SetTempData("PlayerSearchResultsWhiteLooking", true);
                _tempDictionary.SetTempData("ReplayGameSelectedGameIndex", 0);
                _tempDictionary.SetTempData("PlayerSearchGameMask", null);
            }

            _tempDictionary.SetTempData("ReplayGameMoveToBoardDbName", _playerSearchPopupObject.GetDbName());
            _tempDictionary.SetTempData("ReplayGameLastPlayerName", playerName);

            // The search task is started but not awaited here. Storing it under SearchPlayerTask
            // keeps it reachable by key after this popup closes.
            Task task = _playerSearchPopupObject.SearchPlayerGamesAsync(playerName);
            _tempDictionary.SetTempData("SearchPlayerTask", task);
            
            // Hiding first marks the close as button-driven, so neither shading removal nor
            // freeing runs, and the commander's cleaning part waits until the close finishes.
            HideMenuRequest();

            _searchCommander.ExecuteAsync();
        }
    }
}
