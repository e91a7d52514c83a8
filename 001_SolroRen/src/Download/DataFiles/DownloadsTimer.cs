using System.Timers;

namespace SolroRen.Download.DataFiles
{
    /// <summary>
    /// Reports overall progress every 500 ms from a thread-pool thread, so the callback must cope
    /// with being called off the UI thread.
    /// </summary>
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
        /// A tick can still fire just after Stop, so the callback may see one progress report after
        /// the final 100.
        /// </summary>
        void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            _progressAction(_dph.GetProgress());
        }
    }
}
