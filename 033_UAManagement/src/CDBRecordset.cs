/*
 * Generic base for ODBC-backed record stores, plus POP3 polling types. Create, Modify, Delete,
 * GetByKey and Filter reject a null connection, open it if it is not open, and hand the work to
 * abstract methods that subclasses implement. The three write operations raise a before-event that
 * can cancel the call and an after-event once the write has run. InsertOrUpdate chooses between
 * insert and modify by first looking up the record's key. The second namespace holds login data
 * for POP3 servers, static helpers that read and delete rows of SYS_POP3_POLLING, and a
 * serializable type that ties login data to a target job.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;

using System.Resources;



namespace UAManagement
{
    /// <summary>
    /// Info must expose PKey of type Key, which InsertOrUpdate uses to choose between insert and
    /// modify.
    /// </summary>
    public abstract class CDBRecordset<Key, Info>
        where Key : IDBRecordKey, new()
        where Info : IDBRecord<Key>
    {
        
        /// <summary>
        /// Outcome of every store operation: Error marks failure, Message carries the text and Data
        /// holds the records found or affected.
        /// </summary>
        public class Result
        {
            public bool Error;
            public string Message;
            public Info[] Data;

            public Result(bool Error, string Message, Info[] Data)
            {
                this.Error = Error;
                this.Message = Message;
                this.Data = Data;
            }
            /// <summary>
            /// Wraps the single record in a one-element array, so Data.Length is 1 even when the
            /// record passed in is null or default.
            /// </summary>
            public Result(bool Error, string Message, Info Data)
            {
                this.Error = Error;
                this.Message = Message;
                this.Data = new Info[] { Data };
            }
        }

        private Result test()
        {
            Result rc = new Result(true, "Hallo", default(Info));
            return rc;
        }

        #region Events
        // Ereignisse

        private event EventHandler<CancelCreatedEventArgs<Info>> BeforeCreated;
        /// <summary>
        /// Raises the event only when a handler is attached; handlers get the same args object, so
        /// a Cancel set by a handler is visible to the caller afterwards.
        /// </summary>
        protected void OnBeforeCreated(object sender, CancelCreatedEventArgs<Info> args)
        {
            if (BeforeCreated != null)
                BeforeCreated(sender, args);
        }
        private event EventHandler<CreatedEventArgs<Info>> AfterCreated;
        protected void OnAfterCreated(object sender, CreatedEventArgs<Info> args)
        {
            if (AfterCreated != null)
                AfterCreated(sender, args);
        }
        private event EventHandler<CancelModifiedEventArgs<Info>> BeforeModified;
        protected void OnBeforeModified(object sender, CancelModifiedEventArgs<Info> args)
        {
            if (BeforeModified != null)
                BeforeModified(sender, args);
        }
        private event EventHandler<ModifiedEventArgs<Info>> AfterModified;
        protected void OnAfterModified(object sender, ModifiedEventArgs<Info> args)
        {
            if (AfterModified != null)
                AfterModified(sender, args);
        }
        private event EventHandler<CancelDeletedEventArgs<Key>> BeforeDeleted;
        protected void OnBeforeDeleted(object sender, CancelDeletedEventArgs<Key> args)
        {
            if (BeforeDeleted != null)
                BeforeDeleted(sender, args);
        }
        private event EventHandler<DeletedEventArgs<Key>> AfterDeleted;
        protected void OnAfterDeleted(object sender, DeletedEventArgs<Key> args)
        {
            if (AfterDeleted != null)
                AfterDeleted(sender, args);
        }
        #endregion
        
        /// <summary>
        /// Create, Modify, Delete, GetByKey and Filter open the connection before calling these;
        /// InsertOrUpdate calls them on the connection exactly as it was passed in.
        /// </summary>
        protected abstract Result InsertRecord(Info info, OdbcConnection con);
        protected abstract Result ModifyRecord(Info info, OdbcConnection con);
        protected abstract Result DeleteRecord(Key key, OdbcConnection con);
        protected abstract Result SelectByKey(Key key, OdbcConnection con);
        protected abstract Result SelectByWhere(string sFilter, OdbcConnection con);


        /// <summary>
        /// Throws on a null connection and returns null, not an error Result, when a BeforeCreated
        /// handler cancels, so callers must handle both outcomes separately.
        /// </summary>
        public Result Create(Info info, OdbcConnection con)
        {
            if (con == null)
                throw new Exception("CreateRecord: Es existiert keine Instanz der OdbcConnection");
            if (con.State != System.Data.ConnectionState.Open)
                con.Open();

            CancelCreatedEventArgs<Info> cce = new CancelCreatedEventArgs<Info>(info);
            this.OnBeforeCreated(this, cce);
            if (cce.Cancel)
                return null;
            // rc is not checked here, so AfterCreated fires even when InsertRecord reports Error;
            // Modify and Delete follow the same order.
            Result rc = InsertRecord(info, con);
            CreatedEventArgs<Info> ce = new CreatedEventArgs<Info>(info);
            this.OnAfterCreated(this, ce);
            return rc;
        }
        public Result Modify(Info info, OdbcConnection con)
        {
            if (con == null)
                throw new Exception("ModifyRecord: Es existiert keine Instanz der OdbcConnection");
            if (con.State != System.Data.ConnectionState.Open)
                con.Open();
            CancelModifiedEventArgs<Info> cme = new CancelModifiedEventArgs<Info>(info);
            this.OnBeforeModified(this, cme);
            if (cme.Cancel)
                return null;
            Result rc = ModifyRecord(info, con);
            ModifiedEventArgs<Info> me = new ModifiedEventArgs<Info>(info);
            this.OnAfterModified(this, me);
            return rc;
        }
        public Result Delete(Key key, OdbcConnection con)
        {
            if (con == null)
                throw new Exception("DeleteRecord: Es existiert keine Instanz der OdbcConnection");
            if (con.State != System.Data.ConnectionState.Open)
                con.Open();
            CancelDeletedEventArgs<Key> cde = new CancelDeletedEventArgs<Key>(key);
            this.OnBeforeDeleted(this, cde);
            if (cde.Cancel)
                return null;
            Result rc = DeleteRecord(key, con);
            DeletedEventArgs<Key> de = new DeletedEventArgs<Key>(key);
            this.OnAfterDeleted(this, de);
            return rc;
        }
        public Result GetByKey(Key key, OdbcConnection con)
        {
            if (con == null)
                throw new Exception("GetByKey: Es existiert keine Instanz der OdbcConnection");
            if (con.State != System.Data.ConnectionState.Open)
                con.Open();
            return SelectByKey(key, con);
        }
        public Result Filter(string sFilter, OdbcConnection con)
        {
            if (con == null)
                throw new Exception("Filter: Es existiert keine Instanz der OdbcConnection");
            if (con.State != System.Data.ConnectionState.Open)
                con.Open();
            return SelectByWhere(sFilter, con);
        }
        public Result InsertOrUpdate(Info info, OdbcConnection con)
        {
            try
            {
                // With no primary key there is nothing to look up, so the record is inserted
                // directly.
                if (info.PKey == null)
                    // alles ist neu, Primärschlüssel ist nicht eingebunden
                    return InsertRecord(info, con);
                else
                {
                    Result r = SelectByKey(info.PKey, con);
                    // A failed lookup is returned unchanged, so neither insert nor modify runs.
                    if (r.Error)
                        return r;
                    // Any row found for the key means the record exists and is updated; an empty
                    // result means it is inserted.
                    if (r.Data.Length > 0)
                        // Base-Satz vorhanden!
                        return ModifyRecord(info, con);
                    else
                        // noch kein Base-Satz vorhanden
                        return InsertRecord(info, con);
                }
            }
            catch (Exception e)
            {
                // Every exception, including one thrown from a lookup or write, becomes an error
                // Result whose Data holds the record that was passed in.
                return new Result(true, e.Message, info);
            }
        }
    }
}

namespace UAManagement.Email.Pop3
{
    #region Pop3 - Server Classes
    /// <summary>
    /// One row of SYS_POP3_POLLING; SSL is stored as an integer, not as a bool.
    /// </summary>
    [Serializable]
    public class Pop3ServerLoginInfo
    {
        public String ID { get; set; }
        public String ADRESSE { get; set; }
        public Int32 PORT { get; set; }
        public Int32 SSL { get; set; }
        public String BENUTZER { get; set; }
        public String PASSWORT { get; set; }
    }

    public class Pop3ServerLogin
    {
        /// <summary>
        /// Returns null on any failure and otherwise an array that may be empty.
        /// </summary>
        public static Pop3ServerLoginInfo[] GetAll(OdbcConnection conn)
        {
            List<Pop3ServerLoginInfo> li = null;
            try
            {
                OdbcCommand cmd = new OdbcCommand("select * from SYS_POP3_POLLING", conn);
                // Passing null makes GetByCmd create a new list.
                li = GetByCmd(li, cmd);
            }
            catch
            {
                return null;
            }
            return li.ToArray();
        }

        public static Boolean DeleteById(String id, OdbcConnection conn)
        {
            try
            {
                OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_POP3_POLLING WHERE ID =?", conn);
                // The ODBC placeholder is positional, so the parameter name is left empty; a null
                // id is sent as an empty string.
                cmd.Parameters.AddWithValue("", (id == null) ? "" : id);
                cmd.ExecuteNonQuery();
            }
            catch
            {
                return false;
            }
            // Returns true even when no row matched, because the affected-row count is ignored.
            return true;
        }

        /// <summary>
        /// Appends to the given list, or to a new one when li is null, and returns that list.
        /// </summary>
        private static List<Pop3ServerLoginInfo> GetByCmd(List<Pop3ServerLoginInfo> li, OdbcCommand cmd)
        {
            using (OdbcDataReader r = cmd.ExecuteReader())
            {
                if (li == null)
                    li = new List<Pop3ServerLoginInfo>();
                while (r.Read())
                {
                    Pop3ServerLoginInfo pop3 = new Pop3ServerLoginInfo();
                    // DBNull.ToString yields an empty string, so NULL text columns become ""
                    // rather than null.
                    pop3.ID = r["ID"].ToString();
                    pop3.ADRESSE = r["ADRESSE"].ToString();
                    // Direct unboxing: a NULL value or any column type other than a 32-bit integer
                    // throws InvalidCastException, which GetAll turns into a null return.
                    pop3.PORT = (Int32)r["PORT"];
                    pop3.SSL = (Int32)r["SSL"];
                    pop3.BENUTZER = r["BENUTZER"].ToString();
                    pop3.PASSWORT = r["PASSWORT"].ToString();
                    li.Add(pop3);
                }
            }
            return li;
        }
    }
    #endregion

    /// <summary>
    /// Serializable pairing of a polling interval and POP3 login data with the job that should
    /// receive the mail.
    /// </summary>
    [Serializable]
    public class MailWatcherInfo
    {
        public String ID { get; set; }
        public String BESCHREIBUNG { get; set; }
        public Int32 POLL_TIME { get; set; }
        public Pop3ServerLoginInfo LoginData { get; set; }
        public UAManagement.Jobs.JobDataInfo Zieljob  { get; set; }
    }


}
