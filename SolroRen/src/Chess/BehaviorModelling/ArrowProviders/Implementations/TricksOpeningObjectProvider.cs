/*
 * Draws up to two trick moves stored for a book entry. Both moves are packed in one value, low
 * byte first. A byte of 0xFF marks an empty slot, and a whole value of 0xFFFF means the entry has
 * no tricks, which returns null.
 */
using SolroRen.Chess.BehaviorModelling.ArrowProviders.Factories;
using SolroRen.Chess.Book;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Diagrams.PaintingGroups.BookInfoArrows;
using SolroRen.Graphics.Arrows;
using System.Collections.Generic;

namespace SolroRen.Chess.BehaviorModelling.ArrowProviders.Implementations
{
    internal class TricksOpeningObjectProvider : IOpeningObjectProvider
    {
        readonly IExtendedBookInfo _ebi;
        readonly IRules _rules;
        readonly IBitTree _book;

        public OpeningObjectMethod Method => OpeningObjectMethod.EngineTricks;

        public TricksOpeningObjectProvider(IExtendedBookInfo ebi, IBitTree book)
        {
            _ebi = ebi;
            _book = book;
            _rules = new Rules();
        }

        public object GetObjectForPosition(int signatureIndex)
        {
            var move = _ebi.GetEngineTricks(signatureIndex);
            if (move == 0xFFFF)
            {
                return null;
            }

            _rules.SetPosition(_book.GetPosition(signatureIndex));
            _rules.EnumerateMoves(0);

            var candidates = new List<ushort>();

            for (var i = 0; i < 2; i++)
            {
                // Example: 0xFF07 gives move index 7 when i is 0 and draws it. When i is 1 the
                // byte is 0xFF and is skipped.
                var moveIndex = (move >> (8 * i)) & 0xFF;
                if (moveIndex < 0xFF)
                {
                    var arrow = _rules.GetMoveArrow(moveIndex);
                    var initialPosition = arrow & 0xFF;
                    var finalPosition = arrow >> 8;
                    candidates.Add(ArrowPaint.BuildArrow(initialPosition, finalPosition, ArrowType.Trick));
                }
            }

            return new TricksPaintingGroup(_rules, new ArrowList(candidates));
        }
    }
}
