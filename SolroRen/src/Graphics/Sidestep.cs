using System.Collections.Generic;
using SolroRen.Chess.Internal;

namespace SolroRen.Graphics
{
    /// <summary>
    /// A rare move of the hero (or an opening the hero reached) with its results and the games
    /// that played it.
    /// </summary>
    public class Sidestep
    {
        public ChessPosition position;
        public ulong signature;
        public int arrow;
        public int count;
        public int wins;
        public int draws;
        public int loses;
        public int game;
        public List<int> games;
    }
}
