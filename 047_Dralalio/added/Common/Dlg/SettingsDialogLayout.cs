// Own code that the tree lacks: the shared frame of the small settings dialogs the program
// instances (031) open (DlgPflicht, DlgActive, DlgTextFeld, DlgSchnellBuch, DlgDmsExpIni,
// DlgWorkflowStorageAction, ...): a fixed dialog with OK/Abbrechen at the bottom right, laid out
// like the other plain dialogs of 047 (DlgAutoSave).
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.Common.Dlg
{
    internal static class SettingsDialogLayout
    {
        /// <summary>Sets the usual properties of a fixed settings dialog.</summary>
        internal static void InitForm(Form form, string sCaption, int nWidth, int nHeight)
        {
            form.Text = sCaption;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MaximizeBox = form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.ClientSize = new Size(nWidth, nHeight);
        }

        /// <summary>
        /// Adds OK and Abbrechen at the bottom right. OK closes with DialogResult.OK unless its
        /// Click handler sets the form's DialogResult to None (input not valid).
        /// </summary>
        internal static Button AddOkCancel(Form form)
        {
            int y = form.ClientSize.Height - 37;
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Size = new Size(80, 25), Location = new Point(form.ClientSize.Width - 176, y) };
            var btnCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Size = new Size(80, 25), Location = new Point(form.ClientSize.Width - 88, y) };
            btnOk.Anchor = btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            form.Controls.Add(btnOk);
            form.Controls.Add(btnCancel);
            form.AcceptButton = btnOk;
            form.CancelButton = btnCancel;
            return btnOk;
        }

        internal static Label AddLabel(Control parent, string sText, int x, int y)
        {
            var lbl = new Label { Text = sText, Location = new Point(x, y + 3), AutoSize = true };
            parent.Controls.Add(lbl);
            return lbl;
        }
    }
}
