/*
 * Pairs a chess board with a list of nibbler arrows for painting. The constructor reads the board
 * and the current position from the rules once, and GetPiece then answers from a BoardPieces
 * wrapper over that board; the arrow list is kept as passed in.
 */
using SolroRen.Chess.Internal;
using SolroRen.Graphics.Arrows;
using SolroRen.Graphics.Board;
using SolroRen.Graphics.Board.Implementations;

namespace SolroRen.Diagrams.PaintingGroups.BookInfoArrows
{
    class BookInfoNibblerGroup : IBoardPieces, IBoardPosition, IBoardNibblers
    {
        readonly IBoardPieces _boardPieces;

        public ArrowList Nibblers { get; }
        public ChessPosition Position { get; }

        public BookInfoNibblerGroup(IRules rules, ArrowList nibblers)
        {
            Nibblers = nibblers;
            _boardPieces = new BoardPieces(rules.GetChessBoard());
            Position = rules.GetCurrentPosition();
        }

        public int GetPiece(int squareIndex)
        {
            return _boardPieces.GetPiece(squareIndex);
        }
    }
}
