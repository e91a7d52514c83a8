/*
 * Passes fixed values to the TileItem base: a title, no tooltip, a brand glyph and category, and a
 * command that opens a constant web link.
 */
using System.Drawing;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Graphics.Glyphs;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.Tiles;

namespace SolroRen.ViewModels.Pages.MainScreen.Tiles
{
    /// <summary>
    /// Main-screen brand tile that opens the app's YouTube page.
    /// </summary>
    internal class MainScreenTileYoutube : TileItem
    {
        /// <summary>
        /// The colour is read from the current theme provider when the tile is constructed.
        /// </summary>
        public MainScreenTileYoutube(IThemeFactory<Color> themeFactory)
            : base("YouTube", null, GlyphFigure.YouTube, themeFactory.ThemeProvider.TileTheme.YouTube,
                new SimpleCommanderForLink("https://youtube.example/chess"), TileItemCategory.Brand)
        {
        }
    }
}
