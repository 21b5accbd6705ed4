/*
 * Defines job data classes and the ODBC access for job definitions stored in the SYS_JOB_DEF
 * table. JobDefInfo holds one row's columns and maps its numeric JOB_ART and ABLEGEN_ART codes to
 * the Job_Type and Recept_Type enums. JobDef overrides the CDBRecordset insert, modify, delete and
 * select hooks. Each hook runs one statement on the connection it is given and wraps the outcome,
 * including any exception message, in a Result instead of throwing.
 */
using System;
using System.Data.Odbc;
using System.Collections.Generic;
using UAManagement.Server;
using UAManagement.Database;

namespace UAManagement.Jobs
{
    /// <summary>
    /// A plain field container combining sender, recipient, the two type enums, an int number and a
    /// name.
    /// </summary>
    public class JobDataInfo
    {
        public string Sender;
        public string Recept;
        public Recept_Type ReceptType;
        public Job_Type JobType;
        public int MndNr;
        public string Name;
    }

    public class JobDefKey : IDBRecordKey
    {
        public string ID;
    }

    public class JobDefInfo : IDBRecord<JobDefKey>
    {
        public string ABSENDER_KUERZEL;
        public string ABSENDER_FULLNAME;
        public int ABLEGEN_ART;
        public string ABLEGEN_KUERZEL;
        public string ABLEGEN_NAME;
        public int JOB_ART;
        public int JOB_MAND_NR;
        public string JOB_MAND_NAME;
        public string JOB_NAME;

        /// <summary>
        /// Example: JOB_ART 2 gives Invoice; 0, or any value other than 1 and 2, gives Undefined.
        /// </summary>
        public Job_Type JobType()
        {
            switch (this.JOB_ART)
            {
                case 1:
                    return Job_Type.General;
                case 2:
                    return Job_Type.Invoice;
                default:
                    return Job_Type.Undefined;
            }
        }

        /// <summary>
        /// 1 is Owner, 2 User and 3 Group; any other value, including the default 0, gives
        /// Undefined.
        /// </summary>
        public Recept_Type ReceptType()
        {
            switch (this.ABLEGEN_ART)
            {
                case 1:
                    return Recept_Type.Owner;
                case 2:
                    return Recept_Type.User;
                case 3:
                    return Recept_Type.Group;
                default:
                    return Recept_Type.Undefined;
            }
        }
    }

    class JobDef : CDBRecordset<JobDefKey, JobDefInfo>
    {
        protected override CDBRecordset<JobDefKey, JobDefInfo>.Result InsertRecord(JobDefInfo info, OdbcConnection con)
        {
            // 32 uppercase hex digits with no hyphens, created before the insert so the same value
            // can be stored as the key afterwards.
            string UUID = System.Guid.NewGuid().ToString("N").ToUpper();

            try
            {
                OdbcCommand cmd = new OdbcCommand("INSERT INTO SYS_JOB_DEF (ID, ABSENDER_KUERZEL, ABSENDER_FULLNAME, ABLEGEN_ART, "
                                                               + " ABLEGEN_KUERZEL, ABLEGEN_NAME, JOB_ART, JOB_MAND_NR, JOB_MAND_NAME, JOB_NAME) VALUES(?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", con);

                // ODBC binds ? placeholders by position, so the names are left empty and the
                // AddWithValue order must match the column list exactly; null strings are stored
                // as empty strings.
                cmd.Parameters.AddWithValue("", UUID);
                cmd.Parameters.AddWithValue("", info.ABSENDER_KUERZEL ?? "");
                cmd.Parameters.AddWithValue("", info.ABSENDER_FULLNAME ?? "");
                cmd.Parameters.AddWithValue("", info.ABLEGEN_ART);
                cmd.Parameters.AddWithValue("", info.ABLEGEN_KUERZEL ?? "");
                cmd.Parameters.AddWithValue("", info.ABLEGEN_NAME ?? "");
                cmd.Parameters.AddWithValue("", info.JOB_ART);
                cmd.Parameters.AddWithValue("", info.JOB_MAND_NR);
                cmd.Parameters.AddWithValue("", info.JOB_MAND_NAME ?? "");
                cmd.Parameters.AddWithValue("", info.JOB_NAME ?? "");
                
                cmd.ExecuteNonQuery();

                // The key is set only after the insert succeeds; if the insert throws, info keeps
                // its previous key and the Result carries true with the exception message.
                info.PKey = new JobDefKey();
                info.PKey.ID = UUID;
            }
            catch (Exception ex)
            {
                return new CDBRecordset<JobDefKey, JobDefInfo>.Result(true, ex.Message, info);
            }

            return new CDBRecordset<JobDefKey, JobDefInfo>.Result(false, "", info);
        }

