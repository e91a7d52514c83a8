/*
 * Builds a toolbox wall button painted in its button's color whose click runs the command through
 * a three-part animated commander. Its own flash comes first, then the caller's clean and present
 * animations, each taking an ICommanderDictionary.
 */
using System;
using System.Threading.Tasks;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.Animations;
using SolroRen.UserInterface.Common;
using AlienForms.Graphics.Animations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlienForms.CustomControls.Toolbox
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WallButton : ContentView
    {
        private const int ANIMATION_DURATION = 250;

        private readonly IAnimatedCommander _commander;
        private readonly Action _hideMenuRequest;

        public WallButton(IButton button, Action hideMenuRequest,
            Func<ICommanderDictionary, Task> cleanAnimation,
            Func<ICommanderDictionary, Task> presentAnimation)
        {
            InitializeComponent();

            _hideMenuRequest = hideMenuRequest;

            // Only the first step belongs to this control; the clean and present steps come from
            // the caller.
            _commander = new ThreePartsAnimationCommander(button.Commander, ClickAnimationAsync,
                cleanAnimation, presentAnimation);

            wall.Color = button.Color;
            label.Text = button.Text;
            animationBox.Color = button.Color;
        }

        private async Task ClickAnimationAsync()
        {
            // The overlay is shown, stretched to full width in 125 ms, shrunk back in 125 ms, then
            // hidden.
            animationBox.IsVisible = true;
            await animationBox.ScaleXTo(1, ANIMATION_DURATION / 2);
            await animationBox.ScaleXTo(0, ANIMATION_DURATION / 2);
            animationBox.IsVisible = false;

            // The menu is asked to hide only after the flash has finished.
            _hideMenuRequest();
        }

        private void OnClick(object sender, EventArgs e) => _commander.ExecuteAsync();
    }
}
