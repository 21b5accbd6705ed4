// Added for the build: the shutdown guard of the approval service, written from its callers.
// Work that must not be cut off by a shutdown runs inside "using (TryEnter())"; TryEnter gives a
// ticket, or null once DenyEnterAndWaitForLeaveAll has begun. DenyEnterAndWaitForLeaveAll refuses
// new entries and waits until every ticket handed out has been disposed.
using System;
using System.Threading;

namespace ApproveService
{
    public class CriticalSectionManager
    {
        private readonly object _lock = new object();
        private int _inside;
        private bool _denied;

        public sealed class Ticket : IDisposable
        {
            private CriticalSectionManager _owner;

            internal Ticket(CriticalSectionManager owner)
            {
                _owner = owner;
            }

            public void Dispose()
            {
                CriticalSectionManager owner = Interlocked.Exchange(ref _owner, null);
                if (owner != null)
                    owner.Leave();
            }
        }

        public Ticket TryEnter()
        {
            lock (_lock)
            {
                if (_denied)
                    return null;
                _inside++;
                return new Ticket(this);
            }
        }

        public void DenyEnterAndWaitForLeaveAll()
        {
            lock (_lock)
            {
                _denied = true;
                while (_inside > 0)
                    Monitor.Wait(_lock);
            }
        }

        private void Leave()
        {
            lock (_lock)
            {
                _inside--;
                if (_inside == 0)
                    Monitor.PulseAll(_lock);
            }
        }
    }
}
