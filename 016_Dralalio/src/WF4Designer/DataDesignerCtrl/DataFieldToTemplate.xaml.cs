/*
 * A dialog that lets the user add global workflow data fields to one data template through the
 * approve service. The constructor checks that the service is reachable. It then loads all global
 * fields and the template's current fields. FieldCollection gives the global fields the template
 * lacks. btnAdd_Click inserts each selected field and reports the ones that failed. It then
 * reloads the template's fields, rebinds the list and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Dralalio;
using Dralalio.Context;
using Dralalio.ApproveService;
using WfResources = Dralalio.Workflow.Designer.Properties.Resources;
using UAManagement.Server;

namespace WF4Designer.DataDesignerCtrl
{
    /// <summary>
    /// Interaction logic for DataFieldToTemplate.xaml
    /// </summary>
    public partial class DataFieldToTemplate : Window
    {
        /// <summary>
        /// Every global data field from the service; stays null when the service check fails.
        /// </summary>
        private WorkflowDataField[] _wfdataFields;
        private readonly CSystemContext _sysContext;
        private WorkflowDataTemplate _template;
        private WorkflowDataField[] _templateDataFields;
        private readonly ServerInfo _serverInfo;
        private IApproveService _uas = null;

        /// <summary>
        /// Gibt die Sammlung tauglicher Datenfelder zurück, betroffen sind alle Datenfelder, die nicht im aktuellen Datentemplate sind.
        /// </summary>
        public IEnumerable<WorkflowDataField> FieldCollection
        {
            get
            {
                // The query is lazy, so it is evaluated again each time it is enumerated and
                // always uses the current _templateDataFields. A global field is kept only if its
                // Guid is absent from the template's field Guids. Example: global A, B, C with
                // template holding B yields A and C.
                return _wfdataFields.Where(c => !
                    _templateDataFields.Select(o => o.Guid).Contains(c.Guid)); 
            }  
        }


        /// <summary>
        /// Konstruktor
        /// </summary>
        public DataFieldToTemplate(CSystemContext sysContext, WorkflowDataTemplate template, ServerInfo serverInfo)
        {
            _sysContext = sysContext;
            _serverInfo = serverInfo;
            _template = template;

            // Field data is loaded only when the service check passes.
            if (WorkflowManager.CheckWorkflowService(_serverInfo))
            {
                _uas = WorkflowManager.GetApproveService(_serverInfo);
                _wfdataFields = _uas.WFD_GetGlobalDataFields();

                try
                {
                    // This load has its own try, so if it throws, the warning is shown and the
                    // constructor returns at once, skipping everything below.
                    _templateDataFields = _uas.WFD_DataTemplate_GetDataFields(_template.Guid);
                }
                catch (Exception)
                {
                    MessageBox.Show(WfResources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }

            else
            {
                // An unreachable service shows the warning, but construction still continues
                // without any field data.
                MessageBox.Show(WfResources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            InitializeComponent();

            // If no global field has a non-empty Alias, the second grid column is hidden by
            // setting its width to 0. A null Alias still counts as non-empty here.
            if (_wfdataFields != null && _wfdataFields.Where(c => c.Alias != String.Empty).ToArray().Length == 0)
            {
                var gridView = lvFields.View as GridView;
                if (gridView != null) 
                    gridView.Columns[1].Width = 0;
            }
            lvFields.Focus();

            // Add stays disabled when there is nothing to choose.
            if(lvFields.Items.Count == 0)
                 btnAdd.IsEnabled = false;
        }

        /// <summary>
        /// übernomme Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // The service is checked and fetched again on every click instead of reusing the
            // constructor's instance.
            if (WorkflowManager.CheckWorkflowService(_serverInfo))
            {
                _uas = WorkflowManager.GetApproveService(_serverInfo);
            }

            else
            {
                MessageBox.Show(WfResources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            var failedFields = new List<string>();

            // Fields are inserted one at a time. Any result other than 0x200 records the field's
            // name. An exception aborts the loop, and fields inserted before it stay in the
            // template.
            foreach (WorkflowDataField field in lvFields.SelectedItems)
            {
                try
                {
                    if ((int)_uas.WFD_DataTemplate_InsertField(_template.Guid, field.Guid) != 0x200)
                    {
                        failedFields.Add(field.Name);
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show(WfResources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }

            if (failedFields.Count > 0)
            {
                // The failed field names are listed one per line.
                MessageBox.Show("Folgende Felder konnten nicht hinzugefügt werden : \n" + string.Join("\n",failedFields), "Felder", MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            // The template's fields are reloaded so FieldCollection leaves out the fields just
            // added before the list is rebound and sorted by Name.
            _uas = WorkflowManager.GetApproveService(_serverInfo);
            try
            {
                _templateDataFields = _uas.WFD_DataTemplate_GetDataFields(_template.Guid);
            }
            catch (Exception)
            {
                MessageBox.Show(WfResources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            lvFields.ItemsSource = FieldCollection;
            lvFields.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("Name", System.ComponentModel.ListSortDirection.Ascending ));
            Close();
        }
    }
}
