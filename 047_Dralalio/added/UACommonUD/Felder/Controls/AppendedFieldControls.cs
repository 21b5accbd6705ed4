// Added for the build: two controls of the appended-fields builder of the entry masks
// (AppendedFeldInPanelBuilder) whose declaring files are not in the snapshot, written from their
// callers. ErfassCheckBox is a check box whose Text is its value ("1" checked, "0" not), as the
// builder writes and reads it; CtrlBetragsFeld is the single-line text editor of an amount field
// that shows a number it can read with two decimals when the user leaves it.
using System;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;

namespace Dralalio.UACommonUD.Felder.Controls
{
    public class ErfassCheckBox : CheckBox
    {
        private bool _readOnly;

        /// <summary>The field description's info string (holds the check-box default).</summary>
        public string szInfo;

        public event EventHandler ValueChanged;

        /// <summary>"1" when checked, "0" otherwise; setting "1" or "true" checks the box.</summary>
        public override string Text
        {
            get { return Checked ? "1" : "0"; }
            set
            {
                string s = (value ?? "").Trim();
                Checked = s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);
            }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; AutoCheck = !value; }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            ValueChanged?.Invoke(this, e);
        }
    }

    public class CtrlBetragsFeld : UltraTextEditor
    {
        protected override void OnLeave(EventArgs e)
        {
            decimal betrag;
            if (!string.IsNullOrWhiteSpace(Text) &&
                decimal.TryParse(Text.Trim(), NumberStyles.Number, CultureInfo.CurrentCulture, out betrag))
            {
                Text = betrag.ToString("N2", CultureInfo.CurrentCulture);
            }
            base.OnLeave(e);
        }
    }
}
