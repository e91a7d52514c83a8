/*
 * A commander whose work runs as a single awaited Task.
 */
using System.Threading.Tasks;

namespace SolroRen.UserInterface.Commands
{
    public interface IAnimatedCommander
    {
        Task ExecuteAsync();
    }
}
