/*
 * Wraps one row of a book tree for display, taking the move, its translated string and its share
 * of games at construction, while four further values can still be set until Lock.
 * DetailedBookLinesProcessor builds one per saved row, sets only BiggestUse and then locks each,
 * so on that path the other three keep their defaults.
 */
using SolroRen.Chess.Book;
using SolroRen.Chess.Moves;
using SolroRen.Chess.Internal;
using SolroRen.Graphs;

namespace SolroRen.Board.Calculations.Book.Implementations
{
    /// <summary>
    /// Book statistics for one move; setters become no-ops after Lock, while the values set in the
    /// constructor stay fixed.
    /// </summary>
    public class DetailedBookInfo
    {
        /// <summary>
        /// Nothing sets this back to false, so locking cannot be undone.
        /// </summary>
        bool _locked = false;
        BiggestUse _biggestUse;
        bool _isMainLine;
        GreenGrayRed _resultDistribution;
        HeroVillainMoveCounts _useCounts;

        public void Lock()
        {
            _locked = true;
        }

        public DetailedBookInfo(IMoveTranslator moveTranslator, ChessTree tree, int row, IRules rules)
        {
            // The row is used as an index into tree.moves with no bounds check.
            var move = tree.moves[row];
            MoveID = move.move;
            // The rules first turn the raw move into a string, and the translator then rewrites
            // that string.
            MoveString = moveTranslator.TranslateMove(rules.GetMoveString(move.move));
            // Integer percent, truncated, e.g. 37 of 120 games gives 30; a tree value of zero
            // throws.
            BookPercentage = move.gamesCount * 100 / tree.value;
        }

        public int MoveID { get; }

        public string MoveString { get; }

        public int BookPercentage { get; }

        public BiggestUse BiggestUse
        {
            get => _biggestUse;
            set
            {
                // A write after Lock is dropped without an exception, so the caller gets no sign
                // that it was ignored.
                if (!_locked)
                    _biggestUse = value;
            }
        }

        public bool IsMainLine
        {
            get => _isMainLine;
            set
            {
                if (!_locked)
                    _isMainLine = value;
            }
        }

        public GreenGrayRed ResultDistribution
        {
            get => _resultDistribution;
            set
            {
                if (!_locked)
                    _resultDistribution = value;
            }
        }

        public HeroVillainMoveCounts UseCounts
        {
            get => _useCounts;
            set
            {
                if (!_locked)
                    _useCounts = value;
            }
        }
    }
}
