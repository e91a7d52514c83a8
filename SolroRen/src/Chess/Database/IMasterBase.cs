/*
 * Adds to IGameDatabase a signature-index search that returns tasks built by the caller's
 * callback, and per-record uint data.
 */
using SolroRen.Chess.Database.FastGames;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SolroRen.Chess.Database
{
    public interface IMasterBase : IGameDatabase
    {
        List<Task<T>> SearchMasterGamesAsync<T>(int signatureIndex, Func<int, int, int, Task<T>> processGame);
        uint GetSpecialData(int record);
    }
}
