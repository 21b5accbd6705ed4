// Own code that the tree lacks: the dialog that shows a protocol text (DlgExportReport shows the
// export log in it) read-only, with a button to copy it to the clipboard.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.UACommonDlg
{
    public class DlgProtokoll : Form
    {
        private readonly TextBox tbProtokoll = new TextBox();

        public DlgProtokoll(string sProtokoll)
        {
            Text = "Protokoll";
            Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ClientSize = new Size(600, 400);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;

            tbProtokoll.Multiline = true;
            tbProtokoll.ReadOnly = true;
            tbProtokoll.ScrollBars = ScrollBars.Both;
            tbProtokoll.WordWrap = false;
            tbProtokoll.Dock = DockStyle.Fill;
            tbProtokoll.Text = sProtokoll ?? string.Empty;

            Button btnCopy = new Button { Text = "Kopieren", Width = 90, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            Button btnOK = new Button { Text = "OK", Width = 90, DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            btnCopy.Click += (s, e) => { if (!string.IsNullOrEmpty(tbProtokoll.Text)) Clipboard.SetText(tbProtokoll.Text); };

            Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            btnOK.Location = new Point(bottom.Width - 96, 6);
            btnCopy.Location = new Point(bottom.Width - 192, 6);
            bottom.Controls.Add(btnCopy);
            bottom.Controls.Add(btnOK);

            Controls.Add(tbProtokoll);
            Controls.Add(bottom);
            AcceptButton = btnOK;
            CancelButton = btnOK;
        }
    }
}
