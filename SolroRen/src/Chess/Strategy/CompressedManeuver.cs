using SolroRen.Chess.Internal;

namespace SolroRen.Chess.Strategy
{
    /// <summary>
    /// A plan shown on the board: the position where it starts and its maneuver code
    /// piece &lt;&lt; 12 | start &lt;&lt; 6 | end.
    /// </summary>
    public class CompressedManeuver
    {
        public ChessPosition Position { get; }
        public ushort Move { get; }

        public CompressedManeuver(ChessPosition position, ushort move)
        {
            Position = position;
            Move = move;
        }
    }
}
