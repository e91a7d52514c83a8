/*
 * A tappable glyph button that passes each click to an animated commander. The public constructor
 * builds that commander from the given command and ClickAnimationAsync, which flashes a box view
 * between two theme colours while the app is disabled. The protected constructor leaves the
 * commander unset, so a subclass must call SetAnimationCommander before the first click. SetGlyph
 * swaps the glyph labels drawn over the layout's first child.
 */
using System;
using System.Threading.Tasks;
using SolroRen.Graphics.Glyphs;
using SolroRen.Services;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.Animations;
using AlienForms.Graphics.Animations;
using AlienForms.Graphics.Resolution;
using AlienForms.Graphics.Themes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlienForms.CustomControls.Glyphs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public abstract partial class FloatingButton : ContentView
    {
        private const int ANIMATION_DURATION = 250;

        private IGlyphStyleProvider _glyphStyleProvider;
        private IAppEnabling _appEnabling;
        private IAnimatedCommander _animatedCommander;

        /// <summary>
        /// Shared by both constructors; it resolves services before InitializeComponent builds the
        /// XAML children that SetGlyph and the animation use.
        /// </summary>
        private void MutualInit()
        {
            _appEnabling = IOC.Resolve<IAppEnabling>();
            _glyphStyleProvider = IOC.Resolve<IGlyphStyleProvider>();
            InitializeComponent();
        }

        protected FloatingButton()
        {
            //IMPORTANT: _animatedCommander must be initialized via SetAnimationCommander method
            MutualInit();
        }

        protected void SetAnimationCommander(IAnimatedCommander animatedCommander)
        {
            _animatedCommander = animatedCommander;
        }

        public FloatingButton(ICommander commander)
        {
            MutualInit();
            _animatedCommander = new ThreePartsAnimationCommander(commander, ClickAnimationAsync);
        }

        protected void SetGlyph(GlyphButtonDefinition definition)
        {
            // Keeps only the first child and removes any labels left by an earlier call, so glyphs
            // don't stack.
            while (absLayout.Children.Count > 1)
                absLayout.Children.RemoveAt(1);

            if (definition != null)
                GlyphLabels.SetGlyph(absLayout, _glyphStyleProvider, definition.Style, definition.Figure);
        }

        private void OnClick(object sender, EventArgs e)
        {
            _animatedCommander.ExecuteAsync();
        }

        protected async Task ClickAnimationAsync()
        {
            _appEnabling.SetEnabled(false);
            // Each half takes ANIMATION_DURATION / 2, so 125 out and 125 back add up to 250.
            await boxView.ColorTo(
                AppTheme.Primary,
                AppTheme.PrimaryVariant,
                c => boxView.BackgroundColor = c, ANIMATION_DURATION / 2, Easing.SinInOut);
            await boxView.ColorTo(
                AppTheme.PrimaryVariant,
                AppTheme.Primary,
                c => boxView.BackgroundColor = c, ANIMATION_DURATION / 2, Easing.SinInOut);
            _appEnabling.SetEnabled(true);
        }

    }
}
