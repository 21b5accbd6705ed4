/*
 * Holds one deputy relationship as a mutable data object: a generated ID, short codes and names, a
 * deputy type, a deputy identifier and an optional validity window, plus an error slot from
 * IManageInfo. Every property reads and writes its backing field directly, without checks.
 * ToString turns a complete entry into a single display line, or into an empty string if the entry
 * is incomplete.
 */
using System;
using System.ComponentModel.Design;
using System.Data.Odbc;
using UAManagement;

namespace UAManagement.FENSAREX
{
    /// <summary>
    ///  Object-Repräsentation einer FENSAREX- Stellvertreterbeziehung
    /// </summary>
    public class CStellvertreterInfo : IManageInfo
    {
        /// <summary>
        /// The constructor sets this to a fresh GUID in format N, which is 32 hex digits without
        /// hyphens; the ID setter can replace it.
        /// </summary>
        private string m_sID = string.Empty;
        private string m_sKuerzel = string.Empty;
        private string m_sKuerzelFullname = string.Empty;
        private string m_sDescription = string.Empty;
        /// <summary>
        /// Null means no start is set; ToString yields an empty string whenever either date is
        /// null.
        /// </summary>
        private DateTime? m_dtBegin = null;
        private DateTime? m_dtEnd = null;
        /// <summary>
        /// Stays null until a caller assigns an error object.
        /// </summary>
        private CManageError _Error;
        /// <summary>
        /// Starts at NONE, so ToString prints "NONE" as the type when no type has been assigned.
        /// </summary>
        private StellvertreterTypes _stellvertreterTyp = StellvertreterTypes.NONE;
        /// <summary>
        /// Only a null or empty value here suppresses ToString output; the deputy name that gets
        /// printed comes from m_sFullname instead.
        /// </summary>
        private string m_sStellvertreterIdentifier = string.Empty;
        private string m_sFullname = string.Empty;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public CStellvertreterInfo()
        {
            // Erstelle Randomizer ID
            m_sID = Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Id : ID
        /// </summary>
        public string ID
        {
            get { return m_sID; }
            set { m_sID = value; }
        }

        /// <summary>
        /// GetterSetter für KUERZEL
        /// </summary>
        public string KUERZEL
        {
            get { return m_sKuerzel; }
            set { m_sKuerzel = value; }
        }

        /// <summary>
        /// GetterSetter für KuerzelFullname
        /// </summary>
        public string KuerzelFullname
        {
            get { return m_sKuerzelFullname; }
            set { m_sKuerzelFullname = value; }
        }

        /// <summary>
        /// GetterSetter für Description
        /// </summary>
        public string Description
        {
            get { return m_sDescription; }
            set { m_sDescription = value; }
        }

        /// <summary>
        /// GetterSetter für BeginDateTime
        /// </summary>
        public DateTime? BeginDateTime
        {
            get { return m_dtBegin; }
            set { m_dtBegin = value; }
        }

        /// <summary>
        /// GetterSetter für EndDateTime
        /// </summary>
        public DateTime? EndDateTime
        {
            get { return m_dtEnd; }
            set { m_dtEnd = value; }
        }

        /// <summary>
        /// GetterSetter für StellvertreterTyp
        /// </summary>
        public StellvertreterTypes StellvertreterTyp
        {
            get { return _stellvertreterTyp; }
            set { _stellvertreterTyp = value; }
        }

        /// <summary>
        /// GetterSetter für StellvertreterIdentifier
        /// </summary>
        public string StellvertreterIdentifier
        {
            get { return m_sStellvertreterIdentifier; }
            set { m_sStellvertreterIdentifier = value; }
        }

        /// <summary>
        /// Error- Klasseninstanz
        /// </summary>
        public CManageError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        /// <summary>
        /// Vollständiger Name des Stellvertreters
        /// Für bessere Darstellung im UniView
        /// </summary>
        public string StellvertreterFullname
        {
            get { return m_sFullname; }
            set { m_sFullname = value; }
        }

        /// <summary>
        /// ToString- Überladung
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // All three conditions must hold, so an entry with an identifier but only a begin date
            // still returns an empty string.
            if (string.IsNullOrEmpty(StellvertreterIdentifier) || this.BeginDateTime == null || this.EndDateTime == null)
                return string.Empty;

            // Dates use a two-digit day and month, a four-digit year and a 24-hour clock. The
            // fullname is printed even when it is empty, because only the identifier is checked.
            return string.Format("Typ : {0}  Stellvertreter : {1}  Beginn : {2}  Ende : {3}",
                this.StellvertreterTyp.ToString(),
                this.StellvertreterFullname,
                this.BeginDateTime.Value.ToString("dd.MM.yyyy HH:mm"),
                this.EndDateTime.Value.ToString("dd.MM.yyyy HH:mm"));
        }
    } // class
}  // namespace
