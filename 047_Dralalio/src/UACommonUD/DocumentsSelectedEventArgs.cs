using System;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Event Args für eine Dokumentenmenge.
    /// </summary>
    public class DocumentsSelectedEventArgs : EventArgs
    {
        private string[] _SelectedDocUIDs;

        /// <summary>
        /// Init.
        /// </summary>
        /// <param name="selectedDocUIDs"></param>
        public DocumentsSelectedEventArgs(string[] selectedDocUIDs)
        {
            // The array is kept by reference, not copied, so element changes by the caller or a
            // handler are seen by both. Null is stored as is.
            _SelectedDocUIDs = selectedDocUIDs;
        }

        /// <summary>
        /// Die Menge an DocUIDs.
        /// </summary>
        public string[] SelectedDocUID
        {
            get { return _SelectedDocUIDs; }
            set { _SelectedDocUIDs = value; }
        }
    }
}
