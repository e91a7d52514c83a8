/*
 * Turns a ChessTree and IRules into a list of items of the caller's chosen InfoType.
 */
using SolroRen.Chess.Internal;
using System.Collections.Generic;

namespace SolroRen.Chess.Book
{
    public interface IBookLinesProcessor<InfoType>
    {
        List<InfoType> GetDetailedInfo(ChessTree tree, IRules rules);
    }
}
