/*
 * Draws one arrow for the engine main-line move stored for a book entry. Entries without such a
 * tip return null.
 */
using SolroRen.Chess.BehaviorModelling.ArrowProviders.Factories;
using SolroRen.Chess.Book;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Diagrams.PaintingGroups.BookInfoArrows;
using SolroRen.Graphics.Arrows;

namespace SolroRen.Chess.BehaviorModelling.ArrowProviders.Implementations
{
    internal class LeelaTipsOpeningObjectProvider : IOpeningObjectProvider
    {
        readonly IExtendedBookInfo _ebi;
        readonly IRules _rules;
        readonly IBitTree _book;

        public OpeningObjectMethod Method => OpeningObjectMethod.LeelaTips;

        public LeelaTipsOpeningObjectProvider(IExtendedBookInfo ebi, IBitTree book)
        {
            _ebi = ebi;
            _book = book;
            _rules = new Rules();
        }

        public object GetObjectForPosition(int signatureIndex)
        {
            if (!_ebi.HasLeelaTip(signatureIndex))
            {
                return null;
            }

            _rules.SetPosition(_book.GetPosition(signatureIndex));
            _rules.EnumerateMoves(0);

            // The stored main-line move is resolved after the entry's moves are enumerated. The
            // low byte of the arrow is the start square and the higher bits are the end square.
            var arrow = _rules.GetMoveArrow(_ebi.GetLeelaMainLine(signatureIndex));
            var initialPosition = arrow & 0xFF;
            var finalPosition = arrow >> 8;

            return new LeelaTipsPaintingGroup(_rules, new ArrowList(initialPosition, finalPosition, ArrowType.LcTip));
        }
    }
}
