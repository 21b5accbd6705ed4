// Added for the build: the workflow the workflow monitor hands on when the user picks one
// (CtrlWorkflowMonitor builds it from the selected running or archived workflow, the heft viewer
// loads its container, UAView finds the window already showing it by WF_ID), written from its
// callers. WF_ID is the workflow instance id (SYS_DMS_JOBS.ID, SYS_WF_ARC.WF_INSTANCEID);
// CONTAINER_ID the folder of a running workflow or the archive id of an archived one, as
// ContainerTyp says; WF_MODUL and SOURCE_MODUL the workflow's storage module and source module.
using System.Data;
using System.Data.Odbc;

namespace Dralalio.Context
{
    public class WorkflowContainerInfo
    {
        public enum ContainerType
        {
            FOLDER,
            DOC
        }

        public ContainerType ContainerTyp { get; set; }
        public string CONTAINER_ID { get; set; }
        public string WF_ID { get; set; }
        public int WF_MODUL { get; set; }
        public int SOURCE_MODUL { get; set; }

        /// <summary>True when the workflow instance has meanwhile been moved to the archived
        /// workflows (a row of SYS_WF_ARC with its instance id).</summary>
        public bool IsArchivedWorkflow(OdbcConnection con)
        {
            if (string.IsNullOrEmpty(WF_ID))
                return false;
            if (con.State != ConnectionState.Open)
                con.Open();
            using (OdbcCommand cmd = new OdbcCommand("select count(*) from SYS_WF_ARC where WF_INSTANCEID=?", con))
            {
                cmd.Parameters.AddWithValue("", WF_ID);
                return System.Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }
    }
}
