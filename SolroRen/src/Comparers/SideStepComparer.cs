/*
 * Sorts sidesteps in descending order. When compareByCount is set, only count is compared;
 * otherwise signature is compared first, then arrow.
 */
using SolroRen.Graphics;
using System.Collections.Generic;

namespace SolroRen.Comparers
{
    public class SideStepComparer : IComparer<Sidestep>
    {
        public bool compareByCount;
        public int Compare(Sidestep A, Sidestep B)
        {
            if (compareByCount)
            {
                if (A.count == B.count)
                    return 0;
                if (A.count < B.count)
                    return 1;
                return -1;
            }
            // For example, with equal signatures and arrows 3 and 5, the sidestep with arrow 5
            // comes first.
            if (A.signature == B.signature)
            {
                if (A.arrow == B.arrow)
                    return 0;
                if (A.arrow < B.arrow)
                    return 1;
                return -1;
            }
            if (A.signature < B.signature)
                return 1;
            return -1;
        }
    }
}
