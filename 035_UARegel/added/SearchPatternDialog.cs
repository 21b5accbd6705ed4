// Own classes that the first commit lacks (the rule designer, RuleDesigner.cs, calls them): the
// dialog in which the user trims the text read from a drawn rule area before it becomes the
// anchor or search pattern, and, for barcode rules, checks the barcode value and type.
using System;
using System.Drawing;
using System.Windows.Forms;
using Dralalio.UACommonUD;

namespace Dralalio.UACommonUD.Rules.SearchPattern
{
    /// <summary>Which part of a rule the text is meant for.</summary>
    public enum SearchPatternRulePart
    {
        Anchor,
        PatternSearchArea
    }

    public class SearchPatternDialog : Form
    {
        private readonly TextBox _txtText;
        private readonly TextBox _txtBarcodeType;

        /// <summary>
        /// Text read from an anchor or pattern area. The user may mark the part to keep or edit the
        /// text; the field kind of the rule is shown in the title.
        /// </summary>
        public SearchPatternDialog(SearchPatternRulePart part, string text, int feldArt)
        {
            Text = (part == SearchPatternRulePart.Anchor ? "Ankertext festlegen" : "Suchmuster festlegen") + " (Feldart " + feldArt + ")";
            _txtText = AddTextBox("Markieren Sie den zu verwendenden Teil des erkannten Textes oder ändern Sie ihn:", text, true, 10);
            AddButtons(_txtText.Bottom + 10);
        }

        /// <summary>Barcode read from an anchor area of a barcode rule: value and type can be corrected.</summary>
        public SearchPatternDialog(NDCode barcode)
        {
            Text = "Barcode übernehmen";
            _txtText = AddTextBox("Barcode-Inhalt:", barcode != null ? barcode.sValue : string.Empty, false, 10);
            _txtBarcodeType = AddTextBox("Barcode-Typ:", barcode != null ? barcode.sType : string.Empty, false, _txtText.Bottom + 10);
            AddButtons(_txtBarcodeType.Bottom + 10);
        }

        /// <summary>The marked part of the text, or the whole (trimmed) text when nothing is marked.</summary>
        public string SelectedText
        {
            get
            {
                string s = _txtText.SelectionLength > 0 ? _txtText.SelectedText : _txtText.Text;
                return s.Trim();
            }
        }

        /// <summary>The barcode type as confirmed by the user (barcode form only).</summary>
        public string SelectedBarcodeType
        {
            get { return _txtBarcodeType != null ? _txtBarcodeType.Text.Trim() : string.Empty; }
        }

        private TextBox AddTextBox(string label, string text, bool multiline, int top)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 10);

            Label lbl = new Label { Text = label, Location = new Point(10, top), AutoSize = true };
            TextBox txt = new TextBox
            {
                Text = text ?? string.Empty,
                Location = new Point(10, top + 20),
                Width = 400,
                Multiline = multiline,
                ScrollBars = multiline ? ScrollBars.Vertical : ScrollBars.None,
                HideSelection = false
            };
            if (multiline)
                txt.Height = 90;
            Controls.Add(lbl);
            Controls.Add(txt);
            return txt;
        }

        private void AddButtons(int top)
        {
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(254, top), Width = 75 };
            Button cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(335, top), Width = 75 };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(420, top + 35);
        }
    }
}
