/*
 * Joins header and move access with string move extraction, either by index range or up to a
 * signature.
 */
using System.Collections.Generic;

namespace SolroRen.Chess.Database.FastGames
{
    public interface IFastGame : IFastGameHeader, IFastGameMoves
    {
        List<string> GetStringMoves(int startIndex, int endIndexExcluded);
        List<string> GetStringMoves(ulong signature, int maxNumMoves, out int plysToSignature);
    }
}
