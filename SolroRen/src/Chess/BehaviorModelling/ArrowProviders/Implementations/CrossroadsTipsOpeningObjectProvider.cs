/*
 * Marks book entries where several moves are played nearly as often as the most played one, and
 * draws each of these moves as an arrow. It counts the leading records whose probability is at
 * least a fifth of the first record's. Fewer than two such moves gives null. Otherwise it loads
 * the position into its own rules and looks up the entry's tree, and the first counted tree moves
 * become arrows.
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
    internal class CrossroadsTipsOpeningObjectProvider : IOpeningObjectProvider
    {
        readonly IExtendedBookInfo _ebi;
        readonly IRules _rules;
        readonly IBitTree _book;
        readonly ChessTree _tree;
        public OpeningObjectMethod Method => OpeningObjectMethod.Crossroads;

        public CrossroadsTipsOpeningObjectProvider(IExtendedBookInfo ebi, IBitTree book)
        {
            _ebi = ebi;
            _book = book;
            _rules = new Rules();
            _tree = new ChessTree();
        }

        public object GetObjectForPosition(int signatureIndex)
        {
            var childrenCount = _ebi.GetBookMovesForEntry(signatureIndex);
            // A single book move can't form a crossroads. With zero moves the loop below never
            // runs, the counter stays 1, and null is returned.
            if (childrenCount == 1) return null;

            var initialRecord = _book.GetFirstMoveRecord(signatureIndex);
            var finalRecord = initialRecord + childrenCount;
            var bestGameCount = _ebi.GetRecordProbability(initialRecord);

            // The first record always counts.
            var crossroadsCounter = 1;

            for (var i = initialRecord + 1; i < finalRecord; i++)
            {
                // The loop stops at the first record below a fifth of the first record's
                // probability. Example: with a first record of 0.5, 0.12 passes because 0.6 is at
                // least 0.5, but 0.09 stops the count because 0.45 is below 0.5.
                if (_ebi.GetRecordProbability(i) * 5 < bestGameCount) break;
                crossroadsCounter++;
            }

            if (crossroadsCounter == 1)
            {
                return null;
            }

            _rules.SetPosition(_book.GetPosition(signatureIndex));
            _rules.EnumerateMoves(0);

            var candidates = new List<ushort>();

            var signature = _book.GetSignatureFromIndex(signatureIndex);

            // Fills _tree for this entry, and the loop reads its first crossroadsCounter moves.
            _book.FindSignature(signature, _tree);

            for (var i = 0; i < crossroadsCounter; i++)
            {
                // The arrow packs the start square in the low byte and the end square above it.
                // For example, 0x1C0C splits into start 12 and end 28.
                var arrow = _rules.GetMoveArrow(_tree.moves[i].move);
                var initialPosition = arrow & 0xFF;
                var finalPosition = arrow >> 8;
                candidates.Add(ArrowPaint.BuildArrow(initialPosition, finalPosition, ArrowType.Crossroads));
            }

            return new CrossroadsPaintingGroup(_rules, new ArrowList(candidates));
        }
    }
}
