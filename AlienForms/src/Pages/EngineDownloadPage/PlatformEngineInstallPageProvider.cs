/*
 * Resolves the Android engine download page from the IOC container and returns it as an
 * IShadingSupport.
 */
using SolroRen.Navigation;
using SolroRen.Services;
using AlienForms.Pages.EngineDownloadPage.Android;

namespace AlienForms.Pages.EngineDownloadPage
{
    class PlatformEngineInstallPageProvider
    {
        public static IShadingSupport Get() => IOC.Resolve<EngineDownloadAndroidPage>();
    }
}
