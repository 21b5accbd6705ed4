/*
 * Records a field-entry workflow step for one user. At design time, CacheMetadata requires a field
 * name and a Kuerzel. At run time, Execute reads the system data from the workflow context and
 * opens an ODBC connection with its connection string. A failure to open is caught and ignored.
 * Execute then resolves the sender placeholder and passes the step, with a new id, to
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
	[ToolboxBitmap(typeof(Input), "ua30w_klein.bmp")]
	[Designer(typeof(InputFieldDesigner2))]
	public class Input2 : NativeActivity
	{
        [Browsable(false)]
		[RequiredArgument]
		public string FeldName { get; set; }

        [Browsable(false)]
		[RequiredArgument]
		public string Kuerzel { get; set; }

        [Browsable(false)]
        [RequiredArgument]
        public ExecutionType ExecutionTyp { get; set; }

		public Input2()
		{
			this.DisplayName = "FeldEingabe";
		}
		
        /// <summary>
        /// FeldName and Kuerzel are checked separately, so a workflow missing both gets two
        /// validation errors, each prefixed with the activity's display name.
        /// </summary>
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
			base.CacheMetadata(metadata);

            if (string.IsNullOrEmpty(this.FeldName))
            {
                metadata.AddValidationError(string.Format("{0} : {1}.", this.DisplayName, Resource.RS_Feld_Empty));
            }

			if (string.IsNullOrEmpty(this.Kuerzel))
			{
			    metadata.AddValidationError(string.Format("{0} : {1}", this.DisplayName, Resource.RS_Kuerzel_Empty));
			}
        }
		
        protected override void Execute(NativeActivityContext context)
        {
			string sFieldName = this.FeldName;
			// The "N" format gives 32 hex digits without hyphens, and a new value is made on every
			// execution, so two runs of the same activity never share a step id.
			string sGuid = Guid.NewGuid().ToString("N");
			string sUser = this.Kuerzel;
            ExecutionType eExecType = this.ExecutionTyp;

			CWFData sysData = CWFDataHelper.GetSystemVar(context);
			// Without system data nothing is written, and the activity completes silently.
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

				// The ToUpper comparison matches any casing of SYSTEMVAR.ABSENDER, e.g.
				// "SystemVar.Absender", and replaces it with the sender from the system data. The
				// step is written with step number 0.
				CWFDataHelper.SetWorkflowStep(context, sysData, sUser, sFieldName, 0, sGuid, eExecType, conn);

				// The connection is closed only when Open succeeded; if Open failed, the
				// connection was never open and is left as it is.
				if (conn.State == System.Data.ConnectionState.Open)
					conn.Close();
			}
		}

        protected override bool CanInduceIdle
        {
            get { return true;  }
        }

        /// <summary>
        /// Builds a new collection on each call holding the 30 values 1, 2, …, 30 in ascending
        /// order.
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
