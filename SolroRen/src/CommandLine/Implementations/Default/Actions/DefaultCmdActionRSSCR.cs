/*
 * Maps the rsscr command to TestDatabasesProvider.RemoveSscr and returns its task so the caller
 * can await it.
 */
using SolroRen.Files.Download;
using System.Threading.Tasks;

namespace SolroRen.CommandLine.Implementations.Default.Actions
{
    static class DefaultCmdActionRSSCR
    {
        public static Task RunAsync()
        {
            return TestDatabasesProvider.RemoveSscr();
        }
    }
}
