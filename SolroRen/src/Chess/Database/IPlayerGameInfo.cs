/*
 * Game info that also exposes the game's list of FastGameState entries.
 */
using SolroRen.Diagrams.PaintingGroups.OriginalGroup;
using System.Collections.Generic;

namespace SolroRen.Chess.Database
{
    public interface IPlayerGameInfo : IGameInfo
    {
        List<FastGames.FastGameState> States { get; }
    }
}
