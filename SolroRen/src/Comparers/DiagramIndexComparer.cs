/*
 * Orders diagram indices with lower isSolved values first. Among equal isSolved values, the higher
 * randomArray value comes first. For example, with isSolved 0 for both, the index with random 7
 * precedes the one with random 3, and both precede any index with isSolved 1.
 */
using System.Collections.Generic;

namespace SolroRen.Comparers
{
    public class DiagramIndexComparer : IComparer<int>
    {
        public uint[] randomArray;
        public byte[] isSolved;
        public DiagramIndexComparer(uint[] randoms, byte[] solveds)
        {
            isSolved = solveds;
            randomArray = randoms;
        }
        public int Compare(int a, int b)
        {
            if (isSolved[a] < isSolved[b])
                return -1;
            if (isSolved[a] > isSolved[b])
                return 1;
            if (randomArray[a] > randomArray[b])
                return -1;
            if (randomArray[a] < randomArray[b])
                return 1;
            return 0;
        }
    }
}
