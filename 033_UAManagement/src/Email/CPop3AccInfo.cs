/*
 * Stores POP3 accounts in SYS_POP3_ACCOUNTS by implementing the CDBRecordset operations with ODBC
 * commands, and defines the key and record types for accounts and polling entries. Insert
 * generates the key itself, and lookup by key builds a quoted ID filter and reuses the filtered
 * select. Every method turns exceptions into an error Result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using UAManagement;

namespace UAManagement.Email
{
    /// <summary>
    /// ID stays null until InsertRecord assigns a generated value or a select fills it from the
    /// row.
    /// </summary>
    public class CPop3AccKey : IDBRecordKey
	{
        public String ID = null;
    }

    public class CPop3AccInfo : IDBRecord<CPop3AccKey>
    {
        public String BESCHREIBUNG;
        public String NAME;
        public int PORT;
        public int SSL;
        public String USER_NAME;
        public String USER_PASSWD;
    }

    class CPop3Acc : CDBRecordset<CPop3AccKey, CPop3AccInfo>
    {
        protected override Result InsertRecord(CPop3AccInfo info, OdbcConnection con)
        {
            // Format "N" gives 32 hex digits without hyphens, and ToUpper makes the letters
            // uppercase, so every new ID is 32 characters long.
            string sNewId = System.Guid.NewGuid().ToString("N").ToUpper();

            try
            {
                OdbcCommand sqlcmd = new OdbcCommand("INSERT INTO SYS_POP3_ACCOUNTS (ID, BESCHREIBUNG, NAME, PORT, SSL, USER_NAME, USER_PASSWD) VALUES(?, ?, ?, ?, ?, ?, ?)", con);

                sqlcmd.Parameters.AddWithValue("", sNewId);            
                sqlcmd.Parameters.AddWithValue("", (info.BESCHREIBUNG == null) ? "" : info.BESCHREIBUNG);
                sqlcmd.Parameters.AddWithValue("", (info.NAME == null) ? "" : info.NAME);
                sqlcmd.Parameters.AddWithValue("", info.PORT);
                sqlcmd.Parameters.AddWithValue("", info.SSL);
                sqlcmd.Parameters.AddWithValue("", (info.USER_NAME == null) ? "" : info.USER_NAME);
                sqlcmd.Parameters.AddWithValue("", (info.USER_PASSWD == null) ? "" : info.USER_PASSWD);

                sqlcmd.ExecuteNonQuery();

                // The key is assigned only after the insert succeeds, so on failure info keeps
                // whatever PKey it had before.
                info.PKey = new CPop3AccKey();
                info.PKey.ID = sNewId;
            }
            catch (Exception e)
            {
                return new Result(true, e.Message, info);
            }
            return new Result(false, "", info);
        }

        protected override Result ModifyRecord(CPop3AccInfo info, OdbcConnection con)
        {
            try
            {
                // Parameters are added in placeholder order, which puts the ID last to match the
                // WHERE clause.
                OdbcCommand sqlcmd = new OdbcCommand("UPDATE SYS_POP3_ACCOUNTS SET BESCHREIBUNG = ?, NAME = ?, PORT = ?, SSL = ?, USER_NAME = ?, USER_PASSWD = ? WHERE ID = ?", con);
                sqlcmd.Parameters.AddWithValue("", (info.BESCHREIBUNG == null) ? "" : info.BESCHREIBUNG);
                sqlcmd.Parameters.AddWithValue("", (info.NAME == null) ? "" : info.NAME);
                sqlcmd.Parameters.AddWithValue("", info.PORT);
                sqlcmd.Parameters.AddWithValue("", info.SSL);
                sqlcmd.Parameters.AddWithValue("", (info.USER_NAME == null) ? "" : info.USER_NAME);
                sqlcmd.Parameters.AddWithValue("", (info.USER_PASSWD == null) ? "" : info.USER_PASSWD);
                sqlcmd.Parameters.AddWithValue("", info.PKey.ID);
                sqlcmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                return new Result(true, e.Message, info);
            }

            return new Result(false, "", info);
        }

        /// <summary>
        /// The returned Result carries a new record holding only the key's ID, not the data of the
        /// deleted row.
        /// </summary>
        protected override Result DeleteRecord(CPop3AccKey key, OdbcConnection con)
        {
            CPop3AccInfo info = new CPop3AccInfo();
            info.PKey.ID = key.ID;
            try
            {
                OdbcCommand sqlcmd = new OdbcCommand("DELETE FROM SYS_POP3_ACCOUNTS WHERE ID = ?", con);
                sqlcmd.Parameters.AddWithValue("", key.ID);
                sqlcmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                return new Result(true, e.Message, info);
            }

            return new Result(false, "", info);
        }

        protected override Result SelectByWhere(string sFilter, OdbcConnection con)
        {
            List<CPop3AccInfo> li = new List<CPop3AccInfo>();
            try
            {
                // sFilter is inserted verbatim after WHERE, so it must be a complete condition
                // such as the one built by SelectByKey.
                OdbcCommand sqlcmd = new OdbcCommand(String.Format("SELECT * from SYS_POP3_ACCOUNTS WHERE {0}", sFilter), con);
                OdbcDataReader sqlrd = sqlcmd.ExecuteReader();

                while (sqlrd.Read())
                {
                    CPop3AccInfo info = new CPop3AccInfo();
                    info.PKey.ID = sqlrd["ID"].ToString();
                    info.BESCHREIBUNG = sqlrd["BESCHREIBUNG"].ToString();
                    info.NAME = sqlrd["NAME"].ToString();
                    // A direct int unboxing requires integer columns; a NULL or other type throws
                    // and ends the loop early.
                    info.PORT = (int)sqlrd["PORT"];
                    info.SSL = (int)sqlrd["SSL"];
                    info.USER_NAME = sqlrd["USER_NAME"].ToString();
                    info.USER_PASSWD = sqlrd["USER_PASSWD"].ToString();
                    li.Add(info);
                }
            }
            catch (Exception e)
            {
                // Rows read before the failure are still returned, together with Error set to
                // true.
                return new Result(true, e.Message, li.ToArray());
            }

            return new Result(false, "", li.ToArray());
        }

        protected override Result SelectByKey(CPop3AccKey key, OdbcConnection con)
        {
            // Single quotes are doubled, so an ID of a'b becomes the filter ID = 'a''b'; a null ID
            // becomes '' and matches only an empty ID.
            return SelectByWhere(String.Format("ID = '{0}'", (key.ID ?? "").Replace("'", "''")), con);
        }
    }

    /// <summary>
    /// Eine erweiterte Datenstruktur, weil das Benutzer-Konto noch mit einer ID versehen wird.
    /// </summary>
    public struct AccountData
    {
        public String ID { get; set; }
        public String Account { get; set; }
    }

    /// <summary>
    /// Der Schlüssel für die Tabelle SYS_POP3_POLLING
    /// </summary>
    public class Pop3PollKey : IDBRecordKey
    {
        public string ID;
    }

    /// <summary>
    /// Its constructor creates empty JobDef and Pop3Acc objects, so their members can be set
    /// straight after construction without null checks.
    /// </summary>
    public class Pop3PollInfo : IDBRecord<Pop3PollKey>
    {
        public UAManagement.Jobs.JobDefInfo JobDef { get; set; }
        public CPop3AccInfo Pop3Acc { get; set; }
        public int POLL_TIME { get; set; }
        public string BESCHREIBUNG { get; set; }

        public Pop3PollInfo()
        {
            this.JobDef = new UAManagement.Jobs.JobDefInfo();
            this.Pop3Acc = new UAManagement.Email.CPop3AccInfo();
        }
    }
}
