/*
 * Move codes and move strings, as taken by IRules.SetFastPositionEnumeration.
 */
namespace SolroRen.Chess.Internal
{
    public interface IFastPositionEnumeration
    {
        int[] MoveArray { get; }
        string[] MoveStringArray { get; }
    }
}
