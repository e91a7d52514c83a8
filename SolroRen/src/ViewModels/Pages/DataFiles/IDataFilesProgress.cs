/*
 * Object presenter that also reports a percentage and a total size as integers.
 */
using SolroRen.Presenters;

namespace SolroRen.ViewModels.Pages.DataFiles
{
    public interface IDataFilesProgress : IObjectPresenter
    {
        int Percentage { get; }
        int TotalSize { get; }
    }
}
