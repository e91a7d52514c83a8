/*
 * Stores the text after the command word as the admin pass in secure storage, under the key
 * AuthAdmin that backup and restore read.
 */
using SolroRen.Misc;
using SolroRen.Security.Cryptography;
using SolroRen.Services;
using System.Threading.Tasks;

namespace SolroRen.CommandLine.Implementations.Default.Actions
{
    static class DefaultCmdActionAuthAdmin
    {
        public static async Task RunAsync(string cmd)
        {
            ISecureStorage secureStorage = IOC.Resolve<ISecureStorage>();
            // Substring(5) drops the five characters of "auth ". For example, "auth abc" gives
            // "abc".
            string pass = cmd.Trim().Substring(5);
            await secureStorage.SetAsync("AuthAdmin", pass);
        }
    }
}
