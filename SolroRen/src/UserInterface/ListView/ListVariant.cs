/*
 * Lists the display variants a list can take, from Standard to Horizontal.
 */
namespace SolroRen.UserInterface.ListView
{
    public enum ListVariant
    {
        Standard,
        GameMoves,
        Plans,
        Masters,
        FlexMoves,
        Horizontal
    }
}
