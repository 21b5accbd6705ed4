// Own class that the first commit lacks (DocViewer.cs): a claim on one document for one user. The
// viewer claims "<user>_<document path>" before it opens a document; if the claim is already held
// (the same user has the document open in another viewer), CreateAccess returns false and the
// document is not opened for writing. The claim is a named system mutex held until RealeaseAccess.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace Dralalio.Viewer.Controls.DocViewerCtrl
{
    public class UniqueAccess
    {
        private readonly string _mutexName;
        private Mutex _mutex;
        private bool _owned;

        public UniqueAccess(string accessName)
        {
            // Mutex names may hold no path separators and are limited in length, so the name is
            // built from a hash of the (case-insensitive) access name.
            using (var sha = SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes((accessName ?? "").ToUpperInvariant()));
                _mutexName = "DocViewerUniqueAccess_" + BitConverter.ToString(hash).Replace("-", "");
            }
        }

        /// <summary>Claims the access; false if another holder has it already.</summary>
        public bool CreateAccess()
        {
            if (_owned)
                return true;
            bool createdNew;
            _mutex = new Mutex(true, _mutexName, out createdNew);
            _owned = createdNew;
            return createdNew;
        }

        /// <summary>Gives the access up (also after a failed CreateAccess).</summary>
        public void RealeaseAccess()
        {
            if (_mutex == null)
                return;
            try
            {
                if (_owned)
                    _mutex.ReleaseMutex();
            }
            finally
            {
                _owned = false;
                _mutex.Dispose();
                _mutex = null;
            }
        }
    }
}
