/*
 * Raw position parts taken by IRules.SetFastPositionDescription: board, side, en passant and
 * castling.
 */
namespace SolroRen.Chess.Internal
{
    public interface IFastPositionDescription
    {
        int[] Board { get; }
        int SideToMove { get; }
        int Enpassant { get; }
        int Castling { get; }        
    }
}
