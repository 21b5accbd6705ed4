/*
 * Shows an options dialog: the settings control gets a view builder from the user context, loads
 * it on Load, and OK applies its main view's changes before closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dralalio.Context;

namespace Dralalio.UACommonDlg {
    public partial class DlgExternEditOptions : Form {
    public DlgExternEditOptions(CUserContext context) {
        InitializeComponent();
        this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            // Assigned before Load fires, since the designer leaves the builder null.
            ExternEditOptionsVB viewBuilder = new ExternEditOptionsVB(context);
            appSettingsCtrl1.PropertyViewBuilder = viewBuilder;
            this.Load += new EventHandler(DlgExternEditOptions_Load);
        }
        void DlgExternEditOptions_Load(object sender, EventArgs e)
        {
            this.appSettingsCtrl1.LoadPropertyViewBuilder();
        }
        void btnOK_Click(object sender, EventArgs e) {
            // Applied before DialogResult is set, because setting it closes a modal dialog.
            this.appSettingsCtrl1.MainSettingView.ApplyChanges();
            this.DialogResult = DialogResult.OK;
        }

        void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
