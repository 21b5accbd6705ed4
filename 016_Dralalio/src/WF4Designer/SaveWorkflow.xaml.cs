/*
 * Runs a modal name prompt for saving a workflow: the caller builds it with a target directory,
 * the pool item being edited and server connection info, shows it, then reads Accepted,
 * WorkflowExists and Filename. Both the OK button and Return in the name box call
 * CheckFilenameAndExit. That method checks the length, checks the workflow service and asks the
 * server whether a workflow of that name exists; if one does under a different name than the
 * item's own, it asks the user to confirm saving as a new version. Only when every check passes
 * are the results set and the window closed; each failure shows a message and leaves the dialog
 * open.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dralalio;
using Dralalio.ApproveService;
using WFPoolItemInfoExt = Dralalio.ApproveService.WFPoolItemInfoExt;
using UAManagement.Server;
using Dralalio.Workflow.Designer.Properties;
using System.IO;

namespace WF4Designer
{
    /// <summary>
    /// Interaktionslogik für SaveWorkflow.xaml
    /// </summary>
    public partial class SaveWorkflow : Window
    {
        #region fields
        private string _sInitialDirectory = string.Empty;
        private string _sFilename = string.Empty;
        /// <summary>
        /// Set true only on the success path at the end of CheckFilenameAndExit, just before
        /// closing; it stays false when the window is closed any other way.
        /// </summary>
        private bool _bAccepted;
        /// <summary>
        /// True when the server already holds a workflow file of the chosen name, so the save
        /// becomes a new version of it.
        /// </summary>
        private bool _bWorkflowExists;
        private string _sDefaultFilename = string.Empty;
        private IApproveService _uas;
        private WFPoolItemInfoExt _poolItem;
        private ServerInfo _serverInfo;
        #endregion

        #region properties
        public bool Accepted
        {
            get { return _bAccepted; }
        }

        public bool WorkflowExists
        {
            get { return _bWorkflowExists; }
        }

        /// <summary>
        /// Full path built from the initial directory plus the trimmed name and ".xaml"; for
        /// example the name "Approval" gives Path.Combine(dir, "Approval.xaml"). Empty until a
        /// check succeeds.
        /// </summary>
        public string Filename
        {
            get { return _sFilename; }
        }
        #endregion

        #region constructor
        public SaveWorkflow(string sInitialDirectory, WFPoolItemInfoExt poolItem, ServerInfo serverInfo)
        {
            _sInitialDirectory = sInitialDirectory;
            _poolItem = poolItem;
            // poolItem is dereferenced here, so it must not be null. Its name is offered as the
            // default only when SYS_ID is non-blank; an item without one starts with an empty box.
            if (!string.IsNullOrWhiteSpace(poolItem.SYS_ID))
            {
                _sDefaultFilename = poolItem.WFNAME;
            } else {
                _sDefaultFilename = ""; 
            }
            _serverInfo = serverInfo;
            // The name box exists only after InitializeComponent, so focusing and filling it must
            // come after this call.
            InitializeComponent();

            // set focus to filename textbox
            this.txtWFName.Focus();

            this.txtWFName.Text = _sDefaultFilename;

        }
        #endregion

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            CheckFilenameAndExit();

            //Fokus auf TextBox wenn Name doppelt vorhanden und User nicht mit "Ja" quitiert hat
            this.txtWFName.Focus();
        }

        private void CheckFilenameAndExit()
        {
            // Rejects 48 or more characters of the untrimmed text, so at most 47 pass; this runs
            // before the service is contacted.
            if (this.txtWFName.Text.Length >= 48)
            {
                System.Windows.MessageBox.Show("Der Workflowname darf  47 Zeichen nicht überschreiten.", "Workflow-Name", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // When the service check fails, the dialog stays open with Accepted false.
            if (WorkflowManager.CheckWorkflowService(_serverInfo))
            {
                // The service proxy is fetched anew on each attempt rather than kept from an
                // earlier one.
                _uas = WorkflowManager.GetApproveService(_serverInfo);
                if (string.IsNullOrWhiteSpace(this.txtWFName.Text))
                {
                    System.Windows.MessageBox.Show("Bitte geben Sie einen Workflow-Namen an.", "Workflow-Name", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                else
                {
                    // The name is trimmed here and in every later comparison, so leading or
                    // trailing spaces never reach the file name.
                    string sFile = this.txtWFName.Text.Trim() + ".xaml";
                    try
                    {
                        if (_uas.WFD_WorkflowsExists(sFile))
                        {
                            WFPoolItemInfoExt existingWorkflowPoolItem = _uas.GetLastRevisionsFromName(this.txtWFName.Text.Trim());
                            // Saving under another existing workflow's name needs confirmation;
                            // keeping the item's own name skips the prompt and goes straight to
                            // saving a new version.
                            if (_poolItem.WFNAME != this.txtWFName.Text.Trim()) // Abfrage immer durchführen wenn der Name nicht dem Original entspricht
                            {
                                string strSysWorkflowInfo = "";
                                // A system workflow as the target adds a detail line to the prompt
                                // so the user sees it before overwriting.
                                if (existingWorkflowPoolItem.SYSTEM_WORKFLOW)
                                {
                                    strSysWorkflowInfo = string.Format("Der existierende Workflow \"{0}\" ist als System-Workflow gekennzeichnet", existingWorkflowPoolItem.WFNAME);
                                }
                                MessageBoxResult res = MessageBoxResult.None;
                                if (!string.IsNullOrWhiteSpace(strSysWorkflowInfo))
                                {
                                    res = System.Windows.MessageBox.Show(string.Format("Der Workflow \"{0}\" existiert bereits.\n\nDetails : \n\t{1}\n\nWollen Sie den Workflow \"{2}\" als neue Version des existierenden Workflows speichern ?", this.txtWFName.Text.Trim(), strSysWorkflowInfo, _poolItem.WFNAME), "Workflow-Name", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                                }
                                else
                                {
                                    res = System.Windows.MessageBox.Show(string.Format("Der Workflow \"{0}\" existiert bereits.\n\nWollen Sie den Workflow \"{1}\" als neue Version des existierenden Workflows speichern ?", this.txtWFName.Text.Trim(), _poolItem.WFNAME), "Workflow-Name", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                                }

                                // Only an explicit No stops here; Yes, and any other result,
                                // continue to mark the workflow as existing and accept.
                                if (res != MessageBoxResult.Yes)
                                {
                                    if (res == MessageBoxResult.No)
                                    {
                                        return;
                                    }
                                }
                            }

                            //Workflow bereits vorhanden
                            _bWorkflowExists = true;
                            _sFilename = System.IO.Path.Combine(_sInitialDirectory, sFile);
                        }
                        else
                        {
                            _sFilename = System.IO.Path.Combine(_sInitialDirectory, sFile);
                            _bWorkflowExists = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the existence or revision lookup is reported as the
                        // server-unavailable message and keeps the dialog open with Accepted
                        // false.
                        System.Windows.MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }
                }
            }
            else
            {
                System.Windows.MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            _bAccepted = true;
            this.Close();
        }

        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Only Return triggers the check; other keys just edit the text.
            if (e.Key != Key.Return)
            {
                return;
            }

            //suppress event because this event would rerouted to parent control (Enter-click)
            //for the behavior of TextBox we set Handled to true 
            e.Handled = true; 

            CheckFilenameAndExit();
        }
    }
}
