/*
 * Every call returns a new FileListProviderAzureFileShare instance.
 */
using SolroRen.Download.DataFiles.FileHosting.Implementations;

namespace SolroRen.Download.DataFiles.FileHosting
{
    class FileListProviderFactory
    {
        public static IFileListProvider Instantiate()
        {
            return new FileListProviderAzureFileShare();
        }
    }
}
