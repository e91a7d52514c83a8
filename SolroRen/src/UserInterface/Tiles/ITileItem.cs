/*
 * A button with a tile category and a letter string.
 */
using SolroRen.UserInterface.Common;

namespace SolroRen.UserInterface.Tiles
{
    public interface ITileItem : IButton
    {
        TileItemCategory Category { get; }
        string Letter { get; }
    }
}
