/*
 * Window that lists the workflow data templates from the workflow server and lets the user filter,
 * sort, create, edit, copy, delete, export and pick one. The full server list is kept in
 * _templates, but the list view often shows a filtered copy built by ApplyFilterToView. For that
 * reason, handlers that change data fetch the list again from the service and then reapply the
 * filter or reselect the template by its Guid. Button enablement follows the selection and the
 * item count through lvTemplates_SelectionChanged, CheckEditButtonStates and
 * ChangeEditButtonState. Picking a template closes the window and raises LoadTemplate. Most server
 * actions first call CheckWorkflowService with _serverInfo and report failures in message boxes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using Microsoft.Win32;
using Dralalio.ApproveService;
using Dralalio.Context;
using System.ComponentModel;
namespace WF4Designer
{
    /// <summary>
    /// Interaktionslogik für WFTemplateEditor.xaml
    /// </summary>
    public partial class WFTemplateEditor : Window
    {
        /// <summary>
        /// Context handed unchanged to every TemplateDataFieldDesigner that this window opens.
        /// </summary>
        CSystemContext _sysContext;
        /// <summary>
        /// Created in the constructor after InitializeComponent, because it needs the lvTemplates
        /// control. Column header clicks and the Loaded event use it.
        /// </summary>
        GridViewColumnSorter _sorter;
        /// <summary>
        /// Full template list as last fetched from the service. The list view may instead show a
        /// filtered copy of it, so the two are not always the same list instance.
        /// </summary>
        List<WorkflowDataTemplate> _templates;
        /// <summary>
        /// Copied into each export request as bIgnoreErrors. It is only set in the constructor.
        /// </summary>
        bool _bIgnoreErrorsOnExport;

        /// <summary>
        /// Gibt die Templates als Liste zurück
        /// </summary>
        public List<WorkflowDataTemplate> Templates
        {
            // Returns the _templates list instance itself, so callers see later reassignments only
            // if they read the property again.
            get
            {
                return _templates;
            }
        }

        /// <summary>
        /// Event wird ausgelöst wenn ein Template geladen werden soll
        /// </summary>
        public event EventHandler<TemplateEventArgs> LoadTemplate;
        /// <summary>
        /// Löst das Event LoadTemplate aus, wenn ein Template geladen werden
        /// soll
        /// </summary>
        protected void OnLoadTemplate(object sender, TemplateEventArgs args)
        {
            // Without subscribers the event field is null, so raising it with no check would throw
            // a NullReferenceException.
            if (LoadTemplate != null)
                LoadTemplate(sender, args);
        }
        /// <summary>
        /// Set by RefreshDataSource and used by both delete handlers. The export handler replaces
        /// it with a freshly obtained service.
        /// </summary>
        IApproveService _uas;

        /// <summary>
        /// Passed to every reachability check and service lookup, and to each child dialog.
        /// </summary>
        UAManagement.Server.ServerInfo _serverInfo;

        /// <summary>
        /// The order matters here: the data is fetched first, then the controls are built, then the
        /// first row is selected, and the sorter is attached last.
        /// </summary>
        public WFTemplateEditor(CSystemContext sysContext, UAManagement.Server.ServerInfo serverInfo, bool bIgnoreErrorsOnExport)
        {
            _sysContext = sysContext;
            _serverInfo = serverInfo;
            _bIgnoreErrorsOnExport = bIgnoreErrorsOnExport;

            // If the fetch fails, a warning has already been shown, and the constructor returns
            // before InitializeComponent, so the window has no controls. If the server is
            // unreachable, RefreshDataSource throws and construction fails with that exception.
            if (!RefreshDataSource()) 
            {
                return;
            }
            
            // InitializeComponent must run before any access to lvTemplates, txtFilter or the
            // buttons, because those fields are assigned here.
            InitializeComponent();
            if (lvTemplates.Items.Count == 0)
            {
                // With no rows, delete, edit and use stay disabled, because no selection will ever
                // raise SelectionChanged to enable them.
                ChangeEditButtonState(false);
            }
            else
            {
                // Selecting the first row raises lvTemplates_SelectionChanged, which enables the
                // buttons for that template.
                lvTemplates.SelectedIndex = 0;
            }
            _sorter = new GridViewColumnSorter(lvTemplates);
            // Default sorting is deferred until the window has loaded.
            this.Loaded += new RoutedEventHandler(WFTemplateEditor_Loaded);
            this.txtFilter.Focus();
            
        }
        /// <summary>
        /// Filtert das angezeigte Ergebnis nach Name und Beschreibung
        /// </summary>
        private void ApplyFilterToView()
        {
            // Builds a new list, so that assigning it to ItemsSource never exposes _templates
            // itself to the view.
            List<WorkflowDataTemplate> listSearchResult = new List<WorkflowDataTemplate>();
            // An empty or whitespace filter shows every template.
            if (string.IsNullOrWhiteSpace(txtFilter.Text))
            {
                listSearchResult.AddRange(_templates.ToArray());
            }
            else
            {
                // Matching is case-insensitive because both sides are upper-cased, and it searches
                // both Name and Description. For example, the filter "rech" matches a template
                // named "Rechnung".
                listSearchResult = _templates.Where(c => c.Name.ToUpper().Contains(this.txtFilter.Text.ToUpper()) || c.Description.ToUpper().Contains(this.txtFilter.Text.ToUpper())).ToList();
            }
            this.lvTemplates.ItemsSource = listSearchResult;
            // A non-empty result selects the first row, and SelectionChanged then sets the
            // buttons. An empty result raises no selection event, so the buttons are updated
            // directly.
            if (this.lvTemplates.Items.Count > 0)
            {
                this.lvTemplates.SelectedIndex = 0;
            }
            else
            {
                this.CheckEditButtonStates();
            }
        }

        /// <summary>
        /// Holt die einegtragenen Datentemplates aus der Datenbank
        /// </summary>
        private bool RefreshDataSource()
        {
            // Three outcomes: unreachable throws, a failing fetch shows a warning and returns
            // false, and a successful fetch stores both the service in _uas and the list in
            // _templates and returns true.
            if (Dralalio.WorkflowManager.CheckWorkflowService(_serverInfo))
            {
                _uas = Dralalio.WorkflowManager.GetApproveService(_serverInfo);
                try
                {
                    _templates = _uas.WFD_GetDataTemplates().ToList();
                }
                catch (Exception)
                {
                    // Any exception from the fetch is turned into this warning and a false result.
                    // The exception itself is discarded.
                    MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }
            }
            else
            {
                throw new Exception("TORDALIO WorkflowServer nicht erreichbar");
            }
            return true;
        }

        void WFTemplateEditor_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs once the window is shown, after the constructor has created _sorter.
            _sorter.SetDefaultSorting();
        }
        
        private void GridViewColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader headerClicked = sender as GridViewColumnHeader;
            // The clicked header is passed to the sorter, which decides the column and the
            // direction.
            _sorter.SortColumn(headerClicked);
        }

        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            // The dialog receives the existing templates and the server info. The window is
            // disabled while the dialog is open, and each exit path below enables it again.
            DataDesignerCtrl.AddTemplate dlgTemplateProps = new DataDesignerCtrl.AddTemplate(_templates.ToArray(), _serverInfo);
            this.IsEnabled = false;
            dlgTemplateProps.Owner = this;
            dlgTemplateProps.ShowDialog();

            // Anything other than acceptance, such as Cancel or closing the dialog, leaves the
            // list unchanged.
            if (!dlgTemplateProps.IsAccepted)
            {
                this.IsEnabled = true;
                return;
            }
            if (Dralalio.WorkflowManager.CheckWorkflowService(_serverInfo))
            {
                var service = Dralalio.WorkflowManager.GetApproveService(_serverInfo);
                try
                {
                    // The list is fetched again so that it includes the template the dialog just
                    // created.
                    _templates = service.WFD_GetDataTemplates().ToList();
                }
                catch (Exception)
                {
                    this.IsEnabled = true;
                    System.Windows.MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                lvTemplates.ItemsSource = _templates;
                CheckEditButtonStates();
                // The new template is found again by Guid, because the dialog's own object is not
                // the instance held in the refreshed list.
                var newTemplate = lvTemplates.ItemsSource.Cast<WorkflowDataTemplate>().Where(c => c.Guid == dlgTemplateProps.DataTemplate.Guid).FirstOrDefault();

                lvTemplates.SelectedItem = newTemplate;
                lvTemplates.Focus();
                lvTemplates.Items.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
                this.IsEnabled = true;
                // This replaces ItemsSource with the filtered copy and selects its first row, so
                // the selection made just above does not persist.
                ApplyFilterToView();

                // The server is asked to update its data for the new template only after the list
                // is shown. On failure, only a warning appears, and the template stays in the
                // list.
                if (!service.WFD_TemplateBuilderUpdateDataTemplate(dlgTemplateProps.DataTemplate.Guid))
                {
                    System.Windows.MessageBox.Show("Fehler beim aktualisieren der Datentemplate.\n", "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }
            else
            {
                this.IsEnabled = true;
                System.Windows.MessageBox.Show("Der TORDALIO WorkflowServer ist nicht erreichbar.\n", "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            return;
        }

        /// <summary>
        /// When the selected template is already used by a workflow, this handler can copy it on
        /// the server first and then open the field designer on the copy. Otherwise it opens the
        /// designer on the selected template itself.
        /// </summary>
        private void btnEditTemplate_Click(object sender, RoutedEventArgs e)
        {
            if (this.lvTemplates.SelectedItem != null)
            {
                var template = (WorkflowDataTemplate)this.lvTemplates.SelectedItem;

                
                if (template.IsUsedByWorkflow)
                {
                    var sresult = MessageBox.Show("Diese Template wird bereits verwendet.\n\nMöchten Sie eine Kopie der " +
                          "Template bearbeiten ?", "Template", MessageBoxButton.YesNo);
                    // Answering No aborts the handler entirely, so a template in use is never
                    // opened for direct editing here.
                    if (sresult == MessageBoxResult.Yes)
                    {
                        IApproveService service = null;
                        if (Dralalio.WorkflowManager.CheckWorkflowService(_serverInfo))
                        {
                            service = Dralalio.WorkflowManager.GetApproveService(_serverInfo);
                            try
                            {
                                // This overload receives null as its first argument. Its result is
                                // used only for the Guid of the new template.
                                DataDesignerCtrl.AddTemplate dlgTemplateProps = new DataDesignerCtrl.AddTemplate(null, _templates.ToArray(), _serverInfo);
                                dlgTemplateProps.Owner = this;
                                dlgTemplateProps.ShowDialog();
                                if (dlgTemplateProps.IsAccepted)
                                {
                                    try
                                    {
                                        // The server copies the source template into the template
                                        // that the dialog just created and returns the copy. A
                                        // null return is treated as failure just below.
                                        template = service.WFD_DataTemplate_Copy(template.Guid, dlgTemplateProps.DataTemplate.Guid);
                                    }
                                    catch (Exception)
                                    {
                                        MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                                        return;
                                    }
                                    
                                    if (template == null)
                                    {
                                        MessageBox.Show("Es ist ein Fehler beim kopieren der Template aufgetreten", "Template kopieren", MessageBoxButton.OK);
                                        return;
                                    }

                                    _templates = service.WFD_GetDataTemplates().ToList();
                                    
                                    this.lvTemplates.ItemsSource = _templates;
                                    // The lambda captures the variable template, but
                                    // FirstOrDefault evaluates it before the assignment, so the
                                    // search uses the copy's Guid against the refreshed list.
                                    template = lvTemplates.ItemsSource.Cast<WorkflowDataTemplate>().Where(c => c.Guid == template.Guid).FirstOrDefault();
                                    CheckEditButtonStates();
                                }
                                else
                                    return;
                            }
                            catch (Exception)
                            {
                                MessageBox.Show("Fehler beim kopieren der Template", "Template kopieren", MessageBoxButton.OK);
                                return;
                            }
                            
                        }
                        else
                        {
                            MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }

                    }
                    else
                        return;

                }
                // The designer receives false here, while btnPropertys_Click passes true. A
                // constructor failure is reported as the server being unreachable.
                DataDesignerCtrl.TemplateDataFieldDesigner dlgFieldDesinger = null;
                try
                {
                    dlgFieldDesinger = new DataDesignerCtrl.TemplateDataFieldDesigner(_sysContext, template, _serverInfo, false);
                }
                catch (Exception)
                {
                    MessageBox.Show("Der TORDALIO WorkflowServer ist nicht erreichbar", "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                dlgFieldDesinger.Owner = this;
                dlgFieldDesinger.ShowDialog();

                // After the designer closes, the view is redrawn, and the edited template is
                // selected again by Guid. If the active filter hides it, the current selection
                // stays.
                this.lvTemplates.Items.Refresh();
                var cmpTemplate = this.lvTemplates.ItemsSource.Cast<WorkflowDataTemplate>().Where(c => c.Guid == template.Guid).FirstOrDefault();
                if (cmpTemplate != null)
                {
                    this.lvTemplates.SelectedItem = cmpTemplate;
                }
                this.lvTemplates.Focus();
                this.lvTemplates.Items.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
                if (this.lvTemplates.Items.Count == 0)
                {
                    ChangeEditButtonState(false);
                }
            }
            else
                return;

        }

        /// <summary>
        /// Same flow as btnEditTemplate_Click, except that the copy is built on the client: a new
        /// template comes from the dialog, and every field of the original is inserted into it by
        /// field Guid.
        /// </summary>
        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            if (this.lvTemplates.SelectedItem != null)
            {
                var template = (WorkflowDataTemplate)this.lvTemplates.SelectedItem;


                if (template.IsUsedByWorkflow)
                {
                    var sresult = MessageBox.Show("Diese Template wird bereits verwendet.\n\nMöchten Sie eine Kopie der " +
                          "Template bearbeiten ?", "Template", MessageBoxButton.YesNo);
                    if (sresult == MessageBoxResult.Yes)
                    {
                        IApproveService service = null;
                        if (Dralalio.WorkflowManager.CheckWorkflowService(_serverInfo))
                        {
                            service = Dralalio.WorkflowManager.GetApproveService(_serverInfo);
                            try
                            {
                                // When the service reports that this template already exists, the
                                // copy is refused before the dialog opens.
                                if (service.WFD_DataTemplateExists("").Result)
                                {
                                    MessageBox.Show("Es existiert bereits eine Template mit diesem namen, Bitte wählen Sie einen anderen Template-Namen.", "Template anlegen", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                    return;
                                }

                                DataDesignerCtrl.AddTemplate dlgTemplateProps = new DataDesignerCtrl.AddTemplate(null, _templates.ToArray(), _serverInfo);
                                // The window is disabled only while the name dialog is open.
                                this.IsEnabled = false;
                                dlgTemplateProps.Owner = this;
                                dlgTemplateProps.ShowDialog();
                                this.IsEnabled = true;

                                if (dlgTemplateProps.IsAccepted)
                                {
                                    // Each field is inserted separately. An exception partway
                                    // through leaves the fields inserted so far, and the catch
                                    // below reports it as the server being unavailable.
                                    foreach (var item in template.DataFields)
                                    {
                                        service.WFD_DataTemplate_InsertField(dlgTemplateProps.DataTemplate.Guid, item.Guid);
                                    }
                                    // The new template is fetched again so that the designer
                                    // receives it together with its inserted fields. The cached
                                    // _templates list and the list view are not refreshed here.
                                    template = service.WFD_GetDataTemplates().FirstOrDefault(c => c.Guid == dlgTemplateProps.DataTemplate.Guid);
                                }
                                else
                                    return;

                                
                            }
                            catch (Exception)
                            {
                                MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                                return;
                            }

                        }
                        else
                        {
                            MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }

                    }
                    else
                        return;

                }
                // If the copy branch ran, template refers to the copy here, found again by its Guid
                // after the fields were inserted.
                DataDesignerCtrl.TemplateDataFieldDesigner dlgFieldDesinger = null;
                try
                {
                    dlgFieldDesinger = new DataDesignerCtrl.TemplateDataFieldDesigner(_sysContext, template, _serverInfo, false);
                }
                catch (Exception)
                {
                    MessageBox.Show("Der TORDALIO WorkflowServer ist nicht erreichbar", "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                // The list view gets focus before the modal designer opens.
                this.lvTemplates.Focus();
                dlgFieldDesinger.Owner = this;
                dlgFieldDesinger.ShowDialog();
            }
        }

        /// <summary>
        /// Deletes the selection without asking and uses the service held in _uas. An unreachable
        /// server or a failed delete is ignored without a message.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (this.lvTemplates.SelectedItem != null)
            {
                WorkflowDataTemplate template = this.lvTemplates.SelectedItem as WorkflowDataTemplate;
                if (Dralalio.WorkflowManager.CheckWorkflowService(_serverInfo))
                {
                    if (_uas.WFD_DataTemplate_Delete(template.Guid) == Dralalio.ApproveService.CWFDataTemplate.Result.OK)
                    {
                        // The list is fetched again after the delete. If the server still returns
                        // the deleted template, it is removed locally. Find returns null when it
                        // is absent, and removing null simply returns false.
                        _templates = _uas.WFD_GetDataTemplates().ToList();
                        WorkflowDataTemplate dlTemplate = _templates.Find(delegate(WorkflowDataTemplate p) { return template.Guid.Equals(p.Guid); });
                        _templates.Remove(dlTemplate);
                    }
                }

            }
            // These steps run even when nothing was selected, so the view is always redrawn and
            // the selection reset.
            this.lvTemplates.Items.Refresh();
            if (this.lvTemplates.Items.Count == 0)
            {
                ChangeEditButtonState(false);
            }
            UpdateListSelection();
        }

        /// <summary>
        /// Setting the index to -1 before 0 makes sure SelectionChanged fires even if row 0 was
        /// already selected, so the button states are recomputed for the current first row.
        /// </summary>
        private void UpdateListSelection()
        {
            if (this.lvTemplates.Items.Count == 0)
            {
                // An empty list gets no selection, so the selection handler never runs for it.
                this.lvTemplates.SelectedIndex = -1;
                return;
            }
            this.lvTemplates.SelectedIndex = -1;
            this.lvTemplates.SelectedIndex = 0;
        }

        /// <summary>
        /// Covers delete, edit and use together. The edit-template button is not included.
        /// </summary>
        private void ChangeEditButtonState(bool bState)
        {
            this.btnDelete.IsEnabled = bState;
            this.btnEdit.IsEnabled = bState;
            this.btnUseTemplate.IsEnabled = bState;
        }
        private void CheckEditButtonStates()
        {
            // At least one row enables all three buttons, and an empty view disables them.
            if (this.lvTemplates.Items.Count > 0)
            {
                this.ChangeEditButtonState(true);
            }
            else
            {
                this.ChangeEditButtonState(false);
            }
        }

        private void btnUseTemplate_Click(object sender, RoutedEventArgs e)
        {
            UseSelectedTemplate();
        }

        /// <summary>
        /// Does nothing without a selection. Otherwise it writes the template to the console,
        /// closes the window, and only then raises LoadTemplate with the Guid, name and XAML, so
        /// handlers run after the window has closed.
        /// </summary>
        private void UseSelectedTemplate()
        {
            if (this.lvTemplates.SelectedItem != null)
            {
                var template = (WorkflowDataTemplate)this.lvTemplates.SelectedItem;
                System.Console.WriteLine(string.Format("Name : {0}\nDescription : {1}\nXAML : {2}", template.Name, template.Description, template.XAML));
                this.Close();
                OnLoadTemplate(this, new TemplateEventArgs(template.Guid, template.Name, template.XAML));
            }
            else
                return;
        }


        private void lvTemplates_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            UseSelectedTemplate();
        }

        /// <summary>
        /// A cleared selection leaves the buttons as they were. Templates used by a workflow and
        /// the template named "BlankTemplate" cannot be deleted. In that branch the edit button
        /// keeps its previous state.
        /// </summary>
        private void lvTemplates_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.lvTemplates.SelectedItem != null)
            {
                var template = (WorkflowDataTemplate)this.lvTemplates.SelectedItem;
                if (template.IsUsedByWorkflow == true || template.Name.Equals("BlankTemplate"))
                {
                    this.btnDelete.IsEnabled = false;
                }
                else
                {
                    this.btnEdit.IsEnabled = true;
                    this.btnDelete.IsEnabled = true;
                }
                this.btnUseTemplate.IsEnabled = true;
            }
        }

        /// <summary>
        /// The confirming delete: it asks with OK/Cancel first, and does nothing if the server is
        /// unreachable or the user cancels.
        /// </summary>
        private void btnDelete_Click_1(object sender, RoutedEventArgs e)
        {
            if (this.lvTemplates.SelectedItem != null)
            {
                WorkflowDataTemplate template = this.lvTemplates.SelectedItem as WorkflowDataTemplate;
                if (Dralalio.WorkflowManager.CheckWorkflowService(_serverInfo))
                {
                    if (MessageBox.Show(string.Format("Soll die Template {0} wirklich gelöscht werden ?", template.Name), "Template löschen", MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Question) == MessageBoxResult.OK)
                    {
                        // A result other than OK leaves _templates unchanged, but the view is
                        // still rebuilt below.
                        if (_uas.WFD_DataTemplate_Delete(template.Guid) == Dralalio.ApproveService.CWFDataTemplate.Result.OK)
                        {
                            _templates = _uas.WFD_GetDataTemplates().ToList();
                            WorkflowDataTemplate dlTemplate = _templates.Find(delegate(WorkflowDataTemplate p) { return template.Guid.Equals(p.Guid); });
                            _templates.Remove(dlTemplate);
                        }
                        // ItemsSource is set to _templates, and ApplyFilterToView then replaces it
                        // with the filtered copy and selects the first row. UpdateListSelection
                        // runs afterwards to force SelectionChanged.
                        this.lvTemplates.ItemsSource = _templates;
                        this.lvTemplates.Items.Refresh();
                        this.ApplyFilterToView();
                        UpdateListSelection();
                    }
                }

            }
        }

        private void lvTemplates_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // The key is marked handled so the Return press goes no further than this handler,
                // and the selected template is used as on a double-click.
                e.Handled = true;
                UseSelectedTemplate();
            }

            
        }

        /// <summary>
        /// Opens the field designer for the selection with true as its last argument. The try block
        /// covers only the cast and the construction, and any exception is reported as the server
        /// being unreachable.
        /// </summary>
        private void btnPropertys_Click(object sender, RoutedEventArgs e)
        {
            DataDesignerCtrl.TemplateDataFieldDesigner dlgFieldDesinger = null;
            try
            {
                WorkflowDataTemplate template = (WorkflowDataTemplate)this.lvTemplates.SelectedItem;
                dlgFieldDesinger = new DataDesignerCtrl.TemplateDataFieldDesigner(_sysContext, template, _serverInfo, true);
            }
            catch (Exception)
            {
                MessageBox.Show("Der TORDALIO WorkflowServer ist nicht erreichbar", "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            dlgFieldDesinger.Owner = this;
            dlgFieldDesinger.ShowDialog();
        }

        private void btnExportTemplate_Click(object sender, RoutedEventArgs e)
        {
            if (this.lvTemplates.SelectedItem != null)
            {
                WorkflowDataTemplate template = this.lvTemplates.SelectedItem as WorkflowDataTemplate;
                if (Dralalio.WorkflowManager.CheckWorkflowService(_serverInfo))
                {
                    // The braces below are a plain block, not an object initializer. The
                    // properties are set after construction: the template to export and the
                    // ignore-errors flag from the constructor.
                    var reqPackageInfo = new ExportTemplatePackageRequest();
                    {
                        reqPackageInfo.DataTemplate = template;
                        reqPackageInfo.bIgnoreErrors = _bIgnoreErrorsOnExport;
                    };
                    // The field _uas is replaced by a freshly obtained service, and later deletes
                    // will use this instance.
                    _uas = Dralalio.WorkflowManager.GetApproveService(_serverInfo);
                    Dralalio.Workflow.Designer.ImportExport.ExportProgress progress = new Dralalio.Workflow.Designer.ImportExport.ExportProgress(_uas, reqPackageInfo);
                    progress.Owner = this;
                    // ShowDialog returns a nullable bool, and only true continues to the result.
                    if (progress.ShowDialog().Value)
                    {
                        TemplatePackageInfo packageInfo = progress.TemplatePackageInfoResult;
                        // Ordering by a bool puts false first, so every entry whose type is not
                        // Info comes before the Info entries. The ordering is evaluated lazily
                        // when it is enumerated.
                        var workflowInfos = packageInfo.WorkflowInfo.OrderBy(c => c.EntryTyp == EntryType.Info);
                        if (packageInfo.WorkflowInfo.Length > 0)
                        {
                            List<string> listInfoMessages = new List<string>();
                            foreach (var item in workflowInfos)
                            {
                                listInfoMessages.Add(string.Format("{0}\n\t{1}", item.WorkflowName, string.Join("\n\t", item.Message)));
                            }
                            // The details dialog receives the total workflow count, the error
                            // count and the raw info array. Unless it returns true, the export
                            // stops here and nothing is saved.
                            Dralalio.Workflow.Designer.ImportExport.ImportExportDetails dlgInfo = new Dralalio.Workflow.Designer.ImportExport.ImportExportDetails(packageInfo.WorkflowCount, packageInfo.WorkflowErrorCount, packageInfo.WorkflowInfo);
                            dlgInfo.Owner = this;
                            var result = dlgInfo.ShowDialog();
                            if (!result.Value)
                            {
                                return;
                            }
                        }
                        
                        {
                            // The error kind is nullable. When it has no value, no message is
                            // shown and no file is written.
                            if (packageInfo.Error.PackageInfoError != null)
                            {
                                switch (packageInfo.Error.PackageInfoError.Value)
                                {
                                    case ExportPackageInfoError.NONE:
                                        SaveFileDialog dlgSave = new SaveFileDialog();
                                        dlgSave.DefaultExt = ".uddwf";
                                        dlgSave.Filter = "Workflow Austauschformat (.uddwf)|*.uddwf";
                                        var sdlResult = dlgSave.ShowDialog(this);
                                        // GetValueOrDefault treats null as false, so both Cancel
                                        // and closing the dialog abort the save.
                                        if (sdlResult.GetValueOrDefault() == false)
                                        {
                                            return;
                                        }
                                        // FileMode.Create overwrites an existing file at the
                                        // chosen path.
                                        using (var fileStream = new System.IO.FileStream(dlgSave.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                                        {
                                            int bufferSize = 61440;
                                            byte[] buffer = new byte[bufferSize];
                                            while (true)
                                            {
                                                // The package stream is copied in chunks. Read may
                                                // return fewer bytes than the buffer holds, so only
                                                // the bytes read are written, and a result of 0
                                                // marks the end of the stream.
                                                int read = packageInfo.FileByteStream.Read(buffer, 0, bufferSize);
                                                if (read == 0)
                                                    break;

                                                fileStream.Write(buffer, 0, read);
                                            }
                                            fileStream.Close();
                                            MessageBox.Show(string.Format("Template/Workflowpaket \"{0}\" wurde erfolgreich gespeichert.", dlgSave.FileName), "Workflow-Export", MessageBoxButton.OK, MessageBoxImage.Information);
                                        }
                                        break;
                                    // Each remaining error kind shows its own message, and most
                                    // append the server's ErrorMessage. An error kind not listed
                                    // here shows nothing.
                                    case ExportPackageInfoError.COPY_TEMPLATE:
                                        MessageBox.Show(string.Format("Fehler beim kopieren der Template.\n\nDetails :\n{0}.", packageInfo.Error.ErrorMessage), "Workflow-Export", MessageBoxButton.OK, MessageBoxImage.Error);
                                        break;
                                    case ExportPackageInfoError.COPY_WORKFLOW:
                                        MessageBox.Show(string.Format("Fehler beim kopieren des Workflows.\n\nDetails :\n{0}.", packageInfo.Error.ErrorMessage), "Workflow-Export", MessageBoxButton.OK, MessageBoxImage.Error);
                                        break;
                                    case ExportPackageInfoError.CREATE_TMDIR:
                                        MessageBox.Show(string.Format("Fehler beim erstellen des Aufbereitungsordners.\n\nDetails :\n{0}.", packageInfo.Error.ErrorMessage), "Workflow-Export", MessageBoxButton.OK, MessageBoxImage.Error);
                                        break;
                                    case ExportPackageInfoError.NO_GROUPS:
                                        MessageBox.Show(string.Format("Keine GruppenAblagen vorhanden.\n\nDetails :\n{0}.", packageInfo.Error.ErrorMessage), "Workflow-Export", MessageBoxButton.OK, MessageBoxImage.Error);
                                        break;
                                    case ExportPackageInfoError.NOT_SUPPORTED:
                                        MessageBox.Show(string.Format("Dies wird zur Zeit nicht unterstützt.\n\nDetails :\n{0}.", packageInfo.Error.ErrorMessage), "Workflow-Export", MessageBoxButton.OK, MessageBoxImage.Error);
                                        break;
                                    case ExportPackageInfoError.NO_FIELDS:
                                        MessageBox.Show(string.Format("Die Template enthält keine Felder."), "Workflow-Export", MessageBoxButton.OK, MessageBoxImage.Error);
                                        break;
                                    case ExportPackageInfoError.CREATE_EXPORT_XML:
                                        MessageBox.Show(string.Format("Fehler beim erstellen der Export-XML.\n\nDetails :\n{0}.", packageInfo.Error.ErrorMessage), "Workflow-Export", MessageBoxButton.OK, MessageBoxImage.Error);
                                        break;
                                    case ExportPackageInfoError.PACKAGE_CREATION:
                                        MessageBox.Show(string.Format("Fehler beim erstellen des Export-Pakets.\n\nDetails :\n{0}.", packageInfo.Error.ErrorMessage), "Workflow-Export", MessageBoxButton.OK, MessageBoxImage.Error);
                                        break;
                                    case ExportPackageInfoError.TEMPLATE_DATA:
                                        MessageBox.Show(string.Format("Fehler beim ermitteln der Templatedaten."), "Workflow-Export", MessageBoxButton.OK, MessageBoxImage.Error);
                                        break;
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// The filter is reapplied on every key release. Each time it rebuilds the view and selects
        /// the first match.
        /// </summary>
        private void txtFilter_KeyUp(object sender, KeyEventArgs e)
        {
            ApplyFilterToView();
        }

    }
}
