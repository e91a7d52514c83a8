/*
 * Adapts a local file to a tile button. The commander is chosen once, from the file's type, in the
 * constructor, while Text and Glyph read the file on each access. A file whose header check failed
 * shows null text.
 */
using System.Drawing;
using SolroRen.Graphics.Glyphs;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Common;
using SolroRen.UserInterface.Tiles;

namespace SolroRen.Files.Tiles
{
    class LocalFileTileButton : ITileItem, IButton
    {
        readonly ILocalFileProvider _fileInfo;

        public LocalFileTileButton(ILocalFileProvider fileInfo)
        {
            _fileInfo = fileInfo;
            Commander = new LocalFileCommanderProvider(_fileInfo).Get();
        }

        public TileItemCategory Category => TileItemCategory.Default;

        public string Letter => "A";

        public ICommander Commander { get; }

        public string Text => _fileInfo.DisplayName;

        public string Tooltip => "";

        public GlyphFigure Glyph => LocalFileGlyphProvider.GetGlyph(_fileInfo.Type);

        public Color Color => Color.Transparent;
    }
}
