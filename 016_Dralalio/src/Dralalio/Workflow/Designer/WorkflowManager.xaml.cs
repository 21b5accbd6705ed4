/*
 * Hosts a WPF window in which workflow definitions are edited in designer tabs and exchanged with
 * an approve service. On initialization it fills an activity toolbox, some of whose entries depend
 * on system settings. Loading a workflow or template downloads its XAML into a temp file and opens
 * it through BuildTab as a WFDView inside a dock-manager pane. SaveWorkflowFromView uploads the
 * designer content as a new pool item or as a revision of an existing one, then lets the user
 * handle escalation levels; the Save command and the pane-closing prompt both call it. The service
 * proxy in _uas, the Save button's enabled state and the error list are shared across handlers and
 * are refreshed on tab selection, model changes and pane closing.
 */
using Microsoft.Win32;
using System;
using System.Activities.Core.Presentation;
using System.Activities.Presentation.Toolbox;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Dralalio.Workflow.Designer.Escalation;

using WF4Designer;
using Types;


using ActivityLib;
using ActivityLib.Externe;
using ActivityLib.Allgemein;

using WF4Designer.GlobaleDatenfelder;
using Dralalio.ApproveService;
using System.ServiceModel;
using Dralalio.Context;
using Infragistics.Windows.DockManager;
using Infragistics.Windows.DockManager.Events;
using System.Data;
using System.Collections.Generic;
using Dralalio.Workflow.Designer.WorkflowVerwaltung;
using Infragistics.Windows.Controls;
using Infragistics.Controls.Menus;
using UAManagement.Server;
using common_cs;
using common_cs.GUIControls;
using Dralalio.UACommonUD;

namespace Dralalio.Workflow.Designer
{
    using WFPoolItemInfo = Dralalio.ApproveService.WFPoolItemInfo;
    using WFPoolItemInfoExt = Dralalio.ApproveService.WFPoolItemInfoExt;
    /// <summary>
    /// Workflow Designer 
    /// </summary>
    public partial class WorkflowManager : Window
    {
        #region Fields

        /// <summary>
        /// Path to a config file under the machine-wide application data folder, built in the
        /// constructor.
        /// </summary>
        private String strIni;
        /// <summary>
        /// Header of the selected pane, an empty string when none is selected, or the saved file
        /// name after a save. WFSave_Click returns early while it is still null, which is the case
        /// until a tab selection or a save has set it.
        /// </summary>
        private string _sActiveTab;
        private CSystemContext _sysContext;
        /// <summary>
        /// Supplies WorkflowDir, which BuildTab combines with the item's XAML name.
        /// </summary>
        private DBWCFJobServerData serverConfig;
        /// <summary>
        /// One member manager is shared by every WFDView this window creates. Its group infos are
        /// cleared after the workflow management dialog closes.
        /// </summary>
        private DralalioMemberManager _memberManager;
        private WFTemplateEditor wfTemplateEditor;
        private ServerInfo _servInfo;
        /// <summary>
        /// Approve-service proxy. Most handlers replace it with a fresh one from GetApproveService
        /// before they call the service.
        /// </summary>
        IApproveService _uas = null;
        /// <summary>
        /// Set to true only when the command-line value for "mode" equals SYSTEM. It is passed on
        /// to the template editor and the workflow management dialog.
        /// </summary>
        bool bIgnoreErrorsOnExport = false;
        #endregion

        #region Constructor

