/*
 * Turns the provider's list of local files into tile buttons, one per file, in the provider's
 * order.
 */
using SolroRen.Files;
using SolroRen.Files.Download;
using SolroRen.Files.Tiles;
using SolroRen.UserInterface.Tiles;
using System.Collections.Generic;

namespace SolroRen.ViewModels.Pages.MainScreen.Tiles
{
    internal class MainScreenLocalFileTilesProvider
    {
        public static List<ITileItem> GetTiles(ILocalFileListProvider localFileListProvider)
        {
            var files = localFileListProvider.GetLocalFiles();
            var res = new List<ITileItem>();

            // An empty file list gives an empty tile list, not null, so the caller's AddRange adds
            // nothing.
            for (int i = 0; i < files.Count; i++)
            {
                res.Add(new LocalFileTileButton(files[i]));
            }

            return res;
        }
    }
}
