// Own code missing from the source: the wait and progress dialogs that BusyIndicator (and 038's
// main view) show while work runs: DlgBusyAction, DlgFuzzyWait, DlgProgressCancelable,
// DlgProgressCancelableThread and the ProgressContex the last one hands back. Written from those
// callers with WinForms: the blocking forms run the work in a BackgroundWorker (its ReportProgress
// text shows in the dialog, Cancel sets CancellationPending) and return when it has ended,
// passing on an exception of the work; the asynchronous forms show the dialog on a thread of its
// own until the returned token is cancelled or disposed.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace common_cs
{
    /// <summary>Small dialog with a text, a progress bar and, where the work may be stopped, a
    /// Cancel button.</summary>
    public class DlgBusyAction : Form
    {
        protected readonly Label lblText = new Label();
        protected readonly ProgressBar progressBar = new ProgressBar();
        protected readonly Button btnCancel = new Button();

        protected DlgBusyAction(string sText, int nWidth, bool bCancelable, bool bMarquee)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            Text = "Bitte warten...";
            Font = new Font("Microsoft Sans Serif", 8.25F);
            int w = nWidth > 0 ? Math.Max(nWidth, 150) : 320;
            ClientSize = new Size(w, bCancelable ? 95 : 62);

            lblText.AutoEllipsis = true;
            lblText.Text = sText ?? "";
            lblText.SetBounds(10, 8, w - 20, 18);
            progressBar.SetBounds(10, 30, w - 20, 20);
            progressBar.Style = bMarquee ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous;
            Controls.Add(lblText);
            Controls.Add(progressBar);
            if (bCancelable)
            {
                btnCancel.Text = "Abbrechen";
                btnCancel.SetBounds(w - 90, 60, 80, 25);
                Controls.Add(btnCancel);
            }
        }

        /// <summary>Shows the text that the work passed with ReportProgress.</summary>
        protected void ShowState(object userState)
        {
            if (userState is string)
                lblText.Text = (string)userState;
        }

        /// <summary>Runs the action while the dialog is shown; returns when it has ended.</summary>
        public static void ShowAndWaitWhileActionRunning(System.Action action, string sActionText)
        {
            using (DlgBusyAction dlg = new DlgBusyAction(sActionText, -1, false, true))
                dlg.RunModal((s, e) => action(), null);
        }

        /// <summary>Runs the handler as a BackgroundWorker's work while the dialog (nWidth wide,
        /// -1 = default width) is shown; returns when it has ended.</summary>
        public static void ShowAndWaitWhileActionRunning(DoWorkEventHandler doWork, int nWidth)
        {
            using (DlgBusyAction dlg = new DlgBusyAction("", nWidth, false, true))
                dlg.RunModal(doWork, null);
        }

        /// <summary>Runs doWork in a BackgroundWorker, shows the dialog until it has completed and
        /// passes on the work's exception.</summary>
        protected void RunModal(DoWorkEventHandler doWork, ProgressChangedEventHandler progress)
        {
            Exception error = null;
            using (BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true })
            {
                worker.DoWork += doWork;
                worker.ProgressChanged += (s, e) =>
                {
                    ShowState(e.UserState);
                    if (progress != null)
                        progress(s, e);
                };
                worker.RunWorkerCompleted += (s, e) =>
                {
                    error = e.Error;
                    DialogResult = DialogResult.OK;
                    Close();
                };
                btnCancel.Click += (s, e) =>
                {
                    btnCancel.Enabled = false;
                    lblText.Text = "Wird abgebrochen...";
                    worker.CancelAsync();
                };
                Shown += (s, e) => worker.RunWorkerAsync();
                ShowDialog();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>Shows a dialog made by createDialog on a thread of its own until the token is
        /// cancelled (or disposed).</summary>
        internal static void ShowOnOwnThread(Func<DlgBusyAction> createDialog, FWCancelToken token)
        {
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                DlgBusyAction dlg = createDialog();
                token.Canceled += (s, e) =>
                {
                    try
                    {
                        if (dlg.IsHandleCreated && !dlg.IsDisposed)
                            dlg.BeginInvoke(new System.Action(dlg.Close));
                    }
                    catch (InvalidOperationException) { }
                };
                dlg.Shown += (s, e) => shown.Set();
                dlg.FormClosed += (s, e) => shown.Set();
                if (!token.Source.IsCancellationRequested)
                    Application.Run(dlg);
                shown.Set();
                dlg.Dispose();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // The caller goes on once the dialog is up, so a short wait is not hidden.
            shown.WaitOne(5000);
        }
    }

    /// <summary>Wait dialog shown while the caller works; it closes when the token it returns is
    /// cancelled or disposed.</summary>
    public static class DlgFuzzyWait
    {
        public static FWCancelToken ShowAsyncWhileNotCancelled(string sActionText)
        {
            FWCancelToken token = new FWCancelToken();
            DlgBusyAction.ShowOnOwnThread(() => new WaitDialog(sActionText, false), token);
            return token;
        }

        internal class WaitDialog : DlgBusyAction
        {
            public WaitDialog(string sText, bool bCancelable) : base(sText, -1, bCancelable, !bCancelable) { }

            public ProgressBar Bar { get { return progressBar; } }
            public Label TextLabel { get { return lblText; } }
            public Button CancelButton_ { get { return btnCancel; } }
        }
    }

    /// <summary>Progress dialog over a BackgroundWorker's work, with a Cancel button.</summary>
    public class DlgProgressCancelable : DlgBusyAction
    {
        /// <summary>Called on each ReportProgress of the work, with the dialog.</summary>
        public delegate void ProgressChangedEventHandlerExt(DlgProgressCancelable dlg, ProgressChangedEventArgs e);

        private readonly int _nMin;
        private readonly int _nMax;

        private DlgProgressCancelable(int nMin, int nMax, int nStep, int nWidth)
            : base("", nWidth, true, false)
        {
            _nMin = Math.Min(nMin, nMax);
            _nMax = Math.Max(nMin, nMax);
            progressBar.Minimum = _nMin;
            progressBar.Maximum = _nMax;
            progressBar.Step = nStep;
        }

        /// <summary>Runs the work and shows its progress: the percentage the work reports is
        /// shown on the range nMin..nMax. Returns when the work has ended.</summary>
        public static void StartDialog(DoWorkEventHandler doWork, int nMin, int nMax, int nStep, int nWidth = -1, ProgressChangedEventHandlerExt progressChangeHandler = null)
        {
            using (DlgProgressCancelable dlg = new DlgProgressCancelable(nMin, nMax, nStep, nWidth))
            {
                dlg.RunModal(doWork, (s, e) =>
                {
                    int pct = Math.Max(0, Math.Min(100, e.ProgressPercentage));
                    dlg.progressBar.Value = dlg._nMin + (int)((long)(dlg._nMax - dlg._nMin) * pct / 100);
                    if (progressChangeHandler != null)
                        progressChangeHandler(dlg, e);
                });
            }
        }
    }

    /// <summary>Progress dialog with a Cancel button shown on a thread of its own while the caller
    /// works; the caller reports through the returned ProgressContex.</summary>
    public static class DlgProgressCancelableThread
    {
        public static ProgressContex ShowAsyncWhileNotCancelled(Control parent)
        {
            ProgressContex ctx = new ProgressContex();
            DlgBusyAction.ShowOnOwnThread(() =>
            {
                DlgFuzzyWait.WaitDialog dlg = new DlgFuzzyWait.WaitDialog("", true);
                if (parent != null && parent.IsHandleCreated)
                {
                    Rectangle r = parent.RectangleToScreen(parent.ClientRectangle);
                    dlg.StartPosition = FormStartPosition.Manual;
                    dlg.Location = new Point(r.Left + (r.Width - dlg.Width) / 2, r.Top + (r.Height - dlg.Height) / 2);
                }
                dlg.CancelButton_.Click += (s, e) => { dlg.CancelButton_.Enabled = false; ctx.UserCancelled = true; };
                ctx.Attach(dlg);
                return dlg;
            }, ctx);
            return ctx;
        }
    }

    /// <summary>What the caller of DlgProgressCancelableThread keeps: it reports progress, learns
    /// whether the user cancelled, and closes the dialog with Cancel or Dispose.</summary>
    public class ProgressContex : FWCancelToken
    {
        private DlgFuzzyWait.WaitDialog _dlg;

        /// <summary>True after the user pressed Cancel in the dialog.</summary>
        public bool UserCancelled { get; internal set; }

        internal void Attach(DlgFuzzyWait.WaitDialog dlg)
        {
            _dlg = dlg;
        }

        /// <summary>Shows a percentage (0..100) and, when given, a text.</summary>
        public void Report(int nPercent, string sText = null)
        {
            DlgFuzzyWait.WaitDialog dlg = _dlg;
            if (dlg == null || dlg.IsDisposed || !dlg.IsHandleCreated)
                return;
            try
            {
                dlg.BeginInvoke(new System.Action(() =>
                {
                    dlg.Bar.Value = Math.Max(dlg.Bar.Minimum, Math.Min(dlg.Bar.Maximum, nPercent));
                    if (sText != null)
                        dlg.TextLabel.Text = sText;
                }));
            }
            catch (InvalidOperationException) { }
        }
    }
}
