/*
 * Defines a workflow activity that records a group-targeted step for one field, plus the designer
 * that edits it. At run time Execute reads the system variable set from the context. When that set
 * exists, it opens an ODBC connection from its connection string, prefixes the group with "G:",
 * and hands both to CWFDataHelper.SetWorkflowStep under a fresh step GUID. The designer fills a
 * group list from the DralalioMemberManager service and selects the saved group in the cbKuerzel
 * combo box once loaded. It also rebuilds a static list of the workflow's field names whenever its
 * data context changes.
 */
using System;
using System.Activities;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Activities.Presentation.Model;
using System.Activities.Statements;
using Types;
using System.Activities.Presentation.PropertyEditing;
using System.Windows;
using System.Windows.Controls;

namespace ActivityLib
{
    #region Custom Activity-Icon for ToolBox
    [ToolboxBitmap(typeof(GroupInput),
    "ua30w_klein.bmp")]
    #endregion
    #region Custom Activity-Designer for WorkflowDesigner
    [System.ComponentModel.Designer(typeof(GroupInputDesigner))]
    #endregion
    public class GroupInput : NativeActivity
    {
        #region Properties

        [Browsable(false)]
        [RequiredArgument]
        public string FeldName { get; set; }

        [Browsable(false)]
        [RequiredArgument]
        public string Gruppe { get; set; }

        [Browsable(false)]
        [RequiredArgument]
        public ExecutionType ExecutionTyp { get; set; }


        #endregion

        #region Constructor 
        
        public GroupInput()
        {
            DisplayName = "GruppenFeldEingabe";
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Runs at validation time, so an empty FeldName or Gruppe surfaces as a designer error
        /// instead of reaching Execute.
        /// </summary>
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);

            if (string.IsNullOrEmpty(FeldName))
            {
                metadata.AddValidationError(string.Format("{0} : {1}", DisplayName, ActivityLib.Resource.RS_Feld_Empty));
            }
            if (string.IsNullOrEmpty(Gruppe))
            {
                metadata.AddValidationError(string.Format("{0} : {1}", DisplayName, ActivityLib.Resource.RS_Gruppe_Empty));
            }
        }




