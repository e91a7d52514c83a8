/*
 * Downloads a string, or downloads bytes or a file from either the DB or the CDN source. File
 * downloads report success as a bool.
 */
using System.Threading.Tasks;

namespace SolroRen.Util {
    public interface IDataProvider {
        Task<string> DownloadString( string path );
        Task<byte[]> DownloadBytesFromDB( string path );
        Task<byte[]> DownloadBytesFromCDN( string path );
        Task<bool> DownloadFileFromDB( string localFile, string link );
        Task<bool> DownloadFileFromCDN( string localFile, string link );
    }
}
