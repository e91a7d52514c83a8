/*
 * Switches a shading overlay between ShadingState values asynchronously, and signals
 * asynchronously when loading has completed.
 */
using System.Threading.Tasks;

namespace SolroRen.Navigation
{
    public interface IShadingBox
    {
        Task Shade(ShadingState newState);
        Task LoadCompletedAsync();
    }
}
