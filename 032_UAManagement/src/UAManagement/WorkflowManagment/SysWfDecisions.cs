/*
 * Writes workflow decisions into SYS_WF_DECISIONS, one row per call, each with a newly generated
 * ID and the current local time. WFDecisionAction supplies the numeric action code stored in
 * WF_ACTION.
 */
using System;
using System.Data.Odbc;

namespace UAManagement.WorkflowManagment
{
    public class SysWfDecisions
    {
        #region Nested Types

        /// <summary>
        /// Stored by integer value, so renumbering a member changes the meaning of rows already
        /// written.
        /// </summary>
        public enum WFDecisionAction
        {
            ABGELEHNT = 0,
            GENEHMIGT = 1,
            KENNTNISNAHME = 2,
            WEITERLEITUNG = 3,
            RUECKFRAGE = 4,
            // Added for callers that use these names.
            FORWARDED = 5,
            Approve = 6,
            Acnowledged = 7,
            Decline = 8
        }

        #endregion

        /// <summary>
        /// Returns null on success and an error when the insert affects no row. The connection is
        /// used as passed and is not opened here, and database exceptions reach the caller.
        /// </summary>
        public static CManageError Create(string sKuerzel, string sWF_InstanceId, WFDecisionAction decision, string sRoleInfo, int nAdressatArt, OdbcConnection con)
        {
            CManageError theReturn = new CManageError();

            OdbcCommand odCommand = new OdbcCommand("", con);
            odCommand.CommandText = "INSERT INTO SYS_WF_DECISIONS(ID,KUERZEL,WF_INSTANCEID,WF_ACTION,TIME_STAMP,ROLE_INFO,ADRESSAT_ART) VALUES (?,?,?,?,?,?,?)";

            // The N format gives 32 hex digits without hyphens.
            odCommand.Parameters.AddWithValue("", Guid.NewGuid().ToString("N"));
            odCommand.Parameters.AddWithValue("", sKuerzel);
            odCommand.Parameters.AddWithValue("", sWF_InstanceId);
            odCommand.Parameters.AddWithValue("", (int)decision);
            odCommand.Parameters.AddWithValue("", DateTime.Now);
            odCommand.Parameters.AddWithValue("", sRoleInfo);
            odCommand.Parameters.AddWithValue("", nAdressatArt);

            if (odCommand.ExecuteNonQuery() == 0)
            {
                return new CManageError("Fehler beim Einfügen des Datensatzes in die SYS_WF_DECISIONS Tabelle.");
            }

            return null;
        }
    }
}
