/*
 * Sorts games by entropy, ascending. Ties go to the larger yearColumn first, then to the smaller
 * ratingColumn. For example, equal entropies with years 2010 and 2005 put 2010 ahead.
 */
using SolroRen.Chess.Database;
using System.Collections.Generic;

namespace SolroRen.Comparers
{
    public class EntropyComparer : IComparer<GameProperties>
    {
        public int Compare(GameProperties a, GameProperties b)
        {
            if (a.entropy > b.entropy)
                return 1;
            if (a.entropy < b.entropy)
                return -1;
            if (a.yearColumn < b.yearColumn)
                return 1;
            if (a.yearColumn > b.yearColumn)
                return -1;
            if (a.ratingColumn > b.ratingColumn)
                return 1;
            if (a.ratingColumn < b.ratingColumn)
                return -1;
            return 0;
        }
    }
}
