/*
 * Holds the rules' board and current position, read once in the constructor, for drawing a board
 * with no arrows. GetPiece delegates to a BoardPieces built from that board.
 */
using SolroRen.Chess.Internal;
using SolroRen.Graphics.Board;
using SolroRen.Graphics.Board.Implementations;

namespace SolroRen.Diagrams.PaintingGroups.BookInfoArrows
{
    class EmptyTipPaintingGroup : IBoardPieces, IBoardPosition
    {
        private readonly IBoardPieces _boardPieces;
        public ChessPosition Position { get; }
        public EmptyTipPaintingGroup(IRules rules)
        {
            _boardPieces = new BoardPieces(rules.GetChessBoard());
            Position = rules.GetCurrentPosition();
        }
        public int GetPiece(int squareIndex)
        {
            return _boardPieces.GetPiece(squareIndex);
        }
    }
}
