/*
 * Writes event records into the EVENTS2 table over an ODBC connection that is opened when the
 * logger is built and kept open between writes. Each instance holds one connection, plus default
 * values for BEN_KUERZEL and BEN_NAME that are used when an entry leaves its own empty.
 * WriteDBLogEntry turns a CDBLogEntry into a list of column/value pairs and passes them, with
 * GU_ID as the key set, to CDbFunctions.InsertOrUpdateTable. If the connection cannot be opened,
 * it stays null and writes do nothing until InitNewConnectionAndOpen succeeds. Three static
 * helpers create lookup tables from the PROT_ART, UniarchModulInternal and LogEntryType enums.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Collections.Generic;
using UAManagement.Helpers;

namespace UAManagement.Logging
{
    public class CDBEventLogger : Logging.IDBLogger
    {
        /// <summary>
        /// Shared by every write; null when the connection string was empty or opening threw, and
        /// WriteDBLogEntry then returns without writing.
        /// </summary>
        private OdbcConnection _conn;
        private string _sConnectionString = string.Empty;
        private string _sLogTableName = string.Empty;
        /// <summary>
        /// Fallback for BEN_KUERZEL, like _sBenName for BEN_NAME, when an entry's own value is
        /// empty; the one-argument constructor sets these to SYS and System.
        /// </summary>
        private string _sBenKuerzel = string.Empty;
        private string _sBenName = string.Empty;
        /// <summary>
        /// Set only by the four-argument constructor; it stays NONE when null is passed there.
        /// </summary>
        private UniarchModulInternal _modul = UniarchModulInternal.NONE;

        /// <summary>
        /// Der Logger soll in die Eventtabelle der spezifizierten Datenbank schreiben
        /// </summary>
        /// <param name="sConnectionString">Connectionstring zur Datenbank. Über den ConfigManager kann die ConnectionStringBuilderKlasse verwendet werden.</param>
        /// <param name="sBenKuerzel">Bediener Kürzel der in der Datenbank geschrieben wird.</param>
        /// <param name="sBenName">Bediener Name der in der Datenbank geschrieben wird.</param>
        /// <param name="enModul">Welches Unicentric-Modul soll in der DB gespeichert werden?</param>
        public CDBEventLogger(string sConnectionString, string sBenKuerzel, string sBenName, UniarchModulInternal? enModul)
        {
            _sLogTableName = "EVENTS2";
            _sConnectionString = sConnectionString;
            _sBenKuerzel = sBenKuerzel;
            _sBenName = sBenName;
            // A null module keeps the NONE default instead of reading .Value.
            if (enModul != null) { _modul = enModul.Value; }
            // Constructing the logger already contacts the database; a failure is swallowed and
            // leaves _conn null.
            InitConnection();
        }

        /// <summary>
        /// Der Logger soll in die Eventtabelle der spezifizierten Datenbank schreiben
        /// </summary>
        /// <param name="sConnectionString">Connectionstring zur Datenbank. Über den ConfigManager kann die ConnectionStringBuilderKlasse verwendet werden.</param>
        public CDBEventLogger(string sConnectionString)
        {
            _sLogTableName = "EVENTS2";
            _sConnectionString = sConnectionString;
            _sBenKuerzel = "SYS";
            _sBenName = "System";
            InitConnection();
        }

        /// <summary>
        /// Beschreibungstabelle der Eventarten erstellen
        /// </summary>
        /// <param name="conn">Verbindung der Datenbank</param>
        /// <param name="enDbType">Welcher Datenbanktyp?</param>
        public static CManageError CreateEventArtDescriptionTabele(OdbcConnection conn, Dralalio.Context.DBType enDbType)
        {
            // The CManageError from CDbFunctions is returned unchanged to the caller.
            return UAManagement.Helpers.CDbFunctions.CreateDescriptionTabeleFromEnum(typeof(PROT_ART), "EVENT_ART_DESCRIP", conn, enDbType);
        }

        /// <summary>
        /// Beschreibungstabelle der Eventmodule erstellen
        /// </summary>
        /// <param name="conn">Verbindung der Datenbank</param>
        /// <param name="enDbType">Welcher Datenbanktyp?</param>
        public static CManageError CreateEventModulDescriptionTabele(OdbcConnection conn, Dralalio.Context.DBType enDbType)
        {
            return UAManagement.Helpers.CDbFunctions.CreateDescriptionTabeleFromEnum(typeof(UniarchModulInternal), "EVENT_MODUL_DESCRIP", conn, enDbType);
        }

        /// <summary>
        /// Beschreibungstabelle des EventLevels erstellen
        /// </summary>
        /// <param name="conn">Verbindung der Datenbank</param>
        /// <param name="enDbType">Welcher Datenbanktyp?</param>
        public static CManageError CreateEventLevelDescriptionTabele(OdbcConnection conn, Dralalio.Context.DBType enDbType)
        {
            return UAManagement.Helpers.CDbFunctions.CreateDescriptionTabeleFromEnum(typeof(LogEntryType), "EVENT_LEVEL_DESCRIP", conn, enDbType);
        }

        /// <summary>
        /// Initialisiert eine neue Verbindung
        /// </summary>
        public void InitNewConnectionAndOpen(string sConnectionString)
        {
            // A null or empty argument leaves the current connection as it is, open or closed.
            if (string.IsNullOrEmpty(sConnectionString)) { return; }
            // The connection is closed even when the string is unchanged, so passing the same
            // string reopens a fresh connection.
            CloseConnection();
            if (_sConnectionString != sConnectionString)
            {
                CloseConnection();
                _sConnectionString = sConnectionString;
            }
            // Builds a new OdbcConnection and replaces the old object rather than reopening it.
            InitConnection();
        }

        /// <summary>
        /// Initialisiert die Verbindung
        /// </summary>
        private void InitConnection()
        {
            if (!string.IsNullOrEmpty(_sConnectionString))
            {
                try
                {
                    _conn = new OdbcConnection(_sConnectionString);
                    _conn.Open();
                }
                catch (Exception)
                {
                    // Any exception from construction or Open is caught here, so a bad string or
                    // an unreachable server only shows up as later writes that do nothing.
                    _conn = null;
                }
            }
        }

        /// <summary>
        /// Schreibt einen DBLogEintrag in die Datenbank
        /// </summary>
        /// <param name="dble">DBLogEintrag</param>
        public void WriteDBLogEntry(CDBLogEntry dble)
        {
            // A null entry or a missing connection makes the call return without writing or
            // reporting anything.
            if (dble != null && (_conn != null && !string.IsNullOrEmpty(_sLogTableName)))
            {
                // GU_ID alone forms the key parameter set; the value list built below repeats it
                // together with the other columns.
                UAManagement.Helpers.CDbFunctions.SQL_PARA[] eParams = new UAManagement.Helpers.CDbFunctions.SQL_PARA[] { new UAManagement.Helpers.CDbFunctions.SQL_PARA("GU_ID", dble.LogGUID, false) };

                List<UAManagement.Helpers.CDbFunctions.SQL_PARA> lst = new List<UAManagement.Helpers.CDbFunctions.SQL_PARA>();
                lst.Add(new UAManagement.Helpers.CDbFunctions.SQL_PARA("GU_ID", dble.LogGUID, false));
                lst.Add(new UAManagement.Helpers.CDbFunctions.SQL_PARA("USR_DT", dble.USR_DT, false));
                // The entry's value wins; for example, an empty BenKurzel with the one-argument
                // constructor writes SYS.
                lst.Add(new UAManagement.Helpers.CDbFunctions.SQL_PARA("BEN_KUERZEL", string.IsNullOrEmpty(dble.BenKurzel) ? _sBenKuerzel : dble.BenKurzel, false));
                lst.Add(new UAManagement.Helpers.CDbFunctions.SQL_PARA("BEN_NAME", string.IsNullOrEmpty(dble.BenName) ? _sBenName : dble.BenName, false));

                // Optional columns are added only when non-empty, so they are left out of the
                // statement instead of being written as empty strings.
                if (!string.IsNullOrEmpty(dble.WinUsrName))
                { lst.Add(new UAManagement.Helpers.CDbFunctions.SQL_PARA("WIN_USRNAME", dble.WinUsrName, false)); }
                
                if (!string.IsNullOrEmpty(dble.Assembly.FullName))
                { 
                    // Long texts are cut to their first 255 characters; a 300-character name keeps
                    // characters 0 to 254.
                    lst.Add(new UAManagement.Helpers.CDbFunctions.SQL_PARA("ASSEMBLYNAME", dble.Assembly.FullName.Length > 255 ? dble.Assembly.FullName.Substring(0, 255) : dble.Assembly.FullName, false)); 
                }

                lst.Add(new UAManagement.Helpers.CDbFunctions.SQL_PARA("MODUL_ID", dble.TORDALIOModul, false));
                lst.Add(new UAManagement.Helpers.CDbFunctions.SQL_PARA("ART_ID", dble.Art, false));
                lst.Add(new UAManagement.Helpers.CDbFunctions.SQL_PARA("EVENTLEVEL_ID", dble.LogLevel, false));

                if (!string.IsNullOrEmpty(dble.Message)) { lst.Add(new UAManagement.Helpers.CDbFunctions.SQL_PARA("EVENTDATA", dble.Message.Length > 255 ? dble.Message.Substring(0, 255) : dble.Message, false)); }
                if (!string.IsNullOrEmpty(dble.INFO1)) { lst.Add(new UAManagement.Helpers.CDbFunctions.SQL_PARA("INFO1", dble.INFO1.Length > 255 ? dble.INFO1.Substring(0, 255) : dble.INFO1, false)); }
                if (!string.IsNullOrEmpty(dble.INFO2)) { lst.Add(new UAManagement.Helpers.CDbFunctions.SQL_PARA("INFO2", dble.INFO2.Length > 255 ? dble.INFO2.Substring(0, 255) : dble.INFO2, false)); }

                // INFO3 and INFO4 are always passed, even when empty, unlike INFO1 and INFO2.
                lst.Add(new UAManagement.Helpers.CDbFunctions.SQL_PARA("INFO3", dble.INFO3, false));
                lst.Add(new UAManagement.Helpers.CDbFunctions.SQL_PARA("INFO4", dble.INFO4, false));

                UAManagement.Helpers.CDbFunctions.SQL_PARA[] updateParams = lst.ToArray();

                UAManagement.Helpers.CDbFunctions.InsertOrUpdateTable(_sLogTableName, eParams, updateParams, _conn);
            }
        }

        /// <summary>
        /// Schließt die aktuell verwendete Verbindung
        /// </summary>
        public void CloseConnection()
        {
            // Closes without clearing _conn; a later InitNewConnectionAndOpen replaces it with a
            // new connection object.
            if (_conn != null && _conn.State != ConnectionState.Closed)
            {
                _conn.Close();
            }

        }


    }
}
