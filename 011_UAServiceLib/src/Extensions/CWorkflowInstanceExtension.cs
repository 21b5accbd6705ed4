/*
 * Writes one TraceWF row per workflow instance at start and later updates its end time and
 * Persisted flag, using ODBC positional parameters. Each method returns 0 on success and -1 when
 * no row was affected. The WorkflowInstance overloads also turn any exception into -1, while the
 * string overloads let exceptions propagate.
 */
using System;
using System.Data.Odbc;
using System.Workflow.Runtime;

namespace UAServiceLib.Extensions
{
    public static class CWorkflowInstanceExtension
    {
        /// <summary>
        /// Uses the instance's GUID text as WF_ID, so EditLog must be given the same id to find the
        /// row.
        /// </summary>
        public static int AddLog(this WorkflowInstance instance, DateTime startTime, string sStartedFrom, string sAdressat, int nAdressatArt, string sDSN)
        {
            int nRetVal = 0;
            try
            {
                nRetVal=AddLog(instance.InstanceId.ToString(), startTime, sStartedFrom, sAdressat, nAdressatArt, sDSN);
            }
            catch (Exception)
            {
                return -1;
            }
            return nRetVal;
        }

        public static int AddLog(string sInstanceId,DateTime startTime, string sStartedFrom,string sAdressat,int nAdressatArt, string sDSN)
        {
            using (OdbcConnection dbConn = new OdbcConnection(sDSN))
            {
                dbConn.Open();
                using (OdbcCommand dbCmd = new OdbcCommand("", dbConn))
                {

                    // ODBC binds each ? by position, so the AddWithValue calls below must keep
                    // this exact column order; their names are ignored.
                    dbCmd.CommandText = "insert into TraceWF(WF_ID,StartTime,StartedFrom,FetchedFrom,EndTime, Adressat, AdressatArt,Persisted) values (?,?,?,?,?,?,?,?)";

                    dbCmd.Parameters.AddWithValue("",sInstanceId);
                    dbCmd.Parameters.AddWithValue("",startTime);
                    dbCmd.Parameters.AddWithValue("",sStartedFrom);
                    dbCmd.Parameters.AddWithValue("","");
                    // EndTime starts as the insert time, and Persisted starts at 0, until EditLog
                    // overwrites both.
                    dbCmd.Parameters.AddWithValue("",DateTime.Now);
                    dbCmd.Parameters.AddWithValue("",sAdressat);
                    dbCmd.Parameters.AddWithValue("",nAdressatArt);
                    dbCmd.Parameters.AddWithValue("",0);

                    if (dbCmd.ExecuteNonQuery() == 0)
                    {
                        return -1;
                    }
                }
            }
            return 0;
        }
        public static int EditLog(this WorkflowInstance instance, DateTime? endTime, int nPersistet, string sDSN)
        {
            int nRetVal = 0;
            try
            {
                nRetVal=EditLog(instance.InstanceId.ToString(), endTime, nPersistet, sDSN );
            }
            catch(Exception)
            {
                return -1;
            }
            return nRetVal;

        }

        /// <summary>
        /// Updates every row with this WF_ID. It returns -1 when none exists, for example when
        /// AddLog never ran or failed for that instance.
        /// </summary>
        public static int EditLog(string sInstanceId, DateTime? endTime, int nPersistet, string sDSN)
        {
            using (OdbcConnection dbConn = new OdbcConnection(sDSN))
            {
                dbConn.Open();
                using (OdbcCommand dbCmd = new OdbcCommand("", dbConn))
                {

                    dbCmd.CommandText = "update TraceWF set EndTime=?, Persisted=? where WF_ID=?";
               
                    dbCmd.Parameters.AddWithValue("", endTime);
                    dbCmd.Parameters.AddWithValue("", nPersistet);
                    dbCmd.Parameters.AddWithValue("", sInstanceId);

                    if (dbCmd.ExecuteNonQuery() == 0)
                    {
                        return -1;
                    }
                }
            }
            return 0;
        }
    }
}
