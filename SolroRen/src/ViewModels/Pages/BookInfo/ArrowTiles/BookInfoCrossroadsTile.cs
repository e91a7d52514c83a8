/*
 * Describes a default-category tile and button for the book info page with the crossroads text and
 * glyph, letter "F", no tooltip and a transparent color. Pressing it runs the crossroads helper
 * from the position initializers as a single task.
 */
using System.Drawing;
using SolroRen.Graphics.Glyphs;
using SolroRen.Localization.Texts;
using SolroRen.UserInterface;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders.OneTask;
using SolroRen.UserInterface.Common;
using SolroRen.UserInterface.Tiles;

namespace SolroRen.ViewModels.Pages.BookInfo.ArrowTiles
{
    internal class BookInfoCrossroadsTile : ITileItem, IButton
    {
        public TileItemCategory Category => TileItemCategory.Default;
        public string Letter => "F";
        public string Text => CommonTexts.BookInfoTileCrossroads;
        public string Tooltip => null;
        public GlyphFigure Glyph => GlyphFigure.Crossroads;
        public Color Color => Color.Transparent;

        public ICommander Commander { get; }
        
        public BookInfoCrossroadsTile(BookInfoPositionInitializers initializers)
        {
            // The helper is read from initializers once, here, so the commander keeps the instance
            // that existed at construction.
            Commander = new SimpleCommanderForOneTask(TaskTiming.IsPresentAction, initializers.CrossroadsHelper);
        }
    }
}
