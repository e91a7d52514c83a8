/*
 * Holds a piece array and at most one game-move arrow for painting a board.
 */
using SolroRen.Chess.Internal;
using SolroRen.Graphics.Arrows;
using SolroRen.Graphics.Board;
using SolroRen.Graphics.Board.Implementations;

namespace SolroRen.Diagrams.PaintingGroups.LeavingBook
{
    class LeavingBookPaintingGroup : IBoardPieces, IBoardArrows
    {
        /// <summary>
        /// Built by the private constructor: all 64 squares hold 0 and the arrow list is empty, and
        /// this one instance is shared by every caller.
        /// </summary>
        public static LeavingBookPaintingGroup EmptyBoard { get; } = new LeavingBookPaintingGroup();

        readonly IBoardPieces _boardPieces;


        public int GetPiece(int squareIndex)
        {
            return _boardPieces.GetPiece(squareIndex);
        }

        public ArrowList Arrows { get; }

        LeavingBookPaintingGroup()
        {
            _boardPieces = new BoardPieces(new int[64]);
            Arrows = ArrowList.EmptyList;
        }

        public LeavingBookPaintingGroup(int[] pieces, int moveArrow)
        {
            Arrows = ArrowList.EmptyList;
            // Any negative moveArrow means no arrow. Otherwise the low byte is passed as the first
            // square and the remaining bits, shifted down by eight, as the second; for example,
            // 7180 (0x1C0C) gives 12 and 28.
            if (moveArrow > -1)
            {
                Arrows = new ArrowList(moveArrow & 0xff, moveArrow >> 8, ArrowType.GameMove);
            }

            _boardPieces = new BoardPieces(pieces);
        }
    }
}
