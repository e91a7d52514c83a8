/*
 * Single-method logging sink that takes one string.
 */
namespace SolroRen.Logging
{
    public interface ILogger
    {
        void Log(string log);
    }
}
