/*
 * Sets and queries a single boolean enabled state for the app.
 */
namespace SolroRen.Services
{
    public interface IAppEnabling
    {
        void SetEnabled(bool enabled);
        bool IsEnabled();
    }
}
