/*
 * Piece IDs as one int array, taken by IRules.SetFastPositionPieceIDs.
 */
namespace SolroRen.Chess.Internal
{
    public interface IFastPositionPieceIDs
    {
        int[] PieceIDs { get; }
    }
}
