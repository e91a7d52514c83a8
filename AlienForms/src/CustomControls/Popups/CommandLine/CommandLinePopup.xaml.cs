/*
 * Hosts the command-line editor as an animated popup whose execute button is built by
 * TerminalPopupButtonAdding. Closing is coordinated through _popCompleted: CleanAnimationAsync
 * waits on it before running the caller's cleaning animation, and OnDisappearingAnimationEnd
 * completes it. _disappearingSourceIsButton records whether the button started the close. Shading
 * is removed here only when something other than the button closed the popup.
 */
using System;
using System.Threading.Tasks;

using SolroRen.UserInterface.Commands;
using SolroRen.Navigation;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Services;
using SolroRen.UserInterface.Popups.CommandLine;
using SolroRen.CommandLine;

using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Color = System.Drawing.Color;

namespace AlienForms.CustomControls.Popups.CommandLine
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommandLinePopup : PopupPage
    {
        private readonly IShadingBox _shadingBox;
        private readonly Func<ICommanderDictionary, Task> _postPopCleaningAnimation;
        /// <summary>
        /// Completed once the disappearing animation has ended, so cleanup never overlaps the popup
        /// while it is still animating out.
        /// </summary>
        private readonly TaskCompletionSource<bool> _popCompleted;
        private bool _disappearingSourceIsButton;

        public CommandLinePopup(Func<ICommanderDictionary, Task> postPopCleaningAnimation, IShadingBox shadingBox, CommandLinePopupObject commandLinePopupObject)
        {
            _shadingBox = shadingBox;
            _postPopCleaningAnimation = postPopCleaningAnimation;
            
            IThemeFactory<Color> themeFactory = IOC.Resolve<IThemeFactory<Color>>();
            ICommandLine commandLine = IOC.Resolve<ICommandLine>();


            // Must run before AddButtons, because mainStackLayout exists only once the XAML is
            // loaded.
            InitializeComponent();

            TerminalPopupButtonAdding.AddButtons(
                mainStackLayout, 
                _shadingBox,
                commandLine,
                themeFactory,
                HideMenuRequest,
                CleanAnimationAsync,
                GetCommandString,
                UpdateUI
                );

            _popCompleted = new TaskCompletionSource<bool>();
        }

        private string GetCommandString()
        {
            return editCmd.Text;
        }

        private async Task CleanAnimationAsync(ICommanderDictionary howToDoIt)
        {
            await _popCompleted.Task;
            await _postPopCleaningAnimation(howToDoIt);
        }

        private void HideMenuRequest()
        {
            _disappearingSourceIsButton = true;
            PopupNavigation.Instance.PopAsync(true);
        }

        /// <summary>
        /// This is async void because it overrides a void hook. The shading wait comes before the
        /// completion signal, so a waiting CleanAnimationAsync resumes only after the shade is
        /// hidden.
        /// </summary>
        protected override async void OnDisappearingAnimationEnd()
        {
            base.OnDisappearingAnimationEnd();

            if (!_disappearingSourceIsButton)
            {
                await _shadingBox.Shade(ShadingState.Invisible);
            }

            _popCompleted.SetResult(true);
        }
        
        protected override void OnAppearing()
        {
            base.OnAppearing();

            editCmd.Focus();
        }

        private void UpdateUI(string message)
        {
        }
    }
}
