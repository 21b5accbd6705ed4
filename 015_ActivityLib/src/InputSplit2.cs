/*
 * Records the fixed "SplitErfassung" workflow step for one user. CacheMetadata requires only a
 * Kuerzel. Execute reads the system data, opens an ODBC connection from it (ignoring failures),
 * resolves the sender placeholder and passes the step with a fresh id to
 * CWFDataHelper.SetWorkflowStep. It creates no bookmark.
 */
using System;
using System.Activities;
using UAManagement;
using Types;
using System.ComponentModel;
using System.Drawing;
using Types.Configuration;
using System.Data.Odbc;
using System.Collections.ObjectModel;

namespace ActivityLib
{
	[ToolboxBitmap(typeof(InputSplit), "ua30w_klein.bmp")]
    [Designer(typeof(InputSplitDesigner2))]
    public class InputSplit2 : NativeActivity
	{
        [Browsable(false)]
		[RequiredArgument]
		public string Kuerzel { get; set; }

        [Browsable(false)]
        [RequiredArgument]
        public ExecutionType ExecutionTyp { get; set; }
		
		public InputSplit2()
		{
			this.DisplayName = "Belegkostenerfassung";
		}
		
        /// <summary>
        /// Only Kuerzel is validated; there is no field-name property, because the field name is
        /// fixed in Execute.
        /// </summary>
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);
			
			if (string.IsNullOrEmpty(this.Kuerzel))
			{
			    metadata.AddValidationError(string.Format("{0} : {1}", this.DisplayName, Resource.RS_Kuerzel_Empty));
			}
        }
		
        protected override void Execute(NativeActivityContext context)
        {
			// Every execution records the same field name, so steps from this activity are
			// distinguished only by user, id and execution type.
			string sFieldName = "SplitErfassung";
			string sGuid = Guid.NewGuid().ToString("N");
			string sUser = this.Kuerzel;
            ExecutionType eExecType = this.ExecutionTyp;

			CWFData sysData = CWFDataHelper.GetSystemVar(context);
			// No system data means no step is recorded and the activity just completes.
			if (sysData != null)
			{
                OdbcConnection conn = new OdbcConnection(sysData.UnidesConnStr);
                try
				{
					conn.Open();
				}
				catch (Exception)
				{}
				//  SYSTEMVAR.ABSENDER copy value from CWFData.Absender
				if (sUser.ToUpper().Equals("SYSTEMVAR.ABSENDER"))
					sUser = sysData.Absender;

				// The case-insensitive placeholder check above has already swapped
				// SYSTEMVAR.ABSENDER for the sender. The step is written with step number 0.
				CWFDataHelper.SetWorkflowStep(context, sysData, sUser, sFieldName, 0, sGuid, eExecType, conn);

				// Closed only if Open succeeded; a connection that failed to open needs no close
				// here.
				if (conn.State == System.Data.ConnectionState.Open)
					conn.Close();
			}
		}

        protected override bool CanInduceIdle
        {
            get { return true;  }
        }
        
        /// <summary>
        /// Returns a new collection containing 1 through 30 on every call.
        /// </summary>
        public ObservableCollection<int> GetStackIds()
        {
            ObservableCollection<int> stacks = new ObservableCollection<int>();
            for (int i = 1; i <= 30; i++)
            {
                stacks.Add(i);
            }
            return stacks;
        }
    }
}