        protected override CDBRecordset<JobDefKey, JobDefInfo>.Result ModifyRecord(JobDefInfo info, OdbcConnection con)
        {
            try
            {
                OdbcCommand cmd = new OdbcCommand("UPDATE SYS_JOB_DEF SET ABSENDER_KUERZEL = ?, ABSENDER_FULLNAME = ?, ABLEGEN_ART = ?, ABLEGEN_KUERZEL = ?,"
                                                  + " ABLEGEN_NAME = ?, JOB_ART = ?, JOB_MAND_NR = ?, JOB_MAND_NAME = ?, JOB_NAME = ? WHERE ID = ?", con);

                cmd.Parameters.AddWithValue("", info.ABSENDER_KUERZEL ?? "");
                cmd.Parameters.AddWithValue("", info.ABSENDER_FULLNAME ?? "");
                cmd.Parameters.AddWithValue("", info.ABLEGEN_ART);
                cmd.Parameters.AddWithValue("", info.ABLEGEN_KUERZEL ?? "");
                cmd.Parameters.AddWithValue("", info.ABLEGEN_NAME ?? "");
                cmd.Parameters.AddWithValue("", info.JOB_ART);
                cmd.Parameters.AddWithValue("", info.JOB_MAND_NR);
                cmd.Parameters.AddWithValue("", info.JOB_MAND_NAME ?? "");
                cmd.Parameters.AddWithValue("", info.JOB_NAME ?? "");
                // The ID goes last because the WHERE placeholder comes after the nine SET
                // placeholders.
                cmd.Parameters.AddWithValue("", info.PKey.ID);

                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                return new CDBRecordset<JobDefKey, JobDefInfo>.Result(true, ex.Message, info);
            }

            return new CDBRecordset<JobDefKey, JobDefInfo>.Result(false, "", info);
        }

        protected override CDBRecordset<JobDefKey, JobDefInfo>.Result DeleteRecord(JobDefKey key, OdbcConnection con)
        {
            // The returned Result carries a new record that holds only the deleted key, on success
            // and on failure alike.
            JobDefInfo di = new JobDefInfo();
            di.PKey.ID = key.ID;

            try
            {
                OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_JOB_DEF WHERE ID = ?", con);

                cmd.Parameters.AddWithValue("", key.ID);

                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                return new CDBRecordset<JobDefKey, JobDefInfo>.Result(true, ex.Message, di);
            }

            return new CDBRecordset<JobDefKey, JobDefInfo>.Result(false, "", di);
        }

        protected override CDBRecordset<JobDefKey, JobDefInfo>.Result SelectByWhere(string sFilter, OdbcConnection con)
        {
            List<JobDefInfo> aRecords = new List<JobDefInfo>();

            try
            {
                // sFilter is inserted as raw SQL, so callers must pass a complete condition with
                // any literal values already quoted and escaped, as SelectByKey does.
                OdbcCommand cmd = new OdbcCommand(String.Format("SELECT * from SYS_JOB_DEF WHERE {0}", sFilter), con);
                OdbcDataReader dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    JobDefInfo jobInfo = new JobDefInfo();

                    // ToString turns a NULL column into an empty string, while the (int) casts
                    // need the driver to return Int32 and throw on NULL or on any other type.
                    jobInfo.PKey.ID = dr["ID"].ToString();
                    jobInfo.ABSENDER_KUERZEL = dr["ABSENDER_KUERZEL"].ToString();
                    jobInfo.ABSENDER_FULLNAME = dr["ABSENDER_FULLNAME"].ToString();
                    jobInfo.ABLEGEN_ART = (int)dr["ABLEGEN_ART"];
                    jobInfo.ABLEGEN_KUERZEL = dr["ABLEGEN_KUERZEL"].ToString();
                    jobInfo.ABLEGEN_NAME = dr["ABLEGEN_NAME"].ToString();
                    jobInfo.JOB_ART = (int)dr["JOB_ART"];
                    jobInfo.JOB_MAND_NR = (int)dr["JOB_MAND_NR"];
                    jobInfo.JOB_MAND_NAME = dr["JOB_MAND_NAME"].ToString();
                    jobInfo.JOB_NAME = dr["JOB_NAME"].ToString();
                    
                    aRecords.Add(jobInfo);
                }
            }
            catch (Exception ex)
            {
                // On failure the Result still carries the rows read before the exception, so the
                // list can be partial.
                return new CDBRecordset<JobDefKey, JobDefInfo>.Result(true, ex.Message, aRecords.ToArray());
            }

            return new CDBRecordset<JobDefKey, JobDefInfo>.Result(false, "", aRecords.ToArray());
        }

        protected override CDBRecordset<JobDefKey, JobDefInfo>.Result SelectByKey(JobDefKey key, OdbcConnection con)
        {
            // Single quotes are doubled and a null ID becomes empty; for example, ab'c gives the
            // filter ID = 'ab''c'.
            return this.SelectByWhere(String.Format("ID = '{0}'", (key.ID ?? "").Replace("'", "''")), con);
        }
    }
}
