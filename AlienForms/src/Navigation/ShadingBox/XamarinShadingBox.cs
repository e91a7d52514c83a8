/*
 * Controls a BoxView whose opacity fades between shading states. The constructor swaps missing
 * callbacks for no-ops and starts the special-controls work at once, so LoadCompletedAsync waits
 * on the init signal and work already running. Shade disables the app, fades the box, then hides
 * it on Invisible or frees resources on Visible, and re-enables the app.
 */
using System;
using System.Threading.Tasks;
using SolroRen.Navigation;
using SolroRen.Services;
using AlienForms.Graphics.Themes;
using AlienForms.Pages.Util;
using Xamarin.Forms;

namespace AlienForms.Navigation.ShadingBox
{
    class XamarinShadingBox : IShadingBox
    {
        public const int ANIMATION_DURATION = 250;

        readonly BoxView _boxView;
        readonly IAppEnabling _appEnabling;

        readonly Task _loadCompleted;
        readonly Task _initSpecialControls;
        readonly Func<Task> _appearing;
        readonly Action _freeResources;

        /// <summary>
        /// Starts as Visible, so a first Shade(Visible) returns at once without animating.
        /// </summary>
        ShadingState _state = ShadingState.Visible;

        static Task CompletedTask()
        {
            return Task.CompletedTask;
        }

        static void EmptyAction()
        {
        }

        public XamarinShadingBox(BoxView boxView,
                                 IAppEnabling appEnabling,
                                 TaskCompletionSource<bool> initCompleted,
                                 Func<Task> appearing,
                                 Func<Task> initSpecialControls,
                                 Action freeResources)
        {
            _boxView = boxView;
            _boxView.BackgroundColor = AppTheme.Background;
            _appEnabling = appEnabling;
            _appearing = appearing ?? CompletedTask;
            // Invoked here rather than on demand, so this work begins as soon as the box is
            // constructed.
            _initSpecialControls = initSpecialControls == null ? Task.CompletedTask : initSpecialControls();
            _loadCompleted = initCompleted == null ? Task.CompletedTask : initCompleted.Task;
            _freeResources = freeResources ?? EmptyAction;
        }


        public Task LoadCompletedAsync()
        {
            return Task.WhenAll(_loadCompleted, _initSpecialControls);
        }


        /// <summary>
        /// Resets opacity to match the current state and shows the box, so the fade starts from a
        /// known value even after an earlier Invisible hid it.
        /// </summary>
        private void InitialOpacityAndVisibilitySetup()
        {
            _boxView.Opacity = ShadingBoxOpacityProvider.Get(_state);
            _boxView.IsVisible = true;
        }


        public async Task Shade(ShadingState newState)
        {
            // A repeat of the current state returns early and leaves the app-enabled flag alone.
            if (_state == newState)
                return;
            
            _appEnabling.SetEnabled(false);
            InitialOpacityAndVisibilitySetup();

            // Before fading out, the appearing callback runs and the page that contains the box
            // becomes the main page.
            if (newState == ShadingState.Invisible)
            {
                await _appearing();
                Application.Current.MainPage = _boxView.GetParentPage();
            }

            // Going from Visible to Partial fades 1.0 to 0.5 over 250 ms; _state changes only
            // after the animation ends.
            await _boxView.FadeTo(ShadingBoxOpacityProvider.Get(newState), ANIMATION_DURATION);
            _state = newState;
            
            if (_state == ShadingState.Invisible)
                _boxView.IsVisible = false;
            else if (_state == ShadingState.Visible)
                _freeResources();
            _appEnabling.SetEnabled(true);
        }
    }
}
