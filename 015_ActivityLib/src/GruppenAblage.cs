/*
 * Hands the current workflow instance over to a group for filing. It reads the workflow's system
 * data and writes the target group, module and status code into the instance's row of
 * SYS_DMS_JOBS. It then lets CWFDataHelper update the index on the same connection and deletes the
 * instance's rows from WFSTEPS. Both statements share one ODBC connection and one command object,
 * opened and closed within Execute. Nothing is written when no system data is found.
 */
using Activities.Properties;
using common_cs;
using System;
using System.Activities;
using System.Activities.Tracking;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using Types;
using UAManagement.FENSAREX;
using UAManagement.Logging;
using Dralalio.Bot.Types;

namespace ActivityLib
{
    #region Gruppen Ablage
    /// <summary>
    /// Archiviert die aktuelle Workflow Instanz in die angegebene Gruppe. Anschließend wird die Ablage der aktuellen
    /// Workflow Instanz aus dem UniView-System heraus abgeschlossen wird.
    /// </summary>
    /// <example>
    /// <para>Archiviert die Instanz aus dem UniView. Nach Abschluss der Ablage ist die Instanz aus dem UniView verschwunden.</para>
    /// </example>
    [ToolboxBitmap(typeof(GruppenAblage), "ua30w_klein.bmp")]
    [Designer(typeof(GruppenAblageDesigner))]
    public class GruppenAblage : NativeActivity
    {
        /// <summary>
        /// Kuerzel der Gruppe, in die diese Instanz archiviert werden soll.
        /// </summary>
        [Browsable(false)]
        [RequiredArgument]
        public string Gruppe { get; set; }

        /// <summary>
        /// Module written to WFMODUL as its integer value; Execute may replace it with
        /// AblageTyp.Unides for a single run.
        /// </summary>
        [Browsable(false)]
        [RequiredArgument]
        public AblageTyp Modul { get; set; }
        
        /// <summary>
        /// String, Status der Instanz.
        /// </summary>
        [Browsable(false)]
        [RequiredArgument]
        public string WFStatusCode { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);

            // Only the group is checked at design time; an empty or null group makes validation
            // fail, while Modul and WFStatusCode are not checked here.
            if (string.IsNullOrEmpty(Gruppe))
            {
                metadata.AddValidationError(string.Format("{0} : {1}", DisplayName, Resource.RS_Gruppe_Empty));
            }
        }

        protected override void Execute(NativeActivityContext context)
        {
            // Properties are copied into locals so the module override below changes only this
            // run, not the activity's configured Modul.
            string sGruppe = Gruppe;
            AblageTyp modul = Modul;
            Console.WriteLine("GruppenAblage : {0}", sGruppe);
            CWFData data = CWFDataHelper.GetSystemVar(context);
            if (data != null)
            {
                // The connection string comes from the system data; any exception from Open is
                // caught and discarded, so the commands below still run.
                OdbcConnection conn = new OdbcConnection(data.UnidesConnStr);
                try
                {
                    conn.Open();
                }
                catch
                {

                }
                // ODBC binds the '?' placeholders by position, so the six AddWithValue calls below
                // must keep this exact order; the empty parameter names play no part.
                OdbcCommand command = new OdbcCommand("UPDATE SYS_DMS_JOBS SET WFMODUL = ?, STATUS = ?, AN = ?, EmpfaengerArt = ?, WFCOMPLETEDSTATUS = ? WHERE ID = ?", conn);

                // A null or empty status code is stored as an empty string.
                if (String.IsNullOrEmpty(WFStatusCode))
                {
                    WFStatusCode = String.Empty;
                }

                // Example: with MandNr -1 and Modul set to any other value, WFMODUL receives
                // (int)AblageTyp.Unides instead.
                if (data.MandNr == -1 && modul != AblageTyp.Unides)
                {
                    modul = AblageTyp.Unides;
                }

                command.Parameters.AddWithValue("", (int)modul);
                command.Parameters.AddWithValue("", 4);
                command.Parameters.AddWithValue("", sGruppe);
                command.Parameters.AddWithValue("", 1);
                command.Parameters.AddWithValue("", WFStatusCode);
                command.Parameters.AddWithValue("", context.WorkflowInstanceId.ToString());
                command.ExecuteNonQuery();
                // The index update runs after the job row is written and before the connection is
                // closed, reusing the open connection.
                CWFDataHelper.UpdateIndex(context, data, conn);

                // Clearing is needed because the command object is reused; the delete takes one
                // positional parameter, the instance id.
                command.Parameters.Clear();
                command.CommandText = "delete from WFSTEPS where WF_ID=?";
                command.Parameters.AddWithValue("", context.WorkflowInstanceId.ToString());
                command.ExecuteNonQuery();

                // Closed only if Open succeeded.
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Declares that this activity may let the workflow go idle, although Execute creates no
        /// bookmark.
        /// </summary>
        protected override bool CanInduceIdle
        {
            get
            {
                return true;
            }
        }

    }
    #endregion
}
