// Added for the build: CStack.GetWorkingFolders, which the web capture's stack access
// (UAWebCommon CapStackAccess.GetWorkingFolders) calls. A folder (SYS_MAPPEN) of a stack is being
// worked on while a job holds it in WORKING_JOB_ID (the job access clears the column when the job
// ends); this lists those folders.
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;

namespace Dralalio.UACommonUD
{
    public partial class CStack
    {
        /// <summary>The IDs of the stack's folders that a job is working on, in folder order.</summary>
        public static string[] GetWorkingFolders(string sStackUID, OdbcConnection con)
        {
            if (con.State != ConnectionState.Open)
                con.Open();
            List<string> ids = new List<string>();
            using (OdbcCommand cmd = new OdbcCommand("select ID from SYS_MAPPEN where STAPEL_ID = ? and WORKING_JOB_ID is not null and WORKING_JOB_ID <> '' order by POS", con))
            {
                cmd.Parameters.AddWithValue("", sStackUID ?? string.Empty);
                using (OdbcDataReader rd = cmd.ExecuteReader())
                {
                    while (rd.Read())
                        ids.Add(rd["ID"].ToString());
                }
            }
            return ids.ToArray();
        }
    }
}
