/*
 * Orders plans by Highlight ascending, then by OriginalIndex ascending. Plans with equal Highlight
 * therefore keep their original order, even under an unstable sort.
 */
using SolroRen.Chess.Strategy;
using System.Collections.Generic;

namespace SolroRen.Comparers
{
    public class PlansComparer : IComparer<PlanInfo>
    {
        public int Compare(PlanInfo a, PlanInfo b)
        {
            if (a.Highlight > b.Highlight)
                return 1;
            if (a.Highlight < b.Highlight)
                return -1;
            if (a.OriginalIndex > b.OriginalIndex)
                return 1;
            if (a.OriginalIndex < b.OriginalIndex)
                return -1;
            return 0;
        }
    }
}
