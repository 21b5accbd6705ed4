/*
 * A modal dialog lets the user pick one of three workflow rights modes with radio buttons and
 * hands the choice back. The constructor that takes a mode stores it and, on Load, checks the
 * matching button; the parameterless constructor hooks no Load handler, so no button starts
 * checked. OK rebuilds the stored mode from the buttons and closes the dialog with
 * DialogResult.OK, while Cancel closes without changing it. Callers read the result through
 * GetWF_RighsState after ShowDialog returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace Dralalio.UACommonDlg
{
    public partial class DlgWFBerechtigung : Form
    {
        /// <summary>
        /// Serves as both the mode passed in and the mode handed back.
        /// </summary>
        UAManagement.FENSAREX.WF_RIGHTS_MODE _flagState = UAManagement.FENSAREX.WF_RIGHTS_MODE.NONE;

        public DlgWFBerechtigung()
        {
            InitializeComponent();
            // Set after InitializeComponent, so controls that inherit the form font pick it up.
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,
                                           System.Drawing.GraphicsUnit.Point, ((byte)(0)));

        }
        public DlgWFBerechtigung(UAManagement.FENSAREX.WF_RIGHTS_MODE state)
        {
            InitializeComponent();
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,
                                           System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            _flagState = state; 
            
            this.Load += new EventHandler(DlgWFBerechtigung_Load);
        }

        void DlgWFBerechtigung_Load(object sender, EventArgs e)
        {
            // A mode outside these three cases leaves every button unchecked.
            switch (_flagState)
            {
                case UAManagement.FENSAREX.WF_RIGHTS_MODE.NONE: rbutNoRights.Checked = true; break;
                case UAManagement.FENSAREX.WF_RIGHTS_MODE.GROUP_RIGHTS: rbutGroupRights.Checked = true; break;
                case UAManagement.FENSAREX.WF_RIGHTS_MODE.MANDANT_RIGHTS: rbutMandantRights.Checked = true; break;
            }
        }
        private void butOk_Click(object sender, EventArgs e)
        {
            // Start from NONE so that OK with no button checked, as after the parameterless
            // constructor or an unknown mode, returns no restriction.
            _flagState = UAManagement.FENSAREX.WF_RIGHTS_MODE.NONE;

            if (rbutGroupRights.Checked)
                _flagState = UAManagement.FENSAREX.WF_RIGHTS_MODE.GROUP_RIGHTS;
            if (rbutMandantRights.Checked)
                _flagState = UAManagement.FENSAREX.WF_RIGHTS_MODE.MANDANT_RIGHTS;

           

            DialogResult = DialogResult.OK;
        }
        private void butCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// After Cancel this still returns the mode passed in, or NONE.
        /// </summary>
        public UAManagement.FENSAREX.WF_RIGHTS_MODE GetWF_RighsState()
        { return _flagState; }
        
    }
}
