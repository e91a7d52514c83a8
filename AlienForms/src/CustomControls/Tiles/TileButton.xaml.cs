/*
 * Builds a tile button that runs its button's command through a three-part animated commander. The
 * constructor gets the app-enabling service from the IOC container and makes a ButtonAnimator for
 * the given shading box. It passes the label's color pulse, then the animator's prepare and
 * present methods, to ThreePartsAnimationCommander.
 */
using System;
using System.Threading.Tasks;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.Animations;
using SolroRen.UserInterface.Common;
using AlienForms.Graphics.Animations;
using AlienForms.Graphics.Themes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlienForms.CustomControls.Tiles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TileButton : ContentView
    {
        private const int ANIMATION_DURATION = 250;

        private readonly IAnimatedCommander _animatedCommander;
        private readonly IAppEnabling _appEnabling;

        public TileButton(IButton button, IShadingBox shadingBox)
        {
            InitializeComponent();

            _appEnabling = IOC.Resolve<IAppEnabling>();

            var animator = new ButtonAnimator(shadingBox);

            _animatedCommander = new ThreePartsAnimationCommander(button.Commander, PrimaryAnimationAsync,
                animator.PreparePresentActionAsync,
                animator.PresentAnimationAsync);

            lblButton.Text = button.Text;
            lblButton.BackgroundColor = ToolbarTheme.Primary;
            lblButton.TextColor = ToolbarTheme.OnPrimary;
        }

        /// <summary>
        /// The pulse has two 125 ms halves (250 / 2, integer division), Primary to PrimaryVariant
        /// and back, so it lasts 250 ms in all.
        /// </summary>
        private async Task PrimaryAnimationAsync()
        {
            // Input for the whole app stays disabled for the pulse, so no second tap lands
            // mid-animation.
            _appEnabling.SetEnabled(false);
            await lblButton.ColorTo(ToolbarTheme.Primary, ToolbarTheme.PrimaryVariant, c => lblButton.BackgroundColor = c,
                ANIMATION_DURATION / 2, Easing.SinInOut);
            await lblButton.ColorTo(ToolbarTheme.PrimaryVariant, ToolbarTheme.Primary, c => lblButton.BackgroundColor = c,
                ANIMATION_DURATION / 2, Easing.SinInOut);
            _appEnabling.SetEnabled(true);
        }

        /// <summary>
        /// The task from ExecuteAsync is not awaited, so the handler returns at once.
        /// </summary>
        private void OnClick(object sender, EventArgs e) => _animatedCommander.ExecuteAsync();
    }
}
