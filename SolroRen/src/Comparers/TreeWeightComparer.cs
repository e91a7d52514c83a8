/*
 * Orders subtrees by repertoireValue, descending, so the highest-weighted subtree comes first.
 * Equal values compare as 0.
 */
using SolroRen.Chess.Book;
using System.Collections.Generic;

namespace SolroRen.Comparers
{
    public class TreeWeightComparer : IComparer<ChessSubTree>
    {
        public int Compare(ChessSubTree a, ChessSubTree b)
        {
            if (a.repertoireValue > b.repertoireValue)
                return -1;
            if (a.repertoireValue < b.repertoireValue)
                return 1;
            return 0;
        }
    }
}
