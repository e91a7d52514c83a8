/*
 * Raises parameterless Sleep and Resume events for the app's lifecycle.
 */
namespace SolroRen.Services
{
    public delegate void LiveCycleHandler();

    public interface IAppLiveCycle
    {
        event LiveCycleHandler Sleep;
        event LiveCycleHandler Resume;
    }
}
