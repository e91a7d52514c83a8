/*
 * Removes the selected position from the position list held in the temporary dictionary, then
 * rewrites the list's file.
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
    static class DefaultCmdActionREMP
    {
        public static Task RunAsync()
        {
            ITempDictionary tempDictionary = IOC.Resolve<ITempDictionary>();
            ILocalFileListProvider localFiles = IOC.Resolve<ILocalFileListProvider>();

            ChessPositionList list = tempDictionary.GetTempData("PositionList", null, false) as ChessPositionList;
            if (list == null)
                return Task.CompletedTask;
            string name = tempDictionary.GetTempData("PositionListName", null, false) as string;
            // The default -1 stands for no selection. The unboxing cast requires the stored
            // selection to be an int.
            int selectedItem = (int)tempDictionary.GetTempData("PositionListSelection", -1, false);
            // A false result from RemovePosition, such as for an index it rejects, ends the
            // command before anything is written, so the file stays as it was.
            if (!list.RemovePosition(selectedItem))
                return Task.CompletedTask;
            // As in ADDP, the file is rewritten in full from the list's bytes.
            UncheckedLocalFileProvider provider = new UncheckedLocalFileProvider(name, LocalFileType.PositionList);
            string path = localFiles.GetRecommendedFilePath(provider);
            provider.Save(path, list.GetBytes());
            return Task.CompletedTask;
        }
    }
}
