/*
 * Describes a wide outline-style button whose command opens a fixed store search link. The
 * commander is created once in the constructor and reused on every press.
 */
using SolroRen.UserInterface.Common;
using SolroRen.Graphics.Glyphs;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.Commands;
using System.Drawing;
using SolroRen.Navigation;

namespace SolroRen.ViewModels.Pages.EngineInstall.Android
{
    public class EngineDownloadAndroidKomodoFamilyButton:IWideButton
    {
        public ButtonImportance ButtonImportance { get => ButtonImportance.Outline; }

        public ICommander Commander { get; }

        public string Text { get => "TEST"; }

        public string Tooltip { get => ""; }

        public GlyphFigure Glyph { get => GlyphFigure.Cat; }

        public Color Color { get; }

        public EngineDownloadAndroidKomodoFamilyButton()
        {
            // The market-scheme link goes to the link commander unchanged; how it gets opened is
            // up to that commander.
            Commander = new SimpleCommanderForLink("market://search?q=pub:komodochess.com");
        }
    }
}
