// Part of UAManagement.Helpers.SequenceProcessQuee<T> for common_cs (ClassifierStorageDB): jobs
// equal to one already held may be allowed, and a caller can wait until the queue is drained.
using System.Threading;

namespace UAManagement.Helpers
{
    public partial class SequenceProcessQuee<T>
    {
        private bool _AllowDuplicateJobs = false;

        /// <summary>
        /// When true, EnqueueJob also takes a job equal to one that is incoming, processing or
        /// completed (e.g. repeated null "flush" jobs).
        /// </summary>
        public bool AllowDuplicateJobs
        {
            get { return _AllowDuplicateJobs; }
            set { _AllowDuplicateJobs = value; }
        }

        /// <summary>
        /// Blocks until no job is waiting and no batch is running. Must not be called from the
        /// ProcessingJob handler, which runs on the worker thread.
        /// </summary>
        public void WaitForCompleted()
        {
            while (true)
            {
                bool bDone;
                _ExclusivQueueAccess.WaitOne();
                try
                {
                    bDone = !_IsProcessing && _IncommingJobs.Count == 0;
                }
                finally
                {
                    _ExclusivQueueAccess.ReleaseMutex();
                }
                if (bDone)
                {
                    return;
                }
                Thread.Sleep(20);
            }
        }
    }
}
