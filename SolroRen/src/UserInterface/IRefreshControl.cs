/*
 * A control with a parameterless Refresh, declared apart from IRefreshView's identical method.
 */
namespace SolroRen.UserInterface
{
    public interface IRefreshControl
    {
        void Refresh();
    }
}
