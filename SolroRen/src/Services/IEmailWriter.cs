/*
 * Composes an email asynchronously from a single string argument.
 */
using System.Threading.Tasks;

namespace SolroRen.Services
{
    public interface IEmailWriter
    {
        Task ComposeAsync(string email);
    }
}
