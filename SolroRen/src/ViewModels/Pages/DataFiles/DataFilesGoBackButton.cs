using SolroRen.Navigation;
using SolroRen.ViewModels.Pages.EngineInstall.Android;

namespace SolroRen.ViewModels.Pages.DataFiles
{
    /// <summary>
    /// Leaves the data-files page for the page given at construction, as on the engine page.
    /// </summary>
    public class DataFilesGoBackButton : EngineDownloadAndroidGoBackButton
    {
        public DataFilesGoBackButton(TargetPage targetPage) : base(targetPage)
        {
        }
    }
}
