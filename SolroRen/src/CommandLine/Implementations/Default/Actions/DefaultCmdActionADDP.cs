/*
 * Appends the main board's current position to the position list held in the temporary dictionary,
 * then writes the whole list back to the list's file.
 */
using SolroRen.Chess.Moves;
using SolroRen.Chess.PositionList;
using SolroRen.Files;
using SolroRen.Files.Download;
using SolroRen.Files.Implementations;
using SolroRen.Misc;
using SolroRen.Services;
using System.Threading.Tasks;

namespace SolroRen.CommandLine.Implementations.Default.Actions
{
    static class DefaultCmdActionADDP
    {
        public static Task RunAsync()
        {
            ITempDictionary tempDictionary = IOC.Resolve<ITempDictionary>();
            ILocalFileListProvider localFiles = IOC.Resolve<ILocalFileListProvider>();

            // The as casts turn a missing entry or an entry of the wrong type into null. Nothing
            // is added or saved unless both the list and the move sequence are present.
            ChessPositionList list = tempDictionary.GetTempData("PositionList", null, false) as ChessPositionList;
            if (list == null)
                return Task.CompletedTask;
            string name = tempDictionary.GetTempData("PositionListName", null, false) as string;
            MoveSequence seq = tempDictionary.GetTempData("MainBoardMoveSequence", null, false) as MoveSequence;
            if (seq == null)
                return Task.CompletedTask;
            var position = seq.GetCurrentPosition();
            list.AddPosition(position);
            // The file is rewritten in full from list.GetBytes(), so the saved file matches the
            // in-memory list, including the new position.
            UncheckedLocalFileProvider provider = new UncheckedLocalFileProvider(name, LocalFileType.PositionList);
            string path = localFiles.GetRecommendedFilePath(provider);
            provider.Save(path, list.GetBytes());
            return Task.CompletedTask;
        }
    }
}
