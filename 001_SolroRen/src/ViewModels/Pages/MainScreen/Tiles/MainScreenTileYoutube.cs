using System.Drawing;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Graphics.Glyphs;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.Tiles;

namespace SolroRen.ViewModels.Pages.MainScreen.Tiles
{
    /// <summary>
    /// Main-screen brand tile that opens the app's YouTube page.
    /// </summary>
    internal class MainScreenTileYoutube : ITileItem
    {
        public TileItemCategory Category => TileItemCategory.Brand;

        public string Letter => "Y";

        public string Text => "YouTube";

        public string Tooltip => null;

        public GlyphFigure Glyph => GlyphFigure.YouTube;

        public Color Color { get; }

        public ICommander Commander { get; }

        public MainScreenTileYoutube(IThemeFactory<Color> themeFactory)
        {
            Color = themeFactory.ThemeProvider.TileTheme.YouTube;
            Commander = new SimpleCommanderForLink("https://youtube.example/chess");
        }
    }
}
