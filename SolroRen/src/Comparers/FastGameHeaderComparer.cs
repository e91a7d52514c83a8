/*
 * Orders games by Value descending, then by Date descending. The last tie-break is GameString's
 * CompareTo, ascending, so games with equal value and date still get a fixed order.
 */
using SolroRen.Chess.Database.FastGames;
using System.Collections.Generic;

namespace SolroRen.Comparers
{
    class FastGameHeaderComparer : IComparer<IFastGameWithResolution>
    {
        public int Compare(IFastGameWithResolution a, IFastGameWithResolution b)
        {
            if (a.Value > b.Value)
                return -1;
            if (a.Value < b.Value)
                return 1;
            if (a.Date > b.Date)
                return -1;
            if (a.Date < b.Date)
                return 1;
            return a.GameString.CompareTo(b.GameString);
        }
    }
}
