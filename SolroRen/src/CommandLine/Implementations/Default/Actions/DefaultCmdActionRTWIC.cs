/*
 * Maps the rtwic command to TestDatabasesProvider.RemoveTwic and returns its task so the caller
 * can await it.
 */
using SolroRen.Files.Download;
using System.Threading.Tasks;

namespace SolroRen.CommandLine.Implementations.Default.Actions
{
    static class DefaultCmdActionRTWIC
    {
        public static Task RunAsync()
        {
            return TestDatabasesProvider.RemoveTwic();
        }
    }
}
