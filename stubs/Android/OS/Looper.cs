// Stand-in for Android's main looper: the UI thread, running posted actions one at a time, now or
// after a delay (timers and animation frames need no other thread), with a SynchronizationContext
// so that awaits on it come back to it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Android.OS
{
    public sealed class Looper
    {
        readonly object _lock = new object();
        readonly Queue<Action> _ready = new Queue<Action>();
        // Delayed actions by due time (Stopwatch milliseconds), earliest first.
        readonly List<(long Due, Action Action)> _delayed = new List<(long, Action)>();
        readonly Stopwatch _clock = Stopwatch.StartNew();
        readonly Thread _thread;
        bool _quit;

        public static Looper MainLooper { get; private set; }

        /// <summary>Raised on the UI thread for an exception that escaped a posted action.</summary>
        public event Action<Exception> UnhandledException;

        Looper()
        {
            // Unlike Android, whose main looper runs on the thread that prepared it, this one
            // starts its own background thread.
            _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        public bool IsCurrentThread => Thread.CurrentThread == _thread;

        /// <summary>
        /// Android's Looper has no Post; actions reach it through a Handler.
        /// </summary>
        public void Post(Action action)
        {
            lock (_lock)
            {
                _ready.Enqueue(action);
                Monitor.Pulse(_lock);
            }
        }

        public void PostDelayed(Action action, TimeSpan delay)
        {
            lock (_lock)
            {
                long due = _clock.ElapsedMilliseconds + (long)delay.TotalMilliseconds;
                int i = _delayed.FindIndex(d => d.Due > due);
                _delayed.Insert(i < 0 ? _delayed.Count : i, (due, action));
                Monitor.Pulse(_lock);
            }
        }

        internal static Looper PrepareMainLooper() => MainLooper = new Looper();

        internal void Quit()
        {
            lock (_lock)
            {
                _quit = true;
                Monitor.Pulse(_lock);
            }
        }

        void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new LooperContext(this));
            while (true)
            {
                Action next;
                lock (_lock)
                {
                    while (true)
                    {
                        if (_quit)
                            return;
                        long now = _clock.ElapsedMilliseconds;
                        while (_delayed.Count > 0 && _delayed[0].Due <= now)
                        {
                            _ready.Enqueue(_delayed[0].Action);
                            _delayed.RemoveAt(0);
                        }
                        if (_ready.Count > 0)
                        {
                            next = _ready.Dequeue();
                            break;
                        }
                        Monitor.Wait(_lock, _delayed.Count > 0 ? (int)(_delayed[0].Due - now) : Timeout.Infinite);
                    }
                }
                try
                {
                    next();
                }
                catch (Exception e)
                {
                    // An exception that escapes a posted action goes to the event and the loop
                    // goes on, where on Android it would crash the app.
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
