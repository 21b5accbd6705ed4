/*
 * Workflow activity that records a workflow step for a group rather than a single user. At
 * execution it reads the system variable object from the workflow context and opens an ODBC
 * connection from its connection string. It then passes the "G:"-prefixed group, a fixed form
 * name, stack position 0, a fresh instance id and the configured execution type to
 * CWFDataHelper.SetWorkflowStep. Nothing is done when no system variable object is found.
 */
using System;
using System.Activities;
using System.Activities.Tracking;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using Types;

namespace ActivityLib
{
    [ToolboxBitmap(typeof(GroupInputSplit), "ua30w_klein.bmp")]
    [Designer(typeof(GroupInputSplitDesigner))]
    public class GroupInputSplit : NativeActivity
    {
        [Browsable(false)]
        [RequiredArgument]
        public string Gruppe { get; set; }

        [Browsable(false)]
        [RequiredArgument]
        public ExecutionType ExecutionTyp { get; set; }

        public GroupInputSplit()
            : base()
        {
            this.DisplayName = "Gruppen Belegkostenerfassung";
        }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);

            // Gruppe muss angegeben sein.
            if (string.IsNullOrEmpty(this.Gruppe))
            {
                // Design-time check: a null or empty Gruppe is reported as an error prefixed with
                // the display name, so the workflow fails validation before it can run.
                metadata.AddValidationError(string.Format("{0} : {1}", DisplayName, Resource.RS_Gruppe_Empty));
            }
        }

        protected override void Execute(NativeActivityContext context)
        {

            string FormName = "SplitErfassung";
            // Format "N" yields 32 hex digits without hyphens, and a new id is made on every
            // execution.
            string instId = Guid.NewGuid().ToString("N");
            string user = this.Gruppe;
            int stackpos = 0;  // Einheitlich alle im Stack 0
            ExecutionType exetyp = ExecutionTyp;

            CWFData systemVar = Types.CWFDataHelper.GetSystemVar(context);
            if (systemVar != null)
            {
                // UniDes connection
                OdbcConnection conn2 = new OdbcConnection(systemVar.UnidesConnStr);
                try
                {
                    conn2.Open();
                }
                catch (Exception)
                {
                }

                // The group name gets a "G:" prefix before it is handed on, e.g. Gruppe "Einkauf"
                // becomes "G:Einkauf"; SetGroupInput queries with the same prefix.
                user = "G:" + user;

                CWFDataHelper.SetWorkflowStep(context, systemVar, user, FormName, stackpos, instId, exetyp, conn2);

                // The close is guarded because a failed Open above is caught silently and leaves
                // the connection closed.
                if (conn2.State == System.Data.ConnectionState.Open) conn2.Close();
            }
        }


        protected override bool CanInduceIdle
        {
            get
            {
                return true;
            }
        }

        public ObservableCollection<int> GetStackIds()
        {
            ObservableCollection<int> stackids = new ObservableCollection<int>();
            // Builds a new collection holding 1 through 30 (30 entries) on each call.
            for (int i = 1; i <= 30; i++)
            {
                stackids.Add(i);
            }
            return stackids;
        }

    }
}
