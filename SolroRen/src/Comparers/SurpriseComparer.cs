/*
 * Orders surprises by desiredPlayerTypeGamesCount, descending, with ties broken by bookValue,
 * descending. For example, two entries with 12 games each put the higher bookValue first.
 */
using SolroRen.Chess.Database;
using System.Collections.Generic;

namespace SolroRen.Comparers
{
    public class SurpriseComparer : IComparer<SurpriseInfo>
    {
        public int Compare(SurpriseInfo a, SurpriseInfo b)
        {
            if (a.desiredPlayerTypeGamesCount < b.desiredPlayerTypeGamesCount)
                return 1;
            if (a.desiredPlayerTypeGamesCount > b.desiredPlayerTypeGamesCount)
                return -1;
            if (a.bookValue < b.bookValue)
                return 1;
            if (a.bookValue > b.bookValue)
                return -1;
            return 0;
        }
    }
}
