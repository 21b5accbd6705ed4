/*
 * Creates and upgrades the schema of two ODBC databases, the Unides database and the UADMS
 * database, on MS SQL Server or MySQL. It runs embedded script strings from the MSSQL and MYSQL
 * classes and reports every step through the StatusMessageChanged event. The constructor reads two
 * integers from the SYSPARA_ table, ARCVER and DBRevisionLevel. RunUpdates then runs Update420
 * when ARCVER allows it, followed by a fixed chain of revision steps; each step skips itself when
 * the starting revision level already covers it, and writes its own level back after it runs. Each
 * method opens a fresh connection into the shared conUnides or conUADMS field and closes it at the
 * end, so these fields always refer to the most recently opened connection. RunUpdates finishes by
 * recalculating the archive start segment from the .SEG files on disk.
 */
using System;
using System.Data.Odbc;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Collections.Generic;

using UAManagement.Logging;
using UAManagement;
using Dralalio.Context;
using L1;

namespace Dralalio.L1
{
    /// <summary>
    /// Holds one Unides and one UADMS connection reference, the two SYSPARA_ values read at
    /// construction, and a process-wide status counter. The public RunCommand overloads and the
    /// Open and Close methods work on these same connection fields.
    /// </summary>
    public class CL1
    {
        /// <summary>Value RunCommand/RunCommandUD return for a failed statement.</summary>
        public const int UPUID_RETURN_ERROR = -1;

        /// <summary>
        /// Each OpenDbUnides or OpenDbUADMS call replaces the matching field with a new
        /// OdbcConnection, and the Close methods act only on the object the field holds at that
        /// moment. When a helper opens its own connection while a caller's connection is open, the
        /// caller's later Close reaches the helper's connection, not the caller's own.
        /// </summary>
        private OdbcConnection conUnides, conUADMS;
        /// <summary>
        /// ARCVER as read by the constructor. It is the stored integer; 0 when the row is missing,
        /// empty, not numeric or the query throws; and -1 when the Unides connection cannot be
        /// opened. It is not re-read after SetVersionNumber writes a new value, so CanExecute keeps
        /// using the starting version for the life of this instance.
        /// </summary>
        private int _nARCVersion;
        /// <summary>
        /// Aktuelle Version des Dralalio-Servers
        /// </summary>
        public int ARCVersion 
        {
            get { return _nARCVersion; }
            private set { _nARCVersion = value; }
        }
        /// <summary>
        /// DBRevisionLevel as read by the constructor, with the same 0 and -1 results as ARCVER.
        /// SetRevisionLevel writes only to the database and never updates this field, so every
        /// revision step in RunUpdates compares against the level stored before the run started.
        /// Example: starting at 10, the steps for levels 2 to 10 return at once and those for 11
        /// and up all run.
        /// </summary>
        private int _nRevisionLevel = 0;
        /// <summary>
        /// Sequence number carried by each status event. It is static, so every CL1 instance in the
        /// process shares and advances the same counter. RunCommand with a message and
        /// FireStausMessage increment it after raising the event, while the two config-file
        /// deletion steps raise an event without incrementing it.
        /// </summary>
        private static int nValue;
        /// <summary>
        /// Connection strings, database type, DEF_DATA path and Fibu value used by the update
        /// steps. Only the two default-row insert methods test it for null; the constructor already
        /// dereferences it through GetCurrentVersion.
        /// </summary>
        private L1_CConnectionContext _connectionContext;
        public L1_CConnectionContext ConnectionContext 
        {
            get { return _connectionContext; }
            private set { _connectionContext = value; }
        }


        /// <summary>
        /// Raised once for each script or step. It carries a message, the sequence number from
        /// nValue, a category such as Basis-Tabellen or Unides Update 420, and whether the step
        /// succeeded.
        /// </summary>
        public event EventHandler<CStatusMessageChangedEventArgs> StatusMessageChanged;

        /// <summary>
        /// Raises the event synchronously on the calling thread, so a slow handler delays the next
        /// script. With no subscribers the message is simply dropped.
        /// </summary>
        protected virtual void OnStatusMessageChanged(CStatusMessageChangedEventArgs args)
        {
            if (StatusMessageChanged != null)
                StatusMessageChanged(this, args);
        }


        /// <summary>
        /// Konstruktor, ermittelt die entsprechende Version und wird für den Zugriff auf eine L1 Datenbank benötigt
        /// </summary>
        /// <param name="connectionContext">Verbindungsdaten der Unides- und der UADMS-Datenbank</param>
        public CL1(L1_CConnectionContext connectionContext)
        {
            // The context is stored first because both reads below take their connection strings
            // from it. Each read opens and closes its own Unides connection, so constructing an
            // instance already costs two database round trips. If the database cannot be reached,
            // both values become -1, which makes Update420 and every revision step eligible to
            // run.
            _connectionContext = connectionContext;
            _nARCVersion = GetCurrentVersion();
            _nRevisionLevel = GetCurrentRevisionLevel();

            // Installs the CLogger target before the start marker is written. RunCommand warnings,
            // the config-deletion warnings and the end marker in RunUpdates all go through CLogger
            // afterwards.
            CLogger.SetLogger(new UAManagement.Logging.FileLogger("DlgL1"));
            CLogger.WriteLogEntry(LogEntryType.INFORMATION, "############ DlgL1 gestartet ############");
        }



        #region ARCVersion

        //###################################################################################################################################
        /// <summary>
        /// Ermittelt die Version der aktuellen L1-Datenbank (UNIDES) aus der Systemparameter-Tabelle.
        /// </summary>
        /// <returns></returns>
        public int GetCurrentVersion()
        {
            // Opens a Unides connection from the context string, not from any argument, so the
            // version always comes from the context's database. A failed open returns -1 at once,
            // which CanExecute treats as an old version.
            if (OpenDbUnides(_connectionContext.UnidesConnectionString) == false)
            {
                return -1;
            }
            string result = string.Empty;
            int version = 0;

            // The name is written into the SQL text; only the first row is read, and its INT_WERT
            // column is taken as text and parsed at the end.
            string SQL = "SELECT * FROM SYSPARA_ WHERE NAME='ARCVER'";
            OdbcDataReader reader = null;
            try
            {
                OdbcCommand cmd = new OdbcCommand(SQL.ToString(), conUnides);
                reader = cmd.ExecuteReader();

                if (reader.Read())
                {
                    result = reader["INT_WERT"].ToString();
                }
                reader.Close();
            }
            catch (Exception)
            {
                // A query error returns 0, the same value as a missing row, so callers cannot tell
                // the two cases apart.
                return version;
            }
            CloseDbUnides();

            // DBNull and empty text both become "" and fail to parse, giving 0; a stored 420
            // becomes "420" and then 420.
            return Int32.TryParse(result, out version) == true ? version : 0;
        }

        //###################################################################################################################################
        /// <summary>
        /// Setzt die Version der aktuellen L1-Datenbank (UNIDES) in der Systemparameter-Tabelle.
        /// </summary>
        /// <returns></returns>
        private void SetVersionNumber(int nNewVersion)
        {
            // The current ARCVER is read first only to choose between UPDATE and INSERT. A nonzero
            // value, including -1 from a failed open, leads to UPDATE, while 0 leads to INSERT.
            string sSysparaProperty = "ARCVER";
            int nCurrentVersion = GetCurrentVersion();

            SetSysparaIntValueByPropertyName(nNewVersion, sSysparaProperty, nCurrentVersion);
        }

        //###################################################################################################################################
        /// <summary>
        /// Ermittelt die Revisionsstufe der aktuellen L1-Datenbank (UNIDES) aus der Systemparameter-Tabelle.
        /// </summary>
        /// <returns></returns>
        public int GetCurrentRevisionLevel()
        {
            // Uses the same read path as ARCVER, so the result is -1 on a failed open and 0 when
            // no DBRevisionLevel row exists. That row is not among the defaults
            // InsertDEFAULTS_SYSPARA_ writes.
            string sSysparaProperty = "DBRevisionLevel";
            return GetSysparaCurrentIntByPropertyName(sSysparaProperty);
        }

        /// <summary>
        /// Generic reader for one integer SYSPARA_ entry. The name is bound through a positional ?
        /// marker; ODBC ignores the parameter name, so only the order of the AddWithValue calls
        /// matters.
        /// </summary>
        private int GetSysparaCurrentIntByPropertyName(string sSysparaPropertyName)
        {
            if (OpenDbUnides(_connectionContext.UnidesConnectionString) == false)
            {
                return -1;
            }

            string result = string.Empty;
            int version = 0;

            string SQL = "SELECT * FROM SYSPARA_ WHERE NAME=?";
            OdbcDataReader reader = null;
            try
            {
                OdbcCommand cmd = new OdbcCommand(SQL.ToString(), conUnides);
                cmd.Parameters.AddWithValue("", sSysparaPropertyName);
                reader = cmd.ExecuteReader();

                // If several rows share the same NAME, only the first row returned counts.
                if (reader.Read())
                {
                    result = reader["INT_WERT"].ToString();
                }
                reader.Close();
            }
            catch (Exception)
            {
                return version;
            }
            CloseDbUnides();

            // Same parse as GetCurrentVersion: a non-numeric or NULL INT_WERT gives 0, and a query
            // error has already returned 0 before this point.
            return Int32.TryParse(result, out version) == true ? version : 0;
        }


        /// <summary>
        /// Runs the statement through the connection-taking overload, reports it, then advances the
        /// shared counter. Success means any return other than -1, so an empty script, which is
        /// skipped and returns 0, is reported as successful. Example: with nValue at 5, the event
        /// carries 5 and nValue becomes 6.
        /// </summary>
        public int RunCommand(string sScript, string sMessage, OdbcConnection con, string sCategory, int iCommandTimeOut = 600)
        {
            int nReturn = RunCommand(sScript, con, iCommandTimeOut);
            bool isok = false;
            if (nReturn != -1)
                isok = true;
            OnStatusMessageChanged(new CStatusMessageChangedEventArgs(sMessage, nValue, sCategory, isok));
            nValue++;
            return nReturn;
        }

        /// <summary>
        /// Lets a caller report a step that did not go through RunCommand, using and advancing the
        /// same sequence counter.
        /// </summary>
        public void FireStausMessage(string sMessage, string sCategory, bool bStatus)
        {
            OnStatusMessageChanged(new CStatusMessageChangedEventArgs(sMessage, nValue, sCategory, bStatus));
            nValue++;
        }


        #endregion



        #region MS_SQL

        //###################################################################################################################################
        public int RunCommandUADMS(string sScript, string sMessage, string sCategory, int iCommandTimeOut = 600)
        {
            // Runs on whatever conUADMS currently holds, so the caller must have opened it with
            // OpenDbUADMS first. Otherwise the statement fails, is logged, and -1 is returned and
            // reported as a failed step.
            return RunCommand(sScript, sMessage, conUADMS, sCategory, iCommandTimeOut);
        }

        /// <summary>
        /// Same as RunCommandUADMS, but on conUnides. Every internal Open call replaces that field,
        /// so a connection the caller opened earlier may already have been replaced.
        /// </summary>
        public int RunCommandUD(string sScript, string sMessage, string sCategory, int iCommandTimeOut = 600)
        {
            return RunCommand(sScript, sMessage, conUnides, sCategory, iCommandTimeOut);
        }

