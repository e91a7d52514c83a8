/*
 * Describes the main-screen tile that opens the about-author page. Its letter, label, glyph and
 * category are constants, and the constructor sets its colour and command once.
 */
using System.Drawing;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Graphics.Glyphs;
using SolroRen.Localization.Texts;
using SolroRen.Navigation;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.Common;
using SolroRen.UserInterface.Tiles;

namespace SolroRen.ViewModels.Pages.MainScreen.Tiles
{
    internal class MainScreenTileAboutAuthor : ITileItem
    {
        public TileItemCategory Category => TileItemCategory.Default;

        public string Letter => "Y";

        public string Text => CommonTexts.TileAboutAuthor;

        /// <summary>
        /// Returns null, so this tile supplies no tooltip text.
        /// </summary>
        public string Tooltip => null;

        public GlyphFigure Glyph => GlyphFigure.AboutAuthor;

        public Color Color { get; }

        public ICommander Commander { get; }

        public MainScreenTileAboutAuthor(IThemeFactory<Color> themeFactory)
        {
            // Color is a struct copied once into a get-only property, so the tile keeps the theme
            // value read at construction time.
            Color = themeFactory.ThemeProvider.TileTheme.AboutAuthor;
            // Activating the tile runs this commander, which targets the about-author page.
            Commander = new SimpleCommanderForPageSwitch(TargetPage.AboutAuthor);
        }
    }
}
