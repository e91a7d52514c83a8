/*
 * Reads and writes string values asynchronously, each stored under a string key.
 */
using System.Threading.Tasks;

namespace SolroRen.Security.Cryptography
{
    public interface ISecureStorage
    {
        Task<string> GetAsync(string key);
        Task SetAsync(string key, string value);
    }
}
