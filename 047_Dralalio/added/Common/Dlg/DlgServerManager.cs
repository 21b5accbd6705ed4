// Own code that the tree lacks: Dralalio.Common.Dlg.DlgServerManager, the server settings the
// capture instances open (031 UCInstance/UDInstance WCFServerSettings; after OK they connect their
// job list to the servers anew): the dialog around UAServerManagementCtrl, as the stand-alone
// server manager (012 UAServerManMain) shows it. The control keeps its changes itself, so the
// dialog closes with OK.
using System.Drawing;
using System.Windows.Forms;
using common_cs;
using Dralalio.Context;
using Dralalio.UACommonDlg;

namespace Dralalio.Common.Dlg
{
    public class DlgServerManager : Form
    {
        private readonly UAServerManagementCtrl _ctrl = new UAServerManagementCtrl();

        /// <summary>modul: the module that opens the server settings.</summary>
        public DlgServerManager(CSystemContext systemContext, CUserContext userContext, UniarchModul modul)
        {
            Text = "Serververwaltung";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(760, 520);

            _ctrl.Dock = DockStyle.Fill;
            var btnClose = new Button { Text = "Schließen", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom, Height = 28 };
            Controls.Add(_ctrl);
            Controls.Add(btnClose);
            AcceptButton = btnClose;

            Load += (s, e) => _ctrl.SetContext(systemContext, userContext, false);
            FormClosing += (s, e) => _ctrl.CancelToken = true;
        }
    }
}
