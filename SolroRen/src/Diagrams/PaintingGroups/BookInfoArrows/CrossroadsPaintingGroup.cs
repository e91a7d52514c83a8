/*
 * Pairs a chess board with an arrow list exposed as Arrows through IBoardArrows. The rules supply
 * the board and the current position once, in the constructor, and GetPiece reads through a
 * BoardPieces wrapper over that board.
 */
using SolroRen.Chess.Internal;
using SolroRen.Graphics.Arrows;
using SolroRen.Graphics.Board;
using SolroRen.Graphics.Board.Implementations;

namespace SolroRen.Diagrams.PaintingGroups.BookInfoArrows
{
    class CrossroadsPaintingGroup : IBoardPieces, IBoardPosition, IBoardArrows
    {
        readonly IBoardPieces _boardPieces;

        public int GetPiece(int squareIndex)
        {
            return _boardPieces.GetPiece(squareIndex);
        }

        public ArrowList Arrows { get; }

        public ChessPosition Position { get; }

        public CrossroadsPaintingGroup(IRules rules, ArrowList arrows)
        {
            Arrows = arrows;
            _boardPieces = new BoardPieces(rules.GetChessBoard());
            Position = rules.GetCurrentPosition();
        }
    }
}
