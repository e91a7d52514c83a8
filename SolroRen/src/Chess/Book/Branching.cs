using System.Collections.Generic;

namespace SolroRen.Chess.Book
{
    /// <summary>
    /// A book position where the hero's games branch, with the moves chosen there.
    /// </summary>
    class Branching
    {
        public ulong signature;
        public int count;
        public List<BranchingMove> moves = new List<BranchingMove>();
    }
}
