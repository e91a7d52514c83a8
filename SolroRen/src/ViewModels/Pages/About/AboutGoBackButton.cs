/*
 * Describes an outlined wide button labeled with the common go-back text and the cat glyph, with
 * an empty tooltip; its commander switches to the main page.
 */
using System.Drawing;
using SolroRen.Graphics.Glyphs;
using SolroRen.Localization.Texts;
using SolroRen.Navigation;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.Common;


namespace SolroRen.ViewModels.Pages.About
{
    public class AboutGoBackButton : IWideButton
    {
        public ButtonImportance ButtonImportance => ButtonImportance.Outline;
        public ICommander Commander { get; }
        public string Text => CommonTexts.GoBack;
        public string Tooltip => "";
        public GlyphFigure Glyph => GlyphFigure.Cat;
        /// <summary>
        /// It has no setter and is never assigned, so it stays the default Color value.
        /// </summary>
        public Color Color { get; }

        public AboutGoBackButton()
        {
            Commander = new SimpleCommanderForPageSwitch(TargetPage.Main);
        }
    }
}
