/*
 * Defines the types exchanged by the substitution code: the TYP enum, the per-row
 * CStellvertreterInfo with its display names, a container that pairs an array of those with an
 * error, and a plain set of permission flags. Each class implements IManageInfo by exposing an
 * Error property.
 */
using System;
namespace UAManagement.FENSAREX
{

    /// <summary>
    /// Stored in the TYP column as its integer value and cast back when rows are read.
    /// </summary>
    public enum StellvertreterTypes
    {
        NONE = 0,
        BENUTZER = 1,
        GRUPPE = 2
    }
    public class CStellvertreterInfo : IManageInfo
    {
        CManageError _Error = null;
        private string m_sID = string.Empty;
        private string m_sKuerzel = string.Empty;
        private string m_sKuerzelFullname = string.Empty;
        private string m_sDescription = string.Empty ;
        private DateTime? m_dtBegin = null;
        private DateTime? m_dtEnd = null;
        private StellvertreterTypes _stellvertreterTyp = StellvertreterTypes.NONE;
        private string m_sStellvertreterIdentifier = string.Empty;
        private string m_sFullname = string.Empty;
        /// <summary>
        /// Every new instance gets a fresh 32-character hex GUID as its ID, so Create works without
        /// the caller setting one; the reader methods overwrite it with the stored ID.
        /// </summary>
        public CStellvertreterInfo() { m_sID = Guid.NewGuid().ToString("N"); }
        public string ID { set { m_sID = value; } get { return m_sID; } }
        public string KUERZEL { set { m_sKuerzel = value; } get { return m_sKuerzel; } }
        public string KuerzelFullname { set { m_sKuerzelFullname = value; } get { return m_sKuerzelFullname; } }
        public string Description { set { m_sDescription = value; } get { return m_sDescription; } }
        /// <summary>
        /// Nullable, so an unfilled entry can be told apart; the traversal code reads Value and
        /// needs both dates set.
        /// </summary>
        public DateTime? BeginDateTime { set { m_dtBegin = value; } get { return m_dtBegin; } }
        public DateTime? EndDateTime { set { m_dtEnd = value; } get { return m_dtEnd; } }
        public StellvertreterTypes StellvertreterTyp { set { _stellvertreterTyp = value; } get { return _stellvertreterTyp; } }
        public string StellvertreterIdentifier { set { m_sStellvertreterIdentifier = value; } get { return m_sStellvertreterIdentifier; } }

        public CManageError Error { set { _Error = value; } get { return _Error; } }
        public string StellvertreterFullname { set { m_sFullname = value; } get { return m_sFullname; } }
        public override string ToString()
        {
            // Returns an empty string unless the identifier and both dates are set. Otherwise it
            // shows the type, StellvertreterFullname (empty until a name initializer fills it) and
            // both dates in dd.MM.yyyy HH:mm format.
            if (string.IsNullOrEmpty(StellvertreterIdentifier) || !BeginDateTime.HasValue || !EndDateTime.HasValue) return string.Empty;
            return String.Format("Typ : {0}  Stellvertreter : {1}  Beginn : {2}  Ende : {3}",
                StellvertreterTyp, StellvertreterFullname, BeginDateTime.Value.ToString("dd.MM.yyyy HH:mm"), EndDateTime.Value.ToString("dd.MM.yyyy HH:mm"));
        }
    }
    /// <summary>
    /// Holds only auto-properties: every flag starts false and Error starts null.
    /// </summary>
    public class GlobaleRechteInfo : IManageInfo
    {
        public bool CanStartUnides { set; get; }
        public bool CanStartUnicapture { set; get; }
        public bool CanStartUniView { set; get; }
        public bool CanStartArchivManager { set; get; }
        public bool CanStartBenutzerManager { set; get; }
        public bool CanExport { set; get; }
        public bool CanPrint { set; get; }
        public bool CanEdit { set; get; }
        public bool CanImportDorrinex { set; get; }
        public bool CanDmsExport { set; get; }
        public bool CanSendAsEMail { set; get; }
        public bool CanStartWebUnides { set; get; }
        public bool CanStartWebUnicapture { set; get; }
        public bool CanStartWebUniView { set; get; }
        public bool CanStartWebVerwaltung { set; get; }
        public bool CanStartWebWorkflow { set; get; }
        public CManageError Error { set; get; }
    }
    /// <summary>
    /// StellvertreterInfo stays null until assigned, which the reader methods skip when they return
    /// early on an error.
    /// </summary>
    public class CStellvertreterInfos:IManageInfo
    {
        CManageError _Error=null;
        public CStellvertreterInfo[] StellvertreterInfo { set; get; }
        public CManageError Error { set { _Error = value; } get { return _Error; } }
    }
}
