using System.Threading.Tasks;

namespace SolroRen.Chess.Database
{
    /// <summary>
    /// Download the playerbase from a desktop server.
    /// </summary>
    public interface IDatabaseDownloader
    {
        /// <summary>
        /// Fetches the player base from a desktop server.
        /// </summary>
        Task DownloadPlayerbase();
    }
}
