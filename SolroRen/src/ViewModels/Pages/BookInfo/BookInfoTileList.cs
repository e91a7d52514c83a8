/*
 * Creates the book-info page's four arrow tiles in display order: Leela tip, tricks, crossroads
 * and nibblers. Each tile is given the same initializers object that holds the four actions.
 */
using System.Collections.Generic;
using SolroRen.UserInterface.Tiles;
using SolroRen.ViewModels.Pages.BookInfo.ArrowTiles;

namespace SolroRen.ViewModels.Pages.BookInfo
{
    /// <summary>
    /// The arrow tiles of the book-info page.
    /// </summary>
    public class BookInfoTileList : ITileList
    {
        public IEnumerable<ITileItem> Items { get; }

        public BookInfoTileList(BookInfoPositionInitializers initializers)
        {
            Items = new List<ITileItem>
            {
                new BookInfoTileLeelaTip(initializers),
                new BookInfoTricksTile(initializers),
                new BookInfoCrossroadsTile(initializers),
                new BookInfoNibblersTile(initializers)
            };
        }
    }
}
