/*
 * Supplies the pieces, position and arrows for one board diagram, built in one of two ways: from a
 * given position and piece array with no arrows, or from a compressed maneuver that is replayed
 * through a fresh Rules instance, with the maneuver's move turned into a single strategy arrow.
 * GetPiece reads from the BoardPieces built by whichever constructor ran, and every field and
 * property is assigned only there.
 */
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Chess.Strategy;
using SolroRen.Graphics.Arrows;
using SolroRen.Graphics.Board;
using SolroRen.Graphics.Board.Implementations;

namespace SolroRen.Diagrams.PaintingGroups.Strategy
{
    public class StrategyPaintingGroup : IBoardPieces, IBoardPosition, IBoardArrows
    {
        readonly BoardPieces _boardPieces;

        public int GetPiece(int squareIndex)
        {
            return _boardPieces.GetPiece(squareIndex);
        }

        public ArrowList Arrows { get; }

        public ChessPosition Position { get; }

        public StrategyPaintingGroup(ChessPosition position, int[] homePieces)
        {
            _boardPieces = new BoardPieces(homePieces);
            Position = position;
            // This form draws no arrows, so Arrows holds the shared empty list instead of being
            // left null.
            Arrows = ArrowList.EmptyList;
        }

        /// <summary>
        /// The pieces and arrow come from the rules after the position is set, so they describe the
        /// same board.
        /// </summary>
        public StrategyPaintingGroup(CompressedManeuver maneuver)
        {
            IRules rules = new Rules();
            rules.SetPosition(maneuver.Position);
            _boardPieces = new BoardPieces(rules.GetChessBoard());

            StrategyTranslations.GetStartEnd(maneuver.Move, out var start, out var end);
            Arrows = new ArrowList(start, end, ArrowType.Strategy);
            Position = rules.GetCurrentPosition();
        }
    }
}
