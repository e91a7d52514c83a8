/*
 * Sorts indices by the value each one has in the given array, largest first. For example, values
 * {5, 9, 1} sort the indices 0, 1, 2 as 1, 0, 2.
 */
using System.Collections.Generic;

namespace SolroRen.Comparers
{
    public class BehaviorComparer : IComparer<int>
    {
        int[] values;
        public BehaviorComparer(int[] valuesArray)
        {
            values = valuesArray;
        }
        public int Compare(int a, int b)
        {
            if (values[a] > values[b])
                return -1;
            if (values[a] < values[b])
                return 1;
            return 0;
        }
    }
}