        protected override void Execute(NativeActivityContext context)
        {
            string field = FeldName;
            // Format "N" gives 32 hex digits with no hyphens, a new value on every execution.
            string strThisStepGuid = Guid.NewGuid().ToString("N");
            string username = Gruppe;
            ExecutionType exectyp = ExecutionTyp;




            Types.CWFData sysVarSet = Types.CWFDataHelper.GetSystemVar(context);
            // When no system variable set is found, the activity finishes without recording
            // anything.
            if (sysVarSet != null)
            {
                System.Data.Odbc.OdbcConnection dblocalDataProvider = new System.Data.Odbc.OdbcConnection(sysVarSet.UnidesConnStr);
                // Open failures are caught, so SetWorkflowStep is still called and receives the
                // connection in whatever state it ended up.
                try
                {
                    dblocalDataProvider.Open();
                }
                catch (Exception e)
                {
                }
                // The "G:" prefix marks the target as a group, e.g. Gruppe "Sales" is stored as
                // "G:Sales".
                username = "G:" + username;
                Types.CWFDataHelper.SetWorkflowStep(context, sysVarSet, username, field, 0, strThisStepGuid, exectyp, dblocalDataProvider);


                // The check matters because Open may have failed above, leaving the connection
                // closed.
                if (dblocalDataProvider.State == System.Data.ConnectionState.Open)
                    dblocalDataProvider.Close();
            }

        }
    }


    #endregion
    #region Custom Activity-Designer for WorkflowDesigner
    public partial class GroupInputDesigner : System.Activities.Presentation.ActivityDesigner
    {
        private Types.DralalioMemberManager _mm;
        private Dralalio.ApproveService.ArchivGroup[] _grouplist;

        /// <summary>
        /// Get groups
        /// </summary>
        public Dralalio.ApproveService.ArchivGroup[] Grouplist
        {
            get
            {
                // Before the designer is attached to an editing context, this returns whatever
                // list was fetched last, which is null if none was.
                if (this.Context != null)
                {
                    // The service is looked up and GetGroups called again on every read of the
                    // property; nothing is cached between reads.
                    this._mm = (DralalioMemberManager)Context.Services.GetService(typeof(DralalioMemberManager));
                    this._grouplist = _mm.GetGroups();
                }
                return this._grouplist;
            }
        }

        public GroupInputDesigner()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(GroupInputDesigner_Loaded);

            DataContextChanged += new DependencyPropertyChangedEventHandler(GroupInputDesigner_DataContextChanged);
        }

        private void GroupInputDesigner_Loaded(object sender, RoutedEventArgs e)
        {
            // Forces the template to apply so FindName on the content presenter can find the combo
            // box.
            this.ApplyTemplate();
            // The search runs only when the designer is expanded.
            if (this.ShowExpanded)
            {
                //Get selected ArchivGroup
                object agroup = null;
                ComboBox myComboBox = null;
                myComboBox = MainContentPresenter.ContentTemplate.FindName("cbKuerzel", MainContentPresenter) as ComboBox;
                // With no saved group, the combo box keeps its default selection.
                if (this.ModelItem.Properties["Gruppe"].Value != null)
                {
                    agroup = this.ModelItem.Properties["Gruppe"].Value.GetCurrentValue();
                    foreach (Dralalio.ApproveService.ArchivGroup item in myComboBox.Items)
                    {
                        // The comparison ignores case, so a saved "sales" selects the item named
                        // "Sales"; the first match wins and the loop stops.
                        if (item.Name.ToUpper() == agroup.ToString().ToUpper())
                        {
                            myComboBox.SelectedItem = item;
                            return;
                        }
                    }
                }
            }
        }


        void GroupInputDesigner_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        { 
            System.Activities.Presentation.Converters.ModelToObjectValueConverter converter = new System.Activities.Presentation.Converters.ModelToObjectValueConverter();
            // Converts the root model item to the ActivityBuilder being edited; its Properties are
            // the workflow's dynamic arguments.
            System.Activities.ActivityBuilder myActivityBuilder = (System.Activities.ActivityBuilder)converter.Convert(this.ModelItem.Root, typeof(System.Activities.ActivityBuilder), null, null);
            // Replacing the static list means the most recent data-context change decides the
            // fields every designer instance sees.
            lstFields = new ObservableCollection<string>();
            foreach (DynamicActivityProperty p in myActivityBuilder.Properties) //Dynamische Properties holen
            {
                Console.WriteLine("Type : {0}", p.Type);
                Console.WriteLine("InArgument.Type : {0}", p.Type.IsGenericType ? p.Type.GetGenericArguments()[0] : p.Type);
                // For a generic property type, such as InArgument<T>, takes T as the value type;
                // otherwise the property type itself.
                Type myType = p.Type.IsGenericType ? p.Type.GetGenericArguments()[0] : p.Type;

                // Arguments of type SplitField, CustomSplitField or CWFData are left out, so only
                // plain fields are offered.
                if (!myType.Equals(typeof(Types.SplitField)) && !myType.Equals(typeof(Types.CustomSplitField)) && !myType.Equals(typeof(Types.CWFData))) // Nur Felder hinzufügen danach tauchen keine Fehler mehr auf.
                {
                    Console.WriteLine("--> Name : {0}", p.Name);



                    // Skips names already in the list, so each name appears once.
                    if (!lstFields.Contains(p.Name))
                        lstFields.Add(p.Name);
                }
            }
        }
        /// <summary>
        /// The element name of the Arguments in XAML is typically the name of the argument followed by 
        /// a “.”(Period).  Everything else explained in the designer up until this point is unnecessary as far as the block activity 
        /// is concern, except for the fact they are all arguments and must come before the period.  The next step is registering 
        /// the metadata.  The AddCustomAttributes function is overloaded here we are going to use 
        /// the one that takes: the Type of the block activity, the MemberInfo that represents the Model Item being Browsable and 
        /// an array of Attribute which is only BrowsableAttribute.No 
        /// </summary>
        /// <param name="builder"></param>
        public static void RegisterMetadata(System.Activities.Presentation.Metadata.AttributeTableBuilder builder)
        {
            // The three properties are looked up by name, so renaming one on GroupInput would make
            // GetProperty return null here.
            Type t = typeof(GroupInput);
            builder.AddCustomAttributes(t, t.GetProperty("ExecutionTyp"), BrowsableAttribute.No);
            builder.AddCustomAttributes(t, t.GetProperty("Gruppe"), BrowsableAttribute.No);
            builder.AddCustomAttributes(t, t.GetProperty("FeldName"), BrowsableAttribute.No);

        }


        /// <summary>
        /// Static, and therefore shared by every GroupInputDesigner instance and returned by
        /// GetFields.
        /// </summary>
        static ObservableCollection<string> lstFields = new ObservableCollection<string>();


        public ObservableCollection<string> GetFields()
        { 
            return lstFields;
        }

    }
    #endregion
}
