/*
 * Polls a DownloadPercentageHelper every 500 ms on a System.Timers.Timer and hands the percentage
 * to a callback. Start and Stop switch the timer on and off, and the callback runs on a
 * thread-pool thread rather than the caller's thread.
 */
using System.Timers;

namespace SolroRen.Download.DataFiles
{
    class DownloadsTimer
    {
        readonly Timer _timer;
        readonly DownloadPercentageHelper _dph;
        readonly System.Action<int> _progressAction;

        public DownloadsTimer(DownloadPercentageHelper dph, System.Action<int> progressAction)
        {
            _progressAction = progressAction;
            _dph = dph;
            _timer = new Timer();
            // AutoReset keeps its default, so ticks repeat until Stop is called.
            _timer.Elapsed += OnTimedEvent;
            _timer.Interval = 500;
            
        }

        public void Start()
        {
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
        }

        /// <summary>
        /// A tick that fires just after Stop reports nothing, so the final value stays last.
        /// </summary>
        void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            if (_timer.Enabled)
            {
                _progressAction(_dph.GetProgress());
            }
        }
    }
}
