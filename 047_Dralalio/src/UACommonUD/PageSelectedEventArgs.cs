/*
 * Reports which page of which document was selected, holding the two UIDs given to the
 * constructor.
 */
using System;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Summary description for PageSelectedEventArgs.
    /// </summary>
    public class PageSelectedEventArgs : EventArgs
    {
        #region constructor

        /// <summary>
        /// The document UID comes before the page UID. Both are stored unchecked, and any handler
        /// can reassign them through the setters.
        /// </summary>
        public PageSelectedEventArgs(string docUID, string pageUID)
        {
            _DocUID = docUID;
            _PageUID = pageUID;
        }

        #endregion
        #region member

        private string _DocUID;
        private string _PageUID;

        #endregion
        #region Properties

        public string DocUID
        {
            get { return _DocUID; }
            set { _DocUID = value; }
        }

        public string PageUID
        {
            get { return _PageUID; }
            set { _PageUID = value; }
        }
        #endregion
    }
}
