// Stand-in for Android's main looper: the UI thread, running posted actions one at a time, with a
// SynchronizationContext so that awaits on it come back to it.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Android.OS
{
    public sealed class Looper
    {
        readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        readonly Thread _thread;

        public static Looper MainLooper { get; private set; }

        /// <summary>Raised on the UI thread for an exception that escaped a posted action.</summary>
        public event Action<Exception> UnhandledException;

        Looper()
        {
            _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        public bool IsCurrentThread => Thread.CurrentThread == _thread;

        public void Post(Action action)
        {
            if (!_queue.IsAddingCompleted)
                _queue.Add(action);
        }

        internal static Looper PrepareMainLooper() => MainLooper = new Looper();

        internal void Quit() => _queue.CompleteAdding();

        void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new LooperContext(this));
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    UnhandledException?.Invoke(e);
                }
            }
        }

        sealed class LooperContext : SynchronizationContext
        {
            readonly Looper _looper;

            public LooperContext(Looper looper)
            {
                _looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state) => _looper.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (_looper.IsCurrentThread)
                    d(state);
                else
                    using (var done = new ManualResetEventSlim())
                    {
                        _looper.Post(() => { try { d(state); } finally { done.Set(); } });
                        done.Wait();
                    }
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
