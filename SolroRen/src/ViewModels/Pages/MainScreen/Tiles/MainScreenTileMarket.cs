using System.Drawing;
using SolroRen.Graphics.Glyphs;
using SolroRen.Services.Platforms;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.Tiles;

namespace SolroRen.ViewModels.Pages.MainScreen.Tiles
{
    /// <summary>
    /// Main-screen brand tile that opens the app in the store of the platform it runs on, with that
    /// store's name, glyph and colour.
    /// </summary>
    internal class MainScreenTileMarket : ITileItem
    {
        public TileItemCategory Category => TileItemCategory.Brand;

        public string Letter => "M";

        public string Text { get; }

        public string Tooltip => null;

        public GlyphFigure Glyph { get; }

        public Color Color { get; }

        public ICommander Commander { get; }

        public MainScreenTileMarket(IPlatformInfo platformInfo)
        {
            OperatingSystem platform = platformInfo.Current;
            Text = platformInfo.GetStoreName(platform);
            Glyph = platformInfo.GetGlyphFigure(platform);
            Color = platformInfo.GetColor(platform);
            Commander = new SimpleCommanderForLink(platformInfo.GetStoreLink(platform));
        }
    }
}
