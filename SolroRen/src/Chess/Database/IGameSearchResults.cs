using SolroRen.Chess.Database.FastGames;

namespace SolroRen.Chess.Database
{
    /// <summary>
    /// Holds the results of a game search.
    /// </summary>
    public interface IGameSearchResults
    {
        /// <summary>
        /// Results are split by the colour the searched player had.
        /// </summary>
        IFastGameWithResolution[] WhiteGames { get; }
        IFastGameWithResolution[] BlackGames { get; }
    }
}
