namespace SolroRen.UserInterface.Commands.Implementations.SimpleCommanders.OneTask
{
    /// <summary>
    /// When a one-task commander's task must complete relative to cleaning and presenting.
    /// </summary>
    public enum TaskTiming
    {
        FinishBeforeClean,
        FinishBeforePresent,
        IsPresentAction,
        /// <summary>
        /// Starts once, at the first run; every run, the first included, waits for that one task.
        /// </summary>
        OnceAsyncImmediatelyThenWait
    }
}
