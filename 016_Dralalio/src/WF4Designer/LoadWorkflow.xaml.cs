/*
 * Shows a dialog listing the workflows fetched once from the approve service, lets the user narrow
 * them with a text filter and sort them by column, and records the chosen item when the dialog is
 * confirmed. The constructor loads the full list into wfItems. Each later filter keystroke calls
 * RefreshView, which rebuilds the displayed array from that cached list instead of querying the
 * service again. The sorter is created at the end of the constructor and applies its default sort
 * in Window_Loaded. Accepted and SelectedWorkflow carry the result; SelectedWorkflow is set only
 * when a confirm path finds a selected row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dralalio;
using Dralalio.ApproveService;
using WFPoolItemInfoExt = Dralalio.ApproveService.WFPoolItemInfoExt;
using UAManagement.Server;
using Dralalio.Context;
using Dralalio.Workflow.Designer.Properties;

namespace WF4Designer
{
    /// <summary>
    /// Interaktionslogik für LoadWorkflow.xaml
    /// </summary>
    public partial class LoadWorkflow : Window
    {
        #region fields
        private CSystemContext _sysContext;
        /// <summary>
        /// Full list returned by the service in the constructor; filtering only reads it, so
        /// clearing the filter brings every item back.
        /// </summary>
        private List<WFPoolItemInfoExt> wfItems;
        /// <summary>
        /// Set true only right before a confirm path closes the window with a selected row; Cancel
        /// sets it false.
        /// </summary>
        private bool _bAccepted;
        private WFPoolItemInfoExt _SelectedWorkflow;
        private IApproveService _uas;
        private ServerInfo _servInfo;
        /// <summary>
        /// Created at the end of the constructor; Window_Loaded and the header click handler both
        /// depend on it being non-null.
        /// </summary>
        private GridViewColumnSorter _sorter;
        #endregion

        #region properties
        public bool Accepted
        {
            get { return _bAccepted; }
        }

        public WFPoolItemInfoExt SelectedWorkflow
        {
            get { return _SelectedWorkflow; }
        }

        public List<WFPoolItemInfoExt> Workflows
        {
            get { return wfItems; }
        }
        #endregion

        #region constructor
        public LoadWorkflow(CSystemContext sysContext, ServerInfo servInfo)
        {
            _sysContext = sysContext;
            _servInfo = servInfo;
            InitializeComponent();
            _uas = WorkflowManager.GetApproveService(_servInfo);

            //Alle Workflows abfragen
            wfItems = new List<WFPoolItemInfoExt>();
            // If the service call fails, wfItems stays empty and the constructor goes on, so the
            // dialog opens with an empty list.
            try
            {
                wfItems.AddRange(_uas.WFD_GetAllWorkflows470());
            }
            catch (Exception ex) { }
            RefreshView();

            // Focus goes to the filter box, so typing starts filtering at once through
            // txtFilter_KeyUp.
            txtFilter.Focus();

            _sorter = new GridViewColumnSorter(this.listView1);
        }
        #endregion

        #region public methods

        /// <summary>
        /// Rebuilds the list view's items from the cached wfItems. If the service check fails it
        /// throws, and the exception leaves the constructor or the filter key handler. Errors
        /// inside the try show a message box instead. Select is enabled whenever the filter is
        /// blank, even for an empty list, and otherwise only when at least one item matched.
        /// </summary>
        private void RefreshView()
        {
            if (WorkflowManager.CheckWorkflowService(_servInfo))
            {
                _uas = WorkflowManager.GetApproveService(_servInfo);
                try
                {
                    List<WFPoolItemInfoExt> wfItemsFiltered = new List<WFPoolItemInfoExt>();
                    if (string.IsNullOrWhiteSpace(this.txtFilter.Text))
                    {
                        wfItemsFiltered.AddRange(this.wfItems.ToArray());
                        btnSelect.IsEnabled = true;
                    }
                    else
                    {
                        // Case-insensitive substring match on either the name or the template
                        // name, e.g. filter "inv" keeps a workflow named "Invoice" and one whose
                        // template is "ReInvoice".
                        wfItemsFiltered = this.wfItems.ToArray().Where(c => c.WFNAME.ToUpper().Contains(this.txtFilter.Text.ToUpper()) || c.TEMPLATE_NAME.ToUpper().Contains(this.txtFilter.Text.ToUpper())).ToList();
                        btnSelect.IsEnabled = wfItemsFiltered.Count > 0;
                    }
                    this.listView1.ItemsSource = wfItemsFiltered.ToArray();

                    // Preselecting the first row lets Select confirm at once without clicking a
                    // row.
                    if (this.listView1.Items.Count > 0)
                    {
                        listView1.SelectedIndex = 0;
                    }
                }
                catch (Exception exWfService)
                {
                    System.Windows.MessageBox.Show(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE, "TORDALIO WorkflowServer", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            else
            {
                throw new Exception(Dralalio.Workflow.Designer.Properties.Resources.S_WF_NOT_AVAILABLE);
            }
        }

        /// <summary>
        /// Closes only when a row is selected; otherwise the dialog stays open and Accepted keeps
        /// its value.
        /// </summary>
        private void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            if (SetSelectedItem())
            {
                _bAccepted = true;
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            _bAccepted = false;
            this.Close();
        }

        private void listView1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (SetSelectedItem())
            {
                _bAccepted = true;
                this.Close();
            }
        }

        /// <summary>
        /// Copies the current selection into SelectedWorkflow and reports whether there was one;
        /// all three confirm handlers use it, so they close under the same condition.
        /// </summary>
        private bool SetSelectedItem()
        {
            if (this.listView1.SelectedItem != null)
            {
                _SelectedWorkflow = (WFPoolItemInfoExt)listView1.SelectedItem;
                return true;
            }
            return false;
        }

        private void listView1_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the list confirms the same way as the Select button.
            if (e.Key == Key.Return)
            {
                if (SetSelectedItem())
                {
                    _bAccepted = true;
                    this.Close();
                }
            }
        }
        private void listView1_Click(object sender, RoutedEventArgs args)
        {
        }
        #endregion

        /// <summary>
        /// Each key release, navigation keys included, filters the cached list again.
        /// </summary>
        private void txtFilter_KeyUp(object sender, KeyEventArgs e)
        {
            RefreshView();
        }

        private void GridViewColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            var headerClicked = sender as GridViewColumnHeader;
            _sorter.SortColumn(headerClicked);
        }

        /// <summary>
        /// Sorts by the first column once the window has loaded; SortColumn adds an adorner to the
        /// header, which needs the header to be in the visual tree.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this._sorter.SetDefaultSorting();
        }

   }
}
