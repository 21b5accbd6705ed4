// Own code that the tree lacks: Dralalio.UACommonDlg.DlgMndDokOverview, the document overview the
// UD instance opens (031 UDInstance.ShowDocumentOverwiew): the dialog around CtrlMndDokOverview,
// which lists the user's capture stacks per client with their document counts.
using System.Drawing;
using System.Windows.Forms;
using Dralalio.Context;

namespace Dralalio.UACommonDlg
{
    public class DlgMndDokOverview : Form
    {
        public DlgMndDokOverview(CUserContext userContext)
        {
            Text = "Dokumentübersicht";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(560, 480);

            var ctrl = new CtrlMndDokOverview { Dock = DockStyle.Fill };
            var btnClose = new Button { Text = "Schließen", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom, Height = 28 };
            Controls.Add(ctrl);
            Controls.Add(btnClose);
            CancelButton = btnClose;

            ctrl.Init(userContext.Data.SystemContext, userContext.Data.StrKuerzel);
        }
    }
}
