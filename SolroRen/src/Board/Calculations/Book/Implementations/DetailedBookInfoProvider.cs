/*
 * Looks up the signature of the current rules position in the book, filling one reused tree, and
 * hands that tree to the lines processor to build detailed per-move info. A position not in the
 * book yields an empty list. GetLastSignatureIndex reads the signature index left in the same
 * tree, so its answer depends on the most recent GetBookInfo call.
 */
using System.Collections.Generic;

using SolroRen.Board.Calculations.Book.Implementations;
using SolroRen.Chess.Book;
using SolroRen.Chess.Internal;

namespace SolroRen.Board.Calculations.Book.Implementations
{
    internal class DetailedBookInfoProvider : IBookLinesProvider<DetailedBookInfo>
    {
        readonly IBitTree _book;
        /// <summary>
        /// Filled by each FindSignature call and read by GetLastSignatureIndex, so the two methods
        /// share it.
        /// </summary>
        readonly ChessTree _tree;
        readonly IBookLinesProcessor<DetailedBookInfo> _bookLinesProcessor;

        public DetailedBookInfoProvider(
            IBitTree book, IBookLinesProcessor<DetailedBookInfo> bookLinesProcessor)
        {
            _bookLinesProcessor = bookLinesProcessor;
            _book = book;
            _tree = new ChessTree();
        }

        public List<DetailedBookInfo> GetBookInfo(IRules rules)
        {
            if (!_book.FindSignature(rules.GetSignature(), _tree))
            {
                return new List<DetailedBookInfo>();
            }

            return _bookLinesProcessor.GetDetailedInfo(_tree, rules);
        }

        public int GetLastSignatureIndex()
        {
            return _tree.signatureIndex;
        }
    }
}
