/*
 * Describes the wide button on the Android engine download page that uses standard rather than
 * outline importance and shows the localized own-package text. Pressing it runs a link commander
 * aimed at a fixed store page.
 */
using SolroRen.UserInterface.Common;
using SolroRen.Graphics.Glyphs;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.Commands;
using SolroRen.Localization.Texts;
using SolroRen.Navigation;
using System.Drawing;

namespace SolroRen.ViewModels.Pages.EngineInstall.Android
{
    public class EngineDownloadAndroidOurPackageButton:IWideButton
    {
        public ButtonImportance ButtonImportance { get => ButtonImportance.Standard; }

        public ICommander Commander { get; }

        public string Text { get => CommonTexts.OurEnginePackage; }

        public string Tooltip { get => ""; }

        public GlyphFigure Glyph { get => GlyphFigure.Cat; }

        public Color Color { get; }

        public EngineDownloadAndroidOurPackageButton()
        {
            // The commander is built once per button, so every press reuses the same link.
            Commander = new SimpleCommanderForLink("https://play.google.com/store/apps/details?id=com.example.engines");
        }
    }
}
