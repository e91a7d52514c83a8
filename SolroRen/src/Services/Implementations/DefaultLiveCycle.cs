namespace SolroRen.Services.Implementations
{
    /// <summary>
    /// Passes the app's sleep and resume on to whoever listens.
    /// </summary>
    public class DefaultLiveCycle : IAppLiveCycle
    {
        public event LiveCycleHandler Sleep;
        public event LiveCycleHandler Resume;

        public void RaiseSleep()
        {
            Sleep?.Invoke();
        }

        public void RaiseResume()
        {
            Resume?.Invoke();
        }
    }
}
