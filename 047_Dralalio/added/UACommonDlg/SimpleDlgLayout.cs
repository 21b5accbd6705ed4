// Own helper for the plain server dialogs written for UAServerManagementCtrl and DlgMandEdit
// (their designer forms are not in the tree): lays out labelled rows and the OK/Cancel buttons.
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.UACommonDlg
{
    internal static class SimpleDlgLayout
    {
        /// <summary>Sets the usual fixed-dialog look and returns the y of the first row.</summary>
        public static int Init(Form dlg, string sTitle, int nWidth)
        {
            dlg.Text = sTitle;
            dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
            dlg.StartPosition = FormStartPosition.CenterParent;
            dlg.MaximizeBox = false;
            dlg.MinimizeBox = false;
            dlg.ShowInTaskbar = false;
            dlg.ClientSize = new Size(nWidth, 100);
            return 12;
        }

        /// <summary>Adds a label and the control right of it; returns the y of the next row.</summary>
        public static int Row(Form dlg, int y, string sLabel, Control ctrl)
        {
            if (sLabel != null)
                dlg.Controls.Add(new Label { Text = sLabel, Location = new Point(12, y + 3), AutoSize = true });
            int x = sLabel == null ? 12 : 190;
            ctrl.Location = new Point(x, y);
            if (!(ctrl is CheckBox) || sLabel != null)
                ctrl.Width = dlg.ClientSize.Width - x - 12;
            else
                ctrl.AutoSize = true;
            dlg.Controls.Add(ctrl);
            return y + 30;
        }

        /// <summary>Adds OK and Cancel at y and sizes the dialog; returns the OK button.</summary>
        public static Button Buttons(Form dlg, int y)
        {
            int w = dlg.ClientSize.Width;
            Button btnOk = new Button { Text = "OK", Location = new Point(w - 174, y + 6), Size = new Size(75, 23) };
            Button btnCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(w - 87, y + 6), Size = new Size(75, 23) };
            dlg.Controls.Add(btnOk);
            dlg.Controls.Add(btnCancel);
            dlg.AcceptButton = btnOk;
            dlg.CancelButton = btnCancel;
            dlg.ClientSize = new Size(w, y + 41);
            return btnOk;
        }
    }
}
