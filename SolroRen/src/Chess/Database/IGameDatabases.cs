using SolroRen.Chess.Book;
using SolroRen.Chess.Database.FastGames;
using SolroRen.Diagrams.PaintingGroups.OriginalGroup;
using SolroRen.Services;
using SolroRen.Util;
using System.Collections;
using System.Threading.Tasks;

namespace SolroRen.Chess.Database
{
    /// <summary>
    /// This interface groups all databases, both masterBase and playerBase. The idea is to
    /// initialize all of them together.
    /// </summary>
    public interface IGameDatabases
    {
        /// <summary>
        /// The master base is exposed directly; the player base is loaded and released through the
        /// methods below.
        /// </summary>
        IMasterBase MasterBase { get; }

        /// <summary>
        /// Read the player base
        /// </summary>
        Task InitPlayerBaseAsync(FastReader reader);

        /// <summary>
        /// Dispose the player base
        /// </summary>
        void DisposePlayerBase();

        /// <summary>
        /// Search the player's games
        /// </summary>
        Task<IGameSearchResults> SearchPlayerGamesAsync(string playerName);

        /// <summary>
        /// Display the game. The parameter for the return value must be of type DisplayResult.
        /// </summary>
        object GetDiagramForGame(IFastGameWithResolution fg, IBitTree book, IPreferences preferences);

        /// <summary>
        /// Open the player's game
        /// </summary>
        Task<IPlayerGameInfo> OpenPlayerGameAsync(IFastGameWithResolution header, IBitTree book);

        /// <summary>
        /// Builds the mask that similarity values of other games are computed against.
        /// </summary>
        BitArray GetSimilarityMask(IFastGameWithResolution fg);
    }
}
