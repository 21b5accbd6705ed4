/*
 * Hosts a session viewer control in a dialog and forwards each button click to that control as a
 * single call. When first shown, the form builds a new system context, loads the viewer from it
 * and only then subscribes to the viewer's selection event, so selections raised during loading
 * never reach the form. Each later selection is cached in the form and can end the dialog with OK.
 * Closing the form stops the viewer's polling.
 */
using System;
using System.Windows.Forms;


using Dralalio.Context;

using Infragistics.Win;

using UAManagement;

namespace common_cs.SessionMng
{
    public partial class SessionMngFrm : System.Windows.Forms.Form
    {
        #region Felder

        private Dralalio.Context.CSystemContext _systemContext;

        private SessionInfo _SelectedSession;

        private bool _showOnlyRefreshButtons = false;

        private bool _SelectAndCloseOnDoubleClick = false;
 
        #endregion

        #region "Steuerelement-Konstruktoren und Dispose"

        public SessionMngFrm()
        {
            //Dieser Aufruf ist für den Windows Form-Designer erforderlich.

            InitializeComponent();
            
            // Runs after InitializeComponent, so this font replaces whatever font the designer
            // assigned.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            
        }

        protected override void OnShown(System.EventArgs e)
        {

            base.OnShown(e);

            // The context is created here rather than in the constructor, so nothing is loaded
            // until the form is actually displayed.
            _systemContext = new Dralalio.Context.CSystemContext();
            
            sessionMngViewerCtrl1.LoadData(_systemContext);

            sessionMngViewerCtrl1.SessionSelected += this.SessionMngViewerCtrl1_SessionSelected;

        }

        private void SessionMngViewerCtrl1_SessionSelected(object sender, EventArgs e)
        {

            // This cached value is what SelectedSession returns to the caller once the dialog has
            // ended.
            _SelectedSession = sessionMngViewerCtrl1.SelectedSession;

            if (SelectAndCloseOnDoubleClick)
            {
                // On a modal form, assigning DialogResult closes it, so every reported selection
                // ends the dialog with OK while this flag is set.
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        public bool ShowOnlyRefreshButton
        {

            get
            {
                return _showOnlyRefreshButtons;
            }


            set
            {

                // Each set applies the flag again: true hides activate, deactivate and reset-lock,
                // leaving only refresh and close visible.
                _showOnlyRefreshButtons = value;

                btnSessionActivate.Visible = !value;

                btnSessionDeactivate.Visible = !value;

                btnResetMandLock.Visible = !value;
            }
        }

        public bool SelectAndCloseOnDoubleClick
        {

            get
            {
                return _SelectAndCloseOnDoubleClick;
            }


            set
            {

                _SelectAndCloseOnDoubleClick = value;

            }
        }


        public SessionInfo SelectedSession
        {
            get
            {

                return _SelectedSession;
                
            }


            set
            {

                // Only the cached field changes; the viewer control's own selection is left as it
                // is.
                _SelectedSession = value;
                
            }
        }

        private void btnSessionDeactivate_Click(object sender, System.EventArgs e)
        {
            sessionMngViewerCtrl1.SessionDeactivate();
        }


        private void btnSessionActivate_Click(object sender, System.EventArgs e)
        {
            sessionMngViewerCtrl1.SessionActivate();
        }

        private void btnResetMandLock_Click(object sender, System.EventArgs e)
        {
            sessionMngViewerCtrl1.ResetMandLock();
        }
        private void btnRefreshSettings_Click(object sender, System.EventArgs e)
        {
            sessionMngViewerCtrl1.RefreshSettings();

        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Polling stops as soon as closing begins, whichever way the form is closed.
            sessionMngViewerCtrl1.StopPolling();
        }
 
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // On a modal form this closes the dialog with OK, the same result a selection gives
            // when SelectAndCloseOnDoubleClick is on.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        
        #endregion

    }
}
