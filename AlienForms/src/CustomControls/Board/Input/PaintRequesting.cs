using System.Threading;

namespace AlienForms.CustomControls.Board.Input
{
    /// <summary>
    /// Paint requests may come from any thread. StartPainting takes every request made so far in
    /// one step, so a request that arrives during a paint stays for the next one.
    /// </summary>
    class PaintRequesting
    {
        private int _requests;
        private int _painting;

        public bool IsPainting => Volatile.Read(ref _painting) != 0;

        /// <summary>
        /// True asks for one more paint. False takes nothing back: StartPainting has already taken
        /// the requests the finished paint served.
        /// </summary>
        public bool RequestRefreshInNextCycle
        {
            set
            {
                if (value)
                    Interlocked.Increment(ref _requests);
            }
        }

        /// <summary>
        /// Returns the number of requests taken, 0 when nothing is to be painted; otherwise the
        /// painting has started and PaintingFinished must follow.
        /// </summary>
        public int StartPainting()
        {
            int requests = Interlocked.Exchange(ref _requests, 0);
            if (requests != 0)
                Volatile.Write(ref _painting, 1);
            return requests;
        }

        public void PaintingFinished()
        {
            Volatile.Write(ref _painting, 0);
        }
    }
}
