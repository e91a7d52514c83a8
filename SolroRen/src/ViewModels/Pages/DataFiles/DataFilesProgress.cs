using System.Threading.Tasks;
using SolroRen.Download.DataFiles.FileHosting;
using SolroRen.Presenters;

namespace SolroRen.ViewModels.Pages.DataFiles
{
    /// <summary>
    /// Takes a percentage (-1: not done, 100: every file present) and shows itself through the
    /// page's presenter. TotalSize is the size still to download, in bytes.
    /// </summary>
    public class DataFilesProgress : IDataFilesProgress
    {
        private readonly IObjectPresenter _presenter;

        public int Percentage { get; private set; } = -1;

        public int TotalSize { get; private set; }

        public DataFilesProgress(IObjectPresenter presenter)
        {
            _presenter = presenter;
        }

        public Task PresentAsync(object item)
        {
            Percentage = (int)item;
            if (Percentage == -1)
            {
                TotalSize = 0;
                foreach (var file in FileListProviderFactory.Instantiate().GetFilesToDownload())
                {
                    TotalSize += file.FileSize;
                }
            }

            return _presenter.PresentAsync(this);
        }
    }
}
