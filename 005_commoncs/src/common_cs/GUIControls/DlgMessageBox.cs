using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace common_cs.GUIControls
{
    /// <summary>
    /// Message box with an optional details area (button "Details"), which can be saved to a file
    /// ("Speichern unter").
    /// </summary>
    public class DlgMessageBox : Form
    {
        private readonly Label _lblText = new Label { AutoSize = false };
        private readonly PictureBox _icon = new PictureBox { SizeMode = PictureBoxSizeMode.CenterImage };
        private readonly TextBox _txtDetails = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Visible = false };
        private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, Height = 38, Padding = new Padding(6) };
        private readonly Button _btnDetails = new Button { Text = "Details >>", AutoSize = true };
        private readonly Button _btnSaveAs = new Button { Text = "Speichern unter ...", AutoSize = true };
        private const int DetailsHeight = 180;

        public bool ShowDetailButton { get { return _btnDetails.Visible; } set { _btnDetails.Visible = value; } }
        public bool ShowSaveAsButton { get { return _btnSaveAs.Visible; } set { _btnSaveAs.Visible = value; } }
        public bool ScrollDetailsToEnd { get; set; }

        public DlgMessageBox(string text, string sDetails)
            : this(text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, sDetails, 0, false) { }

        public DlgMessageBox(string text, string caption, string sDetails)
            : this(text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, sDetails, 0, false) { }

        public DlgMessageBox(string text, string caption, MessageBoxButtons buttons, string sDetails)
            : this(text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, sDetails, 0, false) { }

        public DlgMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, string sDetails)
            : this(text, caption, buttons, icon, MessageBoxDefaultButton.Button1, sDetails, 0, false) { }

        public DlgMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, string sDetails)
            : this(text, caption, buttons, icon, defaultButton, sDetails, 0, false) { }

        public DlgMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, string sDetails, int? nMinMsgCharCount, bool bDetailsWordWrap)
            : this(text, caption, buttons, icon, MessageBoxDefaultButton.Button1, sDetails, nMinMsgCharCount, bDetailsWordWrap) { }

        public DlgMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton,
                             string sDetails, int? nMinMsgCharCount, bool bDetailsWordWrap)
        {
            Text = caption ?? "";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;

            int width = Math.Max(380, Math.Min(800, 60 + Math.Max(nMinMsgCharCount ?? 0, 0) * 7));
            Size textSize = TextRenderer.MeasureText(text ?? "", Font, new Size(width - 80, 0), TextFormatFlags.WordBreak);
            int textHeight = Math.Max(48, textSize.Height + 10);
            ClientSize = new Size(width, textHeight + 20 + _buttons.Height);

            Icon sysIcon = IconFor(icon);
            if (sysIcon != null)
                _icon.Image = sysIcon.ToBitmap();
            _icon.SetBounds(10, 10, 40, 40);
            _lblText.Text = text ?? "";
            _lblText.SetBounds(sysIcon != null ? 60 : 12, 10, width - (sysIcon != null ? 72 : 24), textHeight);
            _txtDetails.Text = sDetails ?? "";
            _txtDetails.WordWrap = bDetailsWordWrap;
            _txtDetails.SetBounds(12, textHeight + 16, width - 24, DetailsHeight - 10);
            _txtDetails.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom | AnchorStyles.Top;

            AddButtons(buttons, defaultButton);
            _btnDetails.Click += (s, e) => SetDetailsVisible(!_txtDetails.Visible);
            _btnSaveAs.Click += (s, e) => SaveDetails();
            _buttons.Controls.Add(_btnSaveAs);
            _buttons.Controls.Add(_btnDetails);
            ShowDetailButton = !string.IsNullOrEmpty(sDetails);
            ShowSaveAsButton = false;

            Controls.Add(_icon);
            Controls.Add(_lblText);
            Controls.Add(_txtDetails);
            Controls.Add(_buttons);
        }

        private static Icon IconFor(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error;
                case MessageBoxIcon.Warning: return SystemIcons.Warning;
                case MessageBoxIcon.Information: return SystemIcons.Information;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                default: return null;
            }
        }

        private void AddButtons(MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            DialogResult[] results;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: results = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MessageBoxButtons.YesNo: results = new[] { DialogResult.Yes, DialogResult.No }; break;
                case MessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                case MessageBoxButtons.RetryCancel: results = new[] { DialogResult.Retry, DialogResult.Cancel }; break;
                case MessageBoxButtons.AbortRetryIgnore: results = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                default: results = new[] { DialogResult.OK }; break;
            }
            int def = defaultButton == MessageBoxDefaultButton.Button3 ? 2 : defaultButton == MessageBoxDefaultButton.Button2 ? 1 : 0;
            for (int i = results.Length - 1; i >= 0; i--)
            {
                Button b = new Button { Text = ButtonText(results[i]), DialogResult = results[i], Width = 80 };
                _buttons.Controls.Add(b);
                if (i == Math.Min(def, results.Length - 1))
                    AcceptButton = b;
                if (results[i] == DialogResult.Cancel || results[i] == DialogResult.No || results.Length == 1)
                    CancelButton = b;
            }
        }

        private static string ButtonText(DialogResult r)
        {
            switch (r)
            {
                case DialogResult.Cancel: return "Abbrechen";
                case DialogResult.Yes: return "Ja";
                case DialogResult.No: return "Nein";
                case DialogResult.Retry: return "Wiederholen";
                case DialogResult.Abort: return "Abbrechen";
                case DialogResult.Ignore: return "Ignorieren";
                default: return "OK";
            }
        }

        public void SetDetailsVisible(bool bVisible = true)
        {
            if (_txtDetails.Visible == bVisible)
                return;
            _txtDetails.Visible = bVisible;
            ClientSize = new Size(ClientSize.Width, ClientSize.Height + (bVisible ? DetailsHeight : -DetailsHeight));
            _btnDetails.Text = bVisible ? "Details <<" : "Details >>";
            if (bVisible && ScrollDetailsToEnd)
            {
                _txtDetails.SelectionStart = _txtDetails.TextLength;
                _txtDetails.ScrollToCaret();
            }
        }

        private void SaveDetails()
        {
            using (SaveFileDialog dlg = new SaveFileDialog { Filter = "Textdatei (*.txt)|*.txt|Alle Dateien (*.*)|*.*" })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    File.WriteAllText(dlg.FileName, _lblText.Text + Environment.NewLine + Environment.NewLine + _txtDetails.Text);
            }
        }
    }
}
