/*
 * Builds a wide tappable button whose look depends on its importance and whose click runs the
 * button's command through a three-part animated sequence. The constructor styles the XAML
 * elements via WideButtonStyling, then wraps the command with a local flash animation and with the
 * ButtonAnimator's prepare and present steps, which work on the shading box. OnClick only starts
 * that sequence.
 */
using SolroRen.Services;
using SolroRen.UserInterface.Common;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.Animations;
using SolroRen.Navigation;
using AlienForms.Graphics.Resolution;
using AlienForms.Graphics.Themes;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlienForms.CustomControls.Buttons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WideButton : ContentView
    {
        private const int ANIMATION_DURATION = 250;
        private readonly IAnimatedCommander _animatedCommander;
        private readonly IAppEnabling _appEnabling;

        public WideButton(IWideButton button, IShadingBox shadingBox)
        {
            InitializeComponent();
            
            // Taken from the container and used to block the app during the flash.
            _appEnabling = IOC.Resolve<IAppEnabling>();

            WideButtonStyling.StyleButton(lblButton, grMain, insideBox, fadingBox, button);

            var buttonAnimator = new ButtonAnimator(shadingBox);
            _animatedCommander = new ThreePartsAnimationCommander(button.Commander,
                                                                  PrimaryAnimationAsync,
                                                                  buttonAnimator.PreparePresentActionAsync,
                                                                  buttonAnimator.PresentAnimationAsync);

            lblButton.Text = button.Text;
        }

        private async Task PrimaryAnimationAsync()
        {
            // The app stays disabled for the whole flash, 125 ms up to 0.3 opacity and 125 ms back
            // to 0, and is enabled again afterwards.
            _appEnabling.SetEnabled(false);

            // The fading box is shown only while it fades and is hidden again at zero opacity.
            fadingBox.IsVisible = true;
            await fadingBox.FadeTo(0.3, 125);
            await fadingBox.FadeTo(0, 125);
            fadingBox.IsVisible = false;

            _appEnabling.SetEnabled(true);
        }

        /// <summary>
        /// The returned task is not awaited, so the handler returns at once.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
            => _animatedCommander.ExecuteAsync();
    }


    class WideButtonStyling
    {
        public static void StyleButton(Label label, Grid grMain, BoxView insideBox, BoxView fadingBox, IWideButton wideButton)
        {
            // Standard is one style; every other importance gets the second style.
            if (wideButton.ButtonImportance == ButtonImportance.Standard)
            {
                insideBox.BackgroundColor = AppTheme.Background;
                label.TextColor = ButtonTheme.OutlineOnPrimary;
                grMain.BackgroundColor = AppTheme.OnBackground;
                fadingBox.Margin = Metrics.DefaultPaddingQuarterThickness;
            }
            else
            {
                // Without the inner box and margin, the fading box spans the whole grid and
                // flashes in the background color; the Standard branch leaves its color as set
                // elsewhere.
                insideBox.IsVisible = false;
                label.TextColor = ButtonTheme.StandardOnPrimary;
                grMain.BackgroundColor = AppTheme.Primary;
                fadingBox.Margin = 0;
                fadingBox.BackgroundColor = AppTheme.Background;
            }

        }
    }
}
