/*
 * Deletes the file of the position list named in the temporary dictionary. It uses the same
 * recommended path that ADDP and REMP save to.
 */
using SolroRen.Chess.PositionList;
using SolroRen.Files;
using SolroRen.Files.Download;
using SolroRen.Files.Implementations;
using SolroRen.Misc;
using SolroRen.Services;
using System.Threading.Tasks;

namespace SolroRen.CommandLine.Implementations.Default.Actions
{
    static class DefaultCmdActionRPL
    {
        public static Task RunAsync()
        {
            ITempDictionary tempDictionary = IOC.Resolve<ITempDictionary>();
            ILocalFileListProvider localFiles = IOC.Resolve<ILocalFileListProvider>();

            // The list is only checked for presence. Its contents are not changed, and it is not
            // removed from the dictionary.
            ChessPositionList list = tempDictionary.GetTempData("PositionList", null, false) as ChessPositionList;
            if (list == null)
                return Task.CompletedTask;
            string name = tempDictionary.GetTempData("PositionListName", null, false) as string;
            UncheckedLocalFileProvider provider = new UncheckedLocalFileProvider(name, LocalFileType.PositionList);
            string path = localFiles.GetRecommendedFilePath(provider);
            // The Exists check makes a missing file a no-op.
            if (System.IO.File.Exists(path))
                System.IO.File.Delete(path);
            return Task.CompletedTask;
        }
    }
}
