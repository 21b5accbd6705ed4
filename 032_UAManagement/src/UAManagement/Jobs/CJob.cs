/*
 * Maps rows of the SYS_JOB_DEF table to JobDefInfo objects and back over ODBC. JobDef overrides
 * the insert, modify, delete and select hooks of CDBRecordset, and every SQL statement uses
 * positional ? parameters. Errors are not thrown. Each hook catches the exception and returns a
 * Result built with true and the exception message; on success it returns a Result built with
 * false and an empty string. SelectByKey builds an ID filter and delegates to SelectByWhere, which
 * does all row reading.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using UAManagement.Capture;
using UAManagement.Helpers;
using UAManagement.Logging;

namespace UAManagement.Jobs
{
    
    public class JobDataInfo
    {
        public string Sender;
        public string Recept;
        public Recept_Type ReceptType;
        public Job_Type JobType;
        public int MndNr;
        public string Name;
    }

    // *********** JobDef database access ************
    public class JobDefKey : IDBRecordKey
    {
        public string ID;
    }

    /// <summary>
    /// The field names match the SYS_JOB_DEF column names used in JobDef's SQL. PKey, the record
    /// key, is inherited and holds the ID column.
    /// </summary>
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
        public int JOB_KANZLEI;
        public int JOB_FIBU;
        public int JOB_BETRIEBNR;

        /// <summary>
        /// Maps the stored JOB_ART code to Job_Type: 1 gives General, 2 gives Invoice and 4 gives
        /// InvoiceSelMand. Every other code, for example 0 or 3, gives Undefined.
        /// </summary>
        public Job_Type JobType()
        {
            switch(JOB_ART)
            {
                case 1:
                    return Job_Type.General;

                case 2:
                    return Job_Type.Invoice;

                case 4:
                    return Job_Type.InvoiceSelMand;
            }
            return Job_Type.Undefined;
        }

        /// <summary>
        /// Maps ABLEGEN_ART: 1 gives Owner, 2 gives User and 3 gives Group. Any other value,
        /// including 0, gives Undefined.
        /// </summary>
        public Recept_Type ReceptType()
        {
            switch( ABLEGEN_ART )
            {
                case 1:
                    return Recept_Type.Owner;

                case 2:
                    return Recept_Type.User;

                case 3:
                    return Recept_Type.Group;
            }
            return Recept_Type.Undefined;
        }
    }

    class JobDef : CDBRecordset<JobDefKey, JobDefInfo>
    {
        protected override Result InsertRecord(JobDefInfo info, OdbcConnection con)
        {
            // The key is a new GUID in "N" format, which is 32 hex digits without hyphens,
            // upper-cased. It is generated before the try so that the same value is written to the
            // ID column and later assigned to PKey.
            string sID = Guid.NewGuid().ToString("N").ToUpper();
            try
            {
                // ODBC binds ? markers by position. Parameters must therefore be added in exactly
                // the column order of this list; the empty parameter names are not used for
                // matching.
                OdbcCommand cmd = new OdbcCommand(
                    "INSERT INTO SYS_JOB_DEF (" +
                    "ID, ABSENDER_KUERZEL, ABSENDER_FULLNAME, ABLEGEN_ART, " +
                    " ABLEGEN_KUERZEL, ABLEGEN_NAME, JOB_ART, JOB_MAND_NR, JOB_MAND_NAME, JOB_NAME, JOB_KANZLEI, JOB_FIBU, JOB_BETRIEBNR) " +
                    "VALUES(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", con);
                cmd.Parameters.AddWithValue("", sID);
                // Null strings are replaced by "" before binding, so string columns receive an
                // empty string rather than a null value.
                cmd.Parameters.AddWithValue("", info.ABSENDER_KUERZEL ?? "");
                cmd.Parameters.AddWithValue("", info.ABSENDER_FULLNAME ?? "");       // could be null
                cmd.Parameters.AddWithValue("", info.ABLEGEN_ART);
                cmd.Parameters.AddWithValue("", info.ABLEGEN_KUERZEL ?? "");
                cmd.Parameters.AddWithValue("", info.ABLEGEN_NAME ?? "");
                cmd.Parameters.AddWithValue("", info.JOB_ART);
                cmd.Parameters.AddWithValue("", info.JOB_MAND_NR);
                cmd.Parameters.AddWithValue("", info.JOB_MAND_NAME ?? "");
                cmd.Parameters.AddWithValue("", info.JOB_NAME ?? "");
                cmd.Parameters.AddWithValue("", info.JOB_KANZLEI);
                cmd.Parameters.AddWithValue("", info.JOB_FIBU);
                cmd.Parameters.AddWithValue("", info.JOB_BETRIEBNR);
                cmd.ExecuteNonQuery();

                // PKey is assigned only after ExecuteNonQuery has returned. If the insert throws,
                // the returned info keeps whatever key it had before.
                info.PKey = new JobDefKey();
                info.PKey.ID = sID;
            }
            catch (Exception e)
            {
                return new Result(true, e.Message, info);
            }
            return new Result(false, "", info);
        }
        protected override Result ModifyRecord(JobDefInfo info, OdbcConnection con)
        {
            try
            {
                OdbcCommand cmd = new OdbcCommand(
                    "UPDATE SYS_JOB_DEF SET " +
                    "ABSENDER_KUERZEL = ?, ABSENDER_FULLNAME = ?, ABLEGEN_ART = ?, ABLEGEN_KUERZEL = ?, ABLEGEN_NAME = ?, " +
                    "JOB_ART = ?, JOB_MAND_NR = ?, JOB_MAND_NAME = ?, JOB_NAME = ?, JOB_KANZLEI = ?, JOB_FIBU = ?, JOB_BETRIEBNR = ? " +
                    "WHERE ID = ?", con);
                cmd.Parameters.AddWithValue("", info.ABSENDER_KUERZEL ?? "");
                cmd.Parameters.AddWithValue("", info.ABSENDER_FULLNAME ?? "");       // could be null
                cmd.Parameters.AddWithValue("", info.ABLEGEN_ART);
                cmd.Parameters.AddWithValue("", info.ABLEGEN_KUERZEL ?? "");
                cmd.Parameters.AddWithValue("", info.ABLEGEN_NAME ?? "");
                cmd.Parameters.AddWithValue("", info.JOB_ART);
                cmd.Parameters.AddWithValue("", info.JOB_MAND_NR);
                cmd.Parameters.AddWithValue("", info.JOB_MAND_NAME ?? "");
                cmd.Parameters.AddWithValue("", info.JOB_NAME ?? "");
                cmd.Parameters.AddWithValue("", info.JOB_KANZLEI);
                cmd.Parameters.AddWithValue("", info.JOB_FIBU);
                cmd.Parameters.AddWithValue("", info.JOB_BETRIEBNR);
                // The ID is bound last because the WHERE ID = ? marker follows the twelve SET
                // markers.
                cmd.Parameters.AddWithValue("", info.PKey.ID);
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                return new Result(true, e.Message, info);
            }
            return new Result(false, "", info);
        }

        protected override Result DeleteRecord(JobDefKey key, OdbcConnection con)
        {
            JobDefInfo info = new JobDefInfo();
            info.PKey.ID = key.ID;

            try
            {
                // The number of affected rows is not checked. Deleting an ID that does not exist
                // still ends with the success Result.
                OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_JOB_DEF WHERE ID = ?", con);
                cmd.Parameters.AddWithValue("", key.ID);
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                return new Result(true, e.Message, info);
            }
            return new Result(false, "", info);
        }

        /// <summary>
        /// sFilter is pasted verbatim after WHERE. Callers must pass a complete SQL condition with
        /// literals already quoted and escaped, as SelectByKey does.
        /// </summary>
        protected override Result SelectByWhere(string sFilter, OdbcConnection con)
        {
            var info = new List<JobDefInfo>();
            try
            {
                OdbcCommand cmd = new OdbcCommand(string.Format("SELECT * from SYS_JOB_DEF WHERE {0}", sFilter), con);
                
                OdbcDataReader Rdr = cmd.ExecuteReader();
                while (Rdr.Read())
                {
                    JobDefInfo i = new JobDefInfo();
                    // String columns go through ToString, so a DBNull value becomes "". Integer
                    // columns are unboxed with (int), so a NULL or a non-Int32 column value throws
                    // InvalidCastException, and the catch turns that into a failure Result.
                    i.PKey.ID = Rdr["ID"].ToString();

                    i.ABSENDER_KUERZEL = Rdr["ABSENDER_KUERZEL"].ToString();
                    i.ABSENDER_FULLNAME = Rdr["ABSENDER_FULLNAME"].ToString();
                    i.ABLEGEN_ART = (int)Rdr["ABLEGEN_ART"];
                    i.ABLEGEN_KUERZEL = Rdr["ABLEGEN_KUERZEL"].ToString();
                    i.ABLEGEN_NAME = Rdr["ABLEGEN_NAME"].ToString();

                    i.JOB_ART = (int)Rdr["JOB_ART"];
                    i.JOB_MAND_NR = (int)Rdr["JOB_MAND_NR"];
                    i.JOB_MAND_NAME = Rdr["JOB_MAND_NAME"].ToString();
                    i.JOB_NAME = Rdr["JOB_NAME"].ToString();
                    i.JOB_KANZLEI = (int)Rdr["JOB_KANZLEI"];
                    i.JOB_FIBU = (int)Rdr["JOB_FIBU"];
                    i.JOB_BETRIEBNR = (int)Rdr["JOB_BETRIEBNR"];
                    info.Add(i);
                }
            }
            catch (Exception e)
            {
                // On failure the Result still carries, as an array, the rows read before the
                // exception.
                return new Result(true, e.Message, info.ToArray());
            }
            return new Result(false, "", info.ToArray());
        }
        protected override Result SelectByKey(JobDefKey key, OdbcConnection con)
        {
            // Single quotes are doubled so the literal stays intact: ID A'B yields the filter ID =
            // 'A''B'. A null ID makes ?. return null, which string.Format prints as empty, giving
            // ID = ''.
            return SelectByWhere(string.Format("ID = '{0}'", key.ID?.Replace("'", "''")), con);
        }
    }
}
