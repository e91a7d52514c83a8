/*
 * Describes the main-screen engine tile, which opens an engine menu popup. Apart from the colour,
 * its properties are constants. The constructor passes the engine provider and theme factory
 * straight into the EngineMenu, so the tile keeps neither, and the menu is built once, when the
 * tile is built.
 */
using System.Drawing;
using SolroRen.Chess.Engines;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Graphics.Glyphs;
using SolroRen.Localization.Texts;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.Common;
using SolroRen.UserInterface.Popups.Implementations;
using SolroRen.UserInterface.Tiles;

namespace SolroRen.ViewModels.Pages.MainScreen.Tiles
{
    internal class MainScreenTileEngine : ITileItem
    {
        public TileItemCategory Category => TileItemCategory.Default;

        public string Letter => "E";

        public string Text => CommonTexts.EngineTile;

        public string Tooltip => null;

        public GlyphFigure Glyph => GlyphFigure.Cpu;

        public Color Color { get; }

        public ICommander Commander { get; }

        public MainScreenTileEngine(
            IEngineProvider engineProvider,
            IThemeFactory<Color> themeFactory)
        {
            Color = themeFactory.ThemeProvider.TileTheme.Engine;
            // The same theme factory serves twice: once for the tile colour above and once inside
            // the menu.
            Commander = new SimpleCommanderForPopupObject(
                new SimplePopupObject(
                    new EngineMenu(engineProvider, themeFactory)));
        }
    }
}
