/*
 * Defines two event-argument types that carry an event name, a file action and a file name, all
 * fixed at construction and readable only. FileItemEventArgs only reports.
 * FileItemCancelableEventArgs inherits the Cancel flag of CancelEventArgs, so a handler can set it
 * to signal back to whoever raised the event. Both format themselves as "<action> - <filename>"
 * and leave the event name out of that text.
 */
using System;

namespace UADocSrv
{
    public class FileItemEventArgs : EventArgs
    {
        #region Attributes

        private string _sEventName = string.Empty;
        private string _sFilename = string.Empty;
        private FileAction _action = FileAction.NONE;

        #endregion //Attributes

        #region Properties

        public string EventName { get { return _sEventName; } }
        public string Filename { get { return _sFilename; } }
        public FileAction FileActionType { get { return _action; } }

        #endregion //Properties

        #region Constructor

        public FileItemEventArgs(string sEventName, FileAction action, string sFilename)
        {
            _action = action;
            _sFilename = sFilename;
            _sEventName = sEventName;
        }
        #endregion //Constructor

        #region ToString

        public override string ToString()
        {
            // For example, FileAction.NONE with the file a.txt gives "NONE - a.txt".
            return string.Format("{0} - {1}", _action.ToString(), _sFilename);
        }

        #endregion //ToString

    }

    /// <summary>
    /// Holds the same data as FileItemEventArgs but derives from CancelEventArgs instead, so the
    /// two types cannot be swapped in handler signatures.
    /// </summary>
    public class FileItemCancelableEventArgs : System.ComponentModel.CancelEventArgs
    {
        #region Attributes

        private string _sEventName = string.Empty;
        private string _sFilename = string.Empty;
        private FileAction _action = FileAction.NONE;

        #endregion //Attributes

        #region Properties

        public string EventName { get { return _sEventName; } }
        public string Filename { get { return _sFilename; } }
        public FileAction FileActionType { get { return _action; } }

        #endregion //Properties

        #region Constructor

        public FileItemCancelableEventArgs(string sEventName, FileAction action, string sFilename)
        {
            _action = action;
            _sFilename = sFilename;
            _sEventName = sEventName;
        }
        #endregion //Constructor

        #region ToString

        public override string ToString()
        {
            return string.Format("{0} - {1}", _action.ToString(), _sFilename);
        }

        #endregion //ToString

    }
}
