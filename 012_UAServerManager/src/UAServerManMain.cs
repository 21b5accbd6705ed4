/*
 * Main window that hosts the server management control, hands it both contexts once the form
 * loads, mirrors its server-check progress in the status bar and progress bar, and sets the
 * control's cancel flag when the window closes.
 */
using System;
using System.Windows.Forms;
using Dralalio.UACommonDlg;
using Dralalio.Context;

namespace UAServerManager
{
    public partial class UAServerManMain : Form
    {
        CSystemContext _SystemContext;
        CUserContext _UserContext;

        public UAServerManMain(CSystemContext SystemContext, CUserContext UserContext)
        {
            _SystemContext = SystemContext;
            _UserContext = UserContext;
            InitializeComponent();
            // Subscribed after InitializeComponent because the control instance exists only from
            // then on.
            uaServerManagementCtrl1.InitializingServer += uaServerManagementCtrl1_InitializingServer;
        }

        /// <summary>
        /// Handle initializing server event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        void uaServerManagementCtrl1_InitializingServer(object sender, InitializingServerEventArgs e)
        {
            // Invoke runs the update on the thread that owns the form, so the event may come from
            // a worker thread.
            this.Invoke(new MethodInvoker(() =>
            {
                if (progressBar.Visible == false) progressBar.Visible = true;

                lblServer.Text = "Prüfe Server : " + e.Server;
                // The designer starts Maximum at 0, so the first event sets it; with ServerCount 5
                // Maximum becomes 5 and later events only move Value.
                if (progressBar.Maximum == 0) progressBar.Maximum = e.ServerCount;

                progressBar.Value = e.ServerStep;

                // Job done.
                if (progressBar.Value == e.ServerCount)
                {
                    // Blocks the UI thread for one second so the full bar stays visible before it
                    // is hidden.
                    System.Threading.Thread.Sleep(1000);
                    progressBar.Visible = false;
                    lblServer.Text = "";
                }
            }
            ));
        }

        /// <summary>
        /// Handle the start of the application.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Contexts are passed only at run time, not while the form is shown in the designer.
            if (DesignMode == false)
            {
                uaServerManagementCtrl1.SetContext(_SystemContext, _UserContext, false);
            }
        }

        /// <summary>
        /// Handle form closing event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void UAServerManMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            uaServerManagementCtrl1.CancelToken = true;
        }
    }
}
