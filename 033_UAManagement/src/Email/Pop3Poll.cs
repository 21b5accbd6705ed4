/*
 * Stores POP3 polling entries in SYS_POP3_POLLING, each linking a job definition and a POP3
 * account with a poll time and a description. The class overrides the insert, modify, delete and
 * select hooks of a generic recordset base. Inserts and updates also save the linked job
 * definition and account through their own classes on the same connection. Reads join the polling
 * table to the accounts and job definition tables, so each returned info has both linked objects
 * filled in. Each hook catches exceptions and returns a Result whose first argument is the error
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
namespace UAManagement.Email
{
    public class Pop3Poll : CDBRecordset<Pop3PollKey, Pop3PollInfo>
    {
        protected override Result InsertRecord(Pop3PollInfo info, OdbcConnection con)
        {
            // The new key is 32 uppercase hex digits with no hyphens, because the "N" format
            // leaves out the separators.
            string sId = Guid.NewGuid().ToString("N").ToUpper();
            try
            {
                // The linked job definition is saved first only when it has no key or an empty ID,
                // because its PKey.ID is bound as a parameter below. A job definition that already
                // has a key is reused without being saved.
                if ((info.JobDef.PKey == null) || (String.IsNullOrEmpty(info.JobDef.PKey.ID)))
                {
                    new UAManagement.Jobs.JobDef().InsertOrUpdate(info.JobDef, con);
                }
                if ((info.Pop3Acc.PKey == null) || (String.IsNullOrEmpty(info.Pop3Acc.PKey.ID)))
                {
                    new UAManagement.Email.CPop3Acc().InsertOrUpdate(info.Pop3Acc, con);
                }
                // The key is set on info before the INSERT runs, so a Result returned after a
                // failed insert still carries the new ID.
                info.PKey = new Pop3PollKey();
                info.PKey.ID = sId;
                // ODBC binds the ? markers by position, so the parameter names are empty and the
                // order of the AddWithValue calls must match the column list.
                OdbcCommand odbc = new OdbcCommand("INSERT INTO SYS_POP3_POLLING (ID, ID_JOB_DEF, ID_POP3_ACC, POLL_TIME, BESCHREIBUNG) VALUES(?, ?, ?, ?, ?)", con);
                odbc.Parameters.AddWithValue(string.Empty, sId);
                odbc.Parameters.AddWithValue(string.Empty, info.JobDef.PKey.ID);
                odbc.Parameters.AddWithValue(string.Empty, info.Pop3Acc.PKey.ID);
                odbc.Parameters.AddWithValue(string.Empty, info.POLL_TIME);
                // A null description is stored as an empty string.
                odbc.Parameters.AddWithValue(string.Empty, info.BESCHREIBUNG !=null ? info.BESCHREIBUNG : "" );
                odbc.ExecuteNonQuery();
                return new Result(false, "", info);
            }
            catch (Exception ex)
            {
                return new Result(true, ex.Message, info);
            }
        }

        protected override Result ModifyRecord(Pop3PollInfo info, OdbcConnection con)
        {
            try
            {
                // The polling row is updated first, and then the job definition and the account
                // are always saved. If either save fails, the UPDATE has already run and only the
                // error is reported.
                OdbcCommand odbc = new OdbcCommand("UPDATE SYS_POP3_POLLING SET ID_JOB_DEF = ?, ID_POP3_ACC = ?, POLL_TIME = ?, BESCHREIBUNG = ? WHERE ID = ?", con);
                odbc.Parameters.AddWithValue(string.Empty, info.JobDef.PKey.ID);
                odbc.Parameters.AddWithValue(string.Empty, info.Pop3Acc.PKey.ID);
                odbc.Parameters.AddWithValue(string.Empty, info.POLL_TIME);
                odbc.Parameters.AddWithValue(string.Empty, info.BESCHREIBUNG != null ? info.BESCHREIBUNG : "");
                // The ID is added last because it fills the final ? in the WHERE clause.
                odbc.Parameters.AddWithValue(string.Empty, info.PKey.ID);
                odbc.ExecuteNonQuery();
                Jobs.JobDef.Result jobResult = new Jobs.JobDef().InsertOrUpdate(info.JobDef, con);
                if (jobResult.Error) {
                    return new Result(true, jobResult.Message, info);
                }
                Email.CPop3Acc.Result emailResult = new UAManagement.Email.CPop3Acc().InsertOrUpdate(info.Pop3Acc, con);
                if (emailResult.Error) {
                    return new Result(true, emailResult.Message, info);
                }
                return new Result(false, "", info);
            }
            catch (Exception ex)
            {
                return new Result(true, ex.Message, info);
            }
        }

        protected override Result DeleteRecord(Pop3PollKey key, OdbcConnection con)
        {
            Result result = null;
            try
            {
                // The stored record is loaded first so that the keys of the linked account and job
                // definition are known before anything is deleted.
                result = GetByKey(key, con);
                if (result.Error)
                {
                    throw new Exception("Fehler beim Löschen des Datensatzes");
                }
                try
                {
                    // The account and the job definition are deleted before the polling row.
                    // Exceptions from these deletes are swallowed, so the polling row is removed
                    // even when they fail.
                    CPop3Acc acc = new CPop3Acc();
                    acc.Delete(result.Data[0].Pop3Acc.PKey, con);
                }
                catch
                {
                }
                try
                {
                    UAManagement.Jobs.JobDef job = new UAManagement.Jobs.JobDef();
                    job.Delete(result.Data[0].JobDef.PKey, con);
                }
                catch
                {
                }
                OdbcCommand odbc = new OdbcCommand("DELETE FROM SYS_POP3_POLLING WHERE ID = ?", con);
                odbc.Parameters.AddWithValue(string.Empty, key.ID);
                odbc.ExecuteNonQuery();
                return new Result(false, "", result.Data[0]);
            }
            catch (Exception ex)
            {
                // On failure, the first loaded record is returned if there is one, otherwise null.
                return new Result(true, ex.Message, (result != null && result.Data != null) ? result.Data.FirstOrDefault() : null);
            }
        }

        /// <summary>
        /// Builds a list of IDs with display names. If the select fails, the result is an empty
        /// array rather than an error.
        /// </summary>
        public AccountData[] GetAccountView(OdbcConnection con)
        {
            List<AccountData> result = new List<AccountData>();
            Result res = SelectByWhere(string.Empty, con);
            if (!res.Error)
            {
                AccountData data;
                foreach (Pop3PollInfo info in res.Data)
                {
                    data = new AccountData();
                    data.ID = info.PKey.ID;
                    // The polling description is preferred as the display name. For example, a
                    // description of "" with an account NAME of "Inbox" gives "Inbox".
                    if (String.IsNullOrEmpty(info.BESCHREIBUNG))
                    {
                        data.Account = info.Pop3Acc.NAME;
                    }
                    else
                    {
                        data.Account = info.BESCHREIBUNG;
                    }
                    result.Add(data);
                }
            }
            return result.ToArray();
        }

        protected override Result SelectByWhere(string sFilter, OdbcConnection con)
        {
            List<Pop3PollInfo> lst = new List<Pop3PollInfo>();
            try
            {
                // Columns are aliased with their table name because the tables share column names
                // such as ID and BESCHREIBUNG. The inner joins drop any polling row whose account
                // or job definition row is missing.
                string query = @"SELECT SYS_POP3_POLLING.ID AS SYS_POP3_POLLING_ID, SYS_POP3_POLLING.ID_JOB_DEF AS SYS_POP3_POLLING_ID_JOB_DEF,SYS_POP3_POLLING.ID_POP3_ACC AS SYS_POP3_POLLING_ID_POP3_ACC,SYS_POP3_POLLING.POLL_TIME AS SYS_POP3_POLLING_POLL_TIME, SYS_POP3_POLLING.BESCHREIBUNG AS SYS_POP3_POLLING_BESCHREIBUNG,SYS_POP3_ACCOUNTS.NAME AS SYS_POP3_ACCOUNTS_NAME, SYS_POP3_ACCOUNTS.PORT AS SYS_POP3_ACCOUNTS_PORT, SYS_POP3_ACCOUNTS.SSL AS SYS_POP3_ACCOUNTS_SSL, SYS_POP3_ACCOUNTS.USER_NAME AS SYS_POP3_ACCOUNTS_USER_NAME, SYS_POP3_ACCOUNTS.USER_PASSWD AS SYS_POP3_ACCOUNTS_USER_PASSWD,SYS_JOB_DEF.ABSENDER_KUERZEL AS SYS_JOB_DEF_ABSENDER_KUERZEL,SYS_JOB_DEF.ABSENDER_FULLNAME AS SYS_JOB_DEF_ABSENDER_FULLNAME, SYS_JOB_DEF.ABLEGEN_ART AS SYS_JOB_DEF_ABLEGEN_ART, SYS_JOB_DEF.ABLEGEN_KUERZEL AS SYS_JOB_DEF_ABLEGEN_KUERZEL, SYS_JOB_DEF.ABLEGEN_NAME AS SYS_JOB_DEF_ABLEGEN_NAME, SYS_JOB_DEF.JOB_ART AS SYS_JOB_DEF_JOB_ART, SYS_JOB_DEF.JOB_MAND_NR AS SYS_JOB_DEF_JOB_MAND_NR, SYS_JOB_DEF.JOB_MAND_NAME AS SYS_JOB_DEF_JOB_MAND_NAME, SYS_JOB_DEF.JOB_NAME AS SYS_JOB_DEF_JOB_NAME FROM SYS_POP3_POLLING INNER JOIN SYS_POP3_ACCOUNTS ON SYS_POP3_POLLING.ID_POP3_ACC = SYS_POP3_ACCOUNTS.ID INNER JOIN SYS_JOB_DEF ON SYS_POP3_POLLING.ID_JOB_DEF = SYS_JOB_DEF.ID";
                if (!string.IsNullOrEmpty(sFilter))
                {
                    // The filter is appended verbatim after WHERE, so the caller supplies SQL text
                    // with literals already escaped, as SelectByKey does.
                    query += string.Format(" WHERE {0}", sFilter);
                }
                OdbcCommand odbc = new OdbcCommand(query, con);
                OdbcDataReader read = odbc.ExecuteReader();
                while (read.Read())
                {
                    Pop3PollInfo info = new Pop3PollInfo();
                    info.PKey = new Pop3PollKey();
                    info.PKey.ID = read["SYS_POP3_POLLING_ID"].ToString();
                    info.BESCHREIBUNG = read["SYS_POP3_POLLING_BESCHREIBUNG"].ToString();
                    // The direct int casts need non-null integer columns. A DBNull value throws,
                    // and the catch then returns the rows read so far with the error flag set.
                    info.POLL_TIME = (int)read["SYS_POP3_POLLING_POLL_TIME"];
                    info.JobDef.PKey.ID = read["SYS_POP3_POLLING_ID_JOB_DEF"].ToString();
                    info.JobDef.ABLEGEN_ART = (int)read["SYS_JOB_DEF_ABLEGEN_ART"];
                    info.JobDef.ABLEGEN_KUERZEL = read["SYS_JOB_DEF_ABLEGEN_KUERZEL"].ToString();
                    info.JobDef.ABLEGEN_NAME = read["SYS_JOB_DEF_ABLEGEN_NAME"].ToString();
                    info.JobDef.ABSENDER_FULLNAME = read["SYS_JOB_DEF_ABSENDER_FULLNAME"].ToString();
                    info.JobDef.ABSENDER_KUERZEL = read["SYS_JOB_DEF_ABSENDER_KUERZEL"].ToString();
                    info.JobDef.JOB_ART = (int)read["SYS_JOB_DEF_JOB_ART"];
                    info.JobDef.JOB_MAND_NAME = read["SYS_JOB_DEF_JOB_MAND_NAME"].ToString();
                    info.JobDef.JOB_MAND_NR = (int)read["SYS_JOB_DEF_JOB_MAND_NR"];
                    info.JobDef.JOB_NAME = read["SYS_JOB_DEF_JOB_NAME"].ToString();
                    info.Pop3Acc.PKey.ID = read["SYS_POP3_POLLING_ID_POP3_ACC"].ToString();
                    // The account description is not selected and is set to an empty string.
                    info.Pop3Acc.BESCHREIBUNG = "";
                    info.Pop3Acc.NAME = read["SYS_POP3_ACCOUNTS_NAME"].ToString();
                    info.Pop3Acc.PORT = (int)read["SYS_POP3_ACCOUNTS_PORT"];
                    info.Pop3Acc.SSL = (int)read["SYS_POP3_ACCOUNTS_SSL"];
                    info.Pop3Acc.USER_NAME = read["SYS_POP3_ACCOUNTS_USER_NAME"].ToString();
                    info.Pop3Acc.USER_PASSWD = read["SYS_POP3_ACCOUNTS_USER_PASSWD"].ToString();
                    lst.Add(info);
                }
                return new Result(false, "", lst.ToArray());
            }
            catch (Exception ex) 
            {
                // The array returned with the error holds only the rows read before the exception.
                return new Result(true, ex.Message, lst.ToArray());
            }
        }

        protected override Result SelectByKey(Pop3PollKey key, OdbcConnection con)
        {
            // A null ID is replaced with an empty string so the Replace call below can run. This
            // changes the caller's key object.
            if (key.ID == null)
            {
                key.ID = "";
            }
            // Single quotes are doubled to form an SQL string literal. For example, O'Neil becomes
            // 'O''Neil'.
            return SelectByWhere(string.Format("SYS_POP3_POLLING.ID = '{0}'", key.ID.Replace("'", "''")), con);
        }
    }
}
