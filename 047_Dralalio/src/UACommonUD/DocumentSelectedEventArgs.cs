using System;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Event Args für einen selektierten Dokument.
    /// </summary>
    public class DocumentSelectedEventArgs : EventArgs
    {
        private string _SelectedDocUID;

        /// <summary>
        /// Init .
        /// </summary>
        /// <param name="selectedDocUID"></param>
        public DocumentSelectedEventArgs(string selectedDocUID)
        {
            // No null check is made. A null UID is stored and returned as is, and handlers may
            // replace it through the setter.
            _SelectedDocUID = selectedDocUID;
        }

        /// <summary>
        /// Der selektierte DocUID.
        /// </summary>
        public string SelectedDocUID
        {
            get { return _SelectedDocUID; }
            set { _SelectedDocUID = value; }
        }
    }
}
