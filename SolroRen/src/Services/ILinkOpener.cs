/*
 * Opens a link asynchronously and reports the outcome as a bool.
 */
using System.Threading.Tasks;

namespace SolroRen.Services
{
    public interface ILinkOpener
    {
        Task<bool> OpenLinkAsync(string link);
    }
}
