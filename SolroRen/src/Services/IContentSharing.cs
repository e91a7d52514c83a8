/*
 * Shares either a titled link or an image given by file path, asynchronously.
 */
using System.Threading.Tasks;

namespace SolroRen.Services
{
    public interface IContentSharing
    {
        Task ShareLink(string title, string uri);
        Task ShareImage(string path);
    }
}
