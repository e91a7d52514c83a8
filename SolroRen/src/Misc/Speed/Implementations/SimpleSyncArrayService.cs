/*
 * Lets callers write items into a shared array at any time while a timer periodically hands a copy
 * of the array to a redraw callback, either the whole array or one item at a time. The timer
 * starts in the shared private constructor, and each public constructor supplies exactly one of
 * the two callbacks. Free disposes the timer to stop further ticks.
 */
namespace SolroRen.Misc.Speed.Implementations
{
    using System;
    using System.Timers;

    public class SimpleSyncArrayService<T>: ISyncArrayService<T>, IFreeResources
    {
        #region Private fields
        private readonly object _lock;
        private readonly Timer _timer;
        private readonly Action<int,T> _redrawSingle;
        private readonly Action<T[]> _redrawAll;

        private T[] _items = new T[0];
        #endregion
        #region Private constructor
        private SimpleSyncArrayService(int refreshRateMillis)
        {
            _lock = new object();
            _timer = new Timer();
            _timer.Elapsed += OnTimedEvent;
            _timer.Interval = refreshRateMillis;
            _timer.Enabled = true;
        }
        #endregion
        #region Public constructors
        public SimpleSyncArrayService(int refreshRateMillis, Action<int,T> redrawSingle): this(refreshRateMillis)
        {
            _redrawSingle = redrawSingle;
        }

        public SimpleSyncArrayService(int refreshRateMillis, Action<T[]> redrawAll) : this(refreshRateMillis)
        {
            _redrawAll = redrawAll;
        }
        #endregion

        #region Public methods
        public void SetItemsCount(int newCount)
        {
            lock (_lock)
            {
                // Any values set before are lost. Until it is called, a tick copies no items.
                _items = new T[newCount];
            }
        }

        public void SetItem(int index, T value)
        {
            lock (_lock)
            {
                // index must be below the last SetItemsCount value, or the array access throws.
                _items[index] = value;
            }
        }
        #endregion
        #region Private methods
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            T[] array;

            // Only the copy is made under the lock; callbacks run on the snapshot outside it, so
            // SetItem is not blocked by a slow redraw. System.Timers.Timer raises Elapsed on
            // thread-pool threads, so a callback slower than the interval can run alongside the
            // next tick.
            lock (_lock)
            {
                array = new T[_items.Length];
                Array.Copy(_items, array, array.Length);
            }

            if (_redrawSingle == null)
            {
                _redrawAll.Invoke(array);
            }
            else
            {
                for (int i = 0; i < array.Length; i++)
                {
                    _redrawSingle.Invoke(i, array[i]);
                }
            }
        }
        #endregion
        #region IFreeResources methods
        public void Free()
        {
            _timer.Dispose();
        }
        #endregion
    }
}
