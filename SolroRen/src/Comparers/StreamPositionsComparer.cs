/*
 * Orders stream positions by mark, descending. Among equal marks, the larger dt comes first.
 */
using SolroRen.Chess.Video;
using System.Collections.Generic;

namespace SolroRen.Comparers
{
    public class StreamPositionsComparer : IComparer<StreamPosition>
    {
        public int Compare(StreamPosition a, StreamPosition b)
        {
            if (a.mark > b.mark)
                return -1;
            if (a.mark < b.mark)
                return 1;
            if (a.dt > b.dt)
                return -1;
            if (a.dt < b.dt)
                return 1;
            return 0;
        }
    }
}
