/*
 * Carries one document's lock details under short data-contract member names: page, file name,
 * Arbeitspfad, a checked-out flag, an optional ArcDocLock lock type and a list of strings under
 * "lockedBy". DocLockDetails adds a read-only Status image that depends only on IsCheckedOut. The
 * checked-out flag is kept both directly and through the Arbeitspfad setter.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

namespace Dralalio.UACommonDlg
{
    public class DocLockDetails : DocLockDetailsData
    {
        public Image Status
        {
            get
            {
                // A checked-out entry gets one resource image and every other entry gets the
                // other.
                if (IsCheckedOut)
                    return UACommonUD.Properties.Resources.FolderZu32;
                return UACommonUD.Properties.Resources.Cabinet13_2;
            }
        }
    }

    [DataContract]
    public class DocLockDetailsData
    {
        int _PageNumber;
        string _FileName, _Arbeitspfad;
        bool _IsCheckedOut;
        /// <summary>
        /// The initializer gives a newly constructed object an empty list. Data-contract
        /// deserialization does not run constructors or field initializers, so there LockedBy holds
        /// only what the data supplies.
        /// </summary>
        List<string> _lockedBy = new List<string>();
        UACommon.ArcDocLock.LOCK_TYPE? _lockType;

        [DataMember(Name = "page")]
        public int Seite
        {
            set { _PageNumber = value; }
            get { return _PageNumber; }
        }

        [DataMember(Name ="filename")]
        public string Dateiname
        {
            set { _FileName = value; }
            get { return _FileName; }
        }

        [DataMember(Name = "path")]
        public string Arbeitspfad
        {
            set
            {
                _Arbeitspfad = value;
                // A non-empty path marks the entry checked out, and a null or empty path clears
                // the flag. When both "path" and "isLocked" are set, whichever setter runs last
                // decides IsCheckedOut.
                _IsCheckedOut = string.IsNullOrEmpty(_Arbeitspfad) ? false : true;
            }

            get
            {
                return _Arbeitspfad;
            }
        }

        [DataMember(Name = "isLocked")]
        public bool IsCheckedOut
        {
            set
            {
                _IsCheckedOut = value;
            }

            get
            {
                return _IsCheckedOut;
            }
        }

        [DataMember(Name = "lockMode")]
        public UACommon.ArcDocLock.LOCK_TYPE? LockType
        {
            set { _lockType = value; }
            get { return _lockType; }
        }

        [DataMember(Name = "lockedBy")]
        public List<string> LockedBy { set { _lockedBy = value; } get { return _lockedBy; } }
    }
}