        /// <summary>
        /// Reads the command line, resolves the approve server and checks that the workflow service
        /// is reachable before the window is used.
        /// </summary>
        public WorkflowManager()
        {
            strIni = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\TORDALIO\\UAService.config";

            _memberManager = new DralalioMemberManager();
            _sysContext = new CSystemContext(false);

            // InitializeComponent creates the named controls, so WFSave can only be accessed after
            // this call.
            this.InitializeComponent();
            serverConfig = new DBWCFJobServerData(UAManagement.Server.WCFServerType.WCFApproveServer);
            WFSave.IsEnabled = false;
            // Server info is looked up from the UD connection string and database type, and every
            // later proxy is created from it.
            _servInfo = UAWCF.GetServerInfo(_sysContext.Data.DBContext.ConnStrUD, UAManagement.Server.WCFServerType.WCFApproveServer, _sysContext.Data.DBContext.DbType);

            // Kommandozeilen Parameter
            var org = Environment.GetCommandLineArgs();
            List<string> values = new List<string>();

            // Every argument is upper-cased before parsing, so the comparison with "SYSTEM"
            // succeeds for any casing of the value given.
            foreach (string o in org)
                values.Add(o.ToUpper());

            var args = new common_cs.CmdLineArgs.CmdArguments(values.ToArray());

            if (!String.IsNullOrWhiteSpace(args["mode"]))
            {
                Console.WriteLine("Mode : {0}", args["mode"]);
                if (args["mode"] == "SYSTEM")
                    bIgnoreErrorsOnExport = true;
            }

            // The proxy is created before the reachability check. When the check fails it is left
            // in place, and the application is asked to shut down.
            _uas = Dralalio.WorkflowManager.GetApproveService(_servInfo);
            string Message = string.Empty;
            // On failure the message box shows the check's output as details. The constructor
            // still returns normally after Shutdown is requested.
            if (!Dralalio.WorkflowManager.CheckWorkflowService(_servInfo, out Message))
            {
                DetailMessageBox.Show(string.Format("{0}\nBitte starten Sie den TORDALIO WorkflowServer und versuchen es erneut.", Properties.Resources.S_WF_NOT_AVAILABLE),
                    "TORDALIO WorkflowServer", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning ,true, Message);
                System.Windows.Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// The base call runs first, then designer metadata is registered and the toolbox
        /// categories are built, each category being added to the toolbox control.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            //
            // WorkflowControl needs to include design-time meta~data
            //
            new DesignerMetadata().Register();

            // Built-in WF4 statements. The two Switch entries get explicit display names because
            // the type names alone would not show the generic argument.
            ToolboxCategory systemCat = new ToolboxCategory("System");

            systemCat.Add(new ToolboxItemWrapper(typeof(System.Activities.Statements.FlowDecision)));
            systemCat.Add(new ToolboxItemWrapper(typeof(System.Activities.Statements.Sequence)));
            systemCat.Add(new ToolboxItemWrapper(typeof(System.Activities.Statements.Parallel)));
            systemCat.Add(new ToolboxItemWrapper(typeof(System.Activities.Statements.Assign)));
            systemCat.Add(new ToolboxItemWrapper(typeof(System.Activities.Statements.TryCatch)));
            systemCat.Add(new ToolboxItemWrapper(typeof(System.Activities.Statements.Switch<int>), "Switch<Int32>"));
            systemCat.Add(new ToolboxItemWrapper(typeof(System.Activities.Statements.Switch<string>), "Switch<string>"));


            this.ActivityToolBoxControl.Categories.Add(systemCat);

            //
            // Basis Aktivitäten 
            //
            ToolboxCategory BasicActiviy = new ToolboxCategory("Basis Aktivitäten");
            this.ActivityToolBoxControl.Categories.Add(BasicActiviy);
            //
            // Email versenden
            //
            BasicActiviy.Add(new ToolboxItemWrapper(typeof(SendMailExt), "Email versenden"));
            //
            // Konsolenausgabe
            //
            BasicActiviy.Add(new ToolboxItemWrapper(typeof(KonsolenAusgabe), "Konsolen Ausgabe"));

            //
            // Benutzer Aktivitäten
            //
            if (_sysContext.Data.WorkflowManagerUserAktivityVisibility)
            {
                // This category is created only when WorkflowManagerUserAktivityVisibility is set.
                // The same flag also controls the BenutzerAblage entry under Endpunkte, so with
                // the flag on, that activity appears in two categories.
                ToolboxCategory UserActivity = new ToolboxCategory("Benutzer Aktivitäten");
                this.ActivityToolBoxControl.Categories.Add(UserActivity);
                //
                // Eingabe
                //
                UserActivity.Add(new ToolboxItemWrapper(typeof(Input2), "FeldEingabe"));
                //
                // Belegkostenerfassung
                //
                UserActivity.Add(new ToolboxItemWrapper(typeof(InputSplit2), "Belegkostenerfassung"));
                //
                // Freigabe
                //
                UserActivity.Add(new ToolboxItemWrapper(typeof(Freigabe2), "Warten auf Freigabe"));
                //
                // Kenntnisnahme
                //
                UserActivity.Add(new ToolboxItemWrapper(typeof(Kenntnisnahme2), "Warten auf Kenntnisnahme"));
                //
                // Übertragen von Feldern aus Datendefinitionen 
                //
                UserActivity.Add(new ToolboxItemWrapper(typeof(SetUserInput2), "Datenübernahme"));
                //
                // BenutzerAblage
                //
                UserActivity.Add(new ToolboxItemWrapper(typeof(BenutzerAblage2), "BenutzerAblage"));
            }

            // 
            // Gruppen Aktivitäten
            //
            ToolboxCategory GroupCategory = new ToolboxCategory("Gruppen Aktivitäten");
            this.ActivityToolBoxControl.Categories.Add(GroupCategory);

            // GruppenFeldEingabe, Gruppen-Freigabe, Gruppen-Kenntnisnahme and Gruppen
            // Datenübernahme are always offered.
            GroupCategory.Add(new ToolboxItemWrapper(typeof(GroupInput), "GruppenFeldEingabe"));
            
            // The two split-capture group activities are left out when the accounting setting is
            // FIBU2.
            if(_sysContext.Data.Fibu != FIBU.FIBU2) { 
                GroupCategory.Add(new ToolboxItemWrapper(typeof(GroupInputSplit), "Gruppen Belegkostenerfassung"));
                GroupCategory.Add(new ToolboxItemWrapper(typeof(GroupInputCustomSplit), "Gruppen Rechnungserfassung"));
            }
            
            GroupCategory.Add(new ToolboxItemWrapper(typeof(GruppenFreigabe), "Warten auf Gruppen-Freigabe"));
            GroupCategory.Add(new ToolboxItemWrapper(typeof(GruppenKenntnisnahme), "Warten auf Gruppen-Kenntnisnahme"));
            GroupCategory.Add(new ToolboxItemWrapper(typeof(SetGroupInput), "Gruppen Datenübernahme"));

            //
            // Externe Aktivitäten
            // 
            ToolboxCategory ExternUser = new ToolboxCategory("Externe Aktivitäten");
            this.ActivityToolBoxControl.Categories.Add(ExternUser);

            ExternUser.Add(new ToolboxItemWrapper(typeof(ActivityLib.Externe.ExternUser), "Warten auf Externe Benutzer Freigabe"));
            ExternUser.Add(new ToolboxItemWrapper(typeof(ExternFieldInput), "Externer Benutzer FeldEingabe"));
            ExternUser.Add(new ToolboxItemWrapper(typeof(ExternUserSetUserInput), "Externer Benutzer Datenübernahme"));

            //
            // EndpUnkt Aktivitäten
            //
            ToolboxCategory Endpoint = new ToolboxCategory("Endpunkte");
            this.ActivityToolBoxControl.Categories.Add(Endpoint);
            
            // GruppenAblage and the three start activities (workflow, job and external job) are
            // always listed here. BenutzerAblage is added only under the visibility flag.
            Endpoint.Add(new ToolboxItemWrapper(typeof(GruppenAblage), "GruppenAblage"));
            
            //
            // BenutzerAblage
            //
            if(_sysContext.Data.WorkflowManagerUserAktivityVisibility)
                Endpoint.Add(new ToolboxItemWrapper(typeof(BenutzerAblage2), "BenutzerAblage"));

            //
            // Workflow gurarteed start
            //
            Endpoint.Add(new ToolboxItemWrapper(typeof(StartWorkflow), "Workflow starten"));

            //
            // Job garanteed start
            //
            Endpoint.Add(new ToolboxItemWrapper(typeof(StartJob), "Job starten"));

            //
            // Externer Job garanteed start
            //
            Endpoint.Add(new ToolboxItemWrapper(typeof(StartExternJob), "Externen Job starten"));

        }

        #endregion

        #region Events
        /// <summary>
        /// Lets the user pick a pool workflow, streams its XAML from the service into a temp file
        /// and opens it in a new tab. Any failure shows a warning and opens nothing.
        /// </summary>
        private void WFLoad_Click(object sender, EventArgs e)
        {
            LoadWorkflow diag = null;

            try
            {
                // Constructing the dialog may throw. The full exception text is shown and the
                // handler returns before any temp file is created.
                diag = new LoadWorkflow(_sysContext, _servInfo);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.ToString(), "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // GetTempFileName creates an empty file and returns its path. It is created before the
            // dialog is shown, so it also exists when the user cancels.
            string sFileName = Path.GetTempFileName();
            diag.Owner = this;

            diag.ShowDialog();

            if (diag.Accepted)
            {
                // The service is checked again at this point, because it may have gone away since
                // startup.
                if (Dralalio.WorkflowManager.CheckWorkflowService(_servInfo))
                {
                    _uas = Dralalio.WorkflowManager.GetApproveService(_servInfo);
                    DownloadRequest rq = new DownloadRequest();

                    // At this point XAML holds the server-side file name. After the download it is
                    // overwritten with the local temp path.
                    rq.FileName = diag.SelectedWorkflow.XAML;
                    try
                    {
                        WorkflowFileInfo wfi = _uas.WFD_DownloadWorkflow(rq);

                        using (System.IO.FileStream fStream = new System.IO.FileStream(sFileName, FileMode.OpenOrCreate, System.IO.FileAccess.Write))
                        {

                            // 61440 bytes is 60 × 1024, the size of each chunk copied from the
                            // service stream.
                            int dataLength = 61440; //this is the download buffer size:  60 kilobytes
                            byte[] buffer = new byte[dataLength];

                            // Copies until Read returns 0. A short read only writes the bytesRead
                            // prefix of the buffer, so a 130000-byte file arrives as chunks of
                            // 61440, 61440 and 7120 bytes.
                            while (true)
                            {
                                //read from the input stream in 60K chunks
                                //until no bytes are returned
                                var bytesRead = wfi.FileByteStream.Read(buffer, 0, dataLength);

                                if (bytesRead == 0)
                                {
                                    break;
                                }

                                fStream.Write(buffer, 0, bytesRead);
                            }

                            //flush the remaining buffer
                            fStream.Close();

                        }
                    }
                    catch (Exception)
                    {
                        // Any exception during the download or file write ends the load and shows
                        // the generic not-available message.
                        MessageBox.Show(Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                // From here on the item points at the local copy, which BuildTab passes to the
                // view.
                diag.SelectedWorkflow.XAML = sFileName;

                BuildTab(diag.SelectedWorkflow);
                this.UpdateLayout();
                // The escalation assignment button is enabled after a load;
                // TabGroupPane_SelectionChanged recomputes it from SYS_ID on every selection
                // change.
                WFAssignedEscalations.IsEnabled = true;
            }
        }

        /// <summary>
        /// Creates a WFDView for the item, loads it, docks it as a closable document pane,
        /// activates it and returns the pane.
        /// </summary>
        private ContentPane BuildTab(Dralalio.ApproveService.WFPoolItemInfoExt SelectedWorkflow)
        {
            // Path.Combine returns an empty string only when both WorkflowDir and XAML are empty,
            // so the default-XAML branch below applies only in that case.
            string fileName = Path.Combine(serverConfig.WorkflowDir, SelectedWorkflow.XAML);

            // The view receives the window's error list items, so its validation results appear in
            // the shared list box.
            WFDView newtab = new WFDView(lbErrorList.Items, _memberManager);
            newtab.TemplateId = SelectedWorkflow.TEMPLATE_ID;
            // Any model change in this view enables the Save button through wfdview_ModelChanged.
            newtab.ModelChanged += new EventHandler<EventArgs>(wfdview_ModelChanged);
            newtab.HorizontalAlignment = HorizontalAlignment.Stretch;
            newtab.VerticalAlignment = VerticalAlignment.Stretch;

            string sHeader = string.Empty;
            //LoadWF
            if (!String.IsNullOrEmpty(fileName))
            {
                newtab.Load(SelectedWorkflow);
                // The variable tree is switched to the newly opened view's system variables.
                tvDefinedVars.ItemsSource = newtab.SystemVarItems;
                sHeader = SelectedWorkflow.WFNAME;
            }
            else
            {
                sHeader = "Neuer Workflow";
                // A fresh workflow is seeded from the default XAML resource through a temp file.
                // The file is deleted right after Load, so the view must not rely on it
                // afterwards.
                string sTempXAML = Path.GetTempFileName();

                File.WriteAllText(sTempXAML, Types.Resource.Default);

                WFPoolItemInfoExt o = new WFPoolItemInfoExt();

                o.XAML = sTempXAML;
                o.TEMPLATE_ID = SelectedWorkflow.TEMPLATE_ID;
                o.WFNAME = "Neuer Workflow";

                newtab.Load(o);
                tvDefinedVars.ItemsSource = newtab.SystemVarItems;
                File.Delete(sTempXAML);
            }
            // The pane header is the workflow name. pane_Closing is attached so unsaved changes
            // are prompted for before the pane goes away.
            ContentPane cp = xamDockManager1.AddDocument(sHeader, newtab);
            cp.Closing += new EventHandler<PaneClosingEventArgs>(pane_Closing);
            cp.AllowDockingFloating = false;
            cp.AllowPinning = false;
            cp.AllowDocking = false;
            cp.AllowPinning = false;
            cp.AllowFloatingOnly = false;
            cp.AllowClose = true;
            // RemovePane makes closing discard the pane rather than keep it hidden, so a closed
            // workflow must be loaded again.
            cp.CloseAction = PaneCloseAction.RemovePane;

            cp.Activate();
            cp.Focus();

            return cp;

        }

        /// <summary>
        /// Saves the workflow in the selected tab. Nothing happens while no tab has set _sActiveTab
        /// or while Save is disabled.
        /// </summary>
        private void WFSave_Click(object sender, EventArgs e)
        {
            if (_sActiveTab == null || !WFSave.IsEnabled)
                return;

            // When the shared error list holds entries, the user confirms saving anyway. For
            // example, with 3 errors, answering No aborts the save.
            if ((this.cpErrors.Content as ListBox).Items.Count > 0)
            {
                if (MessageBox.Show(string.Format("In der Workflowdefinition befinden sich noch {0} Fehler.\n\nWollen Sie den Workflow trotzdem speichern ?", (this.cpErrors.Content as ListBox).Items.Count),
                    "Workflow", MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.No)
                {
                    return;
                }
            }

            // The selected item is cast twice: as a ContentControl to reach the WFDView, and as a
            // ContentPane to close it after a successful save.
            var cc = ViewTabGroupPane.SelectedItem as ContentControl;
            var cp = ViewTabGroupPane.SelectedItem as ContentPane;

            if (cc != null)
                if (cc.Content is WFDView)
                {
                    WFDView wfdview = (WFDView)cc.Content;

                    try
                    {
                        // A true result closes the pane. After an upload IsDirty has been cleared,
                        // so pane_Closing does not ask again. When no TemplateId is set, the
                        // method returns true with IsDirty unchanged, so the closing prompt can
                        // still appear.
                        if (SaveWorkflowFromView(wfdview)) // Lokal alles OK
                        {
                            cp.CloseAction = PaneCloseAction.RemovePane;
                            cp.ExecuteCommand(ContentPaneCommands.Close);
                        }
                    }
                    catch (Exception exp)
                    {
                        // Exceptions from SaveWorkflowFromView, including the database connection
                        // failure it throws, are reported here and the tab stays open.
                        MessageBox.Show(string.Format("Es ist ein Fehler beim speichern des Worflows aufgetreten.\n\nDetails : {0}", exp.Message.ToString()),
                            "Workflow speichern", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
        }

        /// <summary>
        /// Returns false when the dialog is cancelled, the service is unreachable or the upload
        /// fails. With no TemplateId it returns true without uploading anything.
        /// </summary>
        private bool SaveWorkflowFromView(WFDView wfdview)
        {
            // The save dialog works against the temp directory and the view's current item. It
            // provides the target file name and tells whether a workflow of that name already
            // exists.
            SaveWorkflow diag = new SaveWorkflow(System.IO.Path.GetTempPath(), wfdview.WfItem, _servInfo);
            diag.Owner = this;
            diag.ShowDialog();

            var sName = string.Empty;

            if (!diag.Accepted)
                return false;

            // Save to Database
            Guid guidWFText = Guid.NewGuid();
            string sWFText = guidWFText.ToString("N");

            // The upload and every following step run only when a template is assigned to the
            // view.
            if (wfdview.TemplateId != null) // Vorlage muß ausgewählt worden sein
            {
                WorkflowFileInfoExt wffi = new WorkflowFileInfoExt();


                if (!Dralalio.WorkflowManager.CheckWorkflowService(_servInfo))
                {
                    MessageBox.Show(Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }

                _uas = Dralalio.WorkflowManager.GetApproveService(_servInfo);
                // The designer content is written to the dialog's file name. That file is then
                // opened as the upload stream and deleted once the stream is closed.
                wfdview.WfDesigner.Save(diag.Filename);
                WFPoolItemInfoExt lastVersion = null;
                bool bUploaded = false;

                using (System.IO.FileStream fStream = new System.IO.FileStream(diag.Filename, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    try
                    {
                        wffi.PoolItem = new WFPoolItemInfoExt();
                        //
                        guidWFText = Guid.NewGuid();
                        // Each upload gets a new SYS_ID, written as 32 upper-case hex digits
                        // without dashes.
                        string sSysID = guidWFText.ToString("N").ToUpper();


                        wffi.PoolItem.SYS_ID = sSysID;

                        // A revision keeps BASE_ID, WFNAME, SYSTEM_WORKFLOW and INACTIV of the
                        // last revision, but gets a new SYS_ID and a new unused XAML name. If no
                        // last revision is found, only SYS_ID is set and lastVersion stays null,
                        // so the later steps treat it as a new workflow.
                        if (diag.WorkflowExists)
                        {
                            // Vorhandener Workflow

                            //Datei umbenennen
                            sName = Path.GetFileNameWithoutExtension(diag.Filename);
                            lastVersion = _uas.GetLastRevisionsFromName(sName);

                            if (lastVersion != null)
                            {
                                wffi.PoolItem.BASE_ID = lastVersion.BASE_ID;
                                wffi.PoolItem.WFNAME = lastVersion.WFNAME;
                                bool bReturn = true;
                                int num = 0;

                                // Tries numbered names until the service reports one as unused.
                                // For "Invoice.xaml" the candidates are "Invoice(0).xaml", then
                                // "Invoice(1).xaml", and so on; num is incremented after each name
                                // is built, so the first candidate is (0).
                                while (bReturn)
                                {
                                    sName = String.Format("{0}({1}).xaml", Path.GetFileNameWithoutExtension(diag.Filename), num);
                                    num++;
                                    bReturn = _uas.WFD_WorkflowsExists(sName);
                                }

                                wffi.PoolItem.XAML = sName;
                                wffi.PoolItem.TEMPLATE_ID = wfdview.TemplateId;
                                wffi.PoolItem.SYSTEM_WORKFLOW = lastVersion.SYSTEM_WORKFLOW;
                                wffi.PoolItem.INACTIV = lastVersion.INACTIV;
                            }
                        }
                        else
                        {
                            // A new workflow is its own base: BASE_ID equals SYS_ID, and WFNAME
                            // and XAML come from the chosen file name.
                            wffi.PoolItem.BASE_ID = wffi.PoolItem.SYS_ID;
                            wffi.PoolItem.WFNAME = Path.GetFileNameWithoutExtension(diag.Filename);
                            wffi.PoolItem.XAML = Path.GetFileName(diag.Filename);
                            wffi.PoolItem.TEMPLATE_ID = wfdview.TemplateId;
                            wffi.PoolItem.SYSTEM_WORKFLOW = false;
                        }
                        wffi.FileByteStream = fStream;
                        // Zero or a positive value counts as uploaded. The four known negative
                        // codes each show their own message, and any other negative value fails
                        // silently.
                        int Result = _uas.WFD_UploadWorkflow470(wffi).ResultValue;
                        bUploaded = Result >= 0;
                        switch (Result)
                        {
                            case -1:
                                MessageBox.Show("Der angegebene Workflowname ist schon auf dem System vorhanden.", "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;

                            case -2:
                                MessageBox.Show("Fehler beim schreiben der Workflowdefinition.", "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;

                            case -3:
                                MessageBox.Show("Fehler beim öffnen der Datenbankverbindung.", "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case -4:
                                MessageBox.Show("Fehler beim einfügen des Workflows in die Datenbankstruktur.", "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            // Only a result of exactly 0 marks the previous revision inactive. The
                            // update copies every field of the previous revision except INACTIV,
                            // which is set to true.
                            case 0:
                                if (lastVersion != null)
                                {
                                    WFPoolItemInfo pi = new WFPoolItemInfo();
                                    pi.INACTIV = true;
                                    pi.SYS_ID = lastVersion.SYS_ID;
                                    pi.SYSTEM_WORKFLOW = lastVersion.SYSTEM_WORKFLOW;
                                    pi.TEMPLATE_ID = lastVersion.TEMPLATE_ID;
                                    pi.TEMPLATE_NAME = lastVersion.TEMPLATE_NAME;
                                    pi.WFNAME = lastVersion.WFNAME;
                                    pi.XAML = lastVersion.XAML;

                                    _uas.WFD_WorkflowPoolItem_Update(pi);
                                }
                                break;

                        }
                    }
                    catch (Exception exp)
                    {
                        // Upload exceptions are logged and shown. Without a completed upload the
                        // method returns false below.
                        Console.WriteLine("Fehler : {0}", exp.ToString());
                        MessageBox.Show(string.Format("Es ist ein Fehler beim speichern des Worflows aufgetreten.\n\nDetails : {0}", exp.Message),
                            "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }

                // The local file is removed whether or not the upload succeeded. A failed delete
                // is ignored.
                if (File.Exists(diag.Filename))
                {
                    try
                    {
                        File.Delete(diag.Filename);
                    }
                    catch (Exception) { }
                }

                // Nothing is uploaded, so no escalation handling follows and the caller keeps the
                // tab open.
                if (!bUploaded)
                    return false;

                //
                // Bearbeiter festlegen 
                //
                OdbcConnection dbCon = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);

                try
                {
                    dbCon.Open();
                }
                catch (Exception exp)
                {
                    throw new Exception("Konnte die Verbindung zur Datenbank nicht aufbauen.\n\n" + exp.ToString());
                }

                // Without a previous revision the user defines escalation levels for the new
                // SYS_ID. The dialog is given the file name without its extension.
                if (lastVersion == null)
                {
                    DlgStufenUebersicht newWorkflow = new DlgStufenUebersicht(Path.GetFileNameWithoutExtension(diag.Filename), wffi.PoolItem.SYS_ID, dbCon, _servInfo);

                    newWorkflow.Owner = this;
                    newWorkflow.ShowDialog();
                }
                else
                {
                    // UpdateVersion	
                    //
                    // Zuerst einmal schauen, ob die alte Version Eskalationsstufen hat
                    //    Wenn ja : Nachfragen ob sie auch für die neue Version übernommen werden sollen 

                    EscalationLevelCollection stufen = _uas.WFD_EscalationLevelCollection_Get(lastVersion.SYS_ID);
                    // Only when the previous revision has escalation levels is the user asked
                    // whether to copy them to the new revision.
                    int iCount = stufen.Escalationlevels.Count();

                    if (iCount > 0)
                    {
                        MessageBoxResult res = MessageBox.Show("Sollen die zugeordneten Eskalationen für die neue Version übernommen werden ?", "TORDALIO WorkflowServer", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        // Only Yes is handled. Any other answer leaves the new revision without
                        // escalations.
                        switch (res)
                        {
                            case MessageBoxResult.Yes: // Ja
                                List<String> stufenWFFalsch = new List<string>();

                                foreach (Escalationlevel wfdi in stufen.Escalationlevels)
                                {
                                    // Each copied level gets a new upper-case ID, and it and all
                                    // of its assigned actions are pointed at the new SYS_ID before
                                    // being added. A null result from the add call records the
                                    // level's description for the failure report.
                                    EscalationlevelData nData = wfdi.Data;
                                    nData.ID = Guid.NewGuid().ToString("N").ToUpper();
                                    wfdi.Data.WFID = wffi.PoolItem.SYS_ID;

                                    foreach (EscalationAction ea in wfdi.AssignedCollection)
                                    {
                                        ea.WorkflowID = wffi.PoolItem.SYS_ID;
                                    }

                                    if (_uas.WFD_EscalationLevel_Add(wfdi.Data, wfdi.AssignedCollection.ToArray()) == null)
                                    {
                                        stufenWFFalsch.Add(String.Format("{0}", wfdi.Data.DESCRIPTION));
                                    }
                                }
                                if (stufenWFFalsch.Count > 0)
                                {
                                    // Lists the descriptions that could not be copied, one per
                                    // line, each indented by a tab.
                                    MessageBox.Show(string.Format("Es konnten folgende Eskalationen für den Workflow nicht übernommen werden :\n\t{0}",
                                            string.Join("\n\t", stufenWFFalsch.ToArray())),
                                            "TORDALIO WorkflowServer", MessageBoxButton.YesNo, MessageBoxImage.Error);
                                }

                                break;
                        }
                    }
                }

                if (dbCon.State == ConnectionState.Open)
                {
                    dbCon.Close();
                }

                // After a save the active tab name becomes the file name without extension, and
                // IsDirty is cleared so closing the pane won't prompt.
                _sActiveTab = Path.GetFileNameWithoutExtension(diag.Filename);
                wfdview.IsDirty = false;

                // The message states the workflow was saved deactivated. Answering Yes opens
                // workflow management right away.
                if (MessageBox.Show(String.Format("Der Workflow \"{0}\" wurde deaktiviert gespeichert.\n\n" + 
                                 "In der Workflow-Verwaltung können Sie den Status des Workflows bearbeiten.\n\nWollen Sie in die Workflow-Verwaltung wechseln?", 
                                 wffi.PoolItem.WFNAME), "Workflow", MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.Yes)
                {
                    WFManageWorkflow_Click(this, new EventArgs());
                }
            }
            // Also reached when TemplateId is null, in which case nothing was uploaded.
            return true;
        }

        /// <summary>
        /// Enables Save for any model change, whichever view raised it. The selected tab is looked
        /// up but not used further.
        /// </summary>
        private void wfdview_ModelChanged(object sender, EventArgs e)
        {
            WFSave.IsEnabled = true;

            var cc1 = ViewTabGroupPane.SelectedItem as ContentControl;

            if (cc1 != null)
                if (cc1.Content is WFDView)
                {
                    WFDView wfTab = (WFDView)cc1.Content;
                }
        }

        /// <summary>
        /// Prompts before closing a tab with unsaved changes. No closes without saving. Yes closes
        /// only if the save succeeds. Cancel, a failed save or an exception keeps the tab open.
        /// </summary>
        private void pane_Closing(object sender, PaneClosingEventArgs e)
        {
            var cc = e.OriginalSource as ContentControl;
            var cp = e.OriginalSource as ContentPane;

            if (cc != null)
                if (cc.Content is WFDView)
                {
                    WFDView wfDesign = (WFDView)cc.Content;

                    if (wfDesign.IsDirty)
                    {
                        var result = MessageBox.Show("Es wurden Änderungen an dem Workflow vorgenommen.\n\nWollen Sie diese Änderungen speichern?",
                            "Änderungen übernehmen", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                        if (result == MessageBoxResult.No)
                        {
                            e.Cancel = false;
                        }
                        else if (result == MessageBoxResult.Yes)
                        {
                            try
                            {
                                // SaveWorkflowFromView is the same path the Save command uses, so
                                // the dialog, upload and escalation steps all run from here.
                                if (SaveWorkflowFromView(wfDesign)) // OK
                                {
                                    cp.CloseAction = PaneCloseAction.RemovePane;
                                    cp.ExecuteCommand(ContentPaneCommands.Close);
                                }
                                else
                                {
                                    e.Cancel = true;
                                }
                            }
                            catch (Exception exp)
                            {
                                e.Cancel = true;
                                MessageBox.Show(string.Format("Es ist ein Fehler beim speichern des Worflows aufgetreten.\n\nDetails : {0}", exp.Message.ToString()),
                                    "Workflow speichern", MessageBoxButton.OK, MessageBoxImage.Warning);
                            }

                        }
                        else if (result == MessageBoxResult.Cancel)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                    else
                    {
                        // For a clean tab the variable tree is cleared. On the No and Yes paths it
                        // is left showing the closed view's variables.
                        e.Cancel = false;
                        tvDefinedVars.ItemsSource = null;
                    }
                }
        }

        /// <summary>
        /// Refreshes the window for the newly selected tab. The OriginalSource check ignores
        /// selection events that bubble up from other selectors inside the panes.
        /// </summary>
        private void TabGroupPane_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabGroupPane tc = e.OriginalSource as TabGroupPane;

            if (tc == null)
                return;

            (this.cpErrors.Content as ListBox).Items.Clear();

            // The error list was just cleared. It is refilled below by validating the selected
            // workflow.
            var cc = tc.SelectedItem as ContentControl;
            var cp = tc.SelectedItem as ContentPane;

            if (cp != null)
            {
                _sActiveTab = cp.Header.ToString();
            }
            else
            {
                _sActiveTab = string.Empty;
            }
                
            if (cc != null)
            {
                if (cc.Content is WFDView)
                {
                    WFDView wfTab = (WFDView)cc.Content;

                    // Escalation assignment needs a saved workflow, so the button is enabled only
                    // when a tab is selected and its item has a non-empty SYS_ID.
                    if (ViewTabGroupPane.SelectedIndex == -1)
                        WFAssignedEscalations.IsEnabled = false;
                    else
                    {
                        if (string.IsNullOrEmpty(wfTab.WfItem.SYS_ID))
                            WFAssignedEscalations.IsEnabled = false;
                        else
                            WFAssignedEscalations.IsEnabled = true;
                    }
                    // Save follows the selected view's dirty flag, so switching to an unchanged
                    // tab disables it again.
                    if (wfTab.IsDirty)
                        WFSave.IsEnabled = true;
                    else
                        WFSave.IsEnabled = false;

                    // Clearing Child first detaches the previously shown inspector, then the
                    // selected tab's property inspector is attached.
                    PropertyBorder.Child = null;
                    PropertyBorder.Child = wfTab.WfDesigner.PropertyInspectorView;

                    // Revalidation fills lbErrorList for this tab through the list the view
                    // received in BuildTab. Exceptions from validation are swallowed.
                    var validationService = wfTab.WfDesigner.Context.Services.GetService<System.Activities.Presentation.Validation.ValidationService>();
                    lbErrorList.Items.Clear();
                    lbErrorList.SelectedItem = null;
                    tvDefinedVars.ItemsSource = wfTab.SystemVarItems;
                    if (validationService != null)
                        try
                        {
                            validationService.ValidateWorkflow();
                        }
                        catch (Exception) { } 
                }
            }
            else
            {
                // With no designer tab selected, Save and the escalation assignment are both
                // disabled.
                WFSave.IsEnabled = false;
                WFAssignedEscalations.IsEnabled = false;
            }
        }

        /// <summary>
        /// Opens the template editor. Its LoadTemplate event opens a new tab for the chosen
        /// template, and any exception here is shown as the not-available warning.
        /// </summary>
        private void WFDataDesigner_Click(object sender, EventArgs e)
        {
            try
            {
                wfTemplateEditor = new WFTemplateEditor(_sysContext, _servInfo, bIgnoreErrorsOnExport);
                wfTemplateEditor.LoadTemplate += new EventHandler<TemplateEventArgs>(wfTemplateEditor_LoadTemplate);
                wfTemplateEditor.Owner = this;
                wfTemplateEditor.ShowDialog();
            }
            catch (Exception)
            {
                MessageBox.Show(Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Returns a usable proxy in _uas. A faulted channel is aborted, because Close on a faulted
        /// WCF channel throws. Any other state except Opened is closed. In both cases a new proxy
        /// is created, and any exception, such as a proxy that is not an ICommunicationObject, also
        /// leads to a new one.
        /// </summary>
        IApproveService GetSaveApproveServiceClient(IApproveService client)
        {
            try
            {
                ICommunicationObject channel = (ICommunicationObject)_uas;

                if (channel.State != CommunicationState.Opened && channel.State != CommunicationState.Faulted)
                {
                    channel.Close();
                    _uas = Dralalio.WorkflowManager.GetApproveService(_servInfo);
                }
                else if (channel.State == CommunicationState.Faulted)
                {
                    channel.Abort();
                    _uas = Dralalio.WorkflowManager.GetApproveService(_servInfo);
                }
            }
            catch (Exception)
            {
                _uas = Dralalio.WorkflowManager.GetApproveService(_servInfo);
            }

            return _uas;
        }

        /// <summary>
        /// Downloads the template XAML by file name into a temp file and opens it as "Neuer
        /// Workflow" with the event's Guid as TEMPLATE_ID. No SYS_ID is set, so escalation
        /// assignment stays disabled for this tab.
        /// </summary>
        private void wfTemplateEditor_LoadTemplate(object sender, TemplateEventArgs e)
        {
            string sFileName = Path.GetFileName(e.XAML);

            _uas = GetSaveApproveServiceClient(_uas);

            DownloadRequest rq = new DownloadRequest() { FileName = sFileName };
            TemplateFileInfo wffi = _uas.WFD_DownloadTemplate(rq);

            string FileName = Path.GetTempFileName();

            using (System.IO.FileStream fStream = new System.IO.FileStream(FileName, FileMode.OpenOrCreate, System.IO.FileAccess.Write))
            {
                // Same 60 × 1024 chunked copy as in WFLoad_Click, ending when Read returns 0.
                int dataLength = 61440; //this is the download buffer size:  60 kilobytes
                
                byte[] buffer = new byte[dataLength];

                while (true)
                {
                    //read from the input stream in 60K chunks
                    //until no bytes are returned
                    var bytesRead = wffi.FileByteStream.Read(buffer, 0, dataLength);

                    if (bytesRead == 0)
                    {
                        break;
                    }

                    fStream.Write(buffer, 0, bytesRead);
                }

                //flush the remaining buffer
                fStream.Close();

            }

            WFPoolItemInfoExt wfi = new WFPoolItemInfoExt();
            wfi.TEMPLATE_ID = e.Guid;
            wfi.XAML = FileName;
            wfi.WFNAME = "Neuer Workflow";
            BuildTab(wfi);
            this.UpdateLayout();
        }

        /// <summary>
        /// Ends the whole application, not just this window.
        /// </summary>
        private void WFExit_Click(object sender, EventArgs e)
        {
            System.Windows.Application.Current.Shutdown();
        }

        private void WFSaveAsTemplate_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the global data field designer. A failure to construct or show it is reported as
        /// the service being unavailable.
        /// </summary>
        private void WFDatenFelder_Click(object sender, EventArgs e)
        {
            try
            {
                GlobalDataFieldDesigner frmGlobaleDatenfelder = new GlobalDataFieldDesigner(_sysContext, _servInfo);
                frmGlobaleDatenfelder.Owner = this;

                frmGlobaleDatenfelder.ShowDialog();
            }
            catch (Exception)
            {
                MessageBox.Show(Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            
        }

        private void lbErrorList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Ctrl+C in the variable tree copies the selected item's dotted path.
        /// </summary>
        private void lbDefinedVars_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.C && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                CopyTreeViewSelectedItemPath();
            }
        }

        /// <summary>
        /// The clipboard is cleared first, so it ends up empty when nothing is selected. The path
        /// is collected from the selected item upward and then reversed.
        /// </summary>
        private void CopyTreeViewSelectedItemPath()
        {
            Clipboard.Clear();

            string sResult = string.Empty;

            if (tvDefinedVars.SelectedItem != null)
            {
                TreeViewItem TVI = (TreeViewItem)tvDefinedVars.SelectedItem;

                // The walk appends each ancestor header followed by a dot, up to the item whose
                // Parent is null, giving for example "Name.Customer.Root".
                sResult = String.Format("{0}.", TVI.Header);

                if (TVI.Parent != null)
                {
                    TreeViewItem TVIP=(TreeViewItem) TVI.Parent;

                    while(TVIP.Parent != null)
                    {
                        sResult += String.Format("{0}.", TVIP.Header);
                        TVIP = (TreeViewItem)TVIP.Parent;
                    }
                    sResult += String.Format("{0}", TVIP.Header);
                }
                else
                {
                    sResult = String.Format("{0}", TVI.Header);
                }
            }

            if (!String.IsNullOrEmpty(sResult))
            {
                // Reversing the dot-separated parts turns "Name.Customer.Root" into
                // "Root.Customer.Name." and the trailing dot is then removed. A header that itself
                // contains a dot is split and reversed as separate parts.
                string[] pathParts = sResult.Split('.');
                sResult = "";
                for (int i = pathParts.Length - 1; i >= 0; i--)
                {
                    sResult = sResult + pathParts[i] + ".";
                }
                if(sResult.EndsWith("."))
                    sResult = sResult.Substring(0, sResult.Length - 1);

                Clipboard.SetText(sResult);
            }

        }

        /// <summary>
        /// Right-clicking focuses the item under the mouse and attaches the TreeContext menu from
        /// the tree's resources. Marking the event handled stops further processing of the click.
        /// </summary>
        private void TreeViewItem_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem treeViewItem = e.Source as TreeViewItem;

            if (treeViewItem != null)
            {
                treeViewItem.Focus();

                tvDefinedVars.ContextMenu = tvDefinedVars.Resources["TreeContext"] as ContextMenu;
                e.Handled = true;
            }
        }

        private void CopyTreeViewSelectedItemPath_Click(object sender, RoutedEventArgs e)
        {
            this.CopyTreeViewSelectedItemPath();
        }

        /// <summary>
        /// Opens the escalation designer on the UD connection string, independently of any open
        /// tab.
        /// </summary>
        private void WFExistingEscalations_Click(object sender, EventArgs e)
        {
            EscalationDesigner escalationDesigner = new EscalationDesigner(_sysContext.Data.DBContext.ConnStrUD, _servInfo);
            escalationDesigner.Owner = this;
            escalationDesigner.ShowDialog();
        }

        /// <summary>
        /// Opens the escalation level dialog for the selected tab's workflow. Its name and SYS_ID
        /// are written to the console, and a dedicated ODBC connection is opened for the dialog and
        /// closed after it returns.
        /// </summary>
        private void WFAssignedEscalations_Click(object sender, EventArgs e)
        {
            if (ViewTabGroupPane.SelectedItem == null)
                return;

            var cc = ViewTabGroupPane.SelectedItem as ContentControl;
            var cp = ViewTabGroupPane.SelectedItem as ContentPane;

            if (cp != null)
            {
                _sActiveTab = cp.Header.ToString();
            }
            else
            {
                _sActiveTab = string.Empty;
            }
                
            if (cc != null)
            {
                if (cc.Content is WFDView)
                {
                    WFDView wfTab = (WFDView)cc.Content;

                    Console.WriteLine("WFID : {0}\nWFName : {1}\nTemplateID : {2}\nTemplateName : {3}\nXAML : {4}", 
                        wfTab.WfItem.SYS_ID, wfTab.WfItem.WFNAME, wfTab.WfItem.TEMPLATE_ID, wfTab.WfItem.TEMPLATE_NAME, wfTab.WfItem.XAML);

                    OdbcConnection dbCon = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);

                    dbCon.Open();

                    DlgStufenUebersicht neuerWorkflow = new DlgStufenUebersicht(wfTab.WfItem.WFNAME, wfTab.WfItem.SYS_ID, dbCon, _servInfo);

                    neuerWorkflow.Owner = this;
                    neuerWorkflow.ShowDialog();

                    dbCon.Close();
                }
            }
        }

        /// <summary>
        /// Shows workflow management on its own ODBC connection. The shared member manager's group
        /// infos are cleared once the dialog closes, and the connection is closed afterwards.
        /// </summary>
        private void WFManageWorkflow_Click(object sender, EventArgs e)
        {
            OdbcConnection dbCon = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);

            dbCon.Open();
            DlgManageWorkflows DMW = new DlgManageWorkflows(dbCon, _servInfo, bIgnoreErrorsOnExport);
            DMW.Owner = this;
            DMW.ShowDialog();
            _memberManager.ClearGroupInfos();
            dbCon.Close();
        }


        #region CommandBinding
        /// <summary>
        /// ShutdownMode is set before Shutdown is called.
        /// </summary>
        private void CommandBinding_Exit_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
            Application.Current.Shutdown();
        }
        /// <summary>
        /// Each command binding forwards to the matching click handler, so keyboard shortcuts and
        /// buttons take the same path.
        /// </summary>
        private void CommandBinding_LoadWorkflow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.WFLoad_Click(this, new EventArgs());
        }

        private void CommandBinding_NewWorkflow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.WFDataDesigner_Click(this, new EventArgs());
        }
        private void CommandBinding_SaveWorkflow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.WFSave_Click(this, new EventArgs());
        }

        private void CommandBinding_GlobalDataFields_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.WFDatenFelder_Click(this, new EventArgs());
        }

        private void CommandBinding_ExistingEscalations_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.WFExistingEscalations_Click(this, new EventArgs());
        }

        private void CommandBinding_ManageWorkflows_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.WFManageWorkflow_Click(this, new EventArgs());
        }

        private void CommandBinding_AssignedEscalations_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.WFAssignedEscalations_Click(this, new EventArgs());
        }
        #endregion  // Commandbindings
        #endregion

        #region Commands
        /// <summary>
        /// Routed commands with Ctrl gestures. The third KeyGesture argument is only the display
        /// text, shown in German as "Strg".
        /// </summary>
        public static readonly RoutedUICommand Exit = 
            new RoutedUICommand("Exit", "Exit", typeof(WorkflowManager), new InputGestureCollection() { new KeyGesture(Key.Q, ModifierKeys.Control, "Strg+Q")});

        public static readonly RoutedUICommand LoadWorkflow =
            new RoutedUICommand("LoadWorkflow", "LoadWorkflow", typeof(WorkflowManager), new InputGestureCollection() { new KeyGesture(Key.L, ModifierKeys.Control, "Strg+L") });

        public static readonly RoutedUICommand NewWorkflow =
            new RoutedUICommand("NewWorkflow", "NewWorkflow", typeof(WorkflowManager), new InputGestureCollection() { new KeyGesture(Key.N, ModifierKeys.Control, "Strg+N") });

        public static readonly RoutedUICommand SaveWorkflow =
            new RoutedUICommand("SaveWorkflow", "SaveWorkflow", typeof(WorkflowManager), new InputGestureCollection() { new KeyGesture(Key.S, ModifierKeys.Control, "Strg+S") });

        public static readonly RoutedUICommand GlobalDataFields =
            new RoutedUICommand("GlobaleDatenfelder", "GlobaleDatenfelder", typeof(WorkflowManager), new InputGestureCollection() { new KeyGesture(Key.G, ModifierKeys.Control, "Strg+G") });

        public static readonly RoutedUICommand ExistingEscalations =
            new RoutedUICommand("ExistingEscalations", "ExistingEscalations", typeof(WorkflowManager), new InputGestureCollection() { new KeyGesture(Key.E, ModifierKeys.Control, "Strg+E") });

        public static readonly RoutedUICommand ManageWorkflows =
            new RoutedUICommand("ManageWorkflows", "ManageWorkflows", typeof(WorkflowManager), new InputGestureCollection() { new KeyGesture(Key.M, ModifierKeys.Control, "Strg+M") });

        /// <summary>
        /// Ctrl+A triggers escalation assignment here, which WFAssignedEscalations_Click ignores
        /// while no tab is selected.
        /// </summary>
        public static readonly RoutedUICommand AssignedEscalations =
            new RoutedUICommand("AssignedEscalations", "AssignedEscalations", typeof(WorkflowManager), new InputGestureCollection() { new KeyGesture(Key.A, ModifierKeys.Control, "Strg+A") });
        #endregion
    }
}
