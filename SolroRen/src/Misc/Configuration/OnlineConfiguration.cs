using System.Threading.Tasks;
using SolroRen.Services;
using SolroRen.Util;

namespace SolroRen.Misc.Configuration
{
    /// <summary>
    /// Start-up step: registers the configuration and the CDN link provider it asks for, then
    /// loads it through RestProvider. A failed or empty load leaves every field empty.
    /// </summary>
    internal static class OnlineConfiguration
    {
        public static Task<bool> LoadAsync()
        {
            var configData = new ConfigData();
            IOC.RegisterInstance<IConfigData>(configData);
            IOC.RegisterInstance<CdnLinkProvider>(new Cdn77LinkProvider());
            return configData.LoadOnlineConfiguration(new RestProvider());
        }
    }
}
