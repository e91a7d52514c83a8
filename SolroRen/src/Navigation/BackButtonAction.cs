/*
 * Decides what a back-button press does: nothing while the app is disabled, the caller's default
 * action when no commander was given, and otherwise an animated run of the commander.
 */
using SolroRen.Services;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.Animations;
using System;

namespace SolroRen.Navigation
{
    public class BackButtonAction : IBackButtonAction
    {
        #region Private field
        private readonly ICommander _commander;
        private readonly IShadingBox _shadingBox;
        private readonly IAppEnabling _appEnabling;
        #endregion
        #region Public constructor
        public BackButtonAction(ICommander commander, IShadingBox shadingBox, IAppEnabling appEnabling)
        {
            _commander = commander;
            _shadingBox = shadingBox;
            _appEnabling = appEnabling;
        }
        #endregion
        #region Public methods
        public bool BackButtonPressed(Func<bool> baseAction)
        {
            // Returning true here swallows the press without running either baseAction or the
            // commander.
            if (!_appEnabling.IsEnabled())
            {
                return true;
            }

            if (_commander == null)
            {
                return baseAction.Invoke();
            }

            ButtonAnimator buttonAnimator = new ButtonAnimator(_shadingBox);

            var animationCommander = new ThreePartsAnimationCommander(_commander, null, buttonAnimator.PreparePresentActionAsync, buttonAnimator.PresentAnimationAsync);
            // ExecuteAsync is not awaited, so true is returned as soon as the animated command
            // starts, before it finishes.
            animationCommander.ExecuteAsync();
            return true;
        }
        #endregion
    }
}
