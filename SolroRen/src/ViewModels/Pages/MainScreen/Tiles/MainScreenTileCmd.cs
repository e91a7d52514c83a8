/*
 * Describes the main-screen tile that opens a command-line popup. Its letter, label, glyph and
 * category are constants, and the constructor sets its colour from the theme and builds a
 * commander around the popup.
 */
using System.Drawing;
using SolroRen.Chess.Engines;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Graphics.Glyphs;
using SolroRen.Localization.Texts;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.Common;
using SolroRen.UserInterface.Popups.CommandLine;
using SolroRen.UserInterface.Popups.Implementations;
using SolroRen.UserInterface.Tiles;

namespace SolroRen.ViewModels.Pages.MainScreen.Tiles
{
    internal class MainScreenTileCmd : ITileItem
    {
        public TileItemCategory Category => TileItemCategory.Default;

        public string Letter => "Y";

        public string Text => CommonTexts.TileCmd;

        public string Tooltip => null;

        public GlyphFigure Glyph => GlyphFigure.Cmd;

        public Color Color { get; }

        public ICommander Commander { get; }

        public MainScreenTileCmd(IThemeFactory<Color> themeFactory)
        {
            // Reads the tile theme's about-author entry once at construction, so this tile gets
            // the same colour value as the about-author tile.
            Color = themeFactory.ThemeProvider.TileTheme.AboutAuthor;
            // The command-line popup object is created once here, when the tile is built, and
            // wrapped in a SimplePopupObject before being handed to the commander.
            Commander = new SimpleCommanderForPopupObject(
                new SimplePopupObject(
                    new CommandLinePopupObject()));
        }
    }
}
