using System.Drawing;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Graphics.Glyphs;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.Tiles;

namespace SolroRen.ViewModels.Pages.MainScreen.Tiles
{
    /// <summary>
    /// Main-screen brand tile that opens the app's Facebook page.
    /// </summary>
    internal class MainScreenTileFacebook : ITileItem
    {
        public TileItemCategory Category => TileItemCategory.Brand;

        public string Letter => "F";

        public string Text => "Facebook";

        public string Tooltip => null;

        public GlyphFigure Glyph => GlyphFigure.Facebook;

        public Color Color { get; }

        public ICommander Commander { get; }

        public MainScreenTileFacebook(IThemeFactory<Color> themeFactory)
        {
            Color = themeFactory.ThemeProvider.TileTheme.Facebook;
            Commander = new SimpleCommanderForLink("https://facebook.example/chess");
        }
    }
}
