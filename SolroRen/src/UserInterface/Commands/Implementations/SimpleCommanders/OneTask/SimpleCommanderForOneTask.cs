/*
 * Turns one task into a commander's FastInit and PostInitWork according to its timing. Action and
 * Func<Task> tasks are first wrapped into the form that takes the dictionary. A timing the switch
 * does not match leaves both parts null, so the task never runs. The once timing keeps its started
 * task in a field that all runs of the instance share.
 */
using System;
using System.Threading.Tasks;

namespace SolroRen.UserInterface.Commands.Implementations.SimpleCommanders.OneTask
{
    /// <summary>
    /// Runs one task at the given timing: in FastInit (FinishBeforeClean), in PostInitWork beside
    /// the clean animation (FinishBeforePresent), beside the present animation, as the present
    /// action left under "TaskAfterClean" (IsPresentAction), or started once in FastInit and
    /// awaited in PostInitWork (OnceAsyncImmediatelyThenWait).
    /// </summary>
    public class SimpleCommanderForOneTask : ICommander
    {
        /// <summary>
        /// Kept for the present-action and once timings, which call the task later than
        /// construction.
        /// </summary>
        private readonly Func<ICommanderDictionary, Task> _task;
        private readonly object _onceLock = new object();
        /// <summary>
        /// Set at most once per instance. A later run of the same commander finds it already set,
        /// does not start the task again, and awaits the first run's task.
        /// </summary>
        private Task _onceTask;

        public Func<ICommanderDictionary, Task> FastInit { get; }
        public Func<ICommanderDictionary, Task> PostInitWork { get; }

        public SimpleCommanderForOneTask(TaskTiming timing, Action task)
            : this(timing, _ =>
            {
                // Runs synchronously when the part is called, so an exception reaches the caller
                // directly instead of being held in a task.
                task();
                return Task.CompletedTask;
            })
        {
        }

        public SimpleCommanderForOneTask(TaskTiming timing, Func<Task> task)
            : this(timing, _ => task())
        {
        }

        public SimpleCommanderForOneTask(TaskTiming timing, Func<ICommanderDictionary, Task> task)
        {
            _task = task;
            switch (timing)
            {
                case TaskTiming.FinishBeforeClean:
                    FastInit = task;
                    break;
                case TaskTiming.FinishBeforePresent:
                    PostInitWork = task;
                    break;
                case TaskTiming.IsPresentAction:
                    FastInit = SetPresentActionAsync;
                    break;
                case TaskTiming.OnceAsyncImmediatelyThenWait:
                    FastInit = StartOnceAsync;
                    // Reads the field only when called, so it gets the task that StartOnceAsync
                    // started in FastInit of this run or an earlier one.
                    PostInitWork = _ => _onceTask;
                    break;
            }
        }

        private Task SetPresentActionAsync(ICommanderDictionary commanderDictionary)
        {
            // The closure captures this run's dictionary, so the present action sees whatever
            // values have been stored in it by the time it runs.
            commanderDictionary.SetValue("TaskAfterClean", new Func<Task>(() => _task(commanderDictionary)));
            return Task.CompletedTask;
        }

        private Task StartOnceAsync(ICommanderDictionary commanderDictionary)
        {
            lock (_onceLock)
            {
                if (_onceTask == null)
                {
                    // The task is started under the lock but not awaited, so FastInit completes at
                    // once while the task keeps running.
                    _onceTask = _task(commanderDictionary);
                }
            }
            return Task.CompletedTask;
        }
    }
}
