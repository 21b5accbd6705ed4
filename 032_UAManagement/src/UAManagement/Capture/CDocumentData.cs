/*
 * Holds the values of one document record as public read-write properties, with no validation,
 * database access or logic linking them. Most values sit in explicit backing fields, so string
 * fields start empty, numeric status and flag fields start at zero and bools start false. The
 * later auto-properties start at their type defaults instead. Callers fill an instance field by
 * field and read it back. No property here updates another, so, for example, setting LOCKED leaves
 * LOCK_TIME as it was.
 */
using System;

namespace UAManagement.Capture {
    public class CDocumentData : IManageInfo {
        /// <summary>
        /// String backing fields start as empty strings rather than null, so reading ID, NAME and
        /// the like on a fresh instance yields "". No setter checks its value, so any of them can
        /// still store null.
        /// </summary>
        private string _ID = string.Empty;
        private string _STAPEL_ID = string.Empty;
        private string _MAPPEN_ID = string.Empty;
        private string _NAME = string.Empty;
        /// <summary>
        /// The int fields from here on have no initializer and so read 0 until a setter runs.
        /// </summary>
        private int _POS;
        private int _STAT_ARC;
        private int _STAT_EXP_FIBU;
        private int _STAT_EXP_DMS;
        private int _STAT_GESP;
        private int _FROM_MULTITIFF;
        private int _HAS_ALL_DATA;
        /// <summary>
        /// Initialized when the instance is constructed, so a fresh object reports its own creation
        /// moment until ERSTELLT is assigned.
        /// </summary>
        private DateTime _ERSTELLT = DateTime.Now;
        private string _ERSTELLER = string.Empty;
        private int _ERROR_FLAG;
        private int _SIGNAL_STATE;
        private string _ARCHIVID = string.Empty;
        private string _ZIELARO = string.Empty;
        private string _PROJEKTNR = string.Empty;
        /// <summary>
        /// Bool flags start false; READ_ONLY is only stored and enforces nothing within this class.
        /// </summary>
        private bool _READ_ONLY;
        private string _LOCKED = string.Empty;
        /// <summary>
        /// Nullable, so an unset lock time reads as null rather than DateTime.MinValue.
        /// </summary>
        private DateTime? _LOCK_TIME;
        private bool _DOCFIX;
        public string ID {
            get {
                return this._ID;
            }
            set {
                this._ID = value;
            }
        }
        public string STAPEL_ID {
            get {
                return this._STAPEL_ID;
            }
            set {
                this._STAPEL_ID = value;
            }
        }
        public string MAPPEN_ID {
            get {
                return this._MAPPEN_ID;
            }
            set {
                this._MAPPEN_ID = value;
            }
        }
        public string NAME {
            get {
                return this._NAME;
            }
            set {
                this._NAME = value;
            }
        }
        public int POS {
            get {
                return this._POS;
            }
            set {
                this._POS = value;
            }
        }
        public int STAT_ARC {
            get {
                return this._STAT_ARC;
            }
            set {
                this._STAT_ARC = value;
            }
        }
        public int STAT_EXP_FIBU {
            get {
                return this._STAT_EXP_FIBU;
            }
            set {
                this._STAT_EXP_FIBU = value;
            }
        }
        public int STAT_EXP_DMS {
            get {
                return this._STAT_EXP_DMS;
            }
            set {
                this._STAT_EXP_DMS = value;
            }
        }
        public int STAT_GESP {
            get {
                return this._STAT_GESP;
            }
            set {
                this._STAT_GESP = value;
            }
        }
        public int FROM_MULTITIFF {
            get {
                return this._FROM_MULTITIFF;
            }
            set {
                this._FROM_MULTITIFF = value;
            }
        }
        public int HAS_ALL_DATA {
            get {
                return this._HAS_ALL_DATA;
            }
            set {
                this._HAS_ALL_DATA = value;
            }
        }
        public DateTime ERSTELLT {
            get {
                return this._ERSTELLT;
            }
            set {
                this._ERSTELLT = value;
            }
        }
        public string ERSTELLER {
            get {
                return this._ERSTELLER;
            }
            set {
                this._ERSTELLER = value;
            }
        }

        public int ERROR_FLAG {
            get {
                return this._ERROR_FLAG;
            }
            set {
                this._ERROR_FLAG = value;
            }
        }

        public int SIGNAL_STATE {
            get {
                return this._SIGNAL_STATE;
            }
            set {
                this._SIGNAL_STATE = value;
            }
        }

        public string ARCHIVID {
            get {
                return this._ARCHIVID;
            }
            set {
                this._ARCHIVID = value;
            }
        }
        public string ZIELARO {
            get {
                return this._ZIELARO;
            }
            set {
                this._ZIELARO = value;
            }
        }
        public string PROJEKTNR {
            get {
                return this._PROJEKTNR;
            }
            set {
                this._PROJEKTNR = value;
            }
        }
        public bool READ_ONLY {
            get {
                return this._READ_ONLY;
            }
            set {
                this._READ_ONLY = value;
            }
        }
        public string LOCKED {
            get {
                return this._LOCKED;
            }
            set {
                this._LOCKED = value;
            }
        }
        public DateTime? LOCK_TIME {
            get {
                return this._LOCK_TIME;
            }
            set {
                this._LOCK_TIME = value;
            }
        }
        public bool DOCFIX {
            get {
                return this._DOCFIX;
            }
            set {
                this._DOCFIX = value;
            }
        }

        /// <summary>
        /// Unlike the backing-field strings above, these auto-properties start as null, so code
        /// reading them from a fresh instance must handle null.
        /// </summary>
        public string WF_BEGIN_ARCHIVID { get; set; }

        public string WF_END_ARCHIVID { get; set; }

        public string WORKING_JOB_ID { get; set; }
        public string DUPL_ID { get; set; }
        public bool HAS_CHAIN { get; set; }
        public bool HAS_ERANNO { get; set; }
        public int GMI_UID { get; set; }
        /// <summary>
        /// Starts empty like the other backing-field strings; neither it nor ERSTELLER is derived
        /// from the other here.
        /// </summary>
        private string _Erstellername = string.Empty;
        public string Erstellername {
            get { return _Erstellername; }
            set { _Erstellername = value; }
        }
        public bool WF_HAS_USERNOTE { get; set; }
        private int _SEPA_STATE;
        public int SEPA_STATE {
            get { return this._SEPA_STATE; }
            set { this._SEPA_STATE = value; }
        }
        /// <summary>
        /// Reads default(DocContainerArt) until assigned.
        /// </summary>
        public DocContainerArt ART {
            get; set;
        }
        /// <summary>
        /// Nullable counts, so null means "not set" and stays distinct from a count of 0.
        /// </summary>
        public int? KositCountErr {
            get; set;
        }
        public int? KositCountWarn {
            get; set;
        }
        /// <summary>
        /// Null until assigned; no member of this class sets it.
        /// </summary>
        private CManageError _Error;
        public CManageError Error {
            get { return this._Error; }
            set { this._Error = value; }
        }
    }
}
