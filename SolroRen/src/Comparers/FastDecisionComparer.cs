/*
 * Orders decisions by value, highest first. Equal values compare as 0.
 */
using SolroRen.Chess.BehaviorModelling;
using System.Collections.Generic;

namespace SolroRen.Comparers
{
    public class FastDecisionComparer : IComparer<FastDecision>
    {
        public int Compare(FastDecision a, FastDecision b)
        {
            if (a.value > b.value)
                return -1;
            if (a.value < b.value)
                return 1;
            return 0;
        }
    }
}
