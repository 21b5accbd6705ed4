/*
 * Runs queued jobs in batches on a background thread, passing each job to the ProcessingJob event
 * one at a time in queue order. EnqueueJob adds a job to the incoming list under a mutex and then
 * calls ProcessPrintJobQueue. If no batch is running, ProcessPrintJobQueue moves every incoming
 * job into the processing list and starts a thread on Process. Process raises the event for each
 * job, lets handlers skip or cancel, and removes finished jobs from the processing list. Its
 * finally clears the busy flag and starts the next batch from whatever arrived in the meantime.
 * The three lists and the busy flag are shared state guarded by one mutex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace UAManagement.Helpers
{
    public partial class SequenceProcessQuee<T>
    {
        public event EventHandler<JobProcessingEventArgs<T>> ProcessingJob;

        /// <summary>
        /// Because the field is static, one mutex is shared by every queue with the same element
        /// type; it guards the three lists and the busy flag.
        /// </summary>
        private static Mutex _ExclusivQueueAccess = new Mutex();

        private List<T> _IncommingJobs = new List<T>();

        private List<T> _ProcessingJobs = new List<T>();

        private List<T> _CompletedJobs = new List<T>();

        private bool _SaveCompletedJobs = false;

        /// <summary>
        /// Set from the moment a batch is taken until Process finishes; while it is set,
        /// ProcessPrintJobQueue starts no second thread, so batches never overlap.
        /// </summary>
        private bool _IsProcessing = false;

        public bool SaveCompletedJobs
        {
            get { return _SaveCompletedJobs; }
            set { _SaveCompletedJobs = value; }
        }

        public IList<T> IncommingJobs
        { get { return _IncommingJobs.AsReadOnly(); } }

        public IList<T> ProcessingJobs
        { get { return _ProcessingJobs.AsReadOnly(); } }

        /// <summary>
        /// Returns the list itself rather than a read-only wrapper, so changes made through it also
        /// change what the duplicate check in EnqueueJob sees.
        /// </summary>
        public List<T> CompletedJobs
        { get { return _CompletedJobs; } }

        public bool IsProcessing
        { get { return _IsProcessing; } }

        public bool EnqueueJob(T job)
        {
            _ExclusivQueueAccess.WaitOne();

            try
            {
                // Duplicates are found with Contains, which uses the type's default equality; a
                // job that is already waiting, running or (with SaveCompletedJobs on) completed is
                // refused with false.
                if (!_AllowDuplicateJobs && (_IncommingJobs.Contains(job) == true ||
                    _ProcessingJobs.Contains(job) == true ||
                    _CompletedJobs.Contains(job) == true))
                    return false;

                _IncommingJobs.Add(job);
            }
            finally
            {
                _ExclusivQueueAccess.ReleaseMutex();
            }

            // Called after the mutex is released; if a batch is already running this does nothing,
            // and the job waits until the running batch's finally picks it up.
            this.ProcessPrintJobQueue();

            return true;
        }

        private void ProcessPrintJobQueue()
        {
            _ExclusivQueueAccess.WaitOne();

            try
            {
                if (_IsProcessing == false && _IncommingJobs.Count > 0)
                {
                    _IsProcessing = true;

                    var aJobs = _IncommingJobs.ToArray();

                    // A new list replaces the old one, so a ProcessingJobs wrapper taken earlier
                    // keeps showing the previous batch. Example: with incoming 3, 2, 1 and no
                    // batch running, both the array and the processing list become [3, 2, 1] and
                    // incoming becomes empty.
                    _ProcessingJobs = new List<T>(aJobs);
                    _IncommingJobs.Clear();

                    var oStaThread = new Thread(Process);

                    oStaThread.Start(aJobs);
                }
            }
            finally
            {
                _ExclusivQueueAccess.ReleaseMutex();
            }
        }

        private void Process(object param)
        {
            try
            {
                // With no handler attached the batch is dropped, and its jobs stay in the
                // processing list until the next batch replaces that list.
                if (this.ProcessingJob == null)
                    return;

                T[] aJobs = (T[])param;

                JobProcessingEventArgs<T> oJobArgs;

                foreach (T job in aJobs)
                {
                    oJobArgs = new JobProcessingEventArgs<T>(job);

                    this.ProcessingJob(this, oJobArgs);

                    // Skipped jobs are neither recorded as completed nor removed from the
                    // processing list; Cancel ends the batch, and the remaining jobs are not put
                    // back into the incoming list.
                    if (oJobArgs.Skip == true)
                        continue;
                    else if (oJobArgs.Cancel == true)
                        break;
                    else
                    {
                        _ExclusivQueueAccess.WaitOne();

                        if (_SaveCompletedJobs == true)
                            _CompletedJobs.Add(job);

                        _ProcessingJobs.Remove(job);

                        _ExclusivQueueAccess.ReleaseMutex();
                    }
                }
            }
            finally
            {
                _IsProcessing = false;

                // Runs on the worker thread and starts the next batch if jobs arrived meanwhile,
                // so in the example below job 4 usually runs alone and 3, 2, 1 follow as one
                // batch, depending on timing.
                ProcessPrintJobQueue();
            }
        }
    }

    public class JobProcessingEventArgs<T> : EventArgs
    {
        private T _Job;

        private bool _Cancel;

        private bool _Skip;

        public T Job
        {
            get { return _Job; }
            set { _Job = value; }
        }

        public bool Cancel
        {
            get { return _Cancel; }
            set { _Cancel = value; }
        }

        public bool Skip
        {
            get { return _Skip; }
            set { _Skip = value; }
        }

        public JobProcessingEventArgs(T job)
            : base()
        {
            _Job = job;
        }
    }

    public class UAProducerQueeExample1
    {
        private SequenceProcessQuee<int> sequenceProcess = new SequenceProcessQuee<int>();

        public UAProducerQueeExample1()
        {
            sequenceProcess.ProcessingJob += new EventHandler<JobProcessingEventArgs<int>>(sequenceProcess_ProcessingJob);

            sequenceProcess.EnqueueJob(4);
            sequenceProcess.EnqueueJob(3);
            sequenceProcess.EnqueueJob(2);
            sequenceProcess.EnqueueJob(1);
        }

        /// <summary>
        /// Runs on the queue's worker thread; it sleeps e.Job milliseconds and then prints the job
        /// number.
        /// </summary>
        void sequenceProcess_ProcessingJob(object sender, JobProcessingEventArgs<int> e)
        {
            //Job Work...
      
            System.Threading.Thread.Sleep(e.Job);
            System.Console.WriteLine("Job Nr:" + e.Job);
        }
    }
}
