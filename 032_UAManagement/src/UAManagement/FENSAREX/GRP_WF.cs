/*
 * Reads and writes the GRP_WF table, which links workflow names to group names, through ODBC with
 * positional ? parameters. Each static method takes the caller's connection. All except
 * GetAllByUserId first open it if it is not already open. Only GetAll and Create close it again,
 * so the other methods leave it open for the caller. Rows come back as GRP_WFInfo objects filled
 * from column values looked up by name.
 */
using System;
using System.ComponentModel.Design;
using System.Data.Odbc;

namespace UAManagement.FENSAREX
{
    /// <summary>
    /// Plain row holder; each value is the database value's ToString, so a DBNull column becomes an
    /// empty string, and properties that are never assigned stay null.
    /// </summary>
    public class GRP_WFInfo
    {
        public string sID { get; set; }
        public string sWF_NAME { get; set; }
        public string sGRP_NAME { get; set; }
    }


    public class GRP_WF
    {
        public static GRP_WFInfo[] GetAll(OdbcConnection odbcCon)
        {
            var retVal = new System.Collections.Generic.List<GRP_WFInfo>();

            if (odbcCon.State != System.Data.ConnectionState.Open) odbcCon.Open();

            // Columns are read by name below, so the column order of SELECT * does not matter.
            OdbcCommand cmd = new OdbcCommand("SELECT * FROM GRP_WF", odbcCon);

            using (OdbcDataReader odbcReader = cmd.ExecuteReader())
            {
                while (odbcReader.Read())
                {
                    retVal.Add(new GRP_WFInfo
                    {
                        sID = odbcReader["ID"].ToString(),
                        sWF_NAME = odbcReader["WF_NAME"].ToString(),
                        sGRP_NAME = odbcReader["GRP_NAME"].ToString()
                    });
                }
            }

            // The connection is closed only after reading finishes; an exception from the reader
            // skips this and leaves the connection open.
            odbcCon.Close();

            return retVal.ToArray();
        }

        public static bool Create(string WF_NAME, string GRP_NAME, OdbcConnection odbcCon)
        {
            try
            {
                if (odbcCon.State != System.Data.ConnectionState.Open) odbcCon.Open();

                OdbcCommand cmd = new OdbcCommand("INSERT INTO GRP_WF (ID, WF_NAME, GRP_NAME) VALUES (?, ?, ?)", odbcCon);
                // Parameters bind by position, so their order must match the column list ID,
                // WF_NAME, GRP_NAME; the ID is a new 32-hex-digit GUID.
                cmd.Parameters.AddWithValue("", Guid.NewGuid().ToString("N"));
                cmd.Parameters.AddWithValue("", WF_NAME);
                cmd.Parameters.AddWithValue("", GRP_NAME);

                cmd.ExecuteNonQuery();
                odbcCon.Close();
                return true;
            }
            catch (Exception)
            {
                odbcCon.Close();
                return false;
            }
        }

        public static GRP_WFInfo[] GetByGRP_NAME(string GRP_NAME, OdbcConnection odbcCon)
        {
            var retVal = new System.Collections.Generic.List<GRP_WFInfo>();

            if (odbcCon.State != System.Data.ConnectionState.Open) odbcCon.Open();

            OdbcCommand cmd = new OdbcCommand("SELECT * FROM GRP_WF WHERE GRP_NAME = ?", odbcCon);
            cmd.Parameters.AddWithValue("", GRP_NAME);

            using (OdbcDataReader odbcReader = cmd.ExecuteReader())
            {
                while (odbcReader.Read())
                {
                    retVal.Add(new GRP_WFInfo
                    {
                        sGRP_NAME = odbcReader["GRP_NAME"].ToString(),
                        sID = odbcReader["ID"].ToString(),
                        sWF_NAME = odbcReader["WF_NAME"].ToString()
                    });
                }
            }

            return retVal.ToArray();
        }

        public static bool Delete(string WF_NAME, OdbcConnection odbcCon)
        {
            if (odbcCon.State != System.Data.ConnectionState.Open) odbcCon.Open();

            // Removes every row for this workflow, whatever its group. It returns true however
            // many rows matched, while database errors propagate to the caller.
            OdbcCommand cmd = new OdbcCommand("DELETE FROM GRP_WF WHERE WF_NAME = ?", odbcCon);
            cmd.Parameters.AddWithValue("", WF_NAME);

            cmd.ExecuteNonQuery();
            return true;
        }

        public static bool Delete(string GRP_NAME, string WF_NAME, OdbcConnection odbcCon)
        {
            if (odbcCon.State != System.Data.ConnectionState.Open) odbcCon.Open();

            // Parameter order must follow the placeholders: group first, then workflow.
            OdbcCommand cmd = new OdbcCommand("DELETE FROM GRP_WF WHERE GRP_NAME = ? AND WF_NAME = ?", odbcCon);
            cmd.Parameters.AddWithValue("", GRP_NAME);
            cmd.Parameters.AddWithValue("", WF_NAME);

            cmd.ExecuteNonQuery();
            return true;
        }

        public static GRP_WFInfo[] GetAllByUserId(string sUSER_ID, OdbcConnection odbcCon)
        {
            var retVal = new System.Collections.Generic.List<GRP_WFInfo>();

            // Joins the group memberships in GRPBEN to GRP_WF for one user. The connection must
            // already be open, because this method never opens it.
            OdbcCommand cmd = new OdbcCommand("SELECT DISTINCT GW.WF_NAME AS WF FROM GRPBEN AS GB INNER JOIN GRP_WF AS GW ON GB.GRPNAME = GW.GRP_NAME WHERE GB.BENKUERZEL = ?", odbcCon);
            cmd.Parameters.AddWithValue("", sUSER_ID);

            using (OdbcDataReader odbcReader = cmd.ExecuteReader())
            {
                while (odbcReader.Read())
                {
                    // The distinct workflow name is stored in sGRP_NAME; sID and sWF_NAME remain
                    // null.
                    retVal.Add(new GRP_WFInfo
                    {
                        sGRP_NAME = odbcReader["WF"].ToString()
                    });
                }
            }

            return retVal.ToArray();
        }
    }
}
