/*
 * Orders transfers by route length, descending, then by games, descending. For example, of two
 * routes of length 3, the one with more games comes first.
 */
using SolroRen.Chess.Strategy;
using System.Collections.Generic;

namespace SolroRen.Comparers
{
    class TransferComparer : IComparer<Transfer>
    {
        public int Compare(Transfer a, Transfer b)
        {
            if (a.route.Count > b.route.Count)
                return -1;
            if (a.route.Count < b.route.Count)
                return 1;
            if (a.games > b.games)
                return -1;
            if (a.games < b.games)
                return 1;
            return 0;
        }
    }
}
