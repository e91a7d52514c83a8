/*
 * ILogger implementation whose Log ignores every message it receives.
 */
namespace SolroRen.Logging.Implementations
{
    public class NoLoggingLogger: ILogger
    {
        public void Log(string message) { }
    }
}
