/*
 * Shows a button that, when clicked, runs a three-part animated command that switches to the Board
 * page. The parts are a colour pulse on this button plus a ButtonAnimator's prepare and present
 * steps, built around the shading box passed in. ThreePartsAnimationCommander decides how the
 * three parts are sequenced.
 */
using System;
using System.CodeDom.Compiler;
using System.Threading.Tasks;
using SolroRen.Localization.Texts;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.Animations;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using AlienForms.Graphics;
using AlienForms.Graphics.Animations;
using AlienForms.Graphics.Resolution;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlienForms.CustomControls.GoToBoardButton
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GoToBoardView : ContentView
    {
        /// <summary>
        /// Total pulse length in milliseconds; each of the two colour fades uses half of it, 125
        /// ms.
        /// </summary>
        private const int ANIMATION_DURATION = 250;

        private readonly IAppEnabling _appEnabling;
        private readonly IAnimatedCommander _animatedCommander;

        public GoToBoardView(IShadingBox shadingBox)
        {
            InitializeComponent();

            _appEnabling = IOC.Resolve<IAppEnabling>();

            var buttonAnimator = new ButtonAnimator(shadingBox);

            _animatedCommander = new ThreePartsAnimationCommander(
                new SimpleCommanderForPageSwitch(TargetPage.Board),
                ClickAnimationAsync,
                buttonAnimator.PreparePresentActionAsync,
                buttonAnimator.PresentAnimationAsync);
        }

        protected async Task ClickAnimationAsync()
        {
            // The app is turned off for the pulse and turned back on only after both fades
            // complete.
            _appEnabling.SetEnabled(false);

            await btnGoToBoard.ColorTo(Graphics.Themes.AppTheme.Primary, Graphics.Themes.AppTheme.PrimaryVariant,
                c => btnGoToBoard.BackgroundColor = c, ANIMATION_DURATION / 2, Easing.SinInOut);

            await btnGoToBoard.ColorTo(Graphics.Themes.AppTheme.PrimaryVariant, Graphics.Themes.AppTheme.Primary,
                c => btnGoToBoard.BackgroundColor = c, ANIMATION_DURATION / 2, Easing.SinInOut);

            _appEnabling.SetEnabled(true);
        }

        /// <summary>
        /// The returned task is not awaited, so the handler returns while the command is still
        /// running.
        /// </summary>
        private void OnClick(object sender, EventArgs e) => _animatedCommander.ExecuteAsync();
    }
}
