/*
 * Internal by default; it returns the list of DataFileDescription entries to download.
 */
using System.Collections.Generic;

namespace SolroRen.Download.DataFiles
{
    interface IFileListProvider
    {
        List<DataFileDescription> GetFilesToDownload();
    }
}
