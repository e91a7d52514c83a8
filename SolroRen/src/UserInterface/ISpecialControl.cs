/*
 * A control with asynchronous background initialization, a first-draw hook and resource freeing.
 */
using System.Threading.Tasks;
using SolroRen.Misc;

namespace SolroRen.UserInterface
{
    public interface ISpecialControl : IFreeResources
    {
        Task BackgroundInitializationAsync();
        void OnFirstDraw();
    }
}
