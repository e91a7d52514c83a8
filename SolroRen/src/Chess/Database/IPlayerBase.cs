/*
 * Player game database that can free its resources, find the nearest player name, list up to
 * maxGames of a player's games, and return through out parameters the point where a game leaves
 * the book.
 */
using SolroRen.Chess.Book;
using SolroRen.Chess.Database.FastGames;
using SolroRen.Chess.Internal;
using SolroRen.Misc;
using System.Threading.Tasks;

namespace SolroRen.Chess.Database
{
    public interface IPlayerBase : IGameDatabase, IFreeResources
    {
        Task<PlayerInfo> FindNearestNameAsync(string name);
        IGameSearchResults FindPlayersGames(int playerIndex, int maxGames);
        void GetPositionLeavingBook(IFastGameWithResolution gameInfo, int compressionAlgorithm, IBitTree book, int leavingBookValue, out ChessPosition position, out int[] pieces, out int movePlayed, out int moveArrow);
    }
}
