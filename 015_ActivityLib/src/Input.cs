/*
 * Provides a workflow activity that records a workflow step for one user and one field. Execute
 * reads the system variable set and opens an ODBC connection from it. It swaps the placeholder
 * user "SYSTEMVAR.ABSENDER" for the set's Absender value, then passes the user, the field, a new
 * step id and the execution type to CWFDataHelper.SetWorkflowStep and closes the connection
 * afterwards. CacheMetadata requires FeldName and Kuerzel to be non-empty.
 */
using System;
using System.Activities;
using System.Activities.Statements;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Drawing;
using Types;
using UAManagement.FENSAREX;

namespace ActivityLib
{
    #region Custom Activity-Icon for ToolBox
    [ToolboxBitmap(typeof(Input),
    "ua30w_klein.bmp")]
    #endregion
    #region Custom Activity-Designer for WorkflowDesigner
    [System.ComponentModel.Designer(typeof(InputFieldDesigner))]
    #endregion
    public class Input : NativeActivity
    {
        #region Properties

        [Browsable(false)]
        [RequiredArgument]
        public string FeldName { get; set; }

        [Browsable(false)]
        [RequiredArgument]
        public string Kuerzel { get; set; }

        [Browsable(false)]
        [RequiredArgument]
        public ExecutionType ExecutionTyp { get; set; }

        [Browsable(false)]
        public UAManagement.FENSAREX.UserInfo Description { get; set; }

        #endregion

        #region Constructor 

        public Input()
        {
            DisplayName = "FeldEingabe";
        }


        #endregion

        #region Overrides

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);

            if (string.IsNullOrEmpty(FeldName))
            {
                metadata.AddValidationError(string.Format("{0} : {1}.", DisplayName, ActivityLib.Resource.RS_Feld_Empty));
            }

            if (string.IsNullOrEmpty(Kuerzel))
            {
                metadata.AddValidationError(string.Format("{0} : {1}", DisplayName, ActivityLib.Resource.RS_Kuerzel_Empty));
            }
        }



        protected override void Execute(NativeActivityContext context)
        {
            string field = FeldName;
            string strThisStepGuid = Guid.NewGuid().ToString("N");
            string username = Kuerzel;
            ExecutionType exectyp = ExecutionTyp;



            Types.CWFData sysVarSet = Types.CWFDataHelper.GetSystemVar(context);
            // Without a system variable set, no step is written and the activity completes.
            if (sysVarSet != null)
            {
                System.Data.Odbc.OdbcConnection dblocalDataProvider = new System.Data.Odbc.OdbcConnection(sysVarSet.UnidesConnStr);
                try
                {
                    // Open errors are caught without being rethrown, so SetWorkflowStep runs
                    // regardless.
                    dblocalDataProvider.Open();
                }
                catch (Exception e)
                {
                }
                // The placeholder is matched case-insensitively, so "SystemVar.Absender" is
                // replaced by sysVarSet.Absender; any other value is used as given, without the
                // "G:" prefix that the group activities add.
                if (username.ToUpper().Equals("SYSTEMVAR.ABSENDER"))
                    username = sysVarSet.Absender;
                Types.CWFDataHelper.SetWorkflowStep(context, sysVarSet, username, field, 0, strThisStepGuid, exectyp, dblocalDataProvider);

                // Close is attempted only if Open succeeded.
                if (dblocalDataProvider.State == System.Data.ConnectionState.Open)
                    dblocalDataProvider.Close();
            }

        }

        /// <summary>
        /// Can activity idle within state functions
        /// </summary>
        protected override bool CanInduceIdle
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// Returns a new collection holding 1 through 30 inclusive on every call.
        /// </summary>
        public ObservableCollection<int> GetStackIds()
        {

            ObservableCollection<int> newStackIds = new ObservableCollection<int>();
            for (int i = 1; i <= 30; i++)
            {
                newStackIds.Add(i);
            }
            return newStackIds;
        }

    }


    #endregion
 
}
