/*
 * A floating button that forwards data it receives to a MainBoardFloatingButtonHelper, which it
 * builds with services resolved from the IOC container and with delegates to its own base-class
 * glyph, animation-commander and click-animation methods.
 */
using SolroRen.ViewModels.Pages.MainBoard;
using AlienForms.CustomControls.Glyphs;
using SolroRen.Services;
using SolroRen.Misc;

namespace AlienForms.Pages.MainBoardPage
{
    public sealed class MainBoardFloatingButton : FloatingButton,
        SolroRen.UserInterface.Common.IChameleonView
    {
        private readonly MainBoardFloatingButtonHelper _mainBoardFloatingButtonHelper;

        public MainBoardFloatingButton()
        {
            // Passing base methods as delegates lets the helper change the glyph and run
            // animations on this button.
            this._mainBoardFloatingButtonHelper = new MainBoardFloatingButtonHelper
                (
                    dataHolder: IOC.Resolve<ITempDictionary>(),
                    appIntegrity: IOC.Resolve<IAppIntegrity>(),
                    setGlyph: base.SetGlyph,
                    setAnimationCommander: base.SetAnimationCommander,
                    animatedClickAsync: base.ClickAnimationAsync
                );
        }

        //-----------------------------
        public void SendData(object data)
        {
            // The data is handed to the helper unchanged.
            this._mainBoardFloatingButtonHelper.SendData(data: data);
        }
    }
}
