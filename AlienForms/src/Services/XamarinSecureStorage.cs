/*
 * Forwards string reads and writes unchanged to Xamarin.Essentials SecureStorage. The key is used
 * as given, with no per-user prefix.
 */
using SolroRen.Security.Cryptography;
using System.Threading.Tasks;

namespace AlienForms.Services
{
    internal class XamarinSecureStorage : ISecureStorage
    {
        public Task<string> GetAsync(string key)
            {
            return Xamarin.Essentials.SecureStorage.GetAsync(key);
        }

        public Task SetAsync(string key, string value)
        {
            return Xamarin.Essentials.SecureStorage.SetAsync(key, value);
        }
    }
}
