/*
 * Orders engine answers by evaluation, highest first. Equal evaluations compare as 0, so their
 * relative order depends on the sort used.
 */
using SolroRen.Chess.Engines;
using System.Collections.Generic;

namespace SolroRen.Comparers
{
    public class AnswerComparer : IComparer<Answer>
    {
        public int Compare(Answer a, Answer b)
        {
            if (a.evaluation > b.evaluation)
                return -1;
            if (a.evaluation < b.evaluation)
                return 1;
            return 0;
        }
    }
}
