using System.Collections.Generic;

namespace SolroRen.Chess.Strategy
{
    /// <summary>
    /// The squares a piece travels through in a maneuver, and the number of games that played it.
    /// </summary>
    public class Transfer
    {
        public List<int> route = new List<int>();
        public int games;
    }
}
