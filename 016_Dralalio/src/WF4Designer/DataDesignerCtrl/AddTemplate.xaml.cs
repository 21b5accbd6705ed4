/*
 * Shows a dialog that takes a data template's name and description and either creates the template
 * on the workflow server or changes an existing one. The constructor chosen sets the mode: a
 * non-null template fills the text boxes and turns on edit mode, and otherwise the dialog creates
 * a new template. btnOK_Click checks the name, checks that the workflow service is reachable, then
 * calls the add or update operation. It sets IsAccepted and closes only when it reaches its end;
 * each failure shows a message and returns with the dialog still open. Callers read IsAccepted,
 * TemplateName, TemplateDescription and DataTemplate after the dialog closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Dralalio.Workflow.Designer.Properties;
using UAManagement.Server;

namespace WF4Designer.DataDesignerCtrl
{
    /// <summary>
    /// Interaction logic for AddTemplate.xaml
    /// </summary>
    public partial class AddTemplate : Window
    {
        #region private variables
        /// <summary>
        /// Set to true only at the end of btnOK_Click; the failure paths and the Cancel handler set
        /// it to false.
        /// </summary>
        private bool _bIsAccepted;
        private string _sTemplateName = string.Empty;
        private string _sTemplateDescription = string.Empty;
        /// <summary>
        /// In edit mode this holds the template passed in; in create mode a successful add replaces
        /// it with the object the server returns, so DataTemplate is null until then.
        /// </summary>
        private Dralalio.ApproveService.WorkflowDataTemplate _template = null;
        private Dralalio.ApproveService.WorkflowDataTemplate[] _templates = null;
        /// <summary>
        /// Chooses the branch taken in btnOK_Click; only the first constructor sets it, and only
        /// when its template argument is not null.
        /// </summary>
        private bool _bIsEditMode = false;
        private Dralalio.ApproveService.WorkflowDataField[] _InitialFields = null;
        private ServerInfo _serverInfo = null;
        #endregion

        #region public properties
        /// <summary>
        /// Prüft ob die Eingabe bestätigt wurde
        /// </summary>
        public bool IsAccepted
        {
            get { return _bIsAccepted; }
        }

        /// <summary>
        /// Der eingegebene Template-Name
        /// </summary>
        public string TemplateName
        {
            get { return _sTemplateName; }
        }

        /// <summary>
        /// Die eingegebene Beschreibung
        /// </summary>
        public string TemplateDescription
        {
            get { return _sTemplateDescription; }
        }

        /// <summary>
        /// Die erstellte Templatge
        /// </summary>
        public Dralalio.ApproveService.WorkflowDataTemplate DataTemplate
        {
            get { return _template; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Für den Editmode
        /// </summary>
        /// <param name="template"></param>
        /// <param name="templates"></param>
        public AddTemplate(Dralalio.ApproveService.WorkflowDataTemplate template, Dralalio.ApproveService.WorkflowDataTemplate[] templates, ServerInfo serverInfo)
        {
            InitializeComponent();
            _serverInfo = serverInfo;
            _template = template;
            _templates = templates;

            // A null template makes this constructor act like the create-mode one: the text boxes
            // stay empty and edit mode stays off.
            if (_template != null)
            {
                btnOK.Content = "Bearbeiten";
                txtTemplateName.Text = template.Name;
                txtDescription.Text = template.Description;
                _bIsEditMode = true;
            }
            else
                txtTemplateName.Focus();
        }
        
        /// <summary>
        /// Für den Neuerstellungs-Modus
        /// </summary>
        /// <param name="templates"></param>
        public AddTemplate(Dralalio.ApproveService.WorkflowDataTemplate[] templates, ServerInfo serverInfo)
        {
            InitializeComponent();
            _serverInfo = serverInfo;
            _templates = templates;
            txtTemplateName.Focus();
        }

        /// <summary>
        /// Für den Neuerstellungs-Modus
        /// </summary>
        public AddTemplate(Dralalio.ApproveService.WorkflowDataField[] fields, Dralalio.ApproveService.WorkflowDataTemplate[] templates)
        {
            InitializeComponent();
            _template = null;
            _templates = templates;
            _InitialFields = fields;
        }
        #endregion

        #region Events
        /// <summary>
        /// Button-OK_Clicked Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // An empty name stops here with the dialog still open, before any server call.
            if (string.IsNullOrEmpty(txtTemplateName.Text))
            {
                MessageBox.Show("Bitte geben Sie einen Template-Namen an.", "Template anlegen", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // Prüft ob eine Vorgang bearbeitet oder neu angelegt werden soll
            if (_bIsEditMode)
            {
                // The entered values are stored before the comparison, so the properties report
                // them even when no server call follows.
                _sTemplateName = txtTemplateName.Text;
                _sTemplateDescription = txtDescription.Text;

                // Es muss gecheckt werden ob sich überhaupt der Name oder die Beschreibung geändert hat, damit nicht
                // unnötigerweise ein Aufruf an den WF-Server gemacht wird
                if (!_template.Name.Equals(_sTemplateName) || !_template.Description.Equals(_sTemplateDescription))
                {
                    Dralalio.ApproveService.IApproveService uas = null;

                    // Wenn der WF-Server vorhanden ist das Update starten.
                    if (Dralalio.WorkflowManager.CheckWorkflowService(_serverInfo))
                    {
                        uas = Dralalio.WorkflowManager.GetApproveService(_serverInfo);
                        try
                        {
                            // Only TEMPLATE_ALREADY_EXISTS is treated as a rejection here; any
                            // other result value goes on to acceptance.
                            if (uas.WFD_UpdateDataTemplate(_template.Guid, _sTemplateName, _sTemplateDescription) == Dralalio.ApproveService.CWFDataTemplateCollectionResult.TEMPLATE_ALREADY_EXISTS)
                            {
                                MessageBox.Show("Es existiert bereits eine Template mit diesem namen, Bitte wählen Sie einen anderen Template-Namen.", "Template anlegen", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                return;
                            }
                        }
                        catch (Exception)
                        {
                            // Any exception from the update call is reported as the server being
                            // unavailable, and the dialog stays open.
                            MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                            _bIsAccepted = false;
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                        _bIsAccepted = false;
                        return;
                    }
                }
            }
            else
            {
                // Daten von den Controls entgegennehmen
                _sTemplateName = txtTemplateName.Text;
                _sTemplateDescription = txtDescription.Text;                

                // This try covers the service lookup, the existence check and the add, so an
                // exception from any of them ends in the same unavailable message.
                try
                {
                    // Daten-Template anfordern
                    Dralalio.ApproveService.IApproveService uas = null;

                    if (Dralalio.WorkflowManager.CheckWorkflowService(_serverInfo))
                    {
                        uas = Dralalio.WorkflowManager.GetApproveService(_serverInfo);

                        // Prüft ob das default_template in der DB vorhanden ist
                        if (uas.WFD_DataTemplateExists(_sTemplateName).Result)
                        {
                            // The check uses the entered name; on a match no template is created
                            // and the dialog stays open so another name can be chosen.
                            MessageBox.Show("Es existiert bereits eine Template mit diesem namen, Bitte wählen Sie einen anderen Template-Namen.", "Template anlegen", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            return;
                        }

                        // The template the server returns becomes DataTemplate for the caller.
                        _template = uas.WFD_AddDataTemplate(_sTemplateName, _sTemplateDescription);
                    }
                    else
                    {
                        MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                        _bIsAccepted = false;
                        return;
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                    _bIsAccepted = false;
                    return;
                }
            }
            // Reached after a successful create, a successful update, or an edit in which name and
            // description are unchanged.
            _bIsAccepted = true;
            this.Close();

        }

        /// <summary>
        /// Button-Cancel_Clicked Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Marks the input as not accepted, so a caller reading IsAccepted treats the dialog as
            // cancelled.
            _bIsAccepted = false;
        }
        #endregion
    }
}
