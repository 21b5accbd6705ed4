/*
 * Provides a workflow activity that records a workflow step for a group under the fixed field name
 * "CustomSplitErfassung", plus a designer that preselects the group in its combo box. Execute gets
 * the system variable set from the context and, only if it exists, opens an ODBC connection from
 * its connection string. It then prefixes the group with "G:", calls CWFDataHelper.SetWorkflowStep
 * with a new 32-digit hex step id and closes the connection if it is open. CacheMetadata checks
 * only the group, since the field name cannot be configured. GetStackIds returns the numbers 1 to
 * 30.
 */
using System;
using System.Activities;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Activities.Presentation.Model;
using System.Activities.Statements;
using Types;
using System.Activities.Presentation.PropertyEditing;
using System.Windows;
using System.Windows.Controls;
using System.Data.Odbc;
using ActivityLib;

namespace ActivityLib
{
    #region Custom Activity-Icon for ToolBox
    // The icon is loaded from the bitmap resource associated with GroupInputSplit, and
    // GroupInputSplitDesigner is the designer used for this activity.
    [ToolboxBitmap(typeof(GroupInputSplit),
    "ua30w_klein.bmp")]
    #endregion
    #region Custom Activity-Designer for WorkflowDesigner
    [System.ComponentModel.Designer(typeof(GroupInputSplitDesigner))]
    #endregion
    public class GroupInputCustomSplit : NativeActivity
    {
        #region Properties
 


        [Browsable(false)]
        [RequiredArgument]
        public string Gruppe { get; set; }

        [Browsable(false)]
        [RequiredArgument]
        public ExecutionType ExecutionTyp { get; set; }

        #endregion

        #region Constructor 

        public GroupInputCustomSplit()
        {
            DisplayName = "Gruppen Rechnungserfassung";
        }


        #endregion

        #region Overrides

  
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);

            if (string.IsNullOrEmpty(Gruppe))
            {
                metadata.AddValidationError(string.Format("{0} : {1}", DisplayName, ActivityLib.Resource.RS_Gruppe_Empty));
            }
        }



        protected override void Execute(NativeActivityContext context)
        {
            // The field name is fixed here rather than read from a property, so every step from
            // this activity uses the same field.
            string field = "CustomSplitErfassung";
            string strThisStepGuid = Guid.NewGuid().ToString("N");
            string username = Gruppe;
            ExecutionType exectyp = ExecutionTyp;




            Types.CWFData sysVarSet = Types.CWFDataHelper.GetSystemVar(context);
            // Nothing is written when no system variable set is found.
            if (sysVarSet != null)
            {
                System.Data.Odbc.OdbcConnection dblocalDataProvider = new System.Data.Odbc.OdbcConnection(sysVarSet.UnidesConnStr);
                try
                {
                    // An exception from Open is caught and not rethrown, so the step is still
                    // passed on together with the connection in whatever state it is in.
                    dblocalDataProvider.Open();
                }
                catch (Exception e)
                {
                }
                // The same "G:" prefix as in the other group activity, for example "Sales" becomes
                // "G:Sales".
                username = "G:" + username;
                Types.CWFDataHelper.SetWorkflowStep(context, sysVarSet, username, field, 0, strThisStepGuid, exectyp, dblocalDataProvider);

                if (dblocalDataProvider.State == System.Data.ConnectionState.Open)
                    dblocalDataProvider.Close();
            }

        }

        /// <summary>
        /// Can activity idle within state functions
        /// </summary>
        protected override bool CanInduceIdle
        {
            // Returning true allows the activity to make the workflow idle; Execute here creates
            // no bookmark, so the activity still completes when Execute returns.
            get
            {
                return true;
            }
        }


        #region Custom Activity-Designer for WorkflowDesigner

        public ObservableCollection<int> GetStackIds()
        {

            ObservableCollection<int> newStackIds = new ObservableCollection<int>();
            // The inclusive bounds give 30 entries, 1 through 30, in a new collection on every
            // call.
            for (int i = 1; i <= 30; i++)
            {
                newStackIds.Add(i);
            }
            return newStackIds;
        }

        #endregion
    }


    #endregion
    #region Custom Activity-Designer for WorkflowDesigner
    public partial class GroupInputSplitDesigner : System.Activities.Presentation.ActivityDesigner
    {
        private Types.DralalioMemberManager _mm;
        private Dralalio.ApproveService.ArchivGroup[] _grouplist;

        /// <summary>
        /// Get groups
        /// </summary>
        public Dralalio.ApproveService.ArchivGroup[] Grouplist
        {
            // Re-queries the groups on every read while Context is set; otherwise it returns the
            // last fetched array, or null if none was fetched.
            get
            {
                if (this.Context != null)
                {
                    this._mm = (DralalioMemberManager)Context.Services.GetService(typeof(DralalioMemberManager));
                    this._grouplist = _mm.GetGroups();
                }
                return this._grouplist;
            }
        }

        public GroupInputSplitDesigner()
        {
            InitializeComponent();

            // Only Loaded is wired here; this designer builds no field list.
            this.Loaded += new RoutedEventHandler(GroupInputSplitDesigner_Loaded);
            
        }
  

        private void GroupInputSplitDesigner_Loaded(object sender, RoutedEventArgs e)
        {
            this.ApplyTemplate();
            if (this.ShowExpanded)
            {
                //Get selected ArchivGroup
                object agroup = null;
                ComboBox myComboBox = null;
                myComboBox = MainContentPresenter.ContentTemplate.FindName("cbKuerzel", MainContentPresenter) as ComboBox;
                if (this.ModelItem.Properties["Gruppe"].Value != null)
                {
                    agroup = this.ModelItem.Properties["Gruppe"].Value.GetCurrentValue();
                    foreach (Dralalio.ApproveService.ArchivGroup item in myComboBox.Items)
                    {
                        // Case-insensitive match via ToUpper; the first matching group is selected
                        // and the handler returns.
                        if (item.Name.ToUpper() == agroup.ToString().ToUpper())
                        {
                            myComboBox.SelectedItem = item;
                            return;
                        }
                    }
                }
            }
        }
   
    }


    #endregion
}
