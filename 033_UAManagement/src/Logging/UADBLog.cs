/*
 * Holds the data of one log entry as it is built, with four free info fields that DBEventInfos can
 * supply together. Each entry gets a fresh GUID and the local time of its creation. Level, module
 * and type keep their NONE or UNDEFINED defaults until callers set them.
 */
using System;
using System.Data.Odbc;
using System.Reflection;

using UAManagement.Database;
using UAManagement.Jobs;
using UAManagement.Internal;
using UAManagement.Security;
using UAManagement.ArchivInfosystem;

namespace UAManagement.Logging
{
    public class DBEventInfos
    {
        public string INFO1
        { get; set; }
        public string INFO2
        { get; set; }
        public int INFO3
        { get; set; }
        public int INFO4
        { get; set; }
    }

    public class CDBLogEntry
    {
        /// <summary>
        /// Format N gives 32 lowercase hex digits without hyphens; the setter lets callers replace
        /// this ID.
        /// </summary>
        private string _sLogGUID = Guid.NewGuid().ToString("N");
        public string LogGUID
        {
            get { return _sLogGUID; }
            set { _sLogGUID = value; }
        }

        private string _sMessage = string.Empty;

        private Assembly _sAssembly;
        public Assembly Assembly
        {
            get { return _sAssembly; }
            set { _sAssembly = value; }
        }

        private UniarchModulInternal _Modul = UniarchModulInternal.NONE;

        private LogEntryType _logLevel = LogEntryType.NONE;
        public LogEntryType LogLevel
        {
            get { return _logLevel; }
            set { _logLevel = value; }
        }

        public DateTime SRV_DT
        {
            get;
            set;
        }

        /// <summary>
        /// Captured from the local clock when the entry is constructed; USR_DT has no setter, so
        /// unlike SRV_DT it cannot be changed later.
        /// </summary>
        private DateTime _dtLoggingTime = DateTime.Now;
        public DateTime USR_DT
        {
            get { return _dtLoggingTime; }
        }

        public string Message
        {
            get { return _sMessage; }
            set { _sMessage = value; }
        }

        public string BenKurzel
        {
            get;
            set;
        }

        public string BenName
        {
            get;
            set;
        }

        public string WinUsrName
        {
            get;
            set;
        }

        private PROT_ART _Art = PROT_ART.UNDEFINED;

        public PROT_ART Art
        {
            get { return _Art; }
            set { _Art = value; }
        }

        public UniarchModulInternal TORDALIOModul
        {
            get { return _Modul; }
            set { _Modul = value; }
        }

        public string INFO1
        { get; set; }

        public string INFO2
        { get; set; }

        public int INFO3
        { get; set; }

        public int INFO4
        { get; set; }

        /// <summary>
        /// Leaves Message empty and every INFO field at null or 0.
        /// </summary>
        public CDBLogEntry() { }

        public CDBLogEntry(string sMessage, DBEventInfos INFOs)
        {
            _sMessage = sMessage;

            // With null INFOs the INFO strings stay null and the ints stay 0; a null sMessage is
            // stored as null, not as an empty string.
            if (INFOs != null)
            {
                this.INFO1 = INFOs.INFO1;
                this.INFO2 = INFOs.INFO2;
                this.INFO3 = INFOs.INFO3;
                this.INFO4 = INFOs.INFO4;
            }
        }
    }
}
