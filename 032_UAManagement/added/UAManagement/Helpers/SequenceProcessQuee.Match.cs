// Part of UAManagement.Helpers.SequenceProcessQuee<T> for the job-charger service (019): jobs
// looked up, counted and taken back by a condition instead of by equality.
using System;

namespace UAManagement.Helpers
{
    public partial class SequenceProcessQuee<T>
    {
        /// <summary>
        /// Enqueues the job unless a waiting or running job meets isQueued.
        /// </summary>
        public bool EnqueueJob(T job, Predicate<T> isQueued)
        {
            _ExclusivQueueAccess.WaitOne();
            try
            {
                if (_IncommingJobs.Exists(isQueued) || _ProcessingJobs.Exists(isQueued))
                    return false;
            }
            finally
            {
                _ExclusivQueueAccess.ReleaseMutex();
            }
            return EnqueueJob(job);
        }

        /// <summary>
        /// Number of waiting and running jobs that meet match.
        /// </summary>
        public int GetJobsFromMatch(Predicate<T> match)
        {
            _ExclusivQueueAccess.WaitOne();
            try
            {
                return _IncommingJobs.FindAll(match).Count + _ProcessingJobs.FindAll(match).Count;
            }
            finally
            {
                _ExclusivQueueAccess.ReleaseMutex();
            }
        }

        /// <summary>
        /// Takes the waiting jobs that meet match out of the queue; a running batch is not stopped.
        /// </summary>
        public int RemoveJobsFromMatch(Predicate<T> match)
        {
            _ExclusivQueueAccess.WaitOne();
            try
            {
                return _IncommingJobs.RemoveAll(match);
            }
            finally
            {
                _ExclusivQueueAccess.ReleaseMutex();
            }
        }
    }
}
