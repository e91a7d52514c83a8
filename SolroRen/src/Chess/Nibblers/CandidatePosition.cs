using System.Collections.Generic;
using SolroRen.Chess.Internal;

namespace SolroRen.Chess.Nibblers
{
    /// <summary>
    /// A position reached from the book with its candidate moves, each packed as from | to &lt;&lt; 8
    /// | percentage &lt;&lt; 24.
    /// </summary>
    public class CandidatePosition
    {
        public ChessPosition Position { get; }
        public List<int> Nibblers { get; } = new List<int>();

        public CandidatePosition(ChessPosition position)
        {
            Position = position;
        }
    }
}
