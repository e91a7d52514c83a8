using SolroRen.Download.DataFiles.FileHosting;
using SolroRen.Navigation;

namespace SolroRen.ViewModels.Pages.DataFiles
{
    /// <summary>
    /// Data-files page: shows at once whether files are still to be downloaded.
    /// </summary>
    public class DataFilesViewModel : IBackButtonActionSupport
    {
        public IBackButtonAction BackButtonAction { get; }

        public DataFilesViewModel(DataFilesProgress progress, IBackButtonAction backButtonAction)
        {
            BackButtonAction = backButtonAction;
            progress.PresentAsync(FileListProviderFactory.Instantiate().GetFilesToDownload().Count == 0 ? 100 : -1);
        }
    }
}
