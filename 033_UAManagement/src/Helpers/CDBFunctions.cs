/*
 * Database and INI helpers for an ODBC-based program. CDbFunctions builds SQL text at run time.
 * InsertOrUpdateTable counts the rows that match key columns and then sends an UPDATE or an INSERT
 * with positional '?' parameters. CreateDescriptionTabeleFromEnum drops, recreates and fills a
 * two-column lookup table from an enum's members and their Description attributes, using
 * per-DBType script builders. CHelpFunctions reads and writes INI values through the Windows
 * profile API: it finds Bririvan.ini in the Windows directory and sn.ini under the ROOT directory
 * named there, and it decrypts selected sn.ini values. Smaller helpers cover transactions that are
 * skipped for MSSQL, a list-backed queue, enum attribute lookup, date-range overlap and
 * semicolon-joined info strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Odbc;
using System.Data;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Text.RegularExpressions;
using Dralalio.Context;


namespace UAManagement.Helpers
{
    /// <summary>
    /// Wraps an OdbcTransaction that may be null; Commit and Rollback then do nothing, so callers
    /// can use one code path whether or not a real transaction exists.
    /// </summary>
    public class UAOdbcTransaction
    {
        private OdbcTransaction _Transaction;
        public UAOdbcTransaction(OdbcTransaction transaction) { _Transaction = transaction; }

        /// <summary>
        /// Null when BeginTransactionUA was called for MSSQL, so code that assigns this to a
        /// command must allow for null.
        /// </summary>
        public OdbcTransaction Transaction => _Transaction;

        public void Commit()
        {
            if (_Transaction != null) _Transaction.Commit();
        }
        public void Rollback()
        {
            if (_Transaction != null) _Transaction.Rollback();
        }
    }
    /// <summary>
    /// Extensionmethoden in deiser Klasse
    /// </summary>
    public static class TransactionExtensions
    {

        /// <summary>
        /// Hier werden für MYSQL normal
        /// für MSSQL wird hier keine Transaktion zurückgegeben
        /// </summary>
        public static UAOdbcTransaction BeginTransactionUA(this OdbcConnection c, DBType type, bool bExplicitTableTransactionSupport = false)
        {
            // For MSSQL no transaction is started and the wrapper holds null, so Commit and
            // Rollback are no-ops and each statement takes effect on its own.
            if (type == DBType.MSSQL) return new UAOdbcTransaction(null);
            // Every other DBType, NONE included, starts a real transaction, which requires the
            // connection to be open already.
            return new UAOdbcTransaction(c.BeginTransaction());
        }
    }

    /// <summary>
    /// Allgemeine Klasse für Helferfunktionen auf der Datenbank
    /// </summary>
    public partial class CDbFunctions
    {
        public static string S_MSG_DB_NOT_ACCESSIBLE = "Die Datenbank ist nicht erreichbar";

        /// <summary>
        /// Dummy-Klasse für DB Para
        /// </summary>
        public class SQL_PARA
        {
            /// <summary>
            /// Column name, written into the SQL text as it is rather than bound as a parameter.
            /// </summary>
            public string Name;
            /// <summary>
            /// Bound as a positional parameter; InsertOrUpdateTable turns null into DBNull.Value
            /// before binding.
            /// </summary>
            public object Wert;
            /// <summary>
            /// When true, UPDATE leaves this column out of its SET list so the stored value is
            /// kept; INSERT still writes the column.
            /// </summary>
            public bool IsDefaultValue;
            public SQL_PARA(string Name, object Wert,bool bIsDefaultValue=false)
            {
                this.Name = Name;
                this.Wert = Wert;
                this.IsDefaultValue = bIsDefaultValue;
            }
        }

        /// <summary>
        /// vorgelagert zu InsertOrUpdateTable.
        /// </summary>
        public static bool InsertOrUpdateTable(string TableName, SQL_PARA[] keys, SQL_PARA[] paras, OdbcConnection con)
        {
            // Passes true, so any database failure comes back as false instead of an exception.
            return InsertOrUpdateTable(TableName,
                    keys, paras, con, true);
        }


        /// <summary>
        /// Führt ein Update oder Insert der übergeben Tabelle aus  
        /// </summary>
        /// <param name="TableName">Tabellenname</param>
        /// <param name="keys">alle bestimmenden Elemente</param>
        /// <param name="paras">alle zu schreibenden elemente</param>
        /// <param name="con">die zu nutzende Connection</param>
        /// <param name="bCatchExceptions">Exceptions abfangen</param>
        public static bool InsertOrUpdateTable(string TableName, SQL_PARA[] keys, SQL_PARA[] paras, OdbcConnection con, bool bCatchExceptions)
        {
            // A null connection gives false even when bCatchExceptions is false.
            if (con == null) return false;
            OdbcCommand command = new OdbcCommand();
            bool bUpdate = false;

            //Die Tabelle ist vorhanden mit dem enstprechenden Key
            int nCountTableContaiblRecord = 0;
            try
            {
                // Opens the connection if needed and leaves it open afterwards; closing it is up
                // to the caller.
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }

                command.Connection = con;
                // With an empty keys array the statement ends in "WHERE " and fails, which gives
                // false or a rethrown exception.
                command.CommandText = string.Format("SELECT COUNT(*) FROM {0} WHERE ", TableName);

                for (int i = 0; i < keys.Length; i++)
                {
                    command.CommandText += string.Format("{0} = ?", keys[i].Name);
                    if (i != keys.Length - 1) command.CommandText += " AND ";
                    // ODBC parameters are positional, so the order of AddWithValue calls must
                    // match the order of the '?' markers, and the empty names are ignored; keys
                    // {ID=5, MANDANT=1} give "... WHERE ID = ? AND MANDANT = ?" bound to 5 and 1.
                    command.Parameters.AddWithValue("", keys[i].Wert);
                }
                // The preset -1 makes anything other than a parsed count of exactly 0 choose
                // UPDATE: a null result, an unparseable result or a count of 2 all update, the
                // last touching both rows.
                nCountTableContaiblRecord = -1;
                object o = command.ExecuteScalar();
                if (o != null && int.TryParse(o.ToString(), out nCountTableContaiblRecord) && nCountTableContaiblRecord == 0)
                    bUpdate = false;
                else
                    bUpdate = true;
            }
            catch (Exception ex)
            {
                // With bCatchExceptions false the exception reaches the caller.
                if (bCatchExceptions) return false;
                else throw ex;
            }
            if (bUpdate)
            {
                // Removes the count query's key parameters so that the UPDATE's parameters start
                // at the first marker.
                command.Parameters.Clear();
                command.CommandText = string.Format("UPDATE {0} SET ", TableName);
                for (int i = 0; i < paras.Length; i++)
                {
                    if (!paras[i].IsDefaultValue)
                    {
                        // Parameters.Count doubles as a "first column written" test; this works
                        // only because the list was just cleared and only SET values have been
                        // added. If every para is a default value, SET is empty and the statement
                        // fails.
                        if (command.Parameters.Count > 0) command.CommandText += ",";
                        command.CommandText += string.Format("{0} = ?", paras[i].Name);
                        object Value = paras[i].Wert;

                        //Verhindert ,dass <see langword="null"/> Defaultvalues fälschlicher Weise auf Defaultvalues gesetzt werden.
                        if (Value == null) Value = DBNull.Value;
                        command.Parameters.AddWithValue("", Value);
                    }
                }
                command.CommandText += " where ";
                // Key parameters are added after all SET parameters, which matches the marker
                // order of "SET ... where ...".
                for (int i = 0; i < keys.Length; i++)
                {
                    command.CommandText += string.Format("{0} = ?", keys[i].Name);
                    if (i != keys.Length - 1) command.CommandText += " AND ";
                    command.Parameters.AddWithValue("", keys[i].Wert);
                }
            }
            else
            {
                command.Parameters.Clear();
                // INSERT writes every para regardless of IsDefaultValue, and key columns are not
                // added for it, so a table that needs its keys on insert must also get them in
                // paras; {NAME, AKTIV} gives "INSERT INTO T ( NAME,AKTIV) VALUES (?,?)".
                command.CommandText = string.Format("INSERT INTO {0} ( ", TableName);
                for (int i = 0; i < paras.Length; i++)
                {
                    command.CommandText += string.Format("{0}", paras[i].Name);
                    if (i != paras.Length - 1) command.CommandText += ",";
                }
                command.CommandText += ") VALUES (";
                for (int i = 0; i < paras.Length; i++)
                {
                    command.CommandText += string.Format("?");
                    if (i != paras.Length - 1) command.CommandText += ",";
                    object Value = paras[i].Wert;

                    //Verhindert, dass <see langword="null"/> Defaultvalues fälschlicher Weise auf Defaultvalues gesetzt werden.
                    if (Value == null) Value = DBNull.Value;
                    command.Parameters.AddWithValue("", Value);
                }
                command.CommandText += ")";
            }

            try
            {
                // The affected row count is not checked, so true means the statement ran without
                // an exception, not that a row changed.
                command.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                if (bCatchExceptions) return false;
                else throw ex;
            }
            return true;
        }
        /// <summary>
        /// Fragt das Datum der Datenbank ostr
        /// </summary>
        public static string GetDBTimeAsString(DBType dbtype, OdbcConnection conn)
        {
            DateTime? dt = GetDBTime(dbtype, conn);
            if (dt != null)
            {
                // The "yyyy-M-d" format does not pad month or day, so month 3, day 9 comes out as
                // "-3-9" after the year; when no time can be read the result is "".
                return dt.Value.ToString("yyyy-M-d");
            }

            return "";
        }


        /// <summary>
        /// Fragt das Datum aus der per sConn aggregierbaren Datenbank ab
        /// </summary>
        public static DateTime? GetDBTime(DBType dbtype, string sConn)
        {
            try
            {
                // Opens a connection just for this query; any exception while opening or querying
                // gives null.
                OdbcConnection conn = new OdbcConnection(sConn);

                conn.Open();
                DateTime? dtReturn = GetDBTime(dbtype, conn);
                conn.Close();
                return dtReturn;
            }
            catch
            {
            }
            return null;

        }
        /// <summary>
        /// Fragt das Datum aus der Datenbank ab
        /// </summary>
        public static DateTime? GetDBTime(DBType dbtype, OdbcConnection conn)
        {
            DateTime? dt = null;
            try
            {

                // Opens the connection if needed and leaves it open.
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }

                OdbcCommand cmd;
                // MSSQL needs GetDate(); every other type uses now(), as MySQL does.
                if (dbtype == DBType.MSSQL)
                {
                    cmd = new OdbcCommand("select GetDate()", conn);
                }
                else
                {
                    cmd = new OdbcCommand("select now()", conn);
                }
                // The cast requires the driver to return a DateTime; any other result or a failure
                // is caught and gives null.
                dt = (DateTime)cmd.ExecuteScalar();

            }
            catch
            {
                dt = null;
            }

            return dt;
        }

        /// <summary>
        /// Only MYSQL and MSSQL get a script; DB2, INFORMIX, NONE and any other value give an empty
        /// string.
        /// </summary>
        public static string GetDropTableScript(string sTableName, DBType enDbType)
        {
            string sReturn = "";
            switch (enDbType)
            {
                case DBType.MYSQL:
                    {
                        sReturn = string.Format("DROP TABLE IF EXISTS {0};", sTableName);
                        break;
                    }
                case DBType.MSSQL:
                    {
                        // Checks INFORMATION_SCHEMA.TABLES by table name first, so the script also
                        // runs when the table does not exist.
                        sReturn = string.Format(@"
IF EXISTS
(SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = '{0}')
DROP TABLE {0};", sTableName);
                        break;
                    }
                case DBType.DB2:
                    break;
                case DBType.INFORMIX:
                    break;
                default:
                case DBType.NONE:
                    break;
            }
            return sReturn;
        }
        /// <summary>
        /// Builds a table with INTWERT int as primary key and a nullable DESCRIPT varchar(255). The
        /// MySQL variant sets collation and the MyISAM engine, the MSSQL one names the key
        /// PK_&lt;table&gt;, and other types get an empty string.
        /// </summary>
        public static string GetCreateDescrTabeleScript(string sTableName, DBType enDbType)
        {
            string sReturn = "";
            switch (enDbType)
            {
                case DBType.MYSQL:
                    {
                        sReturn = string.Format(@"
CREATE TABLE {0} 
(
    INTWERT int NOT NULL,
	DESCRIPT varchar(255) NULL,
    PRIMARY KEY (INTWERT)
)
COLLATE='latin1_german1_ci'
ENGINE=MyISAM;
", sTableName);
                        break;
                    }
                case DBType.MSSQL:
                    {
                        sReturn = string.Format(@"
CREATE TABLE {0} 
(
	INTWERT int NOT NULL,
	DESCRIPT varchar(255) NULL,
    CONSTRAINT PK_{0} PRIMARY KEY CLUSTERED 
    (
	INTWERT ASC
    )
    WITH 
    (
    PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON
    ) ON [PRIMARY]
) ON [PRIMARY];", sTableName);

                        break;
                    }
                case DBType.DB2:
                    break;
                case DBType.INFORMIX:
                    break;
                default:
                case DBType.NONE:
                    break;
            }
            return sReturn;
        }
        public class DescriptionRow
        {
            public int Key { get; set; }
            public string Description { get; set; }
        }

        /// <summary>
        /// Builds one literal INSERT per row instead of using parameters; single quotes are
        /// doubled, so a description "it's" is written as 'it''s', and a null description becomes
        /// ''.
        /// </summary>
        public static List<string> GetInsertScriptsIntoDescrTab(string sTableName, List<DescriptionRow> RowValues, DBType enDbType)
        {
            List<string> returnValues = new List<string>();
            foreach (var rv in RowValues)
            {
                string sDescription = rv.Description == null ? "" : rv.Description.Replace("'", "''");
                returnValues.Add(string.Format("insert into {0} (INTWERT, DESCRIPT) values ({1},'{2}');", sTableName, rv.Key, sDescription));
            }
            return returnValues;
        }

        /// <summary>
        /// Checks its input, collects one row per distinct enum value, then opens the connection,
        /// drops, creates and fills the table in that order. It returns null on success, or a
        /// CManageError holding the exception message. Statements already run are not undone, so a
        /// failed insert can leave the table dropped or only partly filled.
        /// </summary>
        public static CManageError CreateDescriptionTabeleFromEnum(Type en, string sTblName, OdbcConnection conn, DBType enDbType)
        {
            try
            {
                if (conn == null)
                {
                    throw new Exception("Der Parameter conn ist null.");
                }
                if (string.IsNullOrEmpty(sTblName))
                {
                    throw new Exception("Der Parameter sTblName ist null oder leer.");
                }
                // A null en throws here as well, and that is returned as an error like the other
                // checks.
                if (en.BaseType != typeof(System.Enum))
                {
                    throw new Exception("Der Parameter en ist kein Enum.");
                }


                Array enumValues = Enum.GetValues(en);
                List<DescriptionRow> rows = new List<DescriptionRow>();
                foreach (var enumValue in enumValues)
                {
                    // Looks up the Description attribute by member name; a member without one gets
                    // an empty description.
                    var displayAttribute = CEnumHelper.GetAttributeOfType<DescriptionAttribute>((Enum)enumValue);
                    string sDesc = displayAttribute == null ? "" : displayAttribute.Description;
                    // Unboxing to int succeeds only for enums whose underlying type is int; any
                    // other underlying type throws and the call returns an error. Members sharing
                    // a value (other spellings of one member) give one row, as INTWERT is the key.
                    int nKey = (int)enumValue;
                    if (rows.Exists(r => r.Key == nKey))
                    {
                        continue;
                    }
                    rows.Add(new DescriptionRow { Key = nKey, Description = sDesc });
                }
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }
                // Dropping first lets the create statement run whether or not the table already
                // exists.
                string sDropStatement = GetDropTableScript(sTblName, enDbType);
                OdbcCommand odbcCom = new OdbcCommand(sDropStatement, conn);
                odbcCom.ExecuteNonQuery();

                odbcCom.CommandText = GetCreateDescrTabeleScript(sTblName, enDbType);
                odbcCom.ExecuteNonQuery();

                var scritps = GetInsertScriptsIntoDescrTab(sTblName, rows, enDbType);
                foreach (var s in scritps)
                {
                    odbcCom.CommandText = s;
                    odbcCom.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                return new CManageError(ex.Message);
            }
            return null;
        }

        public static CManageError CreateDescriptionTabeleFromEnum(Type en, OdbcConnection conn, DBType enDbType)
        {
            // The table name comes from the enum type's name, e.g. "Säule" becomes "S_ULE" because
            // Ä is outside A–Z.
            string sTableName = NormElementNameVorSql(en.Name);
            return CreateDescriptionTabeleFromEnum(en, sTableName, conn, enDbType);
        }

        public static string NormElementNameVorSql(string sNoNormedName)
        {
            string sTableName = sNoNormedName.ToUpper();
            // Each character outside A–Z and 0–9 becomes one underscore, so length is kept:
            // "my-enum.v2" gives "MY_ENUM_V2".
            sTableName = Regex.Replace(sTableName, @"[^A-Z0-9]", "_");
            return sTableName;
        }
    }
    /// <summary>
    /// List-backed first-in, first-out queue. dequeue on an empty queue throws
    /// InvalidOperationException from First(), and RemoveAt(0) shifts every remaining element.
    /// </summary>
    public class CFIFO<T>
    {
        private List<T> elements;
        public CFIFO()
        {
            elements = new List<T>();
        }
        public void enqueue(T element)
        {
            elements.Add(element);
        }
        public T dequeue()
        {
            T element = elements.First();
            elements.RemoveAt(0);
            return element;
        }
    }
    /// <summary>
    /// Allgemeine Helferklassen
    /// </summary>
    public partial class CHelpFunctions
    {
        /// <summary>
        /// Windows profile and directory functions from kernel32, used below to read and write INI
        /// files.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32")]
        public static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [System.Runtime.InteropServices.DllImport("kernel32")]
        public static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        [System.Runtime.InteropServices.DllImport("kernel32")]
        public static extern int GetPrivateProfileInt(string section, string key, int def, string filePath);
        [System.Runtime.InteropServices.DllImport("kernel32")]
        static extern int GetWindowsDirectory(System.Text.StringBuilder path, int siz);

        public static string CleanPath(string strPath)
        {
            // Removes all trailing separators, so "C:\Data\" becomes "C:\Data" and "C:\" becomes
            // "C:".
            return strPath.TrimEnd(new char[] { Path.DirectorySeparatorChar });
        }
        /// <summary>
        /// True when a TCP connection to HOST:PORT succeeds, i.e. something is listening there. A
        /// null servInfo, a refused connection or AddressAlreadyInUse give false, and other socket
        /// errors are rethrown.
        /// </summary>
        public static bool IsPortIpInUse(Server.ServerInfo servInfo)
        {
            try
            {
                if (servInfo != null)
                {
                    using (var cliente = new System.Net.Sockets.TcpClient(servInfo.HOST, servInfo.PORT))
                    {
                        return true;
                    }
                }
            }
            catch (System.Net.Sockets.SocketException sex)
            {
                if (sex.SocketErrorCode == System.Net.Sockets.SocketError.AddressAlreadyInUse) return false;
                if (sex.SocketErrorCode == System.Net.Sockets.SocketError.ConnectionRefused) return false;
                throw sex;
            }
            return false;
        }

        public static void LogIfNotRunAsService(string msg, ConsoleColor consoleColor = ConsoleColor.Gray)
        {
            // Writes only in an interactive session, so a process running as a service prints
            // nothing; the previous console colour is restored after the line.
            if ((Environment.UserInteractive))
            {
                ConsoleColor originalConsoleColor = Console.ForegroundColor;
                if (consoleColor != originalConsoleColor)
                    Console.ForegroundColor = consoleColor;
                Console.WriteLine(msg);
                if (originalConsoleColor != Console.ForegroundColor)
                    Console.ForegroundColor = originalConsoleColor;
            }
        }

        /// <summary>
        /// Makes a deep copy by serializing to memory and reading back; T and every object it
        /// references must be marked serializable or Serialize throws.
        /// </summary>
        public static T CloneSerializableObject<T>(T obj)
        {
            MemoryStream ms = new MemoryStream();
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            bf.Serialize(ms, obj);
            ms.Position = 0;
            T tmp = (T)bf.Deserialize(ms);
            ms.Close();
            return tmp;
        }
        public static string TruncateString(string sToTruncate, int nMaxSize)
        {
            // Cuts to at most nMaxSize characters: ("ABCDEF", 3) gives "ABC", and shorter strings
            // come back whole; a null string or a negative size throws.
            return sToTruncate.Substring(0, Math.Min(sToTruncate.Length, nMaxSize));
        }
        /// <summary>
        /// Never returns false: success returns true and an open failure is rethrown; the finally
        /// block closes the connection if it was opened.
        /// </summary>
        public static bool CheckDSN(string sDSN)
        {

            OdbcConnection con = new OdbcConnection(sDSN);
            try
            {
                con.Open();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (con.State == System.Data.ConnectionState.Open)
                {
                    con.Close();
                }
            }

            return true;
        }
        public static string GetSNIniPath()
        {
            // When Bririvan.ini is missing, the read returns an empty string rather than the
            // default, and the path becomes "\sn.ini".
            string sINIPath = GetValueFromBririvanIni("DIR", "ROOT", "c:\\Dralalio");

            // The file name is joined with a fixed backslash; when the file does not exist the
            // result is an empty string, which the readers below treat as "no sn.ini".
            string NetzwerkWorkdir = CleanPath(sINIPath) + "\\sn.ini";
            if (File.Exists(NetzwerkWorkdir))
            {
                return NetzwerkWorkdir;
            }
            else
            {
                //return wenn keine SN.INI Existiert
                return String.Empty;
            }

        }

        public static string GetBririvanIniPath()
        {
            StringBuilder stringBuilder = new StringBuilder(255);
            // The Windows directory is read into a 255-character buffer.
            GetWindowsDirectory(stringBuilder, 255);
            string winpath = stringBuilder.ToString();
            string bririvanPath = Path.Combine(winpath, "Bririvan.ini");
            if (File.Exists(bririvanPath))
            {
                return bririvanPath;
            }
            else
            {
                return String.Empty;

            }

        }
        public static string GetValueFromBririvanIni(string sSection, string sKey, string sDefault)
        {

            string sBririvanINI = GetBririvanIniPath();
            StringBuilder outs = new StringBuilder(255);
            // The default applies only when Bririvan.ini is found; values are limited to 254
            // characters by the 255-character buffer, which includes the terminator.
            if (!string.IsNullOrEmpty(sBririvanINI))
            {
                GetPrivateProfileString(sSection, sKey, sDefault, outs, 255, sBririvanINI);
            }
            return outs.ToString();
        }

        public static bool SetValueBririvanIni(string sSection, string sKey, string sValue)
        {
            string sBririvanINI = GetBririvanIniPath();
            StringBuilder outs = new StringBuilder(255);
            // WritePrivateProfileString returns nonzero on success, so any positive result means
            // the value was written.
            long nResult = WritePrivateProfileString(sSection, sKey, sValue, sBririvanINI);
            if (nResult > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Like the overload above but with an explicit INI path; an empty or null path returns ""
        /// without reading.
        /// </summary>
        public static string GetValueFromBririvanIni(string sSection, string sKey, string sDefault, string sBririvanINI)
        {

            StringBuilder outs = new StringBuilder(255);
            if (!string.IsNullOrEmpty(sBririvanINI))
            {
                GetPrivateProfileString(sSection, sKey, sDefault, outs, 255, sBririvanINI);
            }
            return outs.ToString();
        }
        /// <summary>
        /// Reads from a caller-given INI file; an empty path returns "" and the default is not
        /// used.
        /// </summary>
        public static string GetValueFromUserIni(string sSection, string sKey, string sDefault, string sUserINI)
        {
            StringBuilder outs = new StringBuilder(255);
            if (!string.IsNullOrEmpty(sUserINI))
            {
                GetPrivateProfileString(sSection, sKey, sDefault, outs, 255, sUserINI);
            }
            return outs.ToString();
        }

        public static string GetAndDecryptValueSNIni(string sSection, string sKey, string sDefault)
        {
            // If the key is missing but sDefault is not empty, the default is decrypted as though
            // it were stored ciphertext.
            string sEncryptedString = GetValueFromSNIni(sSection, sKey, sDefault);
            if (!string.IsNullOrEmpty(sEncryptedString))
            {
                Blowfish blowfish = new Blowfish("<BLOWFISH_KEY>");
                return blowfish.Decrypt(sEncryptedString);
            }
            return "";
        }
        public static string GetAndDecryptValueSNIni(string sSection, string sKey, string sDefault, string sSNINIPath)
        {
            // Same as above, but reads the given sn.ini path instead of the one found through
            // Bririvan.ini.
            string sEncryptedString = GetValueFromSNIni(sSection, sKey, sDefault, sSNINIPath);
            if (!string.IsNullOrEmpty(sEncryptedString))
            {
                Blowfish blowfish = new Blowfish("<BLOWFISH_KEY>");
                return blowfish.Decrypt(sEncryptedString);
            }
            return "";
        }


        /// <summary>
        /// Reads sn.ini at an explicit path; an empty path returns "".
        /// </summary>
        public static string GetValueFromSNIni(string sSection, string sKey, string sDefault, string sSNINIPath)
        {

            StringBuilder outs = new StringBuilder(255);
            if (!string.IsNullOrEmpty(sSNINIPath))
            {
                GetPrivateProfileString(sSection, sKey, sDefault, outs, 255, sSNINIPath);
            }
            return outs.ToString();
        }

        /// <summary>
        /// Finds sn.ini through GetSNIniPath; if none is found the result is "" even when a default
        /// is given.
        /// </summary>
        public static string GetValueFromSNIni(string sSection, string sKey, string sDefault)
        {
            string sBririVanINI = GetSNIniPath();
            StringBuilder outs = new StringBuilder(255);
            if (!string.IsNullOrEmpty(sBririVanINI))
            {
                GetPrivateProfileString(sSection, sKey, sDefault, outs, 255, sBririVanINI);
            }
            return outs.ToString();
        }
        /// <summary>
        /// Builds a plain-text history of a document's annotations: the ID must be a valid GUID,
        /// and rows come from the history table joined with users, ordered by time stamp. Each
        /// entry is a header line "KUERZEL (NAME) am dd.MM.yyyy um HH:mm:ss", the annotation text
        /// and a blank line. Failures come back as a StringResult with a null value and a message.
        /// </summary>
        public static StringResult GetDMS_AnmerkungenByDocUid(string sDokID, OdbcConnection con)
        {
            StringResult oReturn = null;
            if (con == null)
            {
                oReturn = new StringResult(null, "Der Parameter con ist null.");
                return oReturn;
            }
            Guid DokID;
            if (string.IsNullOrEmpty(sDokID) || !Guid.TryParse(sDokID, out DokID))
            {
                oReturn = new StringResult(null, "Der Parameter sDokID ist ungültig.");
                return oReturn;
            }
            string sSQL = @"select DOC_ID, BENUTZER.KUERZEL,  BENUTZER.NAME as USERNAME , TIME_STEMP, ANMERKUNG
from SYS_DMS_HISTORY inner join BENUTZER  on SYS_DMS_HISTORY.KUERZEL = BENUTZER.KUERZEL
where DOC_ID =?
order by TIME_STEMP";

            OdbcCommand odbcCommand = new OdbcCommand(sSQL, con);
            // The original string is bound, not the parsed Guid, so the stored DOC_ID has to match
            // the text form passed in.
            odbcCommand.Parameters.AddWithValue("", sDokID);
            OdbcDataReader reader = null;
            StringBuilder sb = new StringBuilder();
            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                {
                    con.Open();
                }
                reader = odbcCommand.ExecuteReader();
                while (reader.Read())
                {
                    // Kept when TIME_STEMP cannot be parsed, so the entry still appears, with
                    // question marks for date and time.
                    string sDatum = "am ??.??.???? um ??:??";
                    DateTime dtime;
                    if (DateTime.TryParse(reader["TIME_STEMP"].ToString(), out dtime))
                    {
                        sDatum = string.Format("am {0} um {1}", dtime.ToString("dd.MM.yyyy"), dtime.ToString("HH:mm:ss"));
                    }
                    string sBenuzter = string.Format("{0} ({1})", reader["KUERZEL"].ToString(), reader["USERNAME"].ToString());
                    sb.AppendLine(string.Format("{0} {1}", sBenuzter, sDatum));
                    sb.AppendLine(reader["ANMERKUNG"].ToString());
                    sb.AppendLine();

                }
            }
            catch (Exception e)
            {
                oReturn = new StringResult(null, string.Format("Die Anmerkungen konnten nicht ermittelt werden.{0}{1}", Environment.NewLine, e.Message));
                return oReturn;
            }
            finally
            {
                // The reader is closed on both paths; the connection is left open.
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
            }
            // A document with no history gives an empty string and no error message.
            return new StringResult(sb.ToString(), null);

        }

        public static bool DatesOverlap(DateTime Start1, DateTime End1, DateTime Start2, DateTime End2)
        {
            // Intervals are treated as half-open, so ranges that only touch do not overlap:
            // 08:00–10:00 and 10:00–12:00 give End1 <= Start2 and so false.
            if (!(End1 <= Start2 || Start1 >= End2))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Compares every key in upper case and stops at the first match; an empty dictionary gives
        /// false, and a null sTestValue throws only when there is at least one entry.
        /// </summary>
        public static bool ContainsKeyNonCasesensitive(Dictionary<string, string> dicCasesensitive, string sTestValue)
        {
            bool bRt = false;
            foreach(KeyValuePair<string,string> kv in dicCasesensitive)
            {
                if(kv.Key.ToUpper() == sTestValue.ToUpper())
                {
                    bRt = true;
                    break;
                }
            }
            return bRt;
        }
    }

    public static class CEnumHelper
    {
        /// <summary>
        /// Finds the enum member by its ToString() name and returns its first attribute of type T,
        /// or null if it has none. A value that is no single defined member, such as a combined
        /// flags value, yields a name that GetMember does not find, and memInfo[0] then throws.
        /// </summary>
        public static T GetAttributeOfType<T>(this Enum enValue) where T : System.Attribute
        {
            var type = enValue.GetType();
            var memInfo = type.GetMember(enValue.ToString());
            var attributes = memInfo[0].GetCustomAttributes(typeof(T), false);
            return (attributes.Length > 0) ? (T)attributes[0] : null;
        }
    }



    /// <summary>
    /// String Splitter:
    /// ;;000;JobInfoMessage;LsCliSvcHost_3.2.0.14_MSSQL
    /// </summary>
    public class JobInfoMessageHelper
    {
        public static string AddInfo(string sInfo, string sInfotoAdd)
        {
            // Joins with ";" only when sInfo is not empty: ("", "A") gives "A" and ("A", "B")
            // gives "A;B"; the += changes only the local copy, so callers must use the return
            // value.
            return sInfo += string.Format("{0}{1}", string.IsNullOrEmpty(sInfo) ? "" : ";", sInfotoAdd);
        }
    }

    public class SolutionMode
    {
        /// <summary>
        /// As a const, this value is fixed when the code that reads it is built, so changing it
        /// means rebuilding that code.
        /// </summary>
        public const bool IsDebugMode = false;
    }
}
