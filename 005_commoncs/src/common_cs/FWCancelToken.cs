using System;
using System.Threading;

namespace common_cs
{
    /// <summary>
    /// Cancel-Token für laufenden Prozess.
    /// </summary>
    public class FWCancelToken : IDisposable
    {
        /// <summary>
        /// Cancelled-Event tritt ein, wenn Cancel() aufgerufen wird.
        /// </summary>
        public event EventHandler<EventArgs> Canceled;

        private CancellationTokenSource _Source;
        /// <summary>
        /// Assigning a new source resets that guard, so Cancel can fire Canceled again for the new
        /// source.
        /// </summary>
        public CancellationTokenSource Source
        {
            get { return _Source; }
            set { _Source = value; }
        }

        public FWCancelToken()
        {
            _Source = new CancellationTokenSource();
        }

        // wenn der Cancel-Token zerstört wird, dann auch abbrechen
        public void Dispose()
        {
            // Dispose cancels the running job. It does not dispose the CancellationTokenSource.
            this.Cancel();
        }

        /// <summary>
        /// Cancel() setzt den Cancel-Token zurück auf abbrechen
        /// </summary>
        public void Cancel()
        {
            // The guard makes Cancel run only once per source, so Canceled fires at most once and
            // a Dispose after Cancel raises nothing more.
            if (_Source.IsCancellationRequested == false)
            {
                _Source.Cancel();

                if (this.Canceled != null)
                {
                    this.Canceled(this, new EventArgs());
                }
            }
        }
    }
}
