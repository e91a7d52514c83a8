/*
 * Turns a candidate position's packed nibbler moves into arrows on that position. The position is
 * set into a private rules object first. The result is a painting group and is never null.
 */
using System.Collections.Generic;

using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Chess.Nibblers;
using SolroRen.Diagrams.PaintingGroups.BookInfoArrows;
using SolroRen.Graphics.Arrows;

namespace SolroRen.Chess.BehaviorModelling.ArrowProviders.Implementations
{
    internal class NibblersObjectProvider
    {
        readonly IRules _rules;

        public NibblersObjectProvider()
        {
            _rules = new Rules();
        }

        public object GetObjectForPosition(CandidatePosition candidatePosition)
        {
            _rules.SetPosition(candidatePosition.Position);
            _rules.EnumerateMoves(0);

            var nibblers = new List<ushort>();
            foreach (int m in candidatePosition.Nibblers)
            {
                // Bits 0–5 hold the start square and bits 8–13 the end square, and the top byte is
                // a percentage mapped to an arrow type. Example: 0x32001C0C gives start 12, end 28
                // and percentage 50.
                nibblers.Add(
                    ArrowPaint.BuildArrow(m & 0x3F,
                    (m >> 8) & 0x3F,
                    NibblerPercentageToArrowType.Get(m >> 24)));
            }

            return new BookInfoNibblerGroup(_rules, new ArrowList(nibblers));
        }
    }
}
