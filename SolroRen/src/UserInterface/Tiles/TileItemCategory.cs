/*
 * Lists the tile item categories; Default is the first value and so the enum's zero default.
 */
namespace SolroRen.UserInterface.Tiles
{
    public enum TileItemCategory
    {
        Default, Brand
    }
}
