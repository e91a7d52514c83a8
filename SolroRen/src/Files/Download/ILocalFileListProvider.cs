/*
 * Lists local files for one directory, with folder creation and a recommended path for each file.
 */
using System.Collections.Generic;

namespace SolroRen.Files.Download
{
    public interface ILocalFileListProvider
    {
        string GetDirectory();
        List<ILocalFileProvider> GetLocalFiles();
        void CreateFolderIfNecessary();
        string GetRecommendedFilePath(ILocalFileProvider file);
    }
}