        //###################################################################################################################################
        public Status BaseMSSQLScriptsUnides()
        {
            // Uses the Unides connection string from the context.
            return BaseMSSQLScriptsUnides(_connectionContext.UnidesConnectionString);
        }

        //###################################################################################################################################
        /// <summary>
        /// Legt die Tabellen der Unides-Datenbank unter Verwendung der L1-Tabellenstrukturen an.
        /// </summary>
        ///
        /// <returns>Status OK oder einen Fehler</returns>
        public Status BaseMSSQLScriptsUnides(string sUnidesDSN)
        {
            // Fails only when the connection cannot be opened. Each script reports its own result
            // through StatusMessageChanged, and OK is returned even when scripts failed. Tables
            // are created before the content scripts and SYSPARA_ defaults that fill them.
            if (OpenDbUnides(sUnidesDSN) == false)
            {
                return Status.DB_CONNECTION_ERROR;
            }

            #region Erstelle Tabellen
            //Neu MSSQL Oktober 2014
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_VOLLTEXT_CATALOG_FullTextCatalog), "VOLLTEXT_CATALOG", conUnides, "VOLLTEXT");

            // Each table script is independent: a failure is logged and reported with success
            // false, and the next script still runs. The default timeout of 600 seconds applies to
            // each script separately.
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_ANG_BEN_Table), "ANG_BEN", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_ARCHIVE_Table), "ARCHIVE", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_AUSLAGERUNG_Table), "AUSLAGERUNG", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_BENUTZER_Table), "BENUTZER", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_BENUTZERRECHTE_Table), "BENUTZERRECHTE", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_EVENTS_Table), "EVENTS", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_FELDER_Table), "FELDER", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_FELDERRECHTE_Table), "FELDERRECHTE", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_GESICHERT_Table), "GESICHERT", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_GRPBEN_Table), "GRPBEN", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_GRUPPE_Table), "GRUPPE", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_GRUPPENRECHTE_Table), "GRUPPENRECHTE", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_KONTEN_Table), "KONTEN", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_LIC_Table), "LIC", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_LICAKT_Table), "LICAKT", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_LICCHK_Table), "LICCHK", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_LICFREIGABE_Table), "LICFREIGABE", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_LICUSER_Table), "LICUSER", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_LIEF_KONTEN_Table), "LIEF_KONTEN", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_LIEFERANTEN_Table), "LIEFERANTEN", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_MANDANTEN_Table), "MANDANTEN", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_MANDANTENRECHTE_Table), "MANDANTENRECHTE", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_ORDNER_Table), "ORDNER", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_PROJEKTE_Table), "PROJEKTE", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_REGALE_Table), "REGALE", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_REPLI_ORDNER_Table), "REPLI_ORDNER", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_STAPEL_Table), "STAPEL", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_STAPEL_UD_Table), "STAPEL_UD", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_BU_MAIN_ARC_Table), "SYS_BU_MAIN_ARC", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_BU_MAIN_Table), "SYS_BU_MAIN", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_BU_SPLIT_ARC_Table), "SYS_BU_SPLIT_ARC", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_BU_SPLIT_Table), "SYS_BU_SPLIT", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_CSV_PROFILES_Table), "SYS_CSV_PROFILES", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_DMS_DOC_Table), "SYS_DMS_DOC", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_DMS_HEFT_Table), "SYS_DMS_HEFT", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_DMS_INFO2_Table), "SYS_DMS_INFO2", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_DMS_PAGES_Table), "SYS_DMS_PAGES", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_DMS_PRUEF_Table), "SYS_DMS_PRUEF", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_DOKIDXFIL_Table), "SYS_DOKIDXFIL", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_DOKUMENTE_Table), "SYS_DOKUMENTE", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_FELDARTEN_Table), "SYS_FELDARTEN", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_FELDER_Table), "SYS_FELDER", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_FORMULARARTEN_Table), "SYS_FORMULARARTEN", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_FORMULARE_FELDER_Table), "FORMULARE_FELDER", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_FORMULARE_Table), "SYS_FORMULARE", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_INDEX_Table), "SYS_INDEX", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_LAGERORTE_Table), "SYS_LAGERORTE", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_LO_ART_Table), "LO_ART", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_MAND_PREF_Table), "SYS_MAND_PREF", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_MAPPEN_Table), "SYS_MAPPEN", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_MASKEN_Table), "SYS_MASKEN", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_PLZORT_Table), "SYS_PLZORT", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_REGELN_Table), "SYS_REGELN", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_RP_Table), "SYS_RP", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_STAPEL_Table), "SYS_STAPEL", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_SUCHTAB_Table), "SYS_SUCHTAB", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_USER_PREF_Table), "SYS_USER_PREF", conUnides, "Basis-Tabellen");
            // SYSPARA_ must exist before InsertDEFAULTS_SYSPARA_ writes into it and before
            // GetCurrentVersion or GetCurrentRevisionLevel can read anything from this database.
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYSPARA__Table), "SYSPARA", conUnides, "Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_W_KURS_Table), "W_KURS", conUnides, "Basis-Tabellen");

            #endregion Create Tables

            // Content scripts come after all table scripts because they insert rows into the
            // tables created above.
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_BENUTZER_Table), "BENUTZER", conUnides, "Inhalte Basis-Tabelle BENUTZER");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_GRPBEN_Table), "GRPBEN", conUnides, "Inhalte Basis-Tabelle GRPBEN");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_GRUPPE_Table), "GRUPPE", conUnides, "Inhalte Basis-Tabelle GRUPPE");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_LICCHK_Table), "LICCHK", conUnides, "Inhalte Basis-Tabelle LICCHK");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_FORMULARARTEN_Table), "SYS_FORMULARARTEN", conUnides, "Inhalte Basis-Tabelle SYS_FORMULARARTEN");

            // The postal-code content is split across many separate scripts. Each one is its own
            // command and produces its own status event with the same message.
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_1), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_2), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_3), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_4), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_5), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_6), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_7), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_8), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_9), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_10), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_11), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_12), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_13), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_14), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_15), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_16), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_17), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_18), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_19), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");

            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_21), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_22), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_23), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_24), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_25), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_26), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_27), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_28), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_29), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_30), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_31), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_32), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_33), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_34), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_35), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_36), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_37), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_38), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_39), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_40), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_41), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_42), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_43), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_44), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_45), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_46), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_47), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_INHALTE_SYS_PLZORT_Table_48), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");

            // These two helpers open their own connection from the context string rather than from
            // sUnidesDSN. So when a different DSN was passed in, the defaults and the system stack
            // row go to the context's database. Their Open calls also replace conUnides.
            InsertDEFAULTS_SYSPARA_();
            InsertSystemStack_UD();

            // Closes whatever conUnides holds now, which after the two helpers is the connection
            // they opened last.
            CloseDbUnides();

            return Status.OK;
        }

        /// <summary>
        /// Adds one fixed SYSTEM row to SYS_STAPEL with a literal ID, USER_ID SU and the current
        /// date. The two statements differ only in the date function, GETDATE for MS SQL and
        /// CURDATE for MySQL, and in BUPERIODE, an empty string versus 0. For any other database
        /// type, or a null context, nothing is inserted.
        /// </summary>
        private void InsertSystemStack_UD()
        {
            if (_connectionContext != null)
            {
                String sUID = Guid.NewGuid().ToString("N");
                OpenDbUnides();
                if (_connectionContext.DbType.Equals(DBType.MSSQL))
                {
                    String cmdText = String.Format("INSERT INTO SYS_STAPEL (ID, NAME, USER_ID, BESCHREIBUNG, MODUL, LO_ID, MANDNR, ART, BUPERIODE, ZUS_INFO1, ZUS_INFO2, ZUS_INFO3, ERSTELLT, ERSTELLER, KANZLEI, BETRIEBNR) VALUES ('E7D0DBEF8D404E2EBF434C0499905ABC', 'SYSTEM', 'SU', 'SYSTEM_STAPEL', 0, 200000, -1, 2, '', '', '', '', GETDATE(), 'SU', 0, 0)", sUID);
                    RunCommand(cmdText, "SYSTEMUID", conUnides, "Inhalte SYSPARA_");
                }
                else if (_connectionContext.DbType.Equals(DBType.MYSQL))
                {
                    String cmdText = String.Format("INSERT INTO SYS_STAPEL (ID, NAME, USER_ID, BESCHREIBUNG, MODUL, LO_ID, MANDNR, ART, BUPERIODE, ZUS_INFO1, ZUS_INFO2, ZUS_INFO3, ERSTELLT, ERSTELLER, KANZLEI, BETRIEBNR) VALUES ('E7D0DBEF8D404E2EBF434C0499905ABC', 'SYSTEM', 'SU', 'SYSTEM_STAPEL', 0, 200000, -1, 2, 0, '', '', '', CURDATE(), 'SU', 0, 0)", sUID);
                    RunCommand(cmdText, "SYSTEMUID", conUnides, "Inhalte SYSPARA_");
                }
                CloseDbUnides();
            }
        }

        /// <summary>
        /// Writes the starting SYSPARA_ rows: SystemUID with a new GUID as its text value, ARCVER
        /// 300 and MANDRECHTE 1. MS SQL gets three separate INSERTs, each reported; MySQL gets one
        /// multi-row INSERT, reported once. Because ARCVER starts at 300, a later CanExecute(420)
        /// returns true and Update420 runs on a freshly created database.
        /// </summary>
        private void InsertDEFAULTS_SYSPARA_()
        {
            if (_connectionContext != null)
            {
                // Format N gives the GUID as 32 hex digits without hyphens.
                String sUID = Guid.NewGuid().ToString("N");
                OpenDbUnides();
                if (_connectionContext.DbType.Equals(DBType.MSSQL))
                {
                    String cmdText = String.Format("INSERT INTO SYSPARA_ (NAME, INT_WERT, CHAR_WERT, XML_SETTINGS) VALUES ('SystemUID',0,'{0}',NULL);", sUID);
                    RunCommand(cmdText, "SYSTEMUID", conUnides, "Inhalte SYSPARA_");
                    cmdText = "INSERT INTO SYSPARA_ (NAME, INT_WERT, CHAR_WERT, XML_SETTINGS) VALUES ('ARCVER',300,NULL,NULL);";
                    RunCommand(cmdText, "SYSTEMUID", conUnides, "Inhalte SYSPARA_");
                    cmdText = "INSERT INTO SYSPARA_ (NAME, INT_WERT, CHAR_WERT, XML_SETTINGS) VALUES ('MANDRECHTE',1,NULL,NULL);";
                    RunCommand(cmdText, "SYSTEMUID", conUnides, "Inhalte SYSPARA_");
                }
                else if (_connectionContext.DbType.Equals(DBType.MYSQL))
                {
                    String cmdText = String.Format("INSERT INTO SYSPARA_ (`NAME`, `INT_WERT`, `CHAR_WERT`, `XML_SETTINGS`) VALUES ('SystemUID',0,'{0}',NULL), ('MANDRECHTE',1,NULL,NULL), ('ARCVER',300,NULL,NULL);", sUID);
                    RunCommand(cmdText, "SYSTEMUID", conUnides, "Inhalte SYSPARA_");
                }
                CloseDbUnides();
            }
        }

        //###################################################################################################################################
        public Status BaseMSSQLScriptsUADMS()
        {
            return BaseMSSQLScriptsUADMS(_connectionContext.UADMSConnectionString);
        }

        //###################################################################################################################################
        public Status BaseMSSQLScriptsUADMS(string sUADMSDSN)
        {
            // Creates the two UADMS tables on MS SQL. As with the Unides variant, only a failed
            // connection yields an error status.
            if (OpenDbUADMS(sUADMSDSN) == false)
            {
                return Status.DB_CONNECTION_ERROR;
            }

            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_UADMS_AKTDMS_Table), "AKTDMS", conUADMS, "UADMS Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_UADMS_LASTDMS_Table), "LASTDMS", conUADMS, "UADMS Basis-Tabellen");

            CloseDbUADMS();

            return Status.OK;
        }

        public Status BaseMYSQLScriptsUADMS()
        {
            // Uses the UADMS connection string from the context.
            return BaseMYSQLScriptsUADMS(_connectionContext.UADMSConnectionString);
        }

        //###################################################################################################################################
        public Status BaseMYSQLScriptsUADMS(string sUADMSDSN)
        {
            // Same two UADMS tables from the MySQL scripts. These also pass through
            // RemoveGoAndUseStatements, which drops any line that starts with LOCK or UNLOCK.
            if (OpenDbUADMS(sUADMSDSN) == false)
            {
                return Status.DB_CONNECTION_ERROR;
            }
            RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_UADMS_aktdms), "AKTDMS", conUADMS, "UADMS Basis-Tabellen");
            RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_UADMS_lastdms), "LASTDMS", conUADMS, "UADMS Basis-Tabellen");

            CloseDbUADMS();

            return Status.OK;
        }


        public Status BaseMYSQLScriptsUnides()
        {
            // Uses the Unides connection string from the context.
            return BaseMYSQLScriptsUnides(_connectionContext.UnidesConnectionString);
        }

        //###################################################################################################################################
        /// <summary>
        /// Legt die Tabellen der Unides-Datenbank unter Verwendung der L1-Tabellenstrukturen an.
        /// </summary>
        ///
        /// <returns>Status OK oder einen Fehler</returns>
        public Status BaseMYSQLScriptsUnides(string sUnidesDSN)
        {
            // MySQL counterpart of BaseMSSQLScriptsUnides: same connection check, same order of
            // tables, content and defaults, and the same OK result whatever the individual scripts
            // did.
            if (OpenDbUnides(sUnidesDSN) == false)
            {
                return Status.DB_CONNECTION_ERROR;
            }

            #region Erstelle Tabellen

            // Table scripts are sent as they are, without RemoveGoAndUseStatements; only the
            // content scripts further down are cleaned.
            RunCommand(MYSQL.MYSQL_ang_ben, "ANG_BEN", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_archive, "ARCHIVE", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_auslagerung, "Basis-Tabellen", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_benutzer, "BENUTZER", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_benutzerrechte, "BENUTZERRECHTE", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_events, "EVENTS", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_felder, "FELDER", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_felderrechte, "FELDERRECHTE", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_gesichert, "GESICHERT", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_grpben, "GRPBEN", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_gruppe, "GRUPPE", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_gruppenrechte, "GRUPPENRECHTE", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_konten, "KONTEN", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_lic, "LIC", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_licakt, "LICAKT", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_licchk, "LICCHK", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_licfreigabe, "LICFREIGABE", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_licuser, "LICUSER", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_lief_konten, "LIEF_KONTEN", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_lieferanten, "LIEFERANTEN", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_mandanten, "MANDANTEN", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_mandantenrechte, "MANDANTENRECHTE", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_ordner, "ORDNER", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_projekte, "PROJEKTE", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_regale, "REGALE", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_repli_ordner, "REPLI_ORDNER", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_stapel, "STAPEL", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_stapel_ud, "STAPEL_UD", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_bu_main, "SYS_BU_MAIN", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_bu_main_arc, "SYS_BU_MAIN_ARC", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_bu_split, "SYS_BU_SPLIT", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_bu_split_arc, "SYS_BU_SPLIT_ARC", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_csv_profiles, "SYS_CSV_PROFILES", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_dms_doc, "SYS_DMS_DOC", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_dms_heft, "SYS_DMS_HEFT", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_dms_info2, "SYS_DMS_INFO2", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_dms_pages, "SYS_DMS_PAGES", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_dms_pruef, "SYS_DMS_PRUEF", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_dokidxfil, "SYS_DOKIDXFIL", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_dokumente, "SYS_DOKUMENTE", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_feldarten, "SYS_FELDARTEN", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_felder, "SYS_FELDER", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_formulararten, "SYS_FORMULARARTEN", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_formulare, "SYS_FORMULARE", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_formulare_felder, "SYS_FORMULARE_FELDER", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_index, "SYS_INDEX", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_lagerorte, "SYS_LAGERORTE", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_lo_art, "SYS_LO_ART", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_mand_pref, "SYS_MAND_PREF", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_mappen, "SYS_MAPPEN", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_masken, "SYS_MASKEN", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_plzort, "SYS_PLZORT", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_regeln, "SYS_REGELN", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_rp, "SYS_RP", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_stapel, "SYS_STAPEL", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_suchtab, "SYS_SUCHTAB", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_sys_user_pref, "SYS_USER_PREF", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_syspara_, "SYSPARA_", conUnides, "Basis-Tabellen");
            RunCommand(MYSQL.MYSQL_w_kurs, "W_KURS", conUnides, "Basis-Tabellen");

            #endregion Create Tables

            RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_INHALTE_benutzer), "BENUTZER", conUnides, "Inhalte Basis-Tabelle BENUTZER");
            RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_INHALTE_grpben), "GRPBEN", conUnides, "Inhalte Basis-Tabelle GRPBEN");
            RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_INHALTE_gruppe), "GRUPPE", conUnides, "Inhalte Basis-Tabelle GRUPPE");
            RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_INHALTE_licchk), "LICCHK", conUnides, "Inhalte Basis-Tabelle LICCHK");
            RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_INHALTE_sys_formulararten), "SYS_FORMULARARTEN", conUnides, "Inhalte Basis-Tabelle SYS_FORMULARARTEN");

            // The MySQL postal-code content comes in fourteen parts, numbered 0 to 13, each run
            // and reported separately.
            RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_INHALTE_sys_plzort_0), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_INHALTE_sys_plzort_1), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_INHALTE_sys_plzort_2), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_INHALTE_sys_plzort_3), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_INHALTE_sys_plzort_4), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_INHALTE_sys_plzort_5), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_INHALTE_sys_plzort_6), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_INHALTE_sys_plzort_7), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_INHALTE_sys_plzort_8), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_INHALTE_sys_plzort_9), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_INHALTE_sys_plzort_10), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_INHALTE_sys_plzort_11), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_INHALTE_sys_plzort_12), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");
            RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_INHALTE_sys_plzort_13), "SYS_PLZORT", conUnides, "Inhalte Basis-Tabelle SYS_PLZORT");

            // As in the MS SQL variant, these helpers connect through the context string, not
            // sUnidesDSN.
            InsertDEFAULTS_SYSPARA_();
            InsertSystemStack_UD();

            CloseDbUnides();
            return Status.OK;
        }

        //###################################################################################################################################
        public Status RunUpdates(string sUnidesDSN, string sUADMSDSN)
        {
            // This overload runs only Update420, with the given DSNs. The revision steps, the UID
            // updates and the segment offset run only in the parameterless overload. Several
            // Update420 steps still connect through the context strings.
            Update420(sUnidesDSN, sUADMSDSN);
            return Status.OK;
        }

        public Status RunUpdates()
        {
            // Update420 runs first because, when it runs, it creates SYS_KI_CATEGORIES, which
            // AlterClassificationTabels extends at the end of this chain. The revision steps
            // follow in ascending level order. Each compares against the level read at
            // construction and, when it runs, stores its own level, so the stored DBRevisionLevel
            // ends at the highest level that ran.
            Update420(_connectionContext.UnidesConnectionString, _connectionContext.UADMSConnectionString);

            // Creates SYS_DMS_JOBS, which Alter_SYS_DMS_JOBS extends at level 11.
            Create_SYS_DMS_JOBS();
            Create_SYS_DMS_COMPANYS();
            Create_SYS_OCRANA_SERVER();
            Create_SYS_JOBS_OCRANA();
            Create_SYS_WEB_USER();
            Alter_SYS_WEB_USER();
            Alter_SYS_WEB_USER_2();
            Alter_Lieferanten();
            Alter_Lieferanten_AddUKNR();
            Alter_SYS_DMS_HEFT_LockModify();
            Alter_SYS_DMS_JOBS();
            Alter_Lieferanten_UKNr_INT();
            Alter_Sys_Dms_Heft_AddProjektNr();
            Alter_Sys_Mappen_AddProjektNr();
            UpdateMaskDataKtoNummer();
            Alter_SYS_BU_MAIN_SPLIT_ARC();
            Alter_SYS_BU_MAIN_SPLIT_ARC2();
            Alter_SYS_BU_MAIN_SPLIT_ARC3();
            Create_SYS_UEDIRS();
            Alter_SYS_DMS_HEFT_AddReadOnlyColumn();
            Alter_SYS_STAPEL_AddPosColumn();
            Create_SYS_USER_MAND_PREF();
            // The two deletion steps test with > rather than >=, so they still run when the
            // starting level equals their level. DeleteDocManConfigs runs when the starting level
            // is 22 or lower; the first Vorgang deletion runs at 22 or lower and the second at 23
            // or lower. Neither writes a revision level.
            DeleteDocManConfigs(_connectionContext.DEF_DATA);
            DeleteVorgangConfigs(_connectionContext.DEF_DATA, 22);
            Alter_Table_SYS_DMS_INFO2();
            DeleteVorgangConfigs(_connectionContext.DEF_DATA, 23);
            AlterClassificationTabels();


            // The UID updater receives this instance and runs only after every revision step has
            // been attempted.
            CL1_UID_Updater uidUpdater = new CL1_UID_Updater();
            uidUpdater.RunUIDUpdates(this);
            // The start segment is recalculated last, after all schema changes. Any failure inside
            // it is only logged, so RunUpdates still returns OK.
            SetSegmentOffSet();
            CLogger.WriteLogEntry(LogEntryType.INFORMATION, "############ DlgL1 beendet. ############");
            return Status.OK;
        }

        /// <summary>
        /// Moves SYS_ARC_BASE_SEG forward when the segment files show that a later start segment
        /// can be used. It uses its own OdbcConnection built from ConnStrUD, not conUnides, and the
        /// helpers open it on first use. The candidate is the FindNewMaxOffSet result minus one. It
        /// is written only if it is positive, greater than the stored value, and not greater than
        /// the number of distinct SEG values in SYS_DOKUMENTE.
        /// </summary>
        private void SetSegmentOffSet()
        {
            int maxSegOffset = 0;
            int actSegOffSet = 0;
            int nNewOffSet = 0;

            try
            {
                OdbcConnection odbcCon = new OdbcConnection(_connectionContext.ConnStrUD);
                maxSegOffset = GetMaxOffSetFromSysDokumente(odbcCon);
                actSegOffSet = GetActSegOffSet(odbcCon);
                nNewOffSet = FindNewMaxOffSet(actSegOffSet, odbcCon) - 1;

                // Example: stored value 3, and segment files with offsets 1 to 5 where 3 and 4 are
                // read-only and 5 still has space. FindNewMaxOffSet returns 5 and nNewOffSet is 4,
                // so with at least four distinct SEG values, 4 is written. If file 3 were the
                // first writable one, nNewOffSet would be 2 and nothing would change. A -1 from
                // FindNewMaxOffSet gives -2 and fails the test. A missing stored value gives -1,
                // which any positive candidate exceeds.
                if ((nNewOffSet > 0) && (nNewOffSet > actSegOffSet) && (nNewOffSet <= maxSegOffset))
                {
                    // Max-Segment Eintrag löschen
                    String deleteMaxSegOffSetCommand = "DELETE FROM SYSPARA_ WHERE NAME='SYS_ARC_BASE_SEG'";
                    // Deleting and then inserting replaces the entry whether or not it exists. The
                    // parameter name NR is ignored by ODBC; the value binds to the single ?
                    // marker.
                    String insertMaxSegOffSetCommand = "INSERT INTO SYSPARA_ (NAME, INT_WERT) VALUES ('SYS_ARC_BASE_SEG', ?)";

                    // neuer maximaler Segment-Offset in Db schreiben
                    if (odbcCon.State != System.Data.ConnectionState.Open)
                    {
                        odbcCon.Open();
                    }

                    OdbcCommand delComm = new OdbcCommand(deleteMaxSegOffSetCommand, odbcCon);
                    OdbcCommand insertComm = new OdbcCommand(insertMaxSegOffSetCommand, odbcCon);
                    insertComm.Parameters.AddWithValue("NR", nNewOffSet);
                    delComm.ExecuteNonQuery();
                    insertComm.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // No status event is raised here; the error appears only in the log.
                CLogger.WriteLogEntry(LogEntryType.ERROR, "Unerwarteter Fehler beim Festlegen des Start-Segments: " + e.ToString());
            }
        }

        /// <summary>
        /// Despite its name, this returns a count: the number of distinct SEG values in
        /// SYS_DOKUMENTE. Example: documents in segments 1, 2 and 5 give 3, so SetSegmentOffSet
        /// would accept at most 3.
        /// </summary>
        private int GetMaxOffSetFromSysDokumente(OdbcConnection odbcCon)
        {
            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }

            int maxOffSet = 0;

            String sCommand = "SELECT COUNT(DISTINCT SEG) FROM SYS_DOKUMENTE";
            OdbcCommand odbcComm = new OdbcCommand(sCommand, odbcCon);
            object oResult = odbcComm.ExecuteScalar();

            if (oResult != null)
            {
                // A NULL or non-numeric result leaves maxOffSet at 0, which blocks any update in
                // SetSegmentOffSet.
                Int32.TryParse(oResult.ToString(), out maxOffSet);
            }

            return maxOffSet;
        }

        /// <summary>
        /// Scans the *.SEG files in the folder named by SYSAKTLOPATH, in name order. It returns the
        /// first segment at or after nActOffSet that is writable and not yet full, or the last
        /// offset before a gap in the numbering. Nearly full files are marked read-only along the
        /// way. It returns -1 when the path row is missing, the folder does not exist, or no file
        /// settles the result.
        /// </summary>
        private int FindNewMaxOffSet(int nActOffSet, OdbcConnection odbcCon)
        {
            int retValue = -1;
            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }

            String sPathToSegFiles = String.Empty;
            String sCommand = "SELECT CHAR_WERT FROM SYSPARA_ WHERE NAME='SYSAKTLOPATH'";
            OdbcCommand odbcComm = new OdbcCommand(sCommand, odbcCon);
            object oResult = odbcComm.ExecuteScalar();

            if (oResult != null)
            {
                sPathToSegFiles = oResult.ToString();

                if (Directory.Exists(sPathToSegFiles))
                {
                    // A segment counts as full when at most 10240 bytes remain below the
                    // 104857600-byte limit.
                    long sifMaxSegSizeInBytes = 104857600;
                    int nMinFreeSpaceInBytes = 10240;
                    String[] aryFilesInDirectory = Directory.GetFiles(sPathToSegFiles, "*.SEG");
                    // Names are compared as strings. Because the offset is a fixed six-digit
                    // field, files that share the same two leading characters sort by offset.
                    Array.Sort(aryFilesInDirectory, (a, b) => a.CompareTo(b));

                    int nOffSetBefore = 0;

                    foreach (String sFilePath in aryFilesInDirectory)
                    {
                        try
                        {
                            int nOffSet = 0;
                            FileInfo fi = new FileInfo(sFilePath);

                            // prüfen, ob die Datei "erlaubte" SEG-Datei ist (6 Ziffern für Offset)
                            if ((fi.Name.Length == 12) && (Int32.TryParse(fi.Name.Substring(2, 6), out nOffSet) == true) && (nOffSet >= nActOffSet))
                            {
                                // prüfen, ob eine Datei in der Mitte gelöscht wurde. Dann hat man einen neuen Offset gefunden.
                                if ((nOffSet - nOffSetBefore) > 1)
                                {
                                    retValue = nOffSetBefore;
                                    break;
                                }

                                // This is recorded before the read-only check, so read-only
                                // segments still count as present for the gap test.
                                nOffSetBefore = nOffSet;

                                // alle schreibgeschützten Segment-Dateien überscpringen.
                                if (fi.IsReadOnly == false)
                                {
                                    // wenn Datei ausreichend gefüllt, dann Datei auf schreibgeschützt setzen. 
                                    if ((sifMaxSegSizeInBytes - fi.Length) <= nMinFreeSpaceInBytes)
                                    {
                                        File.SetAttributes(sFilePath, fi.Attributes | System.IO.FileAttributes.ReadOnly);
                                    }
                                    else
                                    {
                                        // nächsten freien Segment gefunden
                                        retValue = nOffSet;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // Files below nActOffSet, or with other names, still set
                                // nOffSetBefore. For a name that fails the pattern this value is
                                // 0, because nOffSet is 0 in that case.
                                nOffSetBefore = nOffSet;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Returns the stored start segment: -1 when the SYS_ARC_BASE_SEG row does not exist, and 0
        /// when its INT_WERT is NULL or not numeric.
        /// </summary>
        private int GetActSegOffSet(OdbcConnection odbcCon)
        {
            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }

            String sCommand = "SELECT INT_WERT FROM SYSPARA_ WHERE NAME='SYS_ARC_BASE_SEG'";
            OdbcCommand odbcComm = new OdbcCommand(sCommand, odbcCon);
            object oResult = odbcComm.ExecuteScalar();

            int maxOffSet = 0;

            if (oResult != null)
            {
                Int32.TryParse(oResult.ToString(), out maxOffSet);
            }
            else
            {
                maxOffSet = -1;
            }

            return maxOffSet;
        }
 
        /// <summary>
        /// Level 24: adds four columns to SYS_KI_CATEGORIES, the table CreateClassificationTabels
        /// creates in Update420. MS SQL takes ALTER TABLE ... ADD; every other type gets the MySQL
        /// ADD COLUMN form. The level is written even when the ALTER statements fail, since
        /// RunCommand reports failures instead of throwing.
        /// </summary>
        private void AlterClassificationTabels()
        {
            int nDbRevisionLevel = 24;

            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }

            OpenDbUnides();
            if (_connectionContext.DbType == DBType.MSSQL)
            {
                #region MS-SQL
                RunCommand("ALTER TABLE SYS_KI_CATEGORIES ADD SUPPORT_T_CONDITION text NULL", "Add SUPPORT_T_CONDITION", conUnides, "Unides Update 430");
                RunCommand("ALTER TABLE SYS_KI_CATEGORIES ADD MAX_SUPPORT_T_COUNT int NULL", "Add MAX_SUPPORT_T_COUNT", conUnides, "Unides Update 430");
                RunCommand("ALTER TABLE SYS_KI_CATEGORIES ADD SUPPORT_MODE int NULL", "Add SUPPORT_MODE", conUnides, "Unides Update 430");
                RunCommand("ALTER TABLE SYS_KI_CATEGORIES ADD MIN_DOC_COUNT int NULL", "Add MIN_DOC_COUNT", conUnides, "Unides Update 430");
                #endregion
            }
            else
            {
                #region MySQL
                RunCommand("ALTER TABLE SYS_KI_CATEGORIES ADD COLUMN SUPPORT_T_CONDITION text NULL", "Add SUPPORT_T_CONDITION", conUnides, "Unides Update 430");
                RunCommand("ALTER TABLE SYS_KI_CATEGORIES ADD COLUMN MAX_SUPPORT_T_COUNT int NULL", "Add MAX_SUPPORT_T_COUNT", conUnides, "Unides Update 430");
                RunCommand("ALTER TABLE SYS_KI_CATEGORIES ADD COLUMN SUPPORT_MODE int NULL", "Add SUPPORT_MODE", conUnides, "Unides Update 430");
                RunCommand("ALTER TABLE SYS_KI_CATEGORIES ADD COLUMN MIN_DOC_COUNT int NULL", "Add MIN_DOC_COUNTL", conUnides, "Unides Update 430");
                #endregion
            }
            CloseDbUnides();
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Level 23: widens SYS_DMS_INFO2.INFO to VARCHAR(1024). The MySQL CHANGE form repeats the
        /// column name as both the old and the new name.
        /// </summary>
        private void Alter_Table_SYS_DMS_INFO2()
        {
            int nDbRevisionLevel = 23;
            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }

            OpenDbUnides();
            if (_connectionContext.DbType == DBType.MSSQL)
            {
                #region MS-SQL
                RunCommand("ALTER TABLE SYS_DMS_INFO2 ALTER COLUMN INFO VARCHAR(1024)", "SYS_DMS_INFO2", conUnides, "Unides Update 430");
                #endregion
            }
            else
            {
                #region MySQL
                RunCommand("ALTER TABLE SYS_DMS_INFO2 CHANGE INFO INFO VARCHAR(1024)", "SYS_DMS_INFO2", conUnides, "Unides Update 430");
                #endregion
            }
            CloseDbUnides();
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Deletes every *_VorgangCtrlLayout_*.xml file directly inside sDEF_DATA when the starting
        /// level is at most nDbRevisionLevel. A null or empty path deletes nothing and still
        /// reports success. A missing folder or any file that cannot be deleted is logged as a
        /// warning and reported as failure, and the remaining files are still tried.
        /// </summary>
        private void DeleteVorgangConfigs(string sDEF_DATA, int nDbRevisionLevel)
        {
            int nRevLevel = nDbRevisionLevel;
            if (_nRevisionLevel > nRevLevel)
            {
                return;
            }

            Boolean result = true;
            if (String.IsNullOrEmpty(sDEF_DATA) == false)
            {
                FileInfo[] aryConfigFiles = new FileInfo[0];

                try
                {
                    DirectoryInfo dir = new DirectoryInfo(sDEF_DATA);
                    string sPattern = "*_VorgangCtrlLayout_*.xml";
                    aryConfigFiles = dir.GetFiles(sPattern);
                }
                catch (Exception ex)
                {
                    CLogger.WriteLogEntry(LogEntryType.WARNING, String.Format("Pfad : {0}\n{1}", sDEF_DATA, ex.ToString()));
                    result = false;
                }

                foreach (FileInfo fi in aryConfigFiles)
                {
                    // Each matching file is also printed to the console before deletion.
                    Console.WriteLine("VorgangConfig : {0}", fi.FullName);
                    try
                    {
                        File.Delete(fi.FullName);
                    }
                    catch (Exception ex)
                    {
                        CLogger.WriteLogEntry(LogEntryType.WARNING, String.Format("Datei : {0}\n" + ex.ToString(), fi.FullName));
                        result = false;
                    }
                }
            }

            // Uses nValue without incrementing it, so the next status event carries the same
            // number. This step writes no revision level.
            OnStatusMessageChanged(new CStatusMessageChangedEventArgs("Vorgang Konfigurationsdateien", nValue, "Unides Update 430", result));
        }

        /// <summary>
        /// Deletes config files in sDEF_DATA whose names match *_&lt;Fibu&gt;_*_DMEB*.config; for
        /// example, when Fibu's text is 7, the pattern is *_7_*_DMEB*.config. It runs when the
        /// starting level is 22 or lower and reports the same way as DeleteVorgangConfigs.
        /// </summary>
        private void DeleteDocManConfigs(string sDEF_DATA)
        {
            int nDbRevisionLevel = 22;
            if (_nRevisionLevel > nDbRevisionLevel)
            {
                return;
            }

            Boolean result = true;
            if (String.IsNullOrEmpty(sDEF_DATA) == false)
            {
                FileInfo[] aryConfigFiles = new FileInfo[0];

                try
                {
                    DirectoryInfo dir = new DirectoryInfo(sDEF_DATA);
                    string sPattern = "*_" + _connectionContext.Fibu.ToString() + "_*_DMEB*.config";
                    aryConfigFiles = dir.GetFiles(sPattern);
                }
                catch (Exception ex)
                {
                    CLogger.WriteLogEntry(LogEntryType.WARNING, String.Format("Pfad : {0}\n{1}", sDEF_DATA, ex.ToString()));
                    result = false;
                }

                foreach (FileInfo fi in aryConfigFiles)
                {
                    Console.WriteLine("DocManConfig : {0}", fi.FullName);
                    try
                    {
                        File.Delete(fi.FullName);
                    }
                    catch (Exception ex)
                    {
                        CLogger.WriteLogEntry(LogEntryType.WARNING, String.Format("Datei : {0}\n" + ex.ToString(), fi.FullName));
                        result = false;
                    }
                }
            }

            OnStatusMessageChanged(new CStatusMessageChangedEventArgs("DocManager Konfigurationsdateien", nValue, "Unides Update 430", result));
        }

        /// <summary>
        /// Level 22: creates SYS_USERMAND_PREF from the script matching the database type.
        /// </summary>
        private void Create_SYS_USER_MAND_PREF()
        {
            int nDbRevisionLevel = 22;

            if (_nRevisionLevel >= nDbRevisionLevel) 
            {
                return;
            }

            OpenDbUnides();
            if (_connectionContext.DbType == DBType.MSSQL)
            {
                RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_USERMAND_PREF), "SYS_USERMAND_PREF", conUnides, "Unides Update 430");
            }
            else
            {
                RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_SYS_USERMAND_PREF), "SYS_USERMAND_PREF", conUnides, "Unides Update 430");
            }
            CloseDbUnides();
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Level 21: adds POS to SYS_STAPEL and sets it to 0 in every row. The UPDATE runs even if
        /// the ALTER failed, so an existing POS column is also reset to 0.
        /// </summary>
        private void Alter_SYS_STAPEL_AddPosColumn()
        {
            int nDbRevisionLevel = 21;

            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }

            OpenDbUnides();
            if (_connectionContext.DbType == DBType.MSSQL)
            {
                RunCommand("ALTER TABLE SYS_STAPEL ADD POS int", "Add POS Column SYS_STAPEL", conUnides, "Unides Update 430");
            }
            else
            {
                RunCommand("ALTER TABLE SYS_STAPEL ADD COLUMN POS int", "Add POS Column SYS_STAPEL", conUnides, "Unides Update 430");
            }
            RunCommand("UPDATE SYS_STAPEL SET POS = 0", "Update POS Column SYS_STAPEL", conUnides, "Unides Update 430");
            CloseDbUnides();
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Level 20: same pattern for READ_ONLY on SYS_DMS_HEFT, which is reset to 0 in every row.
        /// </summary>
        private void Alter_SYS_DMS_HEFT_AddReadOnlyColumn()
        {
            int nDbRevisionLevel = 20;

            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }

            OpenDbUnides();
            if (_connectionContext.DbType == DBType.MSSQL)
            {
                RunCommand("ALTER TABLE SYS_DMS_HEFT ADD READ_ONLY int", "Add READ_ONLY Column SYS_DMS_HEFT", conUnides, "Unides Update 430");
            }
            else
            {
                RunCommand("ALTER TABLE SYS_DMS_HEFT ADD COLUMN READ_ONLY int", "Add READ_ONLY Column SYS_DMS_HEFT", conUnides, "Unides Update 430");
            }
            RunCommand("UPDATE SYS_DMS_HEFT SET READ_ONLY = 0", "Update READ_ONLY Column SYS_DMS_HEFT", conUnides, "Unides Update 430");
            CloseDbUnides();
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Level 19: creates SYS_UEDIRS from the script for the database type.
        /// </summary>
        private void Create_SYS_UEDIRS()
        {
            int nDbRevisionLevel = 19;

            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }

            OpenDbUnides();
            if (_connectionContext.DbType == DBType.MSSQL)
            {
                RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_UEDIRS_Table), "SYS_UEDIRS", conUnides, "Unides Update 430");
            }
            else
            {
                RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_sys_uedirs), "SYS_UEDIRS", conUnides, "Unides Update 430");
            }
            CloseDbUnides();
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Level 16: runs each line of an ALTER script as its own command. The status text is built
        /// from the split line: token 2 is the table, and the column is token 4 on MS SQL or token
        /// 5 on MySQL, one later because of the COLUMN keyword. Example: the line ALTER TABLE
        /// SYS_BU_MAIN ADD COLUMN X int gives SYS_BU_MAIN ADD COLUMN X.
        /// </summary>
        private void Alter_SYS_BU_MAIN_SPLIT_ARC()
        {
            int nDbRevisionLevel = 16;

            OpenDbUnides();
            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }

            String sScript = "";
            int nColumnTypePos = 0;

            if (_connectionContext.DbType == DBType.MSSQL)
            {
                sScript = MSSQL.MsSql_AlterTable_SYS_BU_MAIN_SPLIT_ARC;
                nColumnTypePos = 4;
            }
            else
            {
                sScript = MYSQL.MySql_AlterTable_SYS_BU_MAIN_SPLIT_ARC;
                nColumnTypePos = 5;
            }

            try
            {
                // Lines are split on Environment.NewLine, so the script must use that line ending.
                // SQL errors are caught inside RunCommand, so the catch below only sees errors
                // from splitting and indexing. For example, a line with too few tokens, such as an
                // empty trailing line, ends the loop there.
                foreach (String sLine in Regex.Split(sScript, Environment.NewLine))
                {
                    String[] arLine = sLine.Split(new char[] { ' ' });
                    String sMsg = String.Format("{0} ADD COLUMN {1}", arLine[2], arLine[nColumnTypePos]);
                    RunCommand(sLine, sMsg, conUnides, "Unides Update 430");
                }
            }
            catch (Exception)
            {
                // falls Spalten schon existieren
            }
            CloseDbUnides();


            
            // Reached even when the loop stopped early, so level 16 is recorded either way.
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Level 17: adds SK_FRIST as datetime to both SYS_BU_MAIN and SYS_BU_MAIN_ARC.
        /// </summary>
        private void Alter_SYS_BU_MAIN_SPLIT_ARC2()
        {
            int nDbRevisionLevel = 17;

            OpenDbUnides();
            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }
            if (_connectionContext.DbType == DBType.MSSQL)
            {
                RunCommand("ALTER TABLE SYS_BU_MAIN ADD SK_FRIST datetime;", "ALTER TABLE SYS_BU_MAIN ADD COLUMN SK_FRIST", conUnides, "Unides Update 430");
                RunCommand("ALTER TABLE SYS_BU_MAIN_ARC ADD SK_FRIST datetime;", "ALTER TABLE SYS_BU_MAIN_ARC ADD COLUMN SK_FRIST", conUnides, "Unides Update 430");

            }
            else
            {
                RunCommand("ALTER TABLE SYS_BU_MAIN ADD COLUMN SK_FRIST datetime;", "ALTER TABLE SYS_BU_MAIN ADD COLUMN SK_FRIST", conUnides, "Unides Update 430");
                RunCommand("ALTER TABLE SYS_BU_MAIN_ARC ADD COLUMN SK_FRIST datetime;", "ALTER TABLE SYS_BU_MAIN_ARC ADD COLUMN SK_FRIST", conUnides, "Unides Update 430");
            }
            CloseDbUnides();
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Level 18: adds AUFTR_NR_ as varchar(255) to the same two tables.
        /// </summary>
        private void Alter_SYS_BU_MAIN_SPLIT_ARC3()
        {
            int nDbRevisionLevel = 18;

            OpenDbUnides();
            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }
            if (_connectionContext.DbType == DBType.MSSQL)
            {
                RunCommand("ALTER TABLE SYS_BU_MAIN ADD AUFTR_NR_ varchar(255);", "ALTER TABLE SYS_BU_MAIN ADD COLUMN AUFTR_NR_", conUnides, "Unides Update 430");
                RunCommand("ALTER TABLE SYS_BU_MAIN_ARC ADD AUFTR_NR_ varchar(255);", "ALTER TABLE SYS_BU_MAIN_ARC ADD COLUMN AUFTR_NR_", conUnides, "Unides Update 430");
            }
            else
            {
                RunCommand("ALTER TABLE SYS_BU_MAIN ADD COLUMN AUFTR_NR_ varchar(255);", "ALTER TABLE SYS_BU_MAIN ADD COLUMN AUFTR_NR_", conUnides, "Unides Update 430");
                RunCommand("ALTER TABLE SYS_BU_MAIN_ARC ADD COLUMN AUFTR_NR_ varchar(255);", "ALTER TABLE SYS_BU_MAIN_ARC ADD COLUMN AUFTR_NR_", conUnides, "Unides Update 430");
            }
            CloseDbUnides();
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Level 15: fills KREDITOR in SYS_MASKEN from the mask name, for every mask with MANDANT
        /// &gt; 0. All names are read into a list and the reader is closed before the UPDATEs run
        /// on the same connection. This step has no try block and raises no status event, so a
        /// database error here leaves RunUpdates with an exception.
        /// </summary>
        private void UpdateMaskDataKtoNummer()
        {
            int nDbRevisionLevel = 15;
            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }

            OpenDbUnides();
            string sCmd = "SELECT MASK_NAME FROM SYS_MASKEN WHERE MANDANT>0";
            OdbcCommand cmd = new OdbcCommand(sCmd, conUnides);

            OdbcDataReader r;
            r = cmd.ExecuteReader();

            List<String> aryMaskNames = new List<string>();
            while (r.Read())
            {
                aryMaskNames.Add(r["MASK_NAME"].ToString());
            }
            r.Close();

            foreach (String sName in aryMaskNames)
            {
                // A name needs at least 10 characters. Characters 1 to 8 must parse as the mandant
                // number and everything from character 10 on as the account number; character 9 is
                // skipped. Example: 00001234_70001 gives mandant 1234 and KREDITOR 70001, and only
                // the row with that name and MANDANT 1234 is updated. Names that fail either parse
                // are left alone.
                if (sName.Length >= 10)
                {
                    int nMandNr = 0;
                    int nKtonummer = 0;

                    String sKtonummer = sName.Substring(0, 8);
                    if ((Int32.TryParse(sName.Substring(9), out nKtonummer) == true) && (Int32.TryParse(sKtonummer, out nMandNr)))
                    {
                        string sUpdateCmd = "UPDATE SYS_MASKEN SET KREDITOR=? WHERE MASK_NAME=? AND MANDANT=?";
                        OdbcCommand newCmd = new OdbcCommand(sUpdateCmd, conUnides);
                        newCmd.Parameters.AddWithValue("", nKtonummer);
                        newCmd.Parameters.AddWithValue("", sName);
                        newCmd.Parameters.AddWithValue("", nMandNr);
                        // The UPDATE runs through ExecuteScalar, and the result is discarded.
                        newCmd.ExecuteScalar();
                    }
                }
            }
            CloseDbUnides();
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Level 5: creates SYS_WEB_USER from the script for the database type.
        /// </summary>
        private void Create_SYS_WEB_USER()
        {
            int nDbRevisionLevel = 5;
            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }


            OpenDbUnides();
            if (_connectionContext.DbType == DBType.MSSQL)
            {
                RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_WEB_USER_Table), "SYS_WEB_USER", conUnides, "Unides Update 420");
            }
            else
            {
                RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_sys_web_user), "SYS_WEB_USER", conUnides, "Unides Update 420");
            }
            CloseDbUnides();
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Level 6: COMPANY is added only on MS SQL, but the level is written for every database
        /// type, so other types never get this step on a later run.
        /// </summary>
        private void Alter_SYS_WEB_USER()
        {
            int nDbRevisionLevel = 6;

            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }

            if (_connectionContext.DbType == DBType.MSSQL)
            {
                OpenDbUnides();
                RunCommand("ALTER TABLE SYS_WEB_USER ADD COMPANY VARCHAR(255) NULL", "SYS_WEB_USER", conUnides, "Unides Update 420");
                CloseDbUnides();
            }
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Level 7: same MS SQL-only pattern. PASSWD is added and then set to an empty string in
        /// every row.
        /// </summary>
        private void Alter_SYS_WEB_USER_2()
        {
            int nDbRevisionLevel = 7;


            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }

            if (_connectionContext.DbType == DBType.MSSQL)
            {
                OpenDbUnides();
                RunCommand("ALTER TABLE SYS_WEB_USER ADD PASSWD VARCHAR(255) NULL", "SYS_WEB_USER", conUnides, "Unides Update 420");
                RunCommand("UPDATE SYS_WEB_USER SET PASSWD = ''", "SYS_WEB_USER", conUnides, "Unides Update 420");
                CloseDbUnides();
            }
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Level 8: the same ALTER text is sent to both database types, since MySQL also accepts
        /// ADD without COLUMN. PROBLEMFLAG is then set to 0 in every row.
        /// </summary>
        private void Alter_Lieferanten()
        {
            int nDbRevisionLevel = 8;

            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }

            OpenDbUnides();
            RunCommand("ALTER TABLE LIEFERANTEN ADD PROBLEMFLAG int NULL", "LIEFERANTEN", conUnides, "Unides Update 420");
            RunCommand("UPDATE LIEFERANTEN SET PROBLEMFLAG = 0", "LIEFERANTEN", conUnides, "Unides Update 420");
            CloseDbUnides();
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Level 12: changes UKNR, added as bigint at level 9, to int. MySQL uses CHANGE with the
        /// column name repeated.
        /// </summary>
        private void Alter_Lieferanten_UKNr_INT()
        {
            int nDbRevisionLevel = 12;

            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }

            OpenDbUnides();

            if (_connectionContext.DbType == DBType.MSSQL)
            {
                RunCommand("ALTER TABLE LIEFERANTEN ALTER COLUMN UKNR int", "LIEFERANTEN", conUnides, "Unides Update 420");
            }
            else
            {
                RunCommand("ALTER TABLE LIEFERANTEN CHANGE UKNR UKNR int", "LIEFERANTEN", conUnides, "Unides Update 420");
            }

            CloseDbUnides();
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Level 13: adds PROJEKTNR to SYS_DMS_HEFT.
        /// </summary>
        private void Alter_Sys_Dms_Heft_AddProjektNr()
        {
            int nDbRevisionLevel = 13;

            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }

            OpenDbUnides();

            if (_connectionContext.DbType == DBType.MSSQL)
            {
                RunCommand("ALTER TABLE SYS_DMS_HEFT ADD PROJEKTNR VARCHAR(255)", "SYS_DMS_HEFT", conUnides, "Unides Update 420");
            }
            else
            {
                RunCommand("ALTER TABLE SYS_DMS_HEFT ADD COLUMN PROJEKTNR VARCHAR(255)", "SYS_DMS_HEFT", conUnides, "Unides Update 420");
            }

            CloseDbUnides();
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Level 14: adds PROJEKTNR to SYS_MAPPEN.
        /// </summary>
        private void Alter_Sys_Mappen_AddProjektNr()
        {
            int nDbRevisionLevel = 14;

            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }

            OpenDbUnides();
            if (_connectionContext.DbType == DBType.MSSQL)
            {
                RunCommand("ALTER TABLE SYS_MAPPEN ADD PROJEKTNR VARCHAR(255)", "SYS_MAPPEN", conUnides, "Unides Update 420");
            }
            else
            {
                RunCommand("ALTER TABLE SYS_MAPPEN ADD COLUMN PROJEKTNR VARCHAR(255)", "SYS_MAPPEN", conUnides, "Unides Update 420");
            }

            CloseDbUnides();
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Level 10, MS SQL only: rebuilds the primary key index PK_SYS_DMS_HEFT0 with row locks
        /// allowed and page locks disallowed. The level is still written for every database type.
        /// </summary>
        private void Alter_SYS_DMS_HEFT_LockModify()
        {
            int nDbRevisionLevel = 10;

            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }

            if (_connectionContext.DbType == DBType.MSSQL)
            {
                OpenDbUnides();
                RunCommand("ALTER INDEX PK_SYS_DMS_HEFT0 ON SYS_DMS_HEFT REBUILD WITH ( PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = OFF, ONLINE = OFF, SORT_IN_TEMPDB = OFF )", "LIEFERANTEN", conUnides, "Unides Update 420");
                CloseDbUnides();
            }
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Level 11: adds SECURITYTOKEN and EXTMETADATA to SYS_DMS_JOBS, which was created at level
        /// 2, and sets both to an empty string in every row. One statement text serves both
        /// database types.
        /// </summary>
        private void Alter_SYS_DMS_JOBS()
        {
            int nDbRevisionLevel = 11;

            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }

            OpenDbUnides();
            RunCommand("ALTER TABLE SYS_DMS_JOBS ADD SECURITYTOKEN  VARCHAR(255) NULL", "SYS_DMS_JOBS", conUnides, "Unides Update 420");
            RunCommand("UPDATE SYS_DMS_JOBS SET SECURITYTOKEN = ''", "SYS_DMS_JOBS", conUnides, "Unides Update 420");
            RunCommand("ALTER TABLE SYS_DMS_JOBS ADD EXTMETADATA  VARCHAR(255) NULL", "SYS_DMS_JOBS", conUnides, "Unides Update 420");
            RunCommand("UPDATE SYS_DMS_JOBS SET EXTMETADATA = ''", "SYS_DMS_JOBS", conUnides, "Unides Update 420");
            CloseDbUnides();
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Level 9: adds UKNR as bigint and sets it to 0 in every row.
        /// </summary>
        private void Alter_Lieferanten_AddUKNR()
        {
            int nDbRevisionLevel = 9;

            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }

            OpenDbUnides();
            RunCommand("ALTER TABLE LIEFERANTEN ADD UKNR bigint NULL", "LIEFERANTEN", conUnides, "Unides Update 420");
            RunCommand("UPDATE LIEFERANTEN SET UKNR = 0", "LIEFERANTEN", conUnides, "Unides Update 420");
            CloseDbUnides();
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Level 4: creates SYS_JOBS_OCRANA from the script for the database type.
        /// </summary>
        private void Create_SYS_JOBS_OCRANA()
        {
            int nDbRevisionLevel = 4;

            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }


            OpenDbUnides();
            if (_connectionContext.DbType == DBType.MSSQL)
            {
                RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_JOBS_OCRANA), "SYS_JOBS_OCRANA", conUnides, "Unides Update 420");
            }
            else
            {
                RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_sys_jobs_ocrana), "SYS_JOBS_OCRANA", conUnides, "Unides Update 420");
            }
            CloseDbUnides();
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Level 3: creates SYS_OCRANA_SERVER from the script for the database type.
        /// </summary>
        private void Create_SYS_OCRANA_SERVER()
        {
            int nDbRevisionLevel = 3;

            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }

            OpenDbUnides();
            if (_connectionContext.DbType == DBType.MSSQL)
            {
                RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_OCRANA_SERVER_Table), "SYS_OCRANA_SERVER", conUnides, "Unides Update 420");
            }
            else
            {
                RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_sys_ocrana_server), "SYS_OCRANA_SERVER", conUnides, "Unides Update 420");
            }
            CloseDbUnides();
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Level 2, the first step of the chain: creates SYS_DMS_JOBS. As in every step here, the
        /// level is stored afterwards even if the script failed, because RunCommand reports
        /// failures instead of throwing.
        /// </summary>
        private void Create_SYS_DMS_JOBS()
        {
            int nDbRevisionLevel = 2;

            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }

            OpenDbUnides();
            if (_connectionContext.DbType == DBType.MSSQL)
            {
                RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_DMS_JOBS), "SYS_DMS_JOBS", conUnides, "Unides Update 420");
            }
            else
            {
                RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_sys_dms_jobs), "SYS_DMS_JOBS", conUnides, "Unides Update 420");
            }
            CloseDbUnides();
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Also level 2, and it checks the same starting level, so it runs exactly when
        /// Create_SYS_DMS_JOBS does. The second SetRevisionLevel writes the same value again.
        /// </summary>
        private void Create_SYS_DMS_COMPANYS()
        {
            int nDbRevisionLevel = 2;
            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }

            OpenDbUnides();
            if (_connectionContext.DbType == DBType.MSSQL)
            {
                RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_COMPANYS), "SYS_COMPANYS", conUnides, "Unides Update 420");
            }
            else
            {
                RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_sys_companys), "SYS_COMPANYS", conUnides, "Unides Update 420");
            }
            CloseDbUnides();
            SetRevisionLevel(nDbRevisionLevel);
        }

        /// <summary>
        /// Reads the stored level again, not _nRevisionLevel, to choose between UPDATE and INSERT.
        /// It then writes nNewVersion as given, even if that is lower than the stored value.
        /// </summary>
        private void SetRevisionLevel(int nNewVersion)
        {
            String sSysparaProperty = "DBRevisionLevel";
            int nCurrentVersion = GetCurrentRevisionLevel();
            SetSysparaIntValueByPropertyName(nNewVersion, sSysparaProperty, nCurrentVersion);
        }

        /// <summary>
        /// Writes one integer SYSPARA_ entry, with the current local time as text in CHAR_WERT.
        /// Inside this method the parameter nValue hides the static status counter. A current value
        /// of 0 always takes the INSERT branch, and any other value, including -1 from a failed
        /// read, takes the UPDATE branch.
        /// </summary>
        private void SetSysparaIntValueByPropertyName(int nValue, string sSysparaPropertyName, int nCurrentValue)
        {
            OdbcCommand cmd = new OdbcCommand();
            if (nCurrentValue != 0)
            {
                // Positional markers: the values must be added in the order INT_WERT, CHAR_WERT,
                // NAME.
                cmd.CommandText = "UPDATE SYSPARA_ SET INT_WERT = ?, CHAR_WERT = ? WHERE NAME=?";
                cmd.Parameters.AddWithValue("", nValue);
                // DateTime.Now.ToString() uses the current culture's format, so the stored text
                // depends on the machine's regional settings.
                cmd.Parameters.AddWithValue("", DateTime.Now.ToString());
                cmd.Parameters.AddWithValue("", sSysparaPropertyName);
            }
            else
            {
                // Here the order is NAME, INT_WERT, CHAR_WERT, XML_SETTINGS, with an empty string
                // for XML_SETTINGS.
                cmd.CommandText = "INSERT INTO SYSPARA_(NAME,INT_WERT,CHAR_WERT, XML_SETTINGS) VALUES (?,?,?,?)";
                cmd.Parameters.AddWithValue("", sSysparaPropertyName);
                cmd.Parameters.AddWithValue("", nValue);
                cmd.Parameters.AddWithValue("", DateTime.Now.ToString());
                cmd.Parameters.AddWithValue("", "");
            }

            // The connection is opened only after the command is built, and attached just before
            // execution, because OpenDbUnides replaces conUnides. An error from ExecuteNonQuery is
            // not caught here and reaches the caller.
            OpenDbUnides();
            cmd.Connection = conUnides;
            cmd.ExecuteNonQuery();
            CloseDbUnides();
        }
        #endregion


        //###################################################################################################################################
        private Boolean CanExecute(int nFunctionVersion)
        {
            // True means the update may run: the version is unknown (0) or lower than
            // nFunctionVersion. Examples: ARCVER 300 with 420 gives true, 420 gives false, and -1
            // from a failed read gives true.
            return (_nARCVersion != 0 && _nARCVersion >= nFunctionVersion) ? false : true;
        }

        //###################################################################################################################################
        /// <summary>
        /// Öffnet die aktuelle Datenbankverbindung.
        /// </summary>
        /// <returns> Return: True, wenn das Öffnen geklappt hat, sonst False (wird von verschiedenen Funktionen verwendet) </returns>
        public bool OpenDbUnides(string sUnidesDSN)
        {
            // Always creates a new connection object and stores it before opening, so even after a
            // failed open, conUnides refers to the new, closed object. Any exception from Open
            // becomes false.
            conUnides = new OdbcConnection(sUnidesDSN);

            try
            {
                conUnides.Open();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        //###################################################################################################################################
        /// <summary>
        /// Öffnet die aktuelle Datenbankverbindung.
        /// </summary>
        /// <returns> Return: True, wenn das Öffnen geklappt hat, sonst False (wird von verschiedenen Funktionen verwendet) </returns>
        public bool OpenDbUnides()
        {
            // Uses the Unides connection string from the context; every revision step that touches
            // the database opens through this overload.
            return OpenDbUnides(_connectionContext.UnidesConnectionString);
        }

        public bool OpenDbUADMS()
        {
            return OpenDbUADMS(_connectionContext.UADMSConnectionString);
        }
        //###################################################################################################################################
        /// <summary>
        /// Öffnet die aktuelle Datenbankverbindung.
        /// </summary>
        /// <returns> Return: True, wenn das Öffnen geklappt hat, sonst False (wird von verschiedenen Funktionen verwendet) </returns>
        public bool OpenDbUADMS(string sUADMSDSN)
        {
            // Same pattern as OpenDbUnides, for conUADMS.
            conUADMS = new OdbcConnection(sUADMSDSN);
            try
            {
                conUADMS.Open();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        //###################################################################################################################################
        /// <summary>
        /// Schließt die aktuelle Datenbankverbindung.
        /// </summary>
        ///
        /// <returns> True, wenn das Schließen geklappt hat, sonst False (wird von verschiedenen Funktionen verwendet) </returns>
        public bool CloseDbUnides()
        {
            // There is no null check, but after a successful construction conUnides is never null,
            // because OpenDbUnides assigns it before trying to open. The result is always true.
            if (conUnides.State == System.Data.ConnectionState.Open)
            {
                conUnides.Close();
            }

            return true;
        }

        //###################################################################################################################################
        /// <summary>
        /// Schließt die aktuelle Datenbankverbindung.
        /// </summary>
        ///
        /// <returns> True, wenn das Schließen geklappt hat, sonst False (wird von verschiedenen Funktionen verwendet) </returns>
        public bool CloseDbUADMS()
        {
            // Tolerates a UADMS connection that was never opened; the result is always true.
            if (conUADMS != null && conUADMS.State == System.Data.ConnectionState.Open)
            {
                conUADMS.Close();
            }

            return true;
        }
        //###################################################################################################################################
        public int RunCommand(string sCommand, OdbcConnection con, int iCommandTimeOut = 600)
        {
            // Base runner for all scripted statements. An empty string executes nothing and
            // returns 0; a null command throws inside the try and returns -1. Any failure,
            // including a timeout, is logged as a warning and returned as -1 instead of thrown,
            // which is why the update steps continue after a failing statement.
            if (sCommand != "")
            {
                try
                {
                    OdbcCommand odbcCmd = new OdbcCommand(sCommand.ToString(), con);
                    // CommandTimeout is in seconds: 600 by default, and 1800 for the index builds
                    // in SetIndexOnTable.
                    odbcCmd.CommandTimeout = iCommandTimeOut;
                    odbcCmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    CLogger.WriteLogEntry(LogEntryType.WARNING, ex.ToString());
                    return -1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the first column of the first row. It returns null when the query yields no
        /// rows, and also on an empty command or any error, so callers cannot tell these cases
        /// apart. SetIndexOnTable treats null as "index not found".
        /// </summary>
        public object RunScalarCommand(string sCommand, OdbcConnection con)
        {
            object oValue = null;

            if (sCommand != "")
            {
                try
                {
                    OdbcCommand odbcCmd = new OdbcCommand(sCommand.ToString(), con);
                    oValue = odbcCmd.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    CLogger.WriteLogEntry(LogEntryType.WARNING, ex.ToString());
                    return null;
                }
            }

            return oValue;
        }

        public static String RemoveGoAndUseStatements(string sb)
        {
            // Splits only on CRLF; a script with bare LF line endings stays one line and is kept
            // or dropped as a whole.
            String[] aryLines = Regex.Split(sb, "\r\n");
            StringBuilder sbNew = new StringBuilder();

            foreach (String sLine in aryLines)
            {
                if (
                    (sLine.Equals("GO") == false)
                    && (sLine.StartsWith("USE") == false)
                    && (sLine.StartsWith("/*") == false)
                    && (sLine.StartsWith("UNLOCK") == false)
                    && (sLine.StartsWith("LOCK") == false)
                   )
                {
                    sbNew.AppendLine(sLine);
                }
            }
            return sbNew.ToString();
        }

        ~CL1()
        {
            
        }

        /// <summary>
        /// Exposes the current conUnides reference, which may be closed or replaced by the next
        /// Open call.
        /// </summary>
        internal OdbcConnection GetUnidesConnection()
        {
            return conUnides;
        }

        /// <summary>
        /// Gated by CanExecute(420) on the ARCVER read at construction, and ends with
        /// SetVersionNumber(420), after which a new instance skips it. The UADMS workflow tables
        /// are created only on MS SQL. Rows whose HEFT_ID has no matching SYS_DMS_HEFT ID are
        /// deleted before the HEFT_ID indexes are built.
        /// </summary>
        private bool Update420(string sUnidesDSN, string sUADMSDSN)
        {
            if (CanExecute(420) == false)
            {
                return false;
            }

            // Marker on the console only; it is neither logged nor reported as a status event.
            Console.WriteLine("----UPDATE420----");

            if (_connectionContext.DbType == DBType.MSSQL)
            {
                CreateTable_UADMS_WF_Table(sUADMSDSN);
                CreateTable_UADMS_WF_ACTIONS_Table(sUADMSDSN);
            }
            ClearIndexTabs(sUnidesDSN);
            SetIndexOnTable(sUnidesDSN, "Unides Update 420", "IDX_SYS_INDEX", "HEFT_ID", "SYS_INDEX");
            SetIndexOnTable(sUnidesDSN, "Unides Update 420", "IDX_SYS_BU_SPLIT", "HEFT_ID", "SYS_BU_SPLIT");
            UpdateRevisionEntries();
            DeleteUniMailLogEntries();
            CreateTable_SysColSettings();
            CreateTable_SYS_LASTUSERMANDS();
            CreateClassificationTabels(sUnidesDSN);
            SetVersionNumber(420);

            return true;
        }

        private void CreateTable_UADMS_WF_ACTIONS_Table(string sUADMSDSN)
        {
            // sUADMSDSN is not used; the connection comes from the context's UADMS string.
            OpenDbUADMS();
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_TraceWF_ACTIONS), "TraceWF_ACTIONS", conUADMS, "UADMS Update 420");
            CloseDbUADMS();
        }

        private void CreateTable_UADMS_WF_Table(string sUADMSDSN)
        {
            // Same as the ACTIONS table: the connection comes from the context, not from the
            // argument.
            OpenDbUADMS();
            RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_TraceWF), "TraceWF", conUADMS, "UADMS Update 420");
            CloseDbUADMS();
        }

        private void CreateTable_SYS_LASTUSERMANDS()
        {
            // Creates SYS_LASTUSERMANDS for MySQL or MS SQL. For the other listed types, the
            // connection is opened and closed without running any statement.
            OpenDbUnides();
            switch (_connectionContext.DbType)
            {
                case DBType.MYSQL:
                    RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_SYS_LASTUSERMANDS_Table), "SYS_LASTUSERMANDS", conUnides, "Unides Update 420");
                    break;

                case DBType.MSSQL:
                    RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_LASTUSERMANDS_Table), "SYS_LASTUSERMANDS", conUnides, "Unides Update 420");
                    break;
                case DBType.ACCESS:
                case DBType.OLEDB_OFFICE:
                case DBType.SQL_ANYSBASE:
                case DBType.ODBC:
                    break;
            }
            CloseDbUnides();
        }


        private void CreateTable_SysColSettings()
        {
            // Creates the column settings table for MySQL or MS SQL; the other listed types run
            // nothing.
            OpenDbUnides();
            switch (_connectionContext.DbType)
            {
                case DBType.MYSQL:
                    RunCommand(RemoveGoAndUseStatements(MYSQL.MYSQL_SYS_ColSettings), "Sys_ColSettings", conUnides, "Unides Update 420");
                    break;

                case DBType.MSSQL:
                    RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_COLSETTINGS), "Sys_ColSettings", conUnides, "Unides Update 420");
                    break;
                case DBType.ACCESS:
                case DBType.OLEDB_OFFICE:
                case DBType.SQL_ANYSBASE:
                case DBType.ODBC:
                    break;
            }
            CloseDbUnides();
        }

        private void CreateClassificationTabels(string sUnidesDSN)
        {
            // Creates the three SYS_KI tables for MySQL or MS SQL. sUnidesDSN is not used; the
            // connection comes from the context.
            OpenDbUnides();
            switch (_connectionContext.DbType)
            {
                case DBType.MYSQL:
                    #region MySQL
                    RunCommand(RemoveGoAndUseStatements(MYSQL.MySQL_SYS_KI_CATEGORIES_Table), "SYS_KI_CATEGORIES", conUnides, "Unides Update 420");
                    RunCommand(RemoveGoAndUseStatements(MYSQL.MySQL_SYS_KI_DOMAIN_Table), "SYS_KI_DOMAIN", conUnides, "Unides Update 420");
                    RunCommand(RemoveGoAndUseStatements(MYSQL.MySQL_SYS_KI_TERMS_Table), "SYS_KI_TERMS", conUnides, "Unides Update 420");
                    break;
                #endregion
                case DBType.MSSQL:
                    #region MS-SQL
                    RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_KI_CATEGORIES_Table), "SYS_KI_CATEGORIES", conUnides, "Unides Update 420");
                    RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_KI_DOMAIN_Table), "SYS_KI_DOMAIN", conUnides, "Unides Update 420");
                    RunCommand(RemoveGoAndUseStatements(MSSQL.MSSQL_SYS_KI_TERMS_Table), "SYS_KI_TERMS", conUnides, "Unides Update 420");
                    break;
                #endregion
                case DBType.ACCESS:
                case DBType.OLEDB_OFFICE:
                case DBType.SQL_ANYSBASE:
                case DBType.ODBC:
                    break;
            }
            CloseDbUnides();
        }

        private void DeleteUniMailLogEntries()
        {
            // Removes only EVENTS rows whose INFO1 equals this exact message text; rows with any
            // other text stay.
            OpenDbUnides();
            RunCommand("DELETE FROM EVENTS WHERE INFO1='Dralalio-Mail-Client kann nicht gefunden werden!'", "Update Log-Entries", conUnides, "Unides Update 420");
            CloseDbUnides();
        }

        /// <summary>
        /// Rebuilds revision chains in SYS_SUCHTAB. Bases are rows with more than one child,
        /// UID_THIS equal to UID_BASE, and an ARO matching MANDANTEN:%:RECHNUNGEN. For each base,
        /// the direct children found through UID_PARENT are ordered by the SEG and OFFS of their
        /// ART=3 documents and linked after the base into one chain. All base IDs are collected and
        /// the reader closed before the per-base queries reuse the connection.
        /// </summary>
        private void UpdateRevisionEntries()
        {
            OpenDbUnides();
            string sCmd = "SELECT UID_HEFT FROM SYS_SUCHTAB WHERE CHILD_COUNT>1 AND UID_THIS = UID_BASE AND ARO LIKE 'MANDANTEN:%:RECHNUNGEN'";
            OdbcCommand cmd = new OdbcCommand(sCmd, conUnides);

            OdbcDataReader r;
            r = cmd.ExecuteReader();

            List<String> aryRevBases = new List<string>();
            while (r.Read())
            {
                aryRevBases.Add(r["UID_HEFT"].ToString());
            }
            r.Close();

            foreach (String sRevUidHeft in aryRevBases)
            {
                // The base is always the first element of its chain.
                List<String> aryRevisions = new List<string>(new String[] { sRevUidHeft });
                List<String> aryRevUidHefts = new List<string>();
                string sCmdUidHeft = "SELECT UID_HEFT FROM SYS_SUCHTAB WHERE UID_PARENT=?";
                OdbcCommand cmdUidHeft = new OdbcCommand(sCmdUidHeft, conUnides);
                cmdUidHeft.Parameters.AddWithValue("", sRevUidHeft);
                r = cmdUidHeft.ExecuteReader();

                while (r.Read())
                {
                    aryRevUidHefts.Add(r["UID_HEFT"].ToString());
                }
                r.Close();

                if (aryRevUidHefts.Count > 0)
                {
                    string sWhereClause = "";

                    foreach (String sUidHeft in aryRevUidHefts)
                    {
                        if (sWhereClause != "")
                        {
                            sWhereClause += " OR ";
                        }
                        // One ? marker per child, joined by OR; the loop below adds the values in
                        // the same order.
                        sWhereClause += "HEFT_ID=?";
                    }

                    // A HEFT_ID with several ART=3 documents is listed only once, at the position of
                    // its first document.
                    string sCmdHeftID = String.Format("SELECT HEFT_ID FROM SYS_DOKUMENTE WHERE ({0}) AND ART=3 ORDER BY SEG ASC, OFFS ASC", sWhereClause);
                    OdbcCommand cmdHeftID = new OdbcCommand(sCmdHeftID, conUnides);
                    foreach (String sUidHeft in aryRevUidHefts)
                    {
                        cmdHeftID.Parameters.AddWithValue("", sUidHeft);
                    }
                    r = cmdHeftID.ExecuteReader();

                    while (r.Read())
                    {
                        String sHeftId = r["HEFT_ID"].ToString();
                        if (aryRevisions.Contains(sHeftId) == false)
                        {
                            aryRevisions.Add(sHeftId);
                        }
                    }
                    r.Close();
                }

                // Each entry gets the previous one as parent and a child count of 1, except the
                // last, which gets 0; the base gets an empty parent. Example: base B with children
                // ordered C2, C1 gives B (empty parent, 1), C2 (parent B, 1), C1 (parent C2, 0).
                // Children without an ART=3 document are not in the list and keep their old
                // values.
                for (int i = 0; i < aryRevisions.Count; i++)
                {
                    string sPrevUidHeft = (i > 0) ? aryRevisions[i - 1] : "";
                    int nChildCount = ((i + 1) < aryRevisions.Count) ? 1 : 0;

                    string sCmdUpdate = "UPDATE SYS_SUCHTAB SET CHILD_COUNT=?, UID_PARENT=? WHERE UID_HEFT=?";
                    OdbcCommand cmdUpdate = new OdbcCommand(sCmdUpdate, conUnides);
                    cmdUpdate.Parameters.AddWithValue("", nChildCount);
                    cmdUpdate.Parameters.AddWithValue("", sPrevUidHeft);
                    cmdUpdate.Parameters.AddWithValue("", aryRevisions[i]);
                    // The UPDATE runs through ExecuteScalar; the result is ignored, and an error
                    // is not caught here.
                    cmdUpdate.ExecuteScalar();
                }
            }
            CloseDbUnides();
        }

        /// <summary>
        /// Creates index sIndexName on sTableName(sColumnName). The names are inserted directly
        /// into the SQL text, so they must be plain identifiers. On MySQL, SHOW INDEX is queried
        /// first and the index is created only when no row comes back. On MS SQL, an index with
        /// that name is dropped if sys.indexes lists one and then created again, so each run
        /// rebuilds it.
        /// </summary>
        private void SetIndexOnTable(string sUnidesDSN, string sUpdateCategory, string sIndexName, string sColumnName, string sTableName)
        {
            OpenDbUnides(sUnidesDSN);
            string text = "";
            string sUpdateInfo = string.Format("SetIndexOn_{0}_Table", sTableName);
            switch (_connectionContext.DbType)
            {
                case DBType.MYSQL:
                    text = string.Format("show index from {0} where column_name = '{1}' and Key_Name = '{2}'", sTableName, sColumnName, sIndexName);
                    if (RunScalarCommand(text, conUnides) == null)
                    {
                        text = string.Format("CREATE INDEX {0} on {1} ({2})", sIndexName, sTableName, sColumnName);
                        RunCommand(RemoveGoAndUseStatements(text), sUpdateInfo, conUnides, sUpdateCategory, 1800);
                    }
                    break;
                case DBType.MSSQL:
                    StringBuilder sbCmd = new StringBuilder();
                    // RemoveGoAndUseStatements matches USE case-sensitively, so this lower-case
                    // use line stays in the batch and switches the session to the UNIDES database
                    // before the index statements run.
                    sbCmd.AppendLine("use UNIDES;");
                    // The sys.indexes lookup matches by name only, not by table. Example for
                    // SYS_INDEX: the batch drops IDX_SYS_INDEX if it exists, then runs CREATE
                    // INDEX IDX_SYS_INDEX ON SYS_INDEX (HEFT_ID).
                    sbCmd.AppendLine(string.Format("IF EXISTS (SELECT name FROM sys.indexes WHERE name = N'{0}') DROP INDEX {0} ON {1};", sIndexName, sTableName));
                    sbCmd.AppendLine(string.Format("CREATE INDEX {0} ON {1} ({2});", sIndexName, sTableName, sColumnName));
                    text = sbCmd.ToString();
                    RunCommand(RemoveGoAndUseStatements(text), sUpdateInfo, conUnides, sUpdateCategory, 1800);
                    break;
                case DBType.ACCESS:
                case DBType.OLEDB_OFFICE:
                case DBType.SQL_ANYSBASE:
                case DBType.ODBC:
                    break;
            }
            CloseDbUnides();
        }


        private void ClearIndexTabs(string sUnidesDSN)
        {
            // Deletes rows in SYS_INDEX, SYS_BU_MAIN and SYS_BU_SPLIT whose HEFT_ID is not an ID
            // in SYS_DMS_HEFT. Each table is cleaned by its own statement and reported separately.
            String sSQL = "DELETE FROM SYS_INDEX WHERE HEFT_ID NOT IN (SELECT ID FROM SYS_DMS_HEFT)";
            String sBuMain = "DELETE FROM SYS_BU_MAIN WHERE HEFT_ID NOT IN (SELECT ID FROM SYS_DMS_HEFT)";
            String sBuSplit = "DELETE FROM SYS_BU_SPLIT WHERE HEFT_ID NOT IN (SELECT ID FROM SYS_DMS_HEFT)";

            OpenDbUnides(sUnidesDSN);

            RunCommand(RemoveGoAndUseStatements(sSQL), "SYS_INDEX", conUnides, "Unides Update 420");
            RunCommand(RemoveGoAndUseStatements(sBuMain), "SYS_BU_MAIN", conUnides, "Unides Update 420");
            RunCommand(RemoveGoAndUseStatements(sBuSplit), "SYS_BU_SPLIT", conUnides, "Unides Update 420");

            CloseDbUnides();
        }


        private void TestMethodeRevLev1(string sUnidesConnectionString, string sUADMSConnectionString)
        {
            int nDbRevisionLevel = 1;
            if (_nRevisionLevel >= nDbRevisionLevel)
            {
                return;
            }

            OpenDbUnides();
            RunCommand("Select * from BENUTZER", "Test Select", conUnides, "Testmethod Revision 1");
            CloseDbUnides();
            SetRevisionLevel(nDbRevisionLevel);
        }


        private bool Update430(string sUnidesDSN, string sUADMSDSN)
        {
            if (CanExecute(430) == false)
            {
                return false;
            }

            Console.WriteLine("----UPDATE430----");

            SetVersionNumber(430);

            return true;
        }
    }
}
