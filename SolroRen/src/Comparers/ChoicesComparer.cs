/*
 * Orders master choices by count, descending, so the most played choice comes first. Equal counts
 * compare as 0.
 */
using SolroRen.Chess.Database;
using System.Collections.Generic;

namespace SolroRen.Comparers
{
    public class ChoicesComparer : IComparer<MasterChoice>
    {
        public int Compare(MasterChoice a, MasterChoice b)
        {
            if (a.count < b.count)
                return 1;
            else if (a.count > b.count)
                return -1;
            return 0;
        }
    }
}
