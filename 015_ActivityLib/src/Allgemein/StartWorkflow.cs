/*
 * Activity that starts another workflow by name and returns true on success, together with its
 * designer. At run time it looks up the newest revision of the named workflow in WFPOOL, archives
 * the current instance's history, updates the index and starts the target from that row's SYS_ID.
 * On success it tracks the start and deletes the current job; on failure it logs, updates the
 * current job and writes a history entry. The designer loads all workflows once and filters them
 * by the module chosen in cbModul.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Data.Odbc;
using System.ComponentModel;
using System.Activities.Presentation.Metadata;
using System.Activities;
using System.Activities.Presentation;
using System.Activities.Tracking;
using System.Windows;
using System.Windows.Controls;

using Types;
using UAManagement.Logging;
using common_cs;
using UAManagement;
using Dralalio;
using Dralalio.ApproveService;
using CWFInfo = Dralalio.CWFInfo;
using Dralalio.Context;


namespace ActivityLib.Allgemein
{
    [Designer(typeof(StartWorkflowDesigner))]
    [ToolboxBitmap(typeof(StartWorkflow), "ua30w_klein.bmp")]
    public sealed class StartWorkflow : NativeActivity<bool>
    {
        


        /// <summary>
        /// Workflow der Startet wird
        /// </summary>
        [Browsable(false)]
        [RequiredArgument]
        public string Workflow { get; set; }

        /// <summary>
        /// Modul in dem gestartet wird ( REB oder DralaLio)
        /// </summary>
        [Browsable(false)]
        [RequiredArgument]
        public common_cs.AblageTyp Modul { get; set; }

        public StartWorkflow()
            : base()
        {

            this.DisplayName = "Workflow starten";
        }


        /// <summary>
        /// Only Workflow is validated. A null or empty value adds an error prefixed with the
        /// display name, for example "Workflow starten : Workflow nicht gesetzt".
        /// </summary>
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);
           

            if (String.IsNullOrEmpty(Workflow))
            {
                metadata.AddValidationError(String.Format("{0} : {1}", this.DisplayName, "Workflow nicht gesetzt"));
            }

        }


        protected override void Execute(NativeActivityContext context)
        {
            bool result = false;
            // Without system data from the context, nothing is queried or started and the result
            // stays false.
            CWFData data = Types.CWFDataHelper.GetSystemVar(context);
            if (data != null)
            {
                string jobId = string.Empty;

                string strSql = string.Empty;
                // One ODBC connection on the Unides connection string serves the lookup,
                // archiving, index update and failure history, and it is disposed at the end of
                // this block.
                using (OdbcConnection conn = new OdbcConnection(data.UnidesConnStr))
                {
                    conn.Open();


                    // The inner query picks the highest REVISION for each NAME, so the join keeps
                    // only the latest revision of the named workflow.
                    strSql = @"select WFPOOL.SYS_ID, WFPOOL.BASE_ID, WFPOOL.TEMPLATE_ID, WFPOOL.NAME, WFPOOL.XAML, WFPOOL.INACTIV, WFPOOL.SYSTEM_WORKFLOW, WFPOOL.REVISION
from
WFPOOL 
inner join
(
select NAME, MAX(REVISION) as REVISION from WFPOOL 
group by NAME
) as WF_LAST_VERSION
on (WFPOOL.NAME=WF_LAST_VERSION.NAME and WFPOOL.REVISION=WF_LAST_VERSION.REVISION)
--GROUP by WFPOOL.SYS_ID,WFPOOL.NAME ,WFPOOL.TEMPLATE_ID,WFPOOL.XAML, WFPOOL.INACTIV, WFPOOL.SYSTEM_WORKFLOW, WFTEMPLATE.NAME,WFPOOL.BASE_ID,WFPOOL.REVISION
where WFPOOL.NAME=?
order by WFPOOL.NAME";


                    OdbcCommand cmd_wf = new OdbcCommand("", conn);
                    cmd_wf.CommandText = strSql;
                    // ODBC binds parameters by position, so the name is left empty and the value
                    // fills the single ? in the WHERE clause.
                    cmd_wf.Parameters.AddWithValue("", Workflow);

                    using (OdbcDataReader dr_wf = cmd_wf.ExecuteReader())
                    {
                        // Only the first row is read. With no matching workflow, jobId stays empty
                        // and is still passed on to StartWorkflowFromId.
                        if (dr_wf.Read())
                        {
                            jobId = dr_wf["SYS_ID"].ToString();
                        }
                    }
                    CSystemContext sysContext = new CSystemContext(false);
                    WorkflowManager wfManager = new WorkflowManager(sysContext);
                    // The history text names the current workflow and its sender.
                    string sHistoryText = string.Format("Wurde aus dem Workflow {0} von {1} gestartet", data.Workflowname, data.AbsenderFullname);
                    // The current instance's history is archived before the new workflow starts;
                    // the returned BoolResult is only inspected on the success path.
                    BoolResult br = wfManager.GetWFInstanceInfo(context.WorkflowInstanceId.ToString(), conn).Archivieren("SU", conn);
                    StartWorkflowResult swr = null;
                    // The index update and the start both run while the connection is open; the
                    // start uses the current workflow's mandant, office, business, module, sender
                    // and document data.
                    Types.CWFDataHelper.UpdateIndex(context, data, conn);

                    //Start Workflow
                    swr = wfManager.StartWorkflowFromId(data.MandNr, data.Kanzlei, data.BetriebNr, (int)data.Modul, data.Absender, data.AbsenderEmail, data.DocumentGuid, jobId, sHistoryText, string.Empty);
                    new common_cs.WFJobManagment.DBJobStore(sysContext);
                    // Success requires both an error of NONE and a non-empty instance id.
                    if (swr.Error == StartWorkflowResult.WorkflowError.NONE && swr.WFID != Guid.Empty)
                    {

                        #region #Commit#
                        result = true;
                        // An archiving error does not undo the start; instead it is recorded in
                        // the Info field of the new job, keyed by the new workflow's id.
                        if (br.Error != null)
                        {
                            Console.WriteLine("{0,5}", "Failure");
                            Dictionary<string, object> dicUpdate = new Dictionary<string, object>();
                            dicUpdate.Add("WfModul", (int)data.Modul);
                            dicUpdate.Add("Info", "Fehler beim Archivieren der History-Einträge");
                            wfManager.UpdateJob(swr.WFID.ToString(), dicUpdate);
                        }
                        else
                        {
                            Console.WriteLine("{0,5}", "OK");
                        }

                        // The tracking record carries the started workflow's name under "Result".
                        CustomTrackingRecord record1 = new CustomTrackingRecord("StartWorkflow");
                        record1.Data.Add("Result", Workflow);
                        context.Track(record1);

                        // The current job is deleted after the handoff. A failed delete is only
                        // logged, and the result stays true.
                        if (!wfManager.JobDelete(context.WorkflowInstanceId.ToString()))
                            LogPool.Get(ProductName.Activity).WriteLogEntry(LogEntryType.ERROR, string.Format("Fehler beim Löschen des Workflows mit der ID : {0} ", context.WorkflowInstanceId.ToString()));
                        #endregion
                        #region #Rollback#
                    }
                    else
                    {
                        // On failure the current job gets Status 4, is addressed back to the
                        // sender and has its Info set to this message plus the text for swr.Error;
                        // a system history entry is also written on the open connection.
                        string strMessage = string.Format("Fehler beim Starten des Workflows : {0}.\nBitte überprüfen Sie die Workflowdefinition", Workflow);
                        LogPool.Get(ProductName.Activity).WriteLogEntry(LogEntryType.ERROR, strMessage);
                        result = false;
                        //Historye
                        Dictionary<string, object> dicUpdate = new Dictionary<string, object>();
                        dicUpdate.Add("Status", 4);
                        dicUpdate.Add("An", data.Absender);
                        dicUpdate.Add("WfModul", (int)data.Modul);
                        dicUpdate.Add("Info", strMessage + WorkflowManager.GetWorkflowErrorString(swr.Error));
                        wfManager.UpdateJob(context.WorkflowInstanceId.ToString(), dicUpdate);
                        Types.CWFDataHelper.WriteDmsHistoryEntry(context.WorkflowInstanceId.ToString(), strMessage, WFHistoryEntryType.System, conn);
                        #endregion
                    }
                }

            }
            // Result is set on every path and is false unless the start succeeded.
            this.Result.Set(context, result);
        }

    }

    public partial class StartWorkflowDesigner : ActivityDesigner
    {
        private ComboBox _cbWorkflows;
        private ComboBox _cbModul;
        /// <summary>
        /// Holds every workflow from GetAllWorkflows(true), loaded once in the constructor;
        /// SetItemSourceWorkflows filters this list instead of querying again.
        /// </summary>
        private List<CWFInfo> _wflist;

        /// <summary>
        /// The Workflow value read from the model on load, used to reselect the matching entry
        /// after each refill.
        /// </summary>
        private object oSelectedWorkflow;

        public List<CWFInfo> Workflowlist
        {
            get
            {
                return _wflist;
            }
        }


        public StartWorkflowDesigner()
        {
            // The list is fetched in the constructor, so each designer instance queries it once,
            // before its template exists.
            WorkflowManager wfManager = new WorkflowManager(new CSystemContext(false));


            _wflist = new List<CWFInfo>();

            _wflist.AddRange(wfManager.GetAllWorkflows(true));

            InitializeComponent();
            this.Loaded += new RoutedEventHandler(StartWorkflowDesigner_Loaded);
        }

        private void StartWorkflowDesigner_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.ShowExpanded)
            {
                _cbModul = MainContentPresenter.ContentTemplate.FindName("cbModul", MainContentPresenter) as ComboBox;
                // The initial filter uses cbModul's current selection, cast directly to AblageTyp.
                common_cs.AblageTyp ablageTyp = (common_cs.AblageTyp)(_cbModul.SelectedItem);

                if (ModelItem.Properties["Workflow"].Value != null)
                {
                    oSelectedWorkflow = ModelItem.Properties["Workflow"].Value.GetCurrentValue();
                }
                _cbWorkflows = MainContentPresenter.ContentTemplate.FindName("cbWorkflows", MainContentPresenter) as ComboBox;
                // Subscribed before the list is filled, so reselecting the stored workflow in
                // SetItemSourceWorkflows also writes it back through this handler.
                _cbWorkflows.SelectionChanged += new SelectionChangedEventHandler(_cbWorkflows_SelectionChanged);

                SetItemSourceWorkflows(ablageTyp);

            }

        }

        void _cbWorkflows_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_cbWorkflows != null && _cbWorkflows.SelectedItem != null)
            {
                // A cleared selection leaves Workflow unchanged.
                this.ModelItem.Properties["Workflow"].SetValue(_cbWorkflows.SelectedValue);
            }
        }


        private void SetItemSourceWorkflows(common_cs.AblageTyp modul)
        {

            IEnumerable<CWFInfo> workflows = null;
            // Each module keeps the workflows flagged for it and drops those containing external
            // users. Any other AblageTyp leaves workflows null, so the current ItemsSource stays
            // in place.
            if (modul == common_cs.AblageTyp.Unides)
            {
                workflows = this._wflist.Where(c => c.ContainsUnides && c.ContainsExternUser == false);
            }
            else if (modul == common_cs.AblageTyp.Unicapture)
            {
                workflows = this._wflist.Where(c => c.ContainsUnicapture && c.ContainsExternUser == false);
            }
            else if (modul == common_cs.AblageTyp.Rechnungseingangsbuch)
            {
                workflows = this._wflist.Where(c => c.ContainsREB && c.ContainsExternUser == false);
            }
            if (workflows != null)
            {
                _cbWorkflows.ItemsSource = workflows.ToArray();
            }

            //Set Old Workflow if found
            if (this.oSelectedWorkflow != null)
            {
                // Matching compares CWFInfo.Name with the stored value's text; with no match, the
                // selection stays as the new ItemsSource left it.
                var foundObject = _cbWorkflows.Items.Cast<object>().Where(c => ((CWFInfo)c).Name == this.oSelectedWorkflow.ToString()).FirstOrDefault();
                if (foundObject != null)
                {
                    _cbWorkflows.SelectedItem = foundObject;
                }
            }

        }

        /// <summary>
        /// Makes Workflow visible and hides Modul in the property grid, overriding the
        /// Browsable(false) on Workflow.
        /// </summary>
        public static void RegisterMetadata(AttributeTableBuilder builder)
        {
            Type type1 = typeof(StartWorkflow);
            builder.AddCustomAttributes(type1, type1.GetProperty("Workflow"), BrowsableAttribute.Yes);
            builder.AddCustomAttributes(type1, type1.GetProperty("Modul"), BrowsableAttribute.No);
        }



        private void cbModul_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Returns while the combo has not yet been found on load or has no selection.
            if (_cbModul == null || _cbModul.SelectedItem == null)
            {
                return;
            }

            if (_cbModul != null && _cbModul.SelectedItem != null)
            {
                common_cs.AblageTyp ablageTyp = (common_cs.AblageTyp)(_cbModul.SelectedItem);

                SetItemSourceWorkflows(ablageTyp);

            }

        }


    }
}
