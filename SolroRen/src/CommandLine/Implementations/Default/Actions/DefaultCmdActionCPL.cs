/*
 * Creates a position-list file holding an empty list, named after the command text that follows
 * its four-character prefix.
 */
using SolroRen.Chess.PositionList;
using SolroRen.Files;
using SolroRen.Files.Download;
using SolroRen.Files.Implementations;
using SolroRen.Services;
using System.Threading.Tasks;

namespace SolroRen.CommandLine.Implementations.Default.Actions
{
    static class DefaultCmdActionCPL
    {
        public static Task RunAsync(string fullCommand)
        {
            ILocalFileListProvider localFiles = IOC.Resolve<ILocalFileListProvider>();
            // ExecuteAsync already replaces null with empty text, but this check keeps a direct
            // call with null from throwing.
            if (fullCommand == null)
                return Task.CompletedTask;
            string command = fullCommand.Trim();
            // The name is taken from the trimmed text starting at index 4.
            if (command.Length < 5)
                return Task.CompletedTask;
            // For example, "cpl Najdorf" gives the name "Najdorf". The file receives the bytes of
            // a new, empty ChessPositionList.
            UncheckedLocalFileProvider provider = new UncheckedLocalFileProvider(command.Substring(4), LocalFileType.PositionList);
            string path = localFiles.GetRecommendedFilePath(provider);
            ChessPositionList list = new ChessPositionList();
            byte[] data = list.GetBytes();
            provider.Save(path, data);
            return Task.CompletedTask;
        }
    }
}
