/*
 * Imports a workflow package from a local file and shows progress while it runs. The constructor
 * starts a BackgroundWorker that opens the file and attaches the stream to the request object. The
 * worker then calls the service and keeps the result. Progress messages are shown as status text,
 * and the final state closes the window through DialogResult. Callers read ImportWorflowResult
 * afterwards.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Dralalio.ApproveService;

namespace Dralalio.Workflow.Designer.ImportExport
{
    /// <summary>
    /// Interaction logic for ImportProgress.xaml
    /// </summary>
    public partial class ImportProgress : Window
    {
        private IApproveService _uas = null;

        private string _sFileName = string.Empty;
        private ImportWorkflowPackageInfo _ufi = null;
        private ImportWorkflowResult _importWorflowResult = null;
        
        /// <summary>
        /// Stays null unless the service call returned. It should be read only after the dialog has
        /// closed.
        /// </summary>
        public ImportWorkflowResult ImportWorflowResult
        {
            get { return _importWorflowResult; }
        }
        
        public ImportProgress(IApproveService uas, string sFilename, ImportWorkflowPackageInfo ufi)
        {
            _sFileName = sFilename;
            _uas = uas;
            _ufi = ufi;
            InitializeComponent();

            BackgroundWorker worker = new BackgroundWorker() { WorkerReportsProgress = true };
            worker.DoWork += worker_DoWork;
            worker.ProgressChanged += worker_ProgressChanged;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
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
                
                worker.ReportProgress(0, "Übertrage Paket..");
                // The file is opened read-only, and using disposes it once the service call
                // returns. Any read of FileByteStream must therefore finish inside this block.
                using (FileStream fs = new FileStream(_sFileName, FileMode.Open, FileAccess.Read))
                {

                    // The inner catch covers the service call. The outer catch covers opening the
                    // file, for example when the file is missing or locked. Both report "FAILED".
                    try
                    {
                        _ufi.FileByteStream = fs;

                        worker.ReportProgress(0, "Importiere Paket..");
                        _importWorflowResult = _uas.ImportWorkflowPackage(_ufi);
                        // Sent at 0 so it only updates the status text before the closing
                        // "SUCCESS" state.
                        worker.ReportProgress(0, "Import abgeschlossen");
                        worker.ReportProgress(100, "SUCCESS");
                    }
                    catch (Exception ex)
                    {
                        worker.ReportProgress(100, "FAILED");
                    }

                }

            }

            catch (Exception ex)
            {
                worker.ReportProgress(100, "FAILED");
            }
        }

        /// <summary>
        /// The logic matches the export window: "FAILED" or "SUCCESS" at 100 percent sets
        /// DialogResult, and any other message becomes status text.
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
