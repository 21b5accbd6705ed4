/*
 * Routes log calls to a text logger (ILogger) and a database logger (IDBLogger) held by a
 * CLoggerInst, which stamps each entry with the calling assembly and other context before passing
 * it on. CLogger wraps one static CLoggerInst so code can log without holding an instance; LogPool
 * keeps further instances per product. The matching logger must be set through SetLogger or
 * SetDbLogger before writing, or the write methods throw.
 */
using System;
using System.Reflection;

namespace UAManagement.Logging
{
    /// <summary>
    /// Logging Klasse mit DB und Datei-Ziel
    /// </summary>
    public sealed class CLoggerInst
    {
        /// <summary>
        /// Both loggers stay null until their setters are called; a later call replaces the
        /// previous logger without closing it.
        /// </summary>
        private ILogger _logger;
        private IDBLogger _dbLogger;

        /// <summary>
        /// Zu verwendenden Logger festlegen
        /// </summary>
        /// <param name="logger">Logger (DB oder Datei)</param>
        public void SetLogger(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Zu verwendenden DBLogger festlegen
        /// </summary>
        /// <param name="dbLogger">DBLogger</param>
        public void SetDbLogger(IDBLogger dbLogger)
        {
            _dbLogger = dbLogger;
        }

        /// <summary>
        /// Logger mit Log-Eintrag beschreiben
        /// </summary>
        /// <param name="typ">LogEntryType (Error,..)</param>
        /// <param name="meldung">Logmeldung</param>
        public void WriteLogEntry(LogEntryType typ, string meldung)
        {
            LogEntry le = new LogEntry(meldung);
            // GetCallingAssembly names the assembly of the method that called this one, so entries
            // written through the static CLogger wrapper carry the wrapper's assembly.
            le.Assembly = Assembly.GetCallingAssembly();
            le.LogType = typ;
            
            // A missing logger is an error here, not a silent skip.
            if (_logger != null) { _logger.WriteLogEntry(le); }
            else throw new Exception("Spezifizierter Logger ist nicht gesetzt.");
        }

        /// <summary>
        /// DBLogger mit Log-Eintrag beschreiben
        /// </summary>
        public void WriteDBLogEntry(LogEntryType entryType, UniarchModulInternal? enModul, string sBenKuerzel, string sBenName, PROT_ART enArt, string sMessage, DBEventInfos Infos)
        {
            CDBLogEntry le = new CDBLogEntry(sMessage, Infos);
            le.Assembly = Assembly.GetCallingAssembly();
            le.LogLevel = entryType;
            
            // A null module leaves TORDALIOModul as CDBLogEntry set it.
            if(enModul != null) { le.TORDALIOModul = enModul.Value; }
            le.BenKurzel = sBenKuerzel;
            le.BenName = sBenName;
            le.Art = enArt;
            
            // The process's user name is recorded for every DB entry; empty user fields above are
            // filled from CDBEventLogger's defaults when that is the DB logger.
            le.WinUsrName = System.Environment.UserName;

            if (_dbLogger != null) { _dbLogger.WriteDBLogEntry(le); }
            else throw new Exception("Spezifizierter DBlogger ist nicht gesetzt.");
        }

        /// <summary>
        /// Schließt die Verbindung zum Logger.
        /// </summary>
        public void CloseDBLogger()
        {
            // Does nothing when no DB logger is set, unlike the write methods, which throw.
            if (_dbLogger != null) { _dbLogger.CloseConnection(); }
        }



    }


    public sealed class CLogger
    {
        /// <summary>
        /// Created when the class is initialized and never reassigned, so the null checks in the
        /// wrappers never return early.
        /// </summary>
        private static readonly CLoggerInst _instanz = new CLoggerInst();

        public static void SetLogger(ILogger logger) { _instanz.SetLogger(logger); }

        public static void SetDbLogger(IDBLogger dbLogger)
        {
            _instanz.SetDbLogger(dbLogger);
        }

        public static void WriteLogEntry(LogEntryType typ, string meldung)
        {
            if (_instanz == null) return;
            _instanz.WriteLogEntry(typ, meldung);
        }

        public static void WriteDBLogEntry(LogEntryType entryType, UniarchModulInternal? enModul, string sBenKuerzel, string sBenName, PROT_ART enArt, string sMessage, DBEventInfos Infos)
        {
            if (_instanz == null) { return; }
            _instanz.WriteDBLogEntry(entryType, enModul,sBenKuerzel,sBenName,enArt,sMessage,Infos);
        }

        public static void CloseDBLogger()
        {
            if (_instanz == null) { return; }
            _instanz.CloseDBLogger();
        }

    }
}
