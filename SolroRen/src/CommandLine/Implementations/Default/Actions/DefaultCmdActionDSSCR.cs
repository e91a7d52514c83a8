/*
 * Maps the dsscr command to TestDatabasesProvider.DownloadSscr and returns its task so the caller
 * can await the download.
 */
using SolroRen.Files.Download;
using System.Threading.Tasks;

namespace SolroRen.CommandLine.Implementations.Default.Actions
{
    static class DefaultCmdActionDSSCR
    {
        public static Task RunAsync()
        {
            return TestDatabasesProvider.DownloadSscr();
        }
    }
}
