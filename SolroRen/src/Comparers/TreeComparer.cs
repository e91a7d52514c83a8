/*
 * Sorts ushort indices by their entry in dates, largest first. Every index compared must lie
 * inside the dates array.
 */
using System.Collections.Generic;

namespace SolroRen.Comparers
{
    public class TreeComparer : IComparer<ushort>
    {
        int[] dates;
        public TreeComparer(int[] d)
        {
            dates = d;
        }
        public int Compare(ushort a, ushort b)
        {
            if (dates[a] < dates[b])
                return 1;
            if (dates[a] > dates[b])
                return -1;
            return 0;
        }
    }
}
