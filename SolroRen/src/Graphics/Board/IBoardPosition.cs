/*
 * Exposes the board's current ChessPosition.
 */
using SolroRen.Chess.Internal;

namespace SolroRen.Graphics.Board
{
    public interface IBoardPosition
    {
        ChessPosition Position { get; }
    }
}
