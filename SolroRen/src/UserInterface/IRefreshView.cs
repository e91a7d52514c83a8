/*
 * A view with a parameterless Refresh, matching the shape of IRefreshControl's method.
 */
namespace SolroRen.UserInterface
{
    public interface IRefreshView
    {
        void Refresh();
    }
}
