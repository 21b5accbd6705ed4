/*
 * Lets the user pick a session in a viewer control and then reset its MandLock or switch its
 * maintenance mode, with each button enabled only while the selected session qualifies. When the
 * form is first shown, the viewer loads from a new system context. Its selection event fills a
 * cached session, and UpdateViewBySelection recomputes the buttons from that cache after every
 * selection and after every maintenance action. The check box toggles grouping, and polling stops
 * when the form closes.
 */
using System;
using System.Windows.Forms;

using Dralalio.Context;

using Infragistics.Win;

namespace common_cs.SessionMng
{
    public partial class SessionMngMandLock : System.Windows.Forms.Form
    {
        
        #region Felder

        private Dralalio.Context.CSystemContext _systemContext;

        private SessionInfo _SelectedSession;

        #endregion

        #region "Steuerelement-Konstruktoren und Dispose"

        public SessionMngMandLock()
        {
            //Dieser Aufruf ist für den Windows Form-Designer erforderlich.

            InitializeComponent();
            
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            // These two assignments replace the designer's values; in particular
            // SelectSessionOnSingleKlick becomes true here although the designer sets it to false.
            sessionMngViewerCtrl1.EnableProgressColumn = true;

            sessionMngViewerCtrl1.SelectSessionOnSingleKlick = true;

        }

        protected override void OnShown(System.EventArgs e)
        {

            base.OnShown(e);

            _systemContext = new Dralalio.Context.CSystemContext();
            
            sessionMngViewerCtrl1.LoadData(_systemContext);

            sessionMngViewerCtrl1.SessionSelected += this.SessionMngViewerCtrl1_SessionSelected;

            // Both maintenance buttons stay disabled until the first selection arrives, while the
            // reset button keeps its designer state until then.
            btnMaintenanceActivate.Enabled = false;
            btnMaintenanceDeactivate.Enabled = false;
        }

        private void SessionMngViewerCtrl1_SessionSelected(object sender, EventArgs e)
        {

            _SelectedSession = sessionMngViewerCtrl1.SelectedSession;

            UpdateViewBySelection();
        }

        /// <summary>
        /// A null selection makes every ?. comparison against a constant false, so reset and
        /// activate are disabled. Example: a WEB session whose SessionUID equals its
        /// ParentSessionUID and that is not in maintenance mode enables activate and disables
        /// deactivate. A session whose ParentSessionUID differs from its own UID disables both
        /// maintenance buttons, whatever its state.
        /// </summary>
        private void UpdateViewBySelection()
        {
            // set lock reset active/inactive
            btnResetMandLock.Enabled = (_SelectedSession?.MandLockTyp == LOCK_TYPE.EXCLUSIVE);
            // set maintance mode activate Button active/inactive:
            btnMaintenanceActivate.Enabled = !sessionMngViewerCtrl1.IsMaintainceMode(_SelectedSession?.SessionState) && _SelectedSession?.SessionUID == _SelectedSession?.ParentSessionUID && _SelectedSession?.ClientType == DralalioModulClient.WEB;
            // set maintance mode deactivate Button active/inactive:
            btnMaintenanceDeactivate.Enabled = sessionMngViewerCtrl1.IsMaintainceMode(_SelectedSession?.SessionState) && _SelectedSession?.SessionUID == _SelectedSession?.ParentSessionUID;
        }


        public SessionInfo SelectedSession
        {
            get
            {

                return _SelectedSession;
                
            }


            set
            {

                // Only the cache changes; the buttons are not recomputed until the next selection
                // or maintenance click.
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
            // Disabled right after the reset without reading the session again; the next selection
            // enables it again if that session's lock type is still EXCLUSIVE.
            btnResetMandLock.Enabled = false;

        }
        private void btnRefreshSettings_Click(object sender, System.EventArgs e)
        {
            sessionMngViewerCtrl1.RefreshSettings();

        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            sessionMngViewerCtrl1.StopPolling();
        }
 
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        
        #endregion

        private void btnMaintenanceActivate_Click(object sender, System.EventArgs e)
        {
            sessionMngViewerCtrl1.SessionMaintenanceActivate();
            // Recomputes from the same cached session object, so the buttons change only if the
            // viewer's action shows up in that object's SessionState.
            UpdateViewBySelection();

        }

        private void btnMaintenanceDeactivate_Click(object sender, System.EventArgs e)
        {
            sessionMngViewerCtrl1.SessionMaintenanceReset();
            // Same recomputation as after activation, so deactivate disables itself only once the
            // cached SessionState is no longer maintenance.
            UpdateViewBySelection();
        }

        private void cbHierarchical_CheckedChanged(object sender, EventArgs e)
        {
            // Checked turns grouping on in the viewer, and unchecked turns it off again.
            sessionMngViewerCtrl1.GroupView = cbHierarchical.Checked;

        }
    }
}
