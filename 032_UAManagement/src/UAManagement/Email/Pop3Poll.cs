/*
 * Stores mail-polling configurations in SYS_POP3_POLLING over ODBC, where each row links one job
 * definition and one mail account. An insert first creates any job definition or account that has
 * no key yet, so that their IDs can fill the link columns. A modify rewrites the polling row and
 * then writes both linked records. A delete removes the account and the job definition before the
 * row itself. Every read joins the three tables in SelectByWhere and builds a Pop3PollInfo with
 * nested JobDef and Pop3Acc data; SelectByKey and GetAccountView both read through it.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using UAManagement.Jobs;

namespace UAManagement.Email
{
        /// <summary>
        /// Maps Pop3PollInfo objects onto SYS_POP3_POLLING rows, keyed by Pop3PollKey. The record
        /// methods catch exceptions and return them as a Result with the error flag set and the
        /// message, instead of letting them propagate.
        /// </summary>
        public class Pop3Poll : CDBRecordset<Pop3PollKey, Pop3PollInfo>
        {
                #region DB-UmsetzungsFunktionen
                /// <summary>
                /// Writes a new polling row and gives info a fresh key. Linked records that already
                /// carry a key are used as they are and are not rewritten here. A failure on any
                /// step ends the method with an error Result that carries info.
                /// </summary>
                protected override Result InsertRecord( Pop3PollInfo info,
                                                                                                OdbcConnection con)
                {
                        // Made before the try block, so the same value goes into info.PKey and
                        // into the ID column. The "N" format gives 32 hex digits with no hyphens,
                        // and ToUpper turns the letters a–f into upper case.
                        string sKey = System.Guid.NewGuid().ToString("N").ToUpper();
                        try
                        {
                                // A job definition with no key, or an empty key ID, is stored
                                // first. The INSERT below reads info.JobDef.PKey.ID, so
                                // InsertOrUpdate has to leave that key filled in.
                                if (info.JobDef.PKey == null || string.IsNullOrEmpty(info.JobDef.PKey.ID))
                                {
                                        var jobdef = new JobDef().InsertOrUpdate(info.JobDef, con);
                                        if(jobdef.Error)
                                        {
                                                // If the job definition cannot be stored, the method
                                                // returns before the account or the polling row is
                                                // touched.
                                                return new Result(true, jobdef.Message, info);
                                        }
                                }

                                // The account gets the same treatment as the job definition. If
                                // this step fails, a job definition stored just above stays in the
                                // database, because nothing in this method removes it.
                                if (info.Pop3Acc.PKey == null || string.IsNullOrEmpty(info.Pop3Acc.PKey.ID))
                                {
                                        var pop3acc = new CPop3Acc().InsertOrUpdate(info.Pop3Acc, con);
                                        if(pop3acc.Error)
                                        {
                                                return new Result(true, pop3acc.Message, info);
                                        }
                                }

                                // The key is assigned before the INSERT runs. If the command
                                // throws, the error Result still carries info with this new key
                                // set.
                                info.PKey = new Pop3PollKey();
                                info.PKey.ID = sKey;
                                // ODBC binds "?" placeholders by position and ignores parameter
                                // names. The AddWithValue calls must therefore follow exactly the
                                // column order in this statement.
                                OdbcCommand cmd = new OdbcCommand("INSERT INTO SYS_POP3_POLLING (ID, ID_JOB_DEF, ID_POP3_ACC, POLL_TIME, BESCHREIBUNG, RUN_AS_SERVICE, DOCFIX, CONVERT_ON_JOBSERVER) " +
                                                                                        "VALUES(?, ?, ?, ?, ?, ?, ?, ?)", con);
                                cmd.Parameters.AddWithValue("", sKey);
                                cmd.Parameters.AddWithValue("", info.JobDef.PKey.ID);
                                cmd.Parameters.AddWithValue("", info.Pop3Acc.PKey.ID);
                                cmd.Parameters.AddWithValue("", info.POLL_TIME);
                                // A null description is stored as an empty string.
                                cmd.Parameters.AddWithValue("", info.BESCHREIBUNG ?? "");
                                cmd.Parameters.AddWithValue("", info.RUN_AS_SERVICE);
                                cmd.Parameters.AddWithValue("", info.DOCFIX);
                                cmd.Parameters.AddWithValue("", info.ConvertOnJobServer);
                                cmd.ExecuteNonQuery();
                        }
                        catch(Exception ex)
                        {
                                return new Result(true, ex.Message, info);
                        }
                        return new Result(false, "", info);
                }

                /// <summary>
                /// Updates the polling row by its key and then writes both linked records.
                /// info.PKey, info.JobDef.PKey and info.Pop3Acc.PKey must all be set. A null in any
                /// of them throws a NullReferenceException, which the catch turns into an error
                /// Result.
                /// </summary>
                protected override Result ModifyRecord( Pop3PollInfo info,
                                                                                                OdbcConnection con)
                {
                        try
                        {
                                // The eight parameters are positional. The key ID goes last
                                // because it fills the WHERE placeholder after the seven SET
                                // columns.
                                OdbcCommand cmd = new OdbcCommand("UPDATE SYS_POP3_POLLING SET ID_JOB_DEF = ?, ID_POP3_ACC = ?, " +
                                                                                        "POLL_TIME = ?, BESCHREIBUNG = ?, RUN_AS_SERVICE = ?, DOCFIX = ?, CONVERT_ON_JOBSERVER = ? " +
                                                                                        "WHERE ID = ?", con);
                                cmd.Parameters.AddWithValue("", info.JobDef.PKey.ID);
                                cmd.Parameters.AddWithValue("", info.Pop3Acc.PKey.ID);
                                cmd.Parameters.AddWithValue("", info.POLL_TIME);
                                cmd.Parameters.AddWithValue("", info.BESCHREIBUNG ?? "");
                                cmd.Parameters.AddWithValue("", info.RUN_AS_SERVICE);
                                cmd.Parameters.AddWithValue("", info.DOCFIX);
                                cmd.Parameters.AddWithValue("", info.ConvertOnJobServer);
                                cmd.Parameters.AddWithValue("", info.PKey.ID);
                                // ExecuteNonQuery's row count is not checked. A key that matches
                                // no row still goes on to the linked-record writes below.
                                cmd.ExecuteNonQuery();

                                // The linked records are written after the polling row. If either
                                // write fails, the polling row already holds the new values when
                                // the error Result comes back.
                                var jobdef = new JobDef().InsertOrUpdate(info.JobDef, con);
                                if(jobdef.Error)
                                {
                                        return new Result(true, jobdef.Message, info);
                                }

                                // Runs only when the job definition was written without error.
                                var pop3acc = new CPop3Acc().InsertOrUpdate(info.Pop3Acc, con);
                                if(pop3acc.Error)
                                {
                                        return new Result(true, pop3acc.Message, info);
                                }

                        }
                        catch(Exception ex)
                        {
                                return new Result(true, ex.Message, info);
                        }
                        return new Result(false, "", info);
                }

                /// <summary>
                /// Loads the record first so it can find the linked account and job definition. It
                /// deletes those two, then deletes the polling row. On success it returns the
                /// record as it was read before the delete.
                /// </summary>
                protected override Result DeleteRecord( Pop3PollKey key,
                                                                                                OdbcConnection con)
                {
                        // Stays null only if GetByKey throws. The catch uses that to decide
                        // whether it has a record to put in the error Result.
                        Result res = null;
                        try
                        {
                                res = GetByKey(key, con);
                                // A failed lookup, or a lookup that finds no record, becomes an
                                // exception. The catch returns it as an error Result and nothing
                                // is deleted.
                                if (res.Error || res.Data.FirstOrDefault() == null)
                                {
                                        throw new Exception("Fehler beim Löschen des Datensatzes");
                                }

                                // Any exception from deleting the account is swallowed, so the
                                // polling row is still removed. The value returned by Delete is
                                // not looked at.
                                try
                                {
                                        CPop3Acc acc = new CPop3Acc();
                                        acc.Delete(res.Data[0].Pop3Acc.PKey, con);
                                }
                                catch
                                {
                                }

                                // Any exception from deleting the job definition is swallowed in
                                // the same way. This runs after the account delete and before the
                                // row delete.
                                try
                                {
                                        JobDef jdef = new JobDef();
                                        jdef.Delete(res.Data[0].JobDef.PKey, con);
                                }
                                catch
                                {
                                }

                                // The polling row itself goes last, after the deletes of the
                                // linked records have been tried.
                                OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_POP3_POLLING WHERE ID = ?", con);
                                cmd.Parameters.AddWithValue("", key.ID);
                                cmd.ExecuteNonQuery();
                        }
                        catch(Exception ex)
                        {
                                // If the lookup succeeded but a later step threw, the error Result
                                // carries the record that was loaded. If the lookup threw, it
                                // carries null.
                                return new Result(true, ex.Message, res == null ? null : res.Data.FirstOrDefault());
                        }
                        // Index 0 is there, because the check above ensured the lookup returned at
                        // least one record.
                        return new Result(false, "", res.Data[0]);
                }

                /// <summary>
                /// Builds an ID and label pair for each polling configuration. The label is the
                /// configuration's description, or the account name when the description is empty.
                /// For example, an empty BESCHREIBUNG with account NAME "Inbox" gives Account
                /// "Inbox". If the select fails, the method returns an empty array and gives no
                /// error.
                /// </summary>
                public AccountData[] GetAccountView(OdbcConnection con)
                {
                        List<AccountData> lstRet = new List<AccountData>();
                        // An empty filter adds no WHERE clause, so every joined row is read.
                        Result res = SelectByWhere("", con);
                        if (!res.Error)
                        {
                                foreach (Pop3PollInfo info in res.Data)
                                {
                                        AccountData ad = new AccountData();
                                        ad.ID = info.PKey.ID;
                                        if (string.IsNullOrEmpty(info.BESCHREIBUNG))
                                        {
                                                ad.Account = info.Pop3Acc.NAME;
                                        }
                                        else
                                        {
                                                ad.Account = info.BESCHREIBUNG;
                                        }
                                        lstRet.Add(ad);
                                }
                        }
                        return lstRet.ToArray();
                }
                /// <summary>
                /// Runs the three-table join, adds the optional filter and turns each row into a
                /// Pop3PollInfo. If anything fails, it returns an error Result with the objects
                /// built before the failure.
                /// </summary>
                protected override Result SelectByWhere(string sFilter,
                                                                                                OdbcConnection con)
                {
                        List<Pop3PollInfo> lstRet = new List<Pop3PollInfo>();
                        try
                        {
                                // Every column is aliased with its table name as a prefix, so
                                // columns in different tables cannot clash when read by name
                                // below. Because both joins are INNER, a polling row whose account
                                // or job definition is missing is left out of the result.
                                string sSQL = @"SELECT
                    SYS_POP3_POLLING.ID AS SYS_POP3_POLLING_ID,
                    SYS_POP3_POLLING.ID_JOB_DEF AS SYS_POP3_POLLING_ID_JOB_DEF,
                    SYS_POP3_POLLING.ID_POP3_ACC AS SYS_POP3_POLLING_ID_POP3_ACC,
                    SYS_POP3_POLLING.POLL_TIME AS SYS_POP3_POLLING_POLL_TIME,
                    SYS_POP3_POLLING.BESCHREIBUNG AS SYS_POP3_POLLING_BESCHREIBUNG,
                    SYS_POP3_POLLING.RUN_AS_SERVICE AS SYS_POP3_POLLING_RUN_AS_SERVICE,
                    SYS_POP3_POLLING.DOCFIX AS SYS_POP3_POLLING_DOCFIX,
                    SYS_POP3_POLLING.CONVERT_ON_JOBSERVER AS SYS_POP3_POLLING_CONVERT_ON_JOBSERVER,

                    SYS_POP3_ACCOUNTS.NAME AS SYS_POP3_ACCOUNTS_NAME,
                    SYS_POP3_ACCOUNTS.PORT AS SYS_POP3_ACCOUNTS_PORT,
                    SYS_POP3_ACCOUNTS.IS_SSL AS SYS_POP3_ACCOUNTS_IS_SSL,
                    SYS_POP3_ACCOUNTS.USER_NAME AS SYS_POP3_ACCOUNTS_USER_NAME,
                    SYS_POP3_ACCOUNTS.USER_PASSWD AS SYS_POP3_ACCOUNTS_USER_PASSWD,
                    SYS_POP3_ACCOUNTS.IS_IMAP AS SYS_POP3_ACCOUNTS_IS_IMAP,
                    SYS_POP3_ACCOUNTS.IMAP_FOLDER AS SYS_POP3_ACCOUNTS_IMAP_FOLDER,

                    SYS_POP3_ACCOUNTS.IMAP_FOLDER_MOVING_ACTIVE AS SYS_POP3_ACCOUNTS_IMAP_FOLDER_MOVING_ACTIVE,
                    SYS_POP3_ACCOUNTS.IMAP_FOLDER_OK AS SYS_POP3_ACCOUNTS_IMAP_FOLDER_OK,
                    SYS_POP3_ACCOUNTS.IMAP_FOLDER_ERROR AS SYS_POP3_ACCOUNTS_IMAP_FOLDER_ERROR,

                    SYS_POP3_ACCOUNTS.SMTP_HOST AS SYS_POP3_ACCOUNTS_SMTP_HOST,
                    SYS_POP3_ACCOUNTS.SMTP_PORT AS SYS_POP3_ACCOUNTS_SMTP_PORT,
                    SYS_POP3_ACCOUNTS.SMTP_IS_SSL AS SYS_POP3_ACCOUNTS_SMTP_IS_SSL,
                    SYS_POP3_ACCOUNTS.SMTP_USER_NAME AS SYS_POP3_ACCOUNTS_SMTP_USER_NAME,
                    SYS_POP3_ACCOUNTS.SMTP_USER_PASSWD AS SYS_POP3_ACCOUNTS_SMTP_USER_PASSWD,
                    SYS_POP3_ACCOUNTS.SMTP_EMAIL_FROM AS SYS_POP3_ACCOUNTS_SMTP_EMAIL_FROM,
                    SYS_POP3_ACCOUNTS.SMTP_EMAIL_TO_OK AS SYS_POP3_ACCOUNTS_SMTP_EMAIL_TO_OK,
                    SYS_POP3_ACCOUNTS.SMTP_EMAIL_TO_ERROR AS SYS_POP3_ACCOUNTS_SMTP_EMAIL_TO_ERROR,
                    SYS_POP3_ACCOUNTS.SMTP_DEL_AFTER_FORWARD AS SYS_POP3_ACCOUNTS_SMTP_DEL_AFTER_FORWARD,

                    SYS_POP3_ACCOUNTS.OAUTH_CLIENT_ID AS SYS_POP3_ACCOUNTS_OAUTH_CLIENT_ID,
                    SYS_POP3_ACCOUNTS.OAUTH_TENANT_ID AS SYS_POP3_ACCOUNTS_OAUTH_TENANT_ID,
                    SYS_POP3_ACCOUNTS.OAUTH_REDIRECT_URI AS SYS_POP3_ACCOUNTS_OAUTH_REDIRECT_URI,
                    SYS_POP3_ACCOUNTS.OAUTH_MAIL_SCOPE AS SYS_POP3_ACCOUNTS_OAUTH_MAIL_SCOPE,
                    SYS_POP3_ACCOUNTS.OAUTH_MSALV3_TOKEN AS SYS_POP3_ACCOUNTS_OAUTH_MSALV3_TOKEN,
                    SYS_POP3_ACCOUNTS.OAUTH_ENABLED AS SYS_POP3_ACCOUNTS_OAUTH_ENABLED,

                    SYS_POP3_ACCOUNTS.OAUTH_SMTP_CLIENT_ID AS SYS_POP3_ACCOUNTS_OAUTH_SMTP_CLIENT_ID,
                    SYS_POP3_ACCOUNTS.OAUTH_SMTP_TENANT_ID AS SYS_POP3_ACCOUNTS_OAUTH_SMTP_TENANT_ID,
                    SYS_POP3_ACCOUNTS.OAUTH_SMTP_REDIRECT_URI AS SYS_POP3_ACCOUNTS_OAUTH_SMTP_REDIRECT_URI,
                    SYS_POP3_ACCOUNTS.OAUTH_SMTP_MAIL_SCOPE AS SYS_POP3_ACCOUNTS_OAUTH_SMTP_MAIL_SCOPE,
                    SYS_POP3_ACCOUNTS.OAUTH_SMTP_MSALV3_TOKEN AS SYS_POP3_ACCOUNTS_OAUTH_SMTP_MSALV3_TOKEN,
                    SYS_POP3_ACCOUNTS.OAUTH_SMTP_ENABLED AS SYS_POP3_ACCOUNTS_OAUTH_SMTP_ENABLED,

                    SYS_JOB_DEF.ABSENDER_KUERZEL AS SYS_JOB_DEF_ABSENDER_KUERZEL,
                    SYS_JOB_DEF.ABSENDER_FULLNAME AS SYS_JOB_DEF_ABSENDER_FULLNAME,
                    SYS_JOB_DEF.ABLEGEN_ART AS SYS_JOB_DEF_ABLEGEN_ART,
                    SYS_JOB_DEF.ABLEGEN_KUERZEL AS SYS_JOB_DEF_ABLEGEN_KUERZEL,
                    SYS_JOB_DEF.ABLEGEN_NAME AS SYS_JOB_DEF_ABLEGEN_NAME,
                    SYS_JOB_DEF.JOB_ART AS SYS_JOB_DEF_JOB_ART,
                    SYS_JOB_DEF.JOB_MAND_NR AS SYS_JOB_DEF_JOB_MAND_NR,
                    SYS_JOB_DEF.JOB_MAND_NAME AS SYS_JOB_DEF_JOB_MAND_NAME,
                    SYS_JOB_DEF.JOB_NAME AS SYS_JOB_DEF_JOB_NAME,
                    SYS_JOB_DEF.JOB_KANZLEI AS SYS_JOB_DEF_JOB_KANZLEI,
                    SYS_JOB_DEF.JOB_FIBU AS SYS_JOB_DEF_JOB_FIBU,
                    SYS_JOB_DEF.JOB_BETRIEBNR AS SYS_JOB_DEF_JOB_BETRIEBNR
                    FROM SYS_POP3_POLLING
                    INNER JOIN SYS_POP3_ACCOUNTS ON SYS_POP3_POLLING.ID_POP3_ACC = SYS_POP3_ACCOUNTS.ID
                    INNER JOIN SYS_JOB_DEF ON SYS_POP3_POLLING.ID_JOB_DEF = SYS_JOB_DEF.ID";
                                // The filter is added verbatim after WHERE. It must be a valid SQL
                                // condition, and it can use table-qualified names such as
                                // SYS_POP3_POLLING.ID. A null or empty filter returns every joined
                                // row.
                                if (!String.IsNullOrEmpty(sFilter))
                                {
                                        sSQL += String.Format(" WHERE {0}", sFilter);
                                }

                                OdbcCommand cmd = new OdbcCommand(sSQL, con);
                                // The reader is disposed when the block ends, including when a
                                // cast below throws.
                                using (OdbcDataReader reader = cmd.ExecuteReader())
                                {
                                        while (reader.Read())
                                        {
                                                // The nested assignments below write straight into
                                                // pinfo.JobDef.PKey and pinfo.Pop3Acc.PKey. They
                                                // rely on Pop3PollInfo creating those objects and
                                                // their keys.
                                                Pop3PollInfo pinfo = new Pop3PollInfo();
                                                pinfo.PKey = new Pop3PollKey();
                                                pinfo.PKey.ID = reader["SYS_POP3_POLLING_ID"].ToString();
                                                pinfo.BESCHREIBUNG = reader["SYS_POP3_POLLING_BESCHREIBUNG"].ToString();
                                                // These plain (int) casts need non-null integer
                                                // columns. A DBNull throws an InvalidCastException,
                                                // which ends the read and returns an error with the
                                                // rows built so far.
                                                pinfo.POLL_TIME = (int)reader["SYS_POP3_POLLING_POLL_TIME"];
                                                pinfo.RUN_AS_SERVICE = (int)reader["SYS_POP3_POLLING_RUN_AS_SERVICE"];
                                                pinfo.DOCFIX = (int)reader["SYS_POP3_POLLING_DOCFIX"];
                                                pinfo.ConvertOnJobServer = (int)reader["SYS_POP3_POLLING_CONVERT_ON_JOBSERVER"];

                                                // The job definition's ID comes from the polling
                                                // row's link column rather than from SYS_JOB_DEF.ID,
                                                // which is not selected. The two are equal because
                                                // of the join condition.
                                                pinfo.JobDef.PKey.ID = reader["SYS_POP3_POLLING_ID_JOB_DEF"].ToString();
                                                pinfo.JobDef.ABLEGEN_ART = (int)reader["SYS_JOB_DEF_ABLEGEN_ART"];
                                                pinfo.JobDef.ABLEGEN_KUERZEL = reader["SYS_JOB_DEF_ABLEGEN_KUERZEL"].ToString();
                                                pinfo.JobDef.ABLEGEN_NAME = reader["SYS_JOB_DEF_ABLEGEN_NAME"].ToString();
                                                pinfo.JobDef.ABSENDER_FULLNAME = reader["SYS_JOB_DEF_ABSENDER_FULLNAME"].ToString();
                                                pinfo.JobDef.ABSENDER_KUERZEL = reader["SYS_JOB_DEF_ABSENDER_KUERZEL"].ToString();
                                                pinfo.JobDef.JOB_ART = (int)reader["SYS_JOB_DEF_JOB_ART"];
                                                pinfo.JobDef.JOB_MAND_NAME = reader["SYS_JOB_DEF_JOB_MAND_NAME"].ToString();
                                                pinfo.JobDef.JOB_MAND_NR = (int)reader["SYS_JOB_DEF_JOB_MAND_NR"];
                                                pinfo.JobDef.JOB_NAME = reader["SYS_JOB_DEF_JOB_NAME"].ToString();
                                                pinfo.JobDef.JOB_KANZLEI = (int)reader["SYS_JOB_DEF_JOB_KANZLEI"];
                                                pinfo.JobDef.JOB_FIBU = (int)reader["SYS_JOB_DEF_JOB_FIBU"];
                                                pinfo.JobDef.JOB_BETRIEBNR = (int)reader["SYS_JOB_DEF_JOB_BETRIEBNR"];

                                                // Likewise, the account ID comes from the link
                                                // column, which the join makes equal to
                                                // SYS_POP3_ACCOUNTS.ID.
                                                pinfo.Pop3Acc.PKey.ID = reader["SYS_POP3_POLLING_ID_POP3_ACC"].ToString();
                                                // The account's own description is not selected, so
                                                // it is always set to an empty string here.
                                                pinfo.Pop3Acc.BESCHREIBUNG = "";
                                                pinfo.Pop3Acc.NAME = reader["SYS_POP3_ACCOUNTS_NAME"].ToString();
                                                pinfo.Pop3Acc.PORT = (int)reader["SYS_POP3_ACCOUNTS_PORT"];
                                                pinfo.Pop3Acc.SSL = (int)reader["SYS_POP3_ACCOUNTS_IS_SSL"];
                                                pinfo.Pop3Acc.USER_NAME = reader["SYS_POP3_ACCOUNTS_USER_NAME"].ToString();
                                                pinfo.Pop3Acc.IS_IMAP = (int)reader["SYS_POP3_ACCOUNTS_IS_IMAP"];
                                                pinfo.Pop3Acc.IMAP_FOLDER = reader["SYS_POP3_ACCOUNTS_IMAP_FOLDER"].ToString();
                                                // From here on, nullable account columns are tested
                                                // for DBNull first. A NULL number becomes 0 and a
                                                // NULL text becomes an empty string, so these fields
                                                // are never null.
                                                pinfo.Pop3Acc.USER_PASSWD = reader["SYS_POP3_ACCOUNTS_USER_PASSWD"].ToString();
                                                pinfo.Pop3Acc.IMAP_FOLDER_MOVING_ACTIVE = (reader["SYS_POP3_ACCOUNTS_IMAP_FOLDER_MOVING_ACTIVE"] == DBNull.Value ? 0 : (int)reader["SYS_POP3_ACCOUNTS_IMAP_FOLDER_MOVING_ACTIVE"]);
                                                pinfo.Pop3Acc.IMAP_FOLDER_OK = (reader["SYS_POP3_ACCOUNTS_IMAP_FOLDER_OK"] == DBNull.Value ? "" : reader["SYS_POP3_ACCOUNTS_IMAP_FOLDER_OK"].ToString());
                                                pinfo.Pop3Acc.IMAP_FOLDER_ERROR = (reader["SYS_POP3_ACCOUNTS_IMAP_FOLDER_ERROR"] == DBNull.Value ? "" : reader["SYS_POP3_ACCOUNTS_IMAP_FOLDER_ERROR"].ToString());

                                                // The SMTP forwarding settings follow the same rule:
                                                // NULL text gives an empty string and NULL numbers
                                                // give 0.
                                                pinfo.Pop3Acc.SMTP_HOST = (reader["SYS_POP3_ACCOUNTS_SMTP_HOST"] == DBNull.Value ? "" : reader["SYS_POP3_ACCOUNTS_SMTP_HOST"].ToString());
                                                pinfo.Pop3Acc.SMTP_PORT = (reader["SYS_POP3_ACCOUNTS_SMTP_PORT"] == DBNull.Value ? 0 : (int)reader["SYS_POP3_ACCOUNTS_SMTP_PORT"]);
                                                pinfo.Pop3Acc.SMTP_IS_SSL = (reader["SYS_POP3_ACCOUNTS_SMTP_IS_SSL"] == DBNull.Value ? 0 : (int)reader["SYS_POP3_ACCOUNTS_SMTP_IS_SSL"]);
                                                pinfo.Pop3Acc.SMTP_USER_NAME = (reader["SYS_POP3_ACCOUNTS_SMTP_USER_NAME"] == DBNull.Value ? "" : reader["SYS_POP3_ACCOUNTS_SMTP_USER_NAME"].ToString());
                                                pinfo.Pop3Acc.SMTP_USER_PASSWD = (reader["SYS_POP3_ACCOUNTS_SMTP_USER_PASSWD"] == DBNull.Value ? "" : reader["SYS_POP3_ACCOUNTS_SMTP_USER_PASSWD"].ToString());
                                                pinfo.Pop3Acc.SMTP_EMAIL_FROM = (reader["SYS_POP3_ACCOUNTS_SMTP_EMAIL_FROM"] == DBNull.Value ? "" : reader["SYS_POP3_ACCOUNTS_SMTP_EMAIL_FROM"].ToString());
                                                pinfo.Pop3Acc.SMTP_EMAIL_TO_OK = (reader["SYS_POP3_ACCOUNTS_SMTP_EMAIL_TO_OK"] == DBNull.Value ? "" : reader["SYS_POP3_ACCOUNTS_SMTP_EMAIL_TO_OK"].ToString());
                                                pinfo.Pop3Acc.SMTP_EMAIL_TO_ERROR = (reader["SYS_POP3_ACCOUNTS_SMTP_EMAIL_TO_ERROR"] == DBNull.Value ? "" : reader["SYS_POP3_ACCOUNTS_SMTP_EMAIL_TO_ERROR"].ToString());
                                                pinfo.Pop3Acc.SMTP_DEL_AFTER_FORWARD = (reader["SYS_POP3_ACCOUNTS_SMTP_DEL_AFTER_FORWARD"] == DBNull.Value ? 0 : (int)reader["SYS_POP3_ACCOUNTS_SMTP_DEL_AFTER_FORWARD"]);

                                                // The OAuth settings follow the same DBNull rule,
                                                // with text columns defaulting to an empty string.
                                                pinfo.Pop3Acc.OAUTH_CLIENT_ID = (reader["SYS_POP3_ACCOUNTS_OAUTH_CLIENT_ID"] == DBNull.Value ? "" : reader["SYS_POP3_ACCOUNTS_OAUTH_CLIENT_ID"].ToString());
                                                pinfo.Pop3Acc.OAUTH_TENANT_ID = (reader["SYS_POP3_ACCOUNTS_OAUTH_TENANT_ID"] == DBNull.Value ? "" : reader["SYS_POP3_ACCOUNTS_OAUTH_TENANT_ID"].ToString());
                                                pinfo.Pop3Acc.OAUTH_REDIRECT_URI = (reader["SYS_POP3_ACCOUNTS_OAUTH_REDIRECT_URI"] == DBNull.Value ? "" : reader["SYS_POP3_ACCOUNTS_OAUTH_REDIRECT_URI"].ToString());
                                                pinfo.Pop3Acc.OAUTH_MAIL_SCOPE = (reader["SYS_POP3_ACCOUNTS_OAUTH_MAIL_SCOPE"] == DBNull.Value ? "" : reader["SYS_POP3_ACCOUNTS_OAUTH_MAIL_SCOPE"].ToString());
                                                pinfo.Pop3Acc.OAUTH_MSALV3_TOKEN = (reader["SYS_POP3_ACCOUNTS_OAUTH_MSALV3_TOKEN"] == DBNull.Value ? "" : reader["SYS_POP3_ACCOUNTS_OAUTH_MSALV3_TOKEN"].ToString());
                                                // The flag is true only when the column is not NULL
                                                // and its string form is exactly "1". A stored 1
                                                // gives true; 0, NULL or any other value gives
                                                // false.
                                                pinfo.Pop3Acc.OAUTH_ENABLED = (reader["SYS_POP3_ACCOUNTS_OAUTH_ENABLED"] != DBNull.Value && reader["SYS_POP3_ACCOUNTS_OAUTH_ENABLED"].ToString() == "1" ? true : false);

                                                pinfo.Pop3Acc.OAUTH_SMTP_CLIENT_ID = (reader["SYS_POP3_ACCOUNTS_OAUTH_SMTP_CLIENT_ID"] == DBNull.Value ? "" : reader["SYS_POP3_ACCOUNTS_OAUTH_SMTP_CLIENT_ID"].ToString());
                                                pinfo.Pop3Acc.OAUTH_SMTP_TENANT_ID = (reader["SYS_POP3_ACCOUNTS_OAUTH_SMTP_TENANT_ID"] == DBNull.Value ? "" : reader["SYS_POP3_ACCOUNTS_OAUTH_SMTP_TENANT_ID"].ToString());
                                                pinfo.Pop3Acc.OAUTH_SMTP_REDIRECT_URI = (reader["SYS_POP3_ACCOUNTS_OAUTH_SMTP_REDIRECT_URI"] == DBNull.Value ? "" : reader["SYS_POP3_ACCOUNTS_OAUTH_SMTP_REDIRECT_URI"].ToString());
                                                pinfo.Pop3Acc.OAUTH_SMTP_MAIL_SCOPE = (reader["SYS_POP3_ACCOUNTS_OAUTH_SMTP_MAIL_SCOPE"] == DBNull.Value ? "" : reader["SYS_POP3_ACCOUNTS_OAUTH_SMTP_MAIL_SCOPE"].ToString());
                                                pinfo.Pop3Acc.OAUTH_SMTP_MSALV3_TOKEN = (reader["SYS_POP3_ACCOUNTS_OAUTH_SMTP_MSALV3_TOKEN"] == DBNull.Value ? "" : reader["SYS_POP3_ACCOUNTS_OAUTH_SMTP_MSALV3_TOKEN"].ToString());
                                                // The SMTP OAuth flag uses the same "1" test as the
                                                // mail OAuth flag.
                                                pinfo.Pop3Acc.OAUTH_SMTP_ENABLED = (reader["SYS_POP3_ACCOUNTS_OAUTH_SMTP_ENABLED"] != DBNull.Value && reader["SYS_POP3_ACCOUNTS_OAUTH_SMTP_ENABLED"].ToString() == "1" ? true : false);

                                                lstRet.Add(pinfo);
                                        }
                                }
                        }
                        catch(Exception ex)
                        {
                                // Whatever rows were read before the exception are returned along
                                // with the error flag and message.
                                return new Result(true, ex.Message, lstRet.ToArray());
                        }
                        return new Result(false, "", lstRet.ToArray());
                }

                /// <summary>
                /// Looks up one record by turning the key into a filter for SelectByWhere. A null
                /// key object throws a NullReferenceException here, since this method has no catch
                /// of its own.
                /// </summary>
                protected override Result SelectByKey(Pop3PollKey key,
                                                                                                OdbcConnection con)
                {
                        // A null ID is replaced by an empty string on the caller's key object
                        // itself. The filter then matches only rows whose ID is empty.
                        if (key.ID == null) key.ID = "";
                        // Single quotes in the ID are doubled so that it stays inside the SQL
                        // string literal. For example, the ID O'X becomes the condition
                        // SYS_POP3_POLLING.ID = 'O''X'.
                        return SelectByWhere(string.Format("SYS_POP3_POLLING.ID = '{0}'", key.ID.Replace("'", "''")), con);
                }
                #endregion
        }
}
