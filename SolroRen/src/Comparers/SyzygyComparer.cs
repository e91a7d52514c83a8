/*
 * Ranks tablebase moves best first, with higher wdl first. Among equal winning wdl: lower dtm,
 * then conversions, then lower dtz. Among equal losing wdl: higher dtm, then higher dtz, so longer
 * resistance ranks first. Two moves with wdl 0 compare as 0.
 */
using SolroRen.Chess.Tablebases;
using System.Collections.Generic;

namespace SolroRen.Comparers
{
    public class SyzygyComparer : IComparer<SyzygyMoveInfo>
    {
        public int Compare(SyzygyMoveInfo a, SyzygyMoveInfo b)
        {
            if (a.wdl > b.wdl)
                return -1;
            if (a.wdl < b.wdl)
                return 1;
            // Both moves have the same wdl at this point, so testing a alone picks the branch.
            if (a.wdl > 0)
            {
                if (a.dtm < b.dtm)
                    return -1;
                if (a.dtm > b.dtm)
                    return 1;
                if (a.isConversion && !b.isConversion)
                    return -1;
                if (!a.isConversion && b.isConversion)
                    return 1;
                if (a.dtz < b.dtz)
                    return -1;
                if (a.dtz > b.dtz)
                    return 1;
            }
            else if (a.wdl < 0)
            {
                if (a.dtm < b.dtm)
                    return 1;
                if (a.dtm > b.dtm)
                    return -1;
                if (a.dtz < b.dtz)
                    return 1;
                if (a.dtz > b.dtz)
                    return -1;
            }
            return 0;
        }
    }
}
