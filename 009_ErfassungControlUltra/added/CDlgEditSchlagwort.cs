// Own dialogs that the first commit lacks: the small input dialogs with which CDlgSchlagwort and
// CDlgSchlagwortDescription add or change one keyword (with its description). CDlgEditSchlagwort
// hands the confirmed text back to its owner dialog (dlgSchlW.strSelItem); the description dialog
// is read through its two properties.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ErfassungControlUltra
{
    /// <summary>Common layout: labelled text boxes above an OK and a Cancel button.</summary>
    public class CDlgEditSchlagwortBase : Form
    {
        private int _nextTop = 12;
        private readonly Button _btOK;
        private readonly Button _btCancel;

        protected CDlgEditSchlagwortBase()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 80);

            _btOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Size = new Size(80, 24) };
            _btCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Size = new Size(80, 24) };
            _btOK.Click += (s, e) => OnConfirm();
            Controls.Add(_btOK);
            Controls.Add(_btCancel);
            AcceptButton = _btOK;
            CancelButton = _btCancel;
        }

        protected TextBox AddTextBox(string label)
        {
            var lbl = new Label { Text = label, Location = new Point(12, _nextTop), AutoSize = true };
            var tb = new TextBox { Location = new Point(12, _nextTop + 18), Width = ClientSize.Width - 24, Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top };
            Controls.Add(lbl);
            Controls.Add(tb);
            _nextTop += 48;
            ClientSize = new Size(ClientSize.Width, _nextTop + 40);
            _btOK.Location = new Point(ClientSize.Width - 176, _nextTop + 4);
            _btCancel.Location = new Point(ClientSize.Width - 92, _nextTop + 4);
            return tb;
        }

        /// <summary>Called when the user confirms with OK, before the dialog closes.</summary>
        protected virtual void OnConfirm()
        {
        }
    }

    public class CDlgEditSchlagwort : CDlgEditSchlagwortBase
    {
        private readonly TextBox _tbSchlagwort;

        /// <summary>The keyword dialog that receives the confirmed text in its strSelItem.</summary>
        public CDlgSchlagwort dlgSchlW;

        public CDlgEditSchlagwort()
        {
            _tbSchlagwort = AddTextBox("Schlagwort:");
        }

        /// <summary>The text shown for editing.</summary>
        public string strSelItem
        {
            get { return _tbSchlagwort.Text; }
            set { _tbSchlagwort.Text = value ?? ""; }
        }

        protected override void OnConfirm()
        {
            if (dlgSchlW != null)
                dlgSchlW.strSelItem = _tbSchlagwort.Text;
        }
    }

    public class CDlgEditSchlagwortDescription : CDlgEditSchlagwortBase
    {
        private readonly TextBox _tbSchlagwort;
        private readonly TextBox _tbDescription;

        public CDlgEditSchlagwortDescription()
        {
            _tbSchlagwort = AddTextBox("Schlagwort:");
            _tbDescription = AddTextBox("Beschreibung:");
        }

        public string strSelItem
        {
            get { return _tbSchlagwort.Text; }
            set { _tbSchlagwort.Text = value ?? ""; }
        }

        public string strSelItemDescription
        {
            get { return _tbDescription.Text; }
            set { _tbDescription.Text = value ?? ""; }
        }
    }
}
