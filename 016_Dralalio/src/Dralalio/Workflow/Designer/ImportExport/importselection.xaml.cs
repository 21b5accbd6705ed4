/*
 * Dialog that lists pool workflows as checkboxes so the user can pick which ones to import, and
 * that chooses whether the imported template is built new or appended to an existing equal one.
 * The constructor wraps each WFPoolItemInfo in an unchecked CheckBoxData, binds the items to
 * lbWorkflows and hooks each item's PropertyChanged, so that datas_PropertyChanged can relabel the
 * OK button and show or hide the append option. On OK the checked ids and the chosen option are
 * copied into fields that callers read through SelectedWFIds and ImportTemplateOption after the
 * dialog closes with DialogResult true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.ObjectModel;
using Dralalio.ApproveService;

namespace Dralalio.Workflow.Designer.ImportExport
{
    using WFPoolItemInfo = Dralalio.ApproveService.WFPoolItemInfo;
    /// <summary>
    /// Interaktionslogik für ImportSelection.xaml
    /// </summary>
    public partial class ImportSelection : Window
    {
        /// <summary>
        /// Created before InitializeComponent and used as the list's ItemsSource, with items in the
        /// same order as the array passed to the constructor.
        /// </summary>
        public ObservableCollection<CheckBoxData> SelectedWorkflows { get; set; }
        private bool _bTemplateExistsAndEqual;
        /// <summary>
        /// Returns a new array of the ids collected by the last OK click, and an empty array until
        /// then.
        /// </summary>
        public string[] SelectedWFIds { get { return selectedWfs.ToArray(); } }
        private List<string> selectedWfs = new List<string>();

        public ImportSelection(WFPoolItemInfo[] sWorkflows, bool bTemplateExistsAndEqual, string sNewTemplateName)
        {
            SelectedWorkflows = new ObservableCollection<CheckBoxData>();

            InitializeComponent();

            // Append starts out not visible in both branches and is only shown later, once a
            // workflow is checked and the template exists and is equal.
            rbAppend.Visibility = Visibility.Collapsed;
            _bTemplateExistsAndEqual = bTemplateExistsAndEqual;
            if(bTemplateExistsAndEqual)
            {
                tbExists.Visibility = Visibility.Visible;
                lblTemplateName.Content = sNewTemplateName;
            }
            else
            {
                tbExists.Visibility = Visibility.Collapsed;
                // Without a matching existing template the default becomes BUILD_NEW, and it stays
                // the result if stpOptions is not visible when OK is clicked.
                _ImportTemplateOption = ImportWorkflowTemplateOption.BUILD_NEW;
                rbAppend.Visibility = Visibility.Hidden;
                lblTemplateName.Content = sNewTemplateName;
            }

            SelectedWorkflows.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(SelectedWorkflows_CollectionChanged);

            foreach (WFPoolItemInfo info in sWorkflows)
            {
                CheckBoxData wf = new CheckBoxData()
                {
                    IsChecked = false,
                    Name = info.WFNAME,
                    WFId = info.SYS_ID
                };
                wf.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(datas_PropertyChanged);

                SelectedWorkflows.Add(wf);
            }

            lbWorkflows.ItemsSource = SelectedWorkflows;
        }

        void datas_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            CheckBoxData[] arr = SelectedWorkflows.Where(c => c.IsChecked).ToArray();
            // With no workflow checked only the template is imported, so the append choice is
            // collapsed and a selected append falls back to new template.
            if (arr != null && arr.Length == 0)
            {
                btnOK.Content = "Template importieren";
                rbAppend.Visibility = Visibility.Collapsed;
                if (rbAppend.IsChecked.Value)
                    rbNewTemplate.IsChecked = true;
            }
            else
            {
                btnOK.Content = "Workflows importieren";
                if (_bTemplateExistsAndEqual)
                    rbAppend.Visibility = Visibility.Visible;
            }
        }

        void SelectedWorkflows_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
        }

        public ImportWorkflowTemplateOption ImportTemplateOption { get { return _ImportTemplateOption; } }
        private ImportWorkflowTemplateOption _ImportTemplateOption = ImportWorkflowTemplateOption.NONE;

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            selectedWfs.Clear();
            foreach (CheckBoxData wf in this.SelectedWorkflows)
            {
                if (wf.IsChecked)
                    selectedWfs.Add(wf.WFId);
            }

            // When the options panel is not visible the option set in the constructor is kept:
            // NONE if the template exists and is equal, BUILD_NEW otherwise.
            if (stpOptions.Visibility == Visibility.Visible)
            {
                if (rbNewTemplate.IsChecked.Value)
                    _ImportTemplateOption = ImportWorkflowTemplateOption.BUILD_NEW;
                else
                    _ImportTemplateOption = ImportWorkflowTemplateOption.APPEND;
            }
            // Setting DialogResult closes a window that was opened with ShowDialog.
            this.DialogResult = true;
        }

        private void btnUmkehren_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in this.SelectedWorkflows)
            {
                // Inverts each checkbox, so items that are checked, unchecked, checked become
                // unchecked, checked, unchecked.
                item.IsChecked = !item.IsChecked;
            }
        }

        private void btnSelectAll_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in this.SelectedWorkflows)
            {
                item.IsChecked = true;
            }
        }
    }
}
