/*
 * Reads and writes rows of the SYS_JOB_START_OPTION table over a caller-supplied ODBC connection,
 * which each method first opens if it is closed. GetAll maps every row, sorted by JobDisplayName,
 * into CSysJobStartOptionInfo objects. Create inserts one row, and Update rewrites the start
 * option and start time of the row found by job name and module. Both writers report through a
 * BoolResult, which is false with a German message when the statement affected no row.
 */
using System.Collections.Generic;
using System.Data.Odbc;
using UAManagement.Helpers;

namespace UAManagement.Jobs
{
    public class CSysJobStartOptionInfo
    {
        public string JobDisplayName { get; set; }
        public JobStartOption StartOption { get; set; }
        public string StartTime { get; set; }
        public UniarchModulInternal Modul { get; set; }
    }

    public class CSysJobStartOption
    {
        public static CSysJobStartOptionInfo[] GetAll(OdbcConnection con)
        {
            List<CSysJobStartOptionInfo> retList = new List<CSysJobStartOptionInfo>();

            CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from SYS_JOB_START_OPTION order by JobDisplayName";

            using (OdbcDataReader rd = cmd.ExecuteReader())
            {
                while (rd.Read())
                {
                    // StartOption and Modul are unboxed straight to int before the enum casts, so
                    // those columns must come back from the driver as 32-bit integers, or the
                    // unboxing throws.
                    retList.Add(new CSysJobStartOptionInfo { JobDisplayName = rd["JobDisplayName"].ToString(), StartOption = (JobStartOption)((int)rd["StartOption"]), StartTime = rd["StartTime"].ToString(), Modul=(UniarchModulInternal)(int)rd["Modul"] });
                }
            }


            return retList.ToArray();
        }

        public static BoolResult Create(string sJobName, JobStartOption option, string sStartTime,int nModul, OdbcConnection con)
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "insert into SYS_JOB_START_OPTION(JobDisplayName, StartOption, StartTime, Modul) values (?,?,?,?)";
            cmd.Parameters.AddWithValue("", sJobName);
            cmd.Parameters.AddWithValue("", (int)option);
            // A null start time is stored as an empty string, so StartTime never receives NULL
            // from this method.
            cmd.Parameters.AddWithValue("", (sStartTime == null) ? "" : sStartTime);
            cmd.Parameters.AddWithValue("", nModul);

            // ExecuteNonQuery returns the number of affected rows, and zero is reported as a
            // failed BoolResult rather than as an exception.
            if (cmd.ExecuteNonQuery() == 0)
            {
                return new BoolResult(false, "Kein Datensatz eingefügt.");
            }

            return new BoolResult(true, null);
        }


        public static BoolResult Update(string sJobName, JobStartOption option, string sStartTime, int nModul, OdbcConnection con)
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "update SYS_JOB_START_OPTION set StartOption=? ,StartTime=? where JobDisplayName=? and Modul=?";
            // ODBC placeholders are bound by position, so the parameters must be added in the
            // order StartOption, StartTime, JobDisplayName, Modul; the name and module only select
            // the row and are never changed.
            cmd.Parameters.AddWithValue("", (int)option);
            // A null start time is stored as an empty string, as in Create.
            cmd.Parameters.AddWithValue("", (sStartTime == null) ? "" : sStartTime);            
            cmd.Parameters.AddWithValue("", sJobName);
            cmd.Parameters.AddWithValue("", nModul);


            // Zero affected rows, for example when no row has this name and module, gives false;
            // nothing is inserted in that case.
            if (cmd.ExecuteNonQuery() == 0)
            {
                return new BoolResult(false, "Kein Datensatz aktualisiert.");
            }

            return new BoolResult(true, null);
        }

    }
}
