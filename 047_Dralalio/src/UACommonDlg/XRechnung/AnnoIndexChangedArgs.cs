using System;

namespace Dralalio.UACommonDlg.XRechnung
{
    /// <summary>
    /// Event data signalling that the annotation status has changed.
    /// </summary>
    public class AnnoIndexChangedArgs : EventArgs
    {
        /// <summary>
        /// Current heft id
        /// </summary>
        public string HeftID { get; internal set; }
        /// <summary>
        /// Anno Exist Value.
        /// Is NULL in case the value is unknown.
        /// </summary>
        public bool? AnnoExist { get; internal set; }

        /// <summary>
        /// Values are stored as given, without checks; internal setters mean listeners outside this
        /// assembly can only read them.
        /// </summary>
        public AnnoIndexChangedArgs(string sHeftID, bool? bExistValue)
        {
            HeftID = sHeftID;
            AnnoExist = bExistValue;
        }
    }
}
