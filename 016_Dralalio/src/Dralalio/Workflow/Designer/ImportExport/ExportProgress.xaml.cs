/*
 * Shows a progress window while an export request runs on a BackgroundWorker started from the
 * constructor. The worker calls the service, stores the returned package in a public field and
 * reports a final state at 100 percent. The UI-thread progress handler turns that state into the
 * window's DialogResult. Callers read TemplatePackageInfoResult once the dialog has closed.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Dralalio.ApproveService;

namespace Dralalio.Workflow.Designer.ImportExport
{
    /// <summary>
    /// Interaction logic for ExportProgress.xaml
    /// </summary>
    public partial class ExportProgress : Window
    {
        /// <summary>
        /// Written on the worker thread. It stays null when the service call throws.
        /// </summary>
        public TemplatePackageInfo TemplatePackageInfoResult = null;

        private IApproveService _uas = null;
        private ExportTemplatePackageRequest _request = null;
        
        public ExportProgress(IApproveService uas, ExportTemplatePackageRequest request)
        {
            _uas = uas;
            _request = request;
            InitializeComponent();

            BackgroundWorker worker = new BackgroundWorker() { WorkerReportsProgress = true };
            worker.DoWork += worker_DoWork;
            worker.ProgressChanged += worker_ProgressChanged;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
            // The worker starts before the window is shown, and ProgressChanged is delivered on
            // the thread that called RunWorkerAsync.
            worker.RunWorkerAsync();
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;

            try
            {
                // Percent 0 with a text state only updates the status line. The sentinel states
                // "SUCCESS" and "FAILED" are only sent with 100.
                worker.ReportProgress(0, "Exportiere Paket..");
                TemplatePackageInfoResult = _uas.GetTemplateExportPackage(_request);
                worker.ReportProgress(100, "SUCCESS");
            }
            catch (Exception ex)
            {
                // Any exception from the service ends in this state. The exception is not passed
                // on, so the caller only sees a false DialogResult.
                worker.ReportProgress(100, "FAILED");
            }
        }

        /// <summary>
        /// Setting DialogResult closes a window opened with ShowDialog. Any message other than the
        /// two sentinels at 100 percent is shown as status text.
        /// </summary>
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 100 && e.UserState.ToString() == "FAILED")
            {
                this.DialogResult = false;
                return;
            }

            if (e.ProgressPercentage == 100 && e.UserState.ToString() == "SUCCESS")
            {
                this.DialogResult = true;

                return;
            }
            this.txtProgress.Text = e.UserState.ToString();
        }
    }
}
