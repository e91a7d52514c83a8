/*
 * Bundles the rules' board and current position with a given arrow list for painting. GetPiece
 * reads from a BoardPieces built from the board in the constructor.
 */
using SolroRen.Chess.Internal;
using SolroRen.Graphics.Arrows;
using SolroRen.Graphics.Board;
using SolroRen.Graphics.Board.Implementations;

namespace SolroRen.Diagrams.PaintingGroups.BookInfoArrows
{
    class TricksPaintingGroup : IBoardPieces, IBoardPosition, IBoardArrows
    {
        private readonly IBoardPieces _boardPieces;
        public ArrowList Arrows { get; }
        public ChessPosition Position { get; }
        public TricksPaintingGroup(IRules rules, ArrowList arrows)
        {
            Arrows = arrows;
            _boardPieces = new BoardPieces(rules.GetChessBoard());
            Position = rules.GetCurrentPosition();
        }
        public int GetPiece(int squareIndex)
        {
            return _boardPieces.GetPiece(squareIndex);
        }
    }
}
