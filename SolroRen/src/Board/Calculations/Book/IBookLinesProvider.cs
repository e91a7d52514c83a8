/*
 * Declares how a caller gets book-move info for a position and the signature index its last lookup
 * found.
 */
using System.Collections.Generic;

using SolroRen.Chess.Internal;

namespace SolroRen.Board.Calculations.Book
{
    public interface IBookLinesProvider<BookInfo>
    {
        List<BookInfo> GetBookInfo(IRules rules);
        int GetLastSignatureIndex();
    }
}
