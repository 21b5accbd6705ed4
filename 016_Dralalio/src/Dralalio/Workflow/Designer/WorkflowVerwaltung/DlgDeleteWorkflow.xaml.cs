/*
 * Dialog that asks how a workflow should be deleted. Each button stores its choice and closes the
 * window. The caller reads DeleteOption once the window has closed.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Dralalio.Workflow.Designer.WorkflowVerwaltung
{
    /// <summary>
    /// Interaktionslogik für DlgDeleteWorkflow.xaml
    /// </summary>
    public partial class DlgDeleteWorkflow : Window
    {
        public enum WorkflowDeleteOption { ALL_VERSIONS, LAST_VERSION, CANCEL }
        
        public WorkflowDeleteOption DeleteOption
        { get { return _DeleteOption; } }
        /// <summary>
        /// Starts as CANCEL, so closing the window without pressing a button counts as cancel.
        /// </summary>
        WorkflowDeleteOption _DeleteOption = WorkflowDeleteOption.CANCEL;
       
        public DlgDeleteWorkflow(string sContent)
        {
            InitializeComponent();
            lblContent.Content = sContent;
            // The dialog's height follows its content, so a longer message makes the window
            // taller.
            this.SizeToContent = System.Windows.SizeToContent.Height;
        }

        private void btnAllVersions_Click(object sender, RoutedEventArgs e)
        {
            _DeleteOption = WorkflowDeleteOption.ALL_VERSIONS;
            this.Close();
        }

        private void btnLastRevision_Click(object sender, RoutedEventArgs e)
        {
            _DeleteOption = WorkflowDeleteOption.LAST_VERSION;
            this.Close();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            _DeleteOption = WorkflowDeleteOption.CANCEL;
            this.Close();
        }
    }
}
