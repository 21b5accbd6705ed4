/*
 * Provides text logging and database event logging. Text entries (LogEntry) go through an ILogger,
 * either ConsoleLogger or FileLogger. Event rows (CDBLogEntry) go through an IDBLogger;
 * CDBEventLogger turns each entry into a parameter list keyed by its GUID and hands it to
 * CDbFunctions over one ODBC connection. CLogger is a static front over a single CLoggerInst,
 * which holds both loggers. SetLogger and SetDbLogger must be called before writing, or the write
 * ends in an exception. CLoginLogger writes its login rows straight into SYS_LOGIN_LOGS over a
 * caller-supplied connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;

using System.Diagnostics;

using MimeKit;
using MailKit.Security;

using UAManagement.Helpers;

namespace UAManagement.Logging
{
    #region DBEventInfos
    /// <summary>
    /// Carries the four optional free-form event fields. CDBLogEntry's constructor copies them;
    /// when the instance is null, the entry keeps its own defaults: null strings and zero integers.
    /// </summary>
    public class DBEventInfos
    {
        public string INFO1 { get; set; }
        public string INFO2 { get; set; }
        public int INFO3 { get; set; } = 0;
        public int INFO4 { get; set; } = 0;
    }
    #endregion


    #region CDBLogEntry
    /// <summary>
    /// One row of the event table. The GUID and the client timestamp are fixed when the object is
    /// built. The GUID is a new 32-hex-digit string without hyphens ("N" format). USR_DT has no
    /// setter, so it records when the object was created, not when it was written.
    /// </summary>
    public class CDBLogEntry
    {
        #region Private Daten

        private string _sLogGUID = Guid.NewGuid().ToString("N");
        private string _sMessage = string.Empty;
        private UniarchModulInternal _Modul = UniarchModulInternal.NONE;
        private Assembly _sAssembly;
        private LogEntryType _logLevel = LogEntryType.NONE;
        #endregion



        #region Public Daten
        private DateTime _dtLoggingTime = DateTime.Now;
        private PROT_ART _Art = PROT_ART.UNDEFINED;
        #endregion
        #region Public Properties
        public string LogGUID { get { return _sLogGUID; } set { _sLogGUID = value; } }
        public Assembly Assembly { get { return _sAssembly; } set { _sAssembly = value; } }
        public LogEntryType LogLevel { get { return _logLevel; } set { _logLevel = value; } }
        public DateTime SRV_DT { get; set; }
        public DateTime USR_DT { get { return _dtLoggingTime; } }
        public string Message { get { return _sMessage; } set { _sMessage = value; } }

        /// <summary>
        /// When these are null or empty, CDBEventLogger stores the short name and name it was
        /// constructed with instead.
        /// </summary>
        public string BenKurzel { get; set; }
        public string BenName { get; set; }

        /// <summary>
        /// Written only when non-empty; CLoggerInst.WriteDBLogEntry fills it from
        /// Environment.UserName.
        /// </summary>
        public string WinUsrName { get; set; }
        public PROT_ART Art { get { return _Art; } set { _Art = value; } }
        public UniarchModulInternal TORDALIOModul { get { return _Modul; } set { _Modul = value; } }

        /// <summary>
        /// INFO1 and INFO2 are written only when non-empty and are cut to 255 characters. INFO3 and
        /// INFO4 are always written and are 0 when unset.
        /// </summary>
        public string INFO1 { get; set; }
        public string INFO2 { get; set; }
        public int INFO3 { get; set; } = 0;
        public int INFO4 { get; set; } = 0;
        #endregion
        public CDBLogEntry()
        {
        }

        /// <summary>
        /// A null INFOs is accepted and leaves the four info properties at their defaults.
        /// </summary>
        public CDBLogEntry(string sMessage, DBEventInfos INFOs)
        {
            _sMessage = sMessage;

            if (INFOs != null)
            {
                this.INFO1 = INFOs.INFO1;
                this.INFO2 = INFOs.INFO2;
                this.INFO3 = INFOs.INFO3;
                this.INFO4 = INFOs.INFO4;
            }
        }

    }
    #endregion

    #region CDBEventLogger
    /// <summary>
    /// Writes event rows over one ODBC connection that stays open between writes. If opening fails,
    /// the connection stays null and every later write is skipped without an error, so a bad
    /// connection string goes unnoticed by callers.
    /// </summary>
    public class CDBEventLogger : IDBLogger
    {
        #region Private Daten
        private string _sLogTableName = string.Empty;
        private string _sConnectionString = string.Empty;
        private System.Data.Odbc.OdbcConnection _conn;

        private string _sBenKuerzel = string.Empty;
        private string _sBenName = string.Empty;
        private UniarchModulInternal _modul = UniarchModulInternal.NONE;
        #endregion

        #region Konstruktor / Destruktor

        /// <summary>
        /// A null enModul keeps the module at NONE. The connection is opened right away, inside the
        /// constructor.
        /// </summary>
        public CDBEventLogger(string sConnectionString,
                              string sBenKuerzel, string sBenName, UniarchModulInternal? enModul)
        {
            _sLogTableName = "EVENTS2";
            _sConnectionString = sConnectionString;
            _sBenKuerzel = sBenKuerzel;
            _sBenName = sBenName;
            if (enModul.HasValue)
            {
                _modul = enModul.Value;
            }
            InitConnection();
        }

        /// <summary>
        /// Uses "SYS" and "System" as the fallback user short name and name, and leaves the module
        /// at NONE.
        /// </summary>
        public CDBEventLogger(string sConnectionString)
        {

            _sLogTableName = "EVENTS2";
            _sConnectionString = sConnectionString;

            _sBenKuerzel = "SYS";
            _sBenName = "System";
            InitConnection();
        }
        #endregion

        #region Private Methoden


        /// <summary>
        /// Füllt das UniArch internes Beschreibungsfeld für Event-Art
        /// </summary>
        public static CManageError CreateEventArtDescriptionTabele(System.Data.Odbc.OdbcConnection conn, Dralalio.Context.DBType enDbType)
        {
            // Parameter 
            string sTableName = // Für feste Descripion-Tabellen wird folgende Namenskonvention verwendet
                                  // Namen der Tabelle der Beschreibungsfeldern:
                                  // ReferedTableName + Suffix
                                  // EVENT_ART_DESCRIP
                "EVENT_ART_DESCRIP";

            // The members of the PROT_ART enum define what the table holds.
            // CDbFunctions.CreateDescriptionTabeleFromEnum does the creation and filling, and its
            // CManageError result is returned unchanged.
            return CDbFunctions.CreateDescriptionTabeleFromEnum(typeof(PROT_ART), sTableName, conn, enDbType);
        }

        /// <summary>
        /// Füllt das UniArch internes Beschreibungsfeld für Event-Modul
        /// </summary>
        public static CManageError CreateEventModulDescriptionTabele(System.Data.Odbc.OdbcConnection conn, Dralalio.Context.DBType enDbType)
        {
            // Parameter 
            string sTableName = // Für feste Descripion-Tabellen wird folgende Namenskonvention verwendet
                                  // Namen der Tabelle der Beschreibungsfeldern:
                                  // ReferedTableName + Suffix
                                  // EVENT_MODUL_DESCRIP
                "EVENT_MODUL_DESCRIP";


            // Same approach as the event-type table, built from the UniarchModulInternal enum
            // whose values fill MODUL_ID.
            return CDbFunctions.CreateDescriptionTabeleFromEnum(typeof(UniarchModulInternal), sTableName, conn, enDbType);
        }


        /// <summary>
        /// Füllt das UniArch internes Beschreibungsfeld für EVENTLEVEL_ID
        /// </summary>
        public static CManageError CreateEventLevelDescriptionTabele(System.Data.Odbc.OdbcConnection conn, Dralalio.Context.DBType enDbType)
        {
            // Parameter 
            string sTableName = // Für feste Descripion-Tabellen wird folgende Namenskonvention verwendet
                                  // Namen der Tabelle der Beschreibungsfeldern:
                                  // ReferedTableName + Suffix
                                  // EVENT_LEVEL_DESCRIP
                "EVENT_LEVEL_DESCRIP";


            // Built from LogEntryType, the enum whose values fill EVENTLEVEL_ID.
            return CDbFunctions.CreateDescriptionTabeleFromEnum(typeof(LogEntryType), sTableName, conn, enDbType);
        }
        #endregion
        #region IDBLogger-Interface-Members

        /// <summary>
        /// Initialisert eine neue DB-Logger-Verbindung mit übergebenen Connection-String und öffnet diese
        /// </summary>
        /// <param name="sConnectionString">Kompletter Verbindungsstring für Aufbau DB-Connection</param>
        public void InitNewConnectionAndOpen(string sConnectionString)
        {
            // A null or empty string does nothing and keeps the current connection, open or not.
            if (string.IsNullOrEmpty(sConnectionString))
            {
                return;
            }

            // The existing connection is closed before reopening, so even an unchanged connection
            // string yields a new OdbcConnection object.
            CloseConnection();

            #region Ggf. verwendete Verbindung austauschen
            if (_sConnectionString != sConnectionString)
            {
                CloseConnection();
                _sConnectionString = sConnectionString;
            }
            #endregion

            InitConnection();
        }

        /// <summary>
        /// Creates and opens a connection from _sConnectionString. Any exception from construction
        /// or Open sets _conn to null, which WriteDBLogEntry treats as "no logging". An empty
        /// string leaves _conn as it was.
        /// </summary>
        private void InitConnection()
        {
            if (!string.IsNullOrEmpty(_sConnectionString))
            {
                try
                {
                    _conn = new System.Data.Odbc.OdbcConnection(_sConnectionString);
                    _conn.Open();
                }
                catch (Exception)
                {
                    _conn = null;
                }
            }

        }

        public void WriteDBLogEntry(CDBLogEntry dble)
        {
            // An entry, a non-null connection and a table name are all required; otherwise the
            // entry is dropped without notice.
            if (dble != null && _conn != null && !string.IsNullOrEmpty(_sLogTableName))
            {
                // Neuen Log-Eintrag-Hinzufügen
                CDbFunctions.SQL_PARA[] PKS = new CDbFunctions.SQL_PARA[1] { new CDbFunctions.SQL_PARA("GU_ID", dble.LogGUID) };
                // The GUID goes both into PKS as the key and into the value list as a column, so
                // InsertOrUpdateTable can match on it. Writing the same entry object twice passes
                // the same key both times.
                List<CDbFunctions.SQL_PARA> PARAs = new List<CDbFunctions.SQL_PARA>();
                PARAs.Add(new CDbFunctions.SQL_PARA("GU_ID", dble.LogGUID));
                PARAs.Add(new CDbFunctions.SQL_PARA("USR_DT", dble.USR_DT));
                // Example: an entry with an empty BenKurzel, written by a logger built with the
                // one-argument constructor, stores "SYS".
                PARAs.Add(new CDbFunctions.SQL_PARA("BEN_KUERZEL", string.IsNullOrEmpty(dble.BenKurzel) ? _sBenKuerzel : dble.BenKurzel));
                PARAs.Add(new CDbFunctions.SQL_PARA("BEN_NAME", string.IsNullOrEmpty(dble.BenName) ? _sBenName : dble.BenName));


                // Optional columns are left out of the parameter list rather than passed with an
                // empty value.
                if (!string.IsNullOrEmpty(dble.WinUsrName))
                {
                    PARAs.Add(new CDbFunctions.SQL_PARA("WIN_USRNAME", dble.WinUsrName));
                }

                #region ASSEMBLY
                // ASSEMBLY
                if (!string.IsNullOrEmpty(dble.Assembly.FullName))
                {
                    // Assembly must be set before writing, because its FullName is read directly.
                    // A 300-character name is stored as its first 255 characters.
                    PARAs.Add(new CDbFunctions.SQL_PARA("ASSEMBLYNAME", dble.Assembly.FullName.Length > 255 ? dble.Assembly.FullName.Substring(0, 255) : dble.Assembly.FullName));
                }
                #endregion

                // MODUL_ID
                PARAs.Add(new CDbFunctions.SQL_PARA("MODUL_ID", dble.TORDALIOModul));

                // The module, event type and level are always written as enum values. They are the
                // same three enum types the static description-table helpers above are built from.
                PARAs.Add(new CDbFunctions.SQL_PARA("ART_ID", dble.Art));

                // LEVEL
                PARAs.Add(new CDbFunctions.SQL_PARA("EVENTLEVEL_ID", dble.LogLevel));


                #region EVENTDATA
                if (!string.IsNullOrEmpty(dble.Message))
                {
                    // Same 255-character cut as the assembly name. An empty message leaves
                    // EVENTDATA out entirely.
                    PARAs.Add(new CDbFunctions.SQL_PARA("EVENTDATA", dble.Message.Length > 255 ? dble.Message.Substring(0, 255) : dble.Message));
                }
                #endregion

                #region INFO1
                if (!string.IsNullOrEmpty(dble.INFO1))
                {
                    PARAs.Add(new CDbFunctions.SQL_PARA("INFO1", dble.INFO1.Length > 255 ? dble.INFO1.Substring(0, 255) : dble.INFO1));
                }
                #endregion

                #region INFO2
                if (!string.IsNullOrEmpty(dble.INFO2))
                {
                    PARAs.Add(new CDbFunctions.SQL_PARA("INFO2", dble.INFO2.Length > 255 ? dble.INFO2.Substring(0, 255) : dble.INFO2));
                }
                #endregion

                // INFO3
                PARAs.Add(new CDbFunctions.SQL_PARA("INFO3", dble.INFO3));

                // INFO4
                PARAs.Add(new CDbFunctions.SQL_PARA("INFO4", dble.INFO4));


                CDbFunctions.SQL_PARA[] actPARAs = PARAs.ToArray();

                // The SQL itself is built and executed inside CDbFunctions, over the connection
                // this instance holds.
                CDbFunctions.InsertOrUpdateTable(_sLogTableName, PKS, actPARAs, _conn);

            }

        }

        /// <summary>
        /// Closes only when the state is not already Closed, and leaves _conn set. Only
        /// InitNewConnectionAndOpen creates and opens a new connection afterwards.
        /// </summary>
        public void CloseConnection()
        {
            if (_conn != null && (_conn.State != ConnectionState.Closed))
            {
                _conn.Close();
            }
        }
        #endregion
    }


    #endregion

    #region CAutoMailProperties
    /// <summary>
    /// Passing an instance to CLoggerInst.WriteLogEntry makes an error e-mail possible. sEMailFrom
    /// is given to the mail call twice, as its first and its last argument, and sProductName goes
    /// with the message.
    /// </summary>
    public class CAutoMailProperties
    {
        public UAManagement.Server.SMTPSettingsInfo smtpSettingsInfo { get; set; }
        public String sEMailFrom { get; set; }
        public String sProductName { get; set; }

    }
    #endregion

    #region LogEntry
    /// <summary>
    /// Text entry for ILogger implementations. LoggingTime defaults to the moment of construction
    /// but, unlike CDBLogEntry.USR_DT, can be overwritten.
    /// </summary>
    public class LogEntry
    {
        private Assembly _sAssembly;
        private LogEntryType _logType = LogEntryType.NONE;
        private DateTime _dtLoggingTime = DateTime.Now;
        private string _sMessage = string.Empty;

        public LogEntry(string sMessage)
        {
            _sMessage = sMessage;
        }

        public Assembly Assembly { get { return _sAssembly; } set { _sAssembly = value; } }
        public LogEntryType LogType { get { return _logType; } set { _logType = value; } }
        public DateTime LoggingTime { get { return _dtLoggingTime; } set { _dtLoggingTime = value; } }
        public string Message { get { return _sMessage; } set { _sMessage = value; } }
    }
    #endregion


    #region CLoggerInst

    /// <summary>
    /// Holds one text logger and one DB logger. Each write locks on the logger object it uses, so
    /// writes through a shared logger are serialized even across several holders.
    /// </summary>
    public sealed class CLoggerInst
    {
        #region Private Daten

        private ILogger _logger;

        private IDBLogger _dbLogger;
        #endregion
        #region Public Properties

        public ILogger Logger
        {
            get { return _logger; }
        }

        /// <summary>
        /// Both flags only report whether a logger object is set, not whether its output or
        /// connection works.
        /// </summary>
        public bool IsLoggerInitialized
        {
            get { return (_logger != null); }
        }

        public bool IsDBLoggerInitialized
        {
            get { return (_dbLogger != null); }
        }

        #endregion
        #region Öffentliche Methoden

        public void SetLogger(ILogger logger)
        {
            _logger = logger;
        }

        public void SetDbLogger(IDBLogger dbLogger)
        {
            _dbLogger = dbLogger;
        }

        /// <summary>
        /// Records the calling assembly. When reached through CLogger.WriteLogEntry, the calling
        /// method is CLogger in this same assembly, so this assembly is the one recorded.
        /// </summary>
        public void WriteLogEntry(LogEntryType typ, string meldung, CAutoMailProperties autoMailProperties = null)
        {
            LogEntry le = new LogEntry(meldung);
            le.Assembly = Assembly.GetCallingAssembly();
            le.LogType = typ;
            WriteLogEntry(le, autoMailProperties);
        }

        /// <summary>
        /// An e-mail is sent only when all three conditions hold: mail properties are given, the
        /// logger's product name starts with one of the two checked prefixes, and the entry is an
        /// ERROR. Example: a WARNING with mail properties is only logged. The text entry is written
        /// afterwards either way.
        /// </summary>
        public void WriteLogEntry(LogEntry le, CAutoMailProperties autoMailProperties = null)
        {
            lock (_logger)
            {
                if (autoMailProperties != null)
                {
                    if (_logger.ProductName.StartsWith("FIX_JobServer") ||
                            _logger.ProductName.StartsWith("JobServer"))
                    {
                        if (le.LogType == LogEntryType.ERROR)
                        {
                            BoolResult boolRes = UAManagement.Email.StandardSMTPMail.Send(autoMailProperties.sEMailFrom,
                                    autoMailProperties.sProductName, le.Message,
                                    autoMailProperties.smtpSettingsInfo,
                                    autoMailProperties.sEMailFrom);
                            // A failed send with an error object is reported as a WARNING through
                            // the logger LogPool returns for ProductName.FIX_ApproveServer, not
                            // through this instance. The original entry is still written below.
                            if (!boolRes.Result && boolRes.Error != null)
                            {
                                LogPool.Get(ProductName.FIX_ApproveServer).WriteLogEntry(LogEntryType.WARNING, string.Format("Fehler beim Senden der Benachrichtigungs-E-Mail an {0}\n\nMeldung : {1}", autoMailProperties.sEMailFrom, boolRes.Error.ErrorMsg));
                            }
                        }
                    }
                }


                if (_logger != null)
                {
                    _logger.WriteLogEntry(le);
                }
                else
                {
                    throw (new Exception("Spezifizierter Logger ist nicht gesetzt."));
                }

            }
        }

        /// <summary>
        /// A null enModul keeps NONE. The Windows user name is the current process user. Empty
        /// short name or name values are replaced by CDBEventLogger's own defaults.
        /// </summary>
        public void WriteDBLogEntry(LogEntryType entryType,
                                    UniarchModulInternal? enModul,
                                    string sBenKuerzel,
                                    string sBenName,
                                    PROT_ART enArt,
                                    string sMessage,
                                    DBEventInfos Infos)
        {
            lock (_dbLogger)
            {
                CDBLogEntry le = new CDBLogEntry(sMessage, Infos);
                le.Assembly = Assembly.GetCallingAssembly();
                le.LogLevel = entryType;
                if (enModul.HasValue)
                {
                    le.TORDALIOModul = enModul.Value;
                }
                le.BenKurzel = sBenKuerzel;
                le.BenName = sBenName;
                le.Art = enArt;
                le.WinUsrName = Environment.UserName;

                if (_dbLogger != null)
                {
                    _dbLogger.WriteDBLogEntry(le);
                }
                else
                {
                    throw (new Exception("Spezifizierter DBlogger ist nicht gesetzt."));
                }

            }
        }


        /// <summary>
        /// Beendet die Logger-Verbindung
        /// </summary>
        public void CloseDBLogger()
        {
            // Returns early when no DB logger is set, so the lock below is never taken on null;
            // the check is repeated inside the lock.
            if (_dbLogger == null)
            {
                return;
            }
            lock (_dbLogger)
            {
                if (_dbLogger != null)
                {
                    _dbLogger.CloseConnection();
                }
            }
        }


        #endregion
    }
    #endregion
    #region CLogger

    /// <summary>
    /// Static front over one CLoggerInst created at type initialization. Every member locks that
    /// instance, so text writes, DB writes and closing are serialized with one another. A slow DB
    /// insert therefore holds up other threads' logging until it finishes.
    /// </summary>
    public sealed class CLogger
    {
        #region Private Daten
        private static readonly CLoggerInst _instanz = new CLoggerInst();
        #endregion

        #region Public Properties
        public static bool IsLoggerInitialized
        {
            get { lock (_instanz) { return _instanz.IsLoggerInitialized; } }
        }

        public static bool IsDBLoggerInitialized
        {
            get { lock (_instanz) { return _instanz.IsDBLoggerInitialized; } }
        }
        #endregion

        #region Öffentliche Methoden
        public static void SetLogger(ILogger logger)
        {
            lock (_instanz)
            {
                _instanz.SetLogger(logger);
            }
        }
        public static void SetDbLogger(IDBLogger dbLogger)
        {
            lock (_instanz)
            {
                _instanz.SetDbLogger(dbLogger);
            }
        }
        /// <summary>
        /// No mail properties are passed here, so CLoggerInst's e-mail path is never taken through
        /// this front.
        /// </summary>
        public static void WriteLogEntry(LogEntryType typ, string meldung)
        {
            lock (_instanz)
            {
                if (_instanz == null)
                {
                    return;
                }
                _instanz.WriteLogEntry(typ, meldung);
            }

        }

        /// <summary>
        /// Infos may be omitted; the info columns then keep their defaults.
        /// </summary>
        public static void WriteDBLogEntry(LogEntryType entryType,
                                           UniarchModulInternal? enModul,
                                           string sBenKuerzel,
                                           string sBenName,
                                           PROT_ART enArt,
                                           string sMessage,
                                           DBEventInfos Infos = null)
        {
            lock (_instanz)
            {
                if (_instanz == null)
                {
                    return;
                }
                _instanz.WriteDBLogEntry(entryType, enModul, sBenKuerzel, sBenName, enArt, sMessage, Infos);
            }
        }

        /// <summary>
        /// Beendet die Logger-Verbindung
        /// </summary>
        public static void CloseDBLogger()
        {
            lock (_instanz)
            {
                if (_instanz == null)
                {
                    return;
                }
                _instanz.CloseDBLogger();
            }
        }
        #endregion
    }
    #endregion

    #region ConsoleLogger
    /// <summary>
    /// Colors each line by level and resets to gray afterwards. The lock is per instance.
    /// ProductName is empty, so CLoggerInst's prefix check never matches and no error mail is sent
    /// through this logger.
    /// </summary>
    public class ConsoleLogger : ILogger
    {
        #region Private Daten
        private readonly object _ConsoleLockObject = new Object();
        #endregion

        #region Konstruktor / Destruktor
        public ConsoleLogger()
        {
        }
        #endregion

        #region ILogger-Interface-Members
        public string ProductName
        {
            get
            {
                return ("");
            }
        }

        public void WriteLogEntry(LogEntry le)
        {
            lock (_ConsoleLockObject)
            {
                // A level matched by no case leaves the color unchanged, which is gray after any
                // earlier write.
                switch (le.LogType)
                {
                    case LogEntryType.SUCCESS:
                        Console.ForegroundColor = ConsoleColor.White;
                        break;
                    case LogEntryType.ERROR:
                        Console.ForegroundColor = ConsoleColor.Red;
                        break;
                    case LogEntryType.WARNING:
                        Console.ForegroundColor = ConsoleColor.Yellow;
                        break;
                    case LogEntryType.INFO:
                        Console.ForegroundColor = ConsoleColor.Gray;
                        break;
                    case LogEntryType.NONE:
                        Console.ForegroundColor = ConsoleColor.Gray;
                        break;
                }
                // Format is "assembly full name - message - time". Assembly must be set on the
                // entry.
                Console.WriteLine(string.Format("{0} - {1} - {2}", le.Assembly.FullName, le.Message, le.LoggingTime.ToString()));
                Console.ForegroundColor = ConsoleColor.Gray;
            }
        }

        #endregion
    }
    #endregion

    #region CFileLogger
    /// <summary>
    /// Writes one text file per product name. The directory is created when missing. Unless the
    /// product name starts with "FIX_", an existing file is deleted on construction, so those
    /// products start fresh with each new instance while "FIX_" products keep adding to the same
    /// file.
    /// </summary>
    public class FileLogger : ILogger
    {
        #region Private Daten
        private string _sLogfile = string.Empty;
        private string _sProductName = string.Empty;

        #endregion

        #region Konstruktor / Destruktor
        public FileLogger(string sProductName)
        {
            string sLogRootPath = GetLogRootPath();

            _sProductName = sProductName;


            if (!(Directory.Exists(sLogRootPath)))
            {
                Directory.CreateDirectory(sLogRootPath);
            }
            // Example: product "Demo" gives the file "Demo_Logfile.txt" in the shared log folder.
            // Here the parts are joined with a literal backslash; the other constructor uses
            // Path.Combine.
            _sLogfile = string.Format("{0}\\{1}", sLogRootPath, CreateLogFileNameByProductName(sProductName));


            if (!sProductName.StartsWith("FIX_"))
            {
                DeleteFile();
            }
        }

        public FileLogger(string sProductName, string sLogDir)
        {
            string sLogRootPath = sLogDir;

            _sProductName = sProductName;

            if (!(Directory.Exists(sLogRootPath)))
            {
                Directory.CreateDirectory(sLogRootPath);
            }
            _sLogfile = Path.Combine(sLogDir, CreateLogFileNameByProductName(sProductName));

            if (!sProductName.StartsWith("FIX_"))
            {
                DeleteFile();
            }
        }
        #endregion

        #region Statische Methoden

        /// <summary>
        /// Erstellt anhand des ProductName den Namen du Log-Datei
        /// </summary>
        /// <param name="pordName">Name des Produkts</param>
        /// <returns>Name der Log-Datei</returns>
        public static string CreateLogFileNameByProductName(string pordName)
        {
            // Example: "Demo" becomes "Demo_Logfile.txt". The caller's constructor joins it with
            // the directory.
            return (string.Format("{0}_Logfile.txt", pordName));
        }

        public static string GetLogRootPath()
        {
            // Lies under the common application data folder, so every user on the machine writes
            // to the same log directory.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TORDALIO");
        }


        #endregion
        #region Private Methoden

        private void DeleteFile()
        {
            if (File.Exists(_sLogfile))
            {
                File.Delete(_sLogfile);
            }
        }
        #endregion
        #region ILogger-Interface-Members
        public string LogFilePath 
        { 
            get { return (_sLogfile); } 
        }
        
        public string ProductName 
        { 
            get { return (_sProductName); } 
        }

        public void WriteLogEntry(LogEntry le)
        {
            // The lock serializes writes through this instance. FileShare.Write lets other writers
            // open the file for writing at the same time. The file is opened and closed on each
            // call, so it stays free between writes.
            lock (this)
            {
                StreamWriter sw = new System.IO.StreamWriter(new FileStream(_sLogfile, FileMode.Append, FileAccess.Write, FileShare.Write));
                sw.WriteLine("======================================================================");
                // Timestamp is day.month.year with 24-hour time and milliseconds; a separator line
                // comes before each entry.
                sw.WriteLine("Datum : {0}", le.LoggingTime.ToString("dd.MM.yyyy HH:mm:ss.fff"));
                sw.WriteLine("LogTyp : {0}", le.LogType);
                // Message must not be null. Bare "\n" breaks are turned into Environment.NewLine
                // before writing.
                sw.Write(le.Message.Replace("\n", Environment.NewLine) + Environment.NewLine);

                sw.Flush();
                sw.Close();
            }
        }
        #endregion
    }
    #endregion

    #region CTrace


    /// <summary>
    /// Setters are internal, so code outside this assembly can only read a TraceInfo after
    /// construction.
    /// </summary>
    public class TraceInfo
    {
        public String Filename { get; internal set; }

        public int LineNumber { get; internal set; }

        public String ClassName { get; internal set; }

        public String MethodName { get; internal set; }

        public TraceInfo(String sFilename, int nLineNumber, String sClassName, String sMethodName)
        {
            this.Filename = sFilename;
            this.LineNumber = nLineNumber;
            this.ClassName = sClassName;
            this.MethodName = sMethodName;
        }
    }
    #endregion

    #region LoginLogger
    /// <summary>
    /// Inserts one login row. An unopened connection is opened first. The server time is a SQL
    /// function put into the statement text, GETDATE() for MSSQL and NOW() for every other type;
    /// all other values are positional ODBC parameters. Any exception is swallowed, so login
    /// logging never interrupts the caller, and the connection is left open.
    /// </summary>
    public static class CLoginLogger
    {
        public static void WriteDBLogEntry(ACTIVITY activity, string sUser, string clientHost, UniarchModulInternal modul,
                                           System.Data.Odbc.OdbcConnection conn, Dralalio.Context.DBType dbType, string sInfo = "",
                                           string sDeepLinkID = "")
        {
            try
            {

                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }

                string sServerTime = string.Empty;
                if (dbType == Dralalio.Context.DBType.MSSQL)
                {
                    sServerTime = "GETDATE()";
                }
                else
                {
                    sServerTime = "NOW()";
                }

                System.Data.Odbc.OdbcCommand ecmd = new System.Data.Odbc.OdbcCommand(string.Format("insert into SYS_LOGIN_LOGS(SERVER_TIME,CLIENT_TIME,ART_ID,USER_ID, CLIENT, MODUL_ID, INFO, DEEP_LINK_ID) VALUES({0},?,?,?,?,?,?,?)", sServerTime), conn);
                // ODBC binds by position, so the order here must match the question marks:
                // CLIENT_TIME, ART_ID, USER_ID, CLIENT, MODUL_ID, INFO, DEEP_LINK_ID. Null strings
                // are stored as empty strings.
                ecmd.Parameters.AddWithValue("", DateTime.Now);
                ecmd.Parameters.AddWithValue("", activity);
                ecmd.Parameters.AddWithValue("", sUser ?? "");
                ecmd.Parameters.AddWithValue("", clientHost ?? "");
                ecmd.Parameters.AddWithValue("", modul);
                ecmd.Parameters.AddWithValue("", sInfo ?? "");
                ecmd.Parameters.AddWithValue("", sDeepLinkID ?? "");
                ecmd.ExecuteNonQuery();
            }
            catch { }
        }
    }
    #endregion

    #region CLoginLogRecord
    /// <summary>
    /// Adds the login details to a text entry; sInfo becomes the Message, so the default null
    /// leaves Message null instead of empty.
    /// </summary>
    public class LoginLogEntry : LogEntry
    {
        private string _User;
        private string _ClientHost;
        private UniarchModulInternal _Modul;
        private ACTIVITY _Activity;
        #region Public Properties
        public string User { get { return _User; } set { _User = value; } }
        public string ClientHost { get { return _ClientHost; } set { _ClientHost = value; } }
        public UniarchModulInternal Modul { get { return _Modul; } set { _Modul = value; } }
        public ACTIVITY Activity { get { return _Activity; } set { _Activity = value; } }
        #endregion
        public LoginLogEntry(ACTIVITY activity, string sUser, string clientHost, UniarchModulInternal modul,
                             string sInfo = null) : base(sInfo)
        {
            _User = sUser;
            _ClientHost = clientHost;
            _Modul = modul;
            _Activity = activity;
        }
    }
    #endregion
}
