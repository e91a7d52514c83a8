/*
 * Opens a link in the browser through Xamarin.Essentials and reports the outcome as a bool.
 */
using SolroRen.Services;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace AlienForms.Services
{
    internal class XamarinLinkOpener : ILinkOpener
    {
        public async Task<bool> OpenLinkAsync(string link)
        {
            // Any exception from the browser call becomes false instead of propagating.
            try
            {
                await Browser.OpenAsync(link);
                
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
