/*
 * ILogger whose Log only counts calls, incrementing a private counter under a lock; the message
 * itself is discarded.
 */
namespace SolroRen.Logging.Implementations
{
    public class OutputLogger: ILogger
    {
        #region Private fields
        private readonly object _logLocker = new object();
        private int logCount;
        #endregion
        public void Log(string log)
        {
            lock (_logLocker)
            {
                logCount++;
            }
        }

    }
}
