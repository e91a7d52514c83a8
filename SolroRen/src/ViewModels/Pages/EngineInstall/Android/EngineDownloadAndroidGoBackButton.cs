/*
 * Describes a wide outline-style button with the localized go-back text and a cat glyph. Pressing
 * it switches to whichever page the caller passed in, and the button holds no other state.
 */
using SolroRen.UserInterface.Common;
using SolroRen.Graphics.Glyphs;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.Localization.Texts;
using SolroRen.Navigation;
using System.Drawing;

namespace SolroRen.ViewModels.Pages.EngineInstall.Android
{
    public class EngineDownloadAndroidGoBackButton:IWideButton
    {
        public ButtonImportance ButtonImportance { get => ButtonImportance.Outline; }

        public ICommander Commander { get; }

        public string Text { get => CommonTexts.GoBack; }

        public string Tooltip { get => ""; }

        public GlyphFigure Glyph { get => GlyphFigure.Cat; }

        public Color Color { get; }

        /// <summary>
        /// The destination is fixed when the button is built, so a different target page needs a
        /// new button instance.
        /// </summary>
        public EngineDownloadAndroidGoBackButton(TargetPage targetPage)
        {
            Commander = new SimpleCommanderForPageSwitch(targetPage);
        }
    }
}
