// Added for the build: the two small input dialogs of the account screens whose classes are not in
// the snapshot, written from their callers with plain WinForms controls:
//  - AddKonto (DlgSachkonten): number and name of a general ledger account; the number has the
//    mandant's account length; EditMode = false locks the number (editing an existing account).
//  - DlgAddKostenStelle (DlgKostenStellen): number and name of a cost centre with the lengths the
//    bookkeeping allows; EditMode = true locks the number (editing an existing cost centre).
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Dralalio.UACommonUD
{
    /// <summary>Number + name input with OK/Cancel.</summary>
    public class NumberNameInputForm : Form
    {
        protected readonly TextBox _txtNr = new TextBox { Location = new Point(110, 12), Width = 220 };
        protected readonly TextBox _txtName = new TextBox { Location = new Point(110, 42), Width = 300 };
        private readonly Label _lblNr = new Label { Location = new Point(10, 15), AutoSize = true };
        private readonly Label _lblName = new Label { Location = new Point(10, 45), AutoSize = true, Text = "Bezeichnung" };

        public NumberNameInputForm(string title, string numberCaption)
        {
            Text = title;
            _lblNr.Text = numberCaption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            ClientSize = new Size(425, 110);
            Button ok = new Button { Text = "OK", Location = new Point(250, 75), Width = 75 };
            Button cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(335, 75), Width = 75 };
            ok.Click += (s, e) => { if (CheckInput()) { DialogResult = DialogResult.OK; Close(); } };
            Controls.AddRange(new Control[] { _lblNr, _txtNr, _lblName, _txtName, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Checks the input on OK; false keeps the dialog open.</summary>
        protected virtual bool CheckInput()
        {
            return true;
        }

        protected bool Fail(string message, Control focus)
        {
            MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            focus.Focus();
            return false;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            (_txtNr.ReadOnly ? _txtName : _txtNr).Focus();
        }
    }

    public class AddKonto : NumberNameInputForm
    {
        private readonly int _nKontoLen;

        public AddKonto(int nKontoLen) : base("Sachkonto", "Kontonummer")
        {
            _nKontoLen = nKontoLen;
            _txtNr.MaxLength = nKontoLen > 0 ? nKontoLen : 32767;
            _txtNr.KeyPress += (s, e) => { if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)) e.Handled = true; };
        }

        /// <summary>True (default): the number can be entered; false: only the name can be changed.</summary>
        public bool EditMode
        {
            get { return !_txtNr.ReadOnly; }
            set { _txtNr.ReadOnly = !value; }
        }

        public long KontoNummer
        {
            get { long n; return long.TryParse(_txtNr.Text.Trim(), out n) ? n : 0; }
            set { _txtNr.Text = value.ToString(); }
        }

        public string Beschreibung
        {
            get { return _txtName.Text; }
            set { _txtName.Text = value ?? ""; }
        }

        protected override bool CheckInput()
        {
            string nr = _txtNr.Text.Trim();
            long n;
            if (nr.Length == 0 || !long.TryParse(nr, out n) || n <= 0)
                return Fail("Bitte eine gültige Kontonummer eingeben.", _txtNr);
            if (_nKontoLen > 0 && nr.Length != _nKontoLen)
                return Fail("Die Kontonummer muss " + _nKontoLen + " Stellen haben.", _txtNr);
            if (string.IsNullOrWhiteSpace(_txtName.Text))
                return Fail("Bitte eine Bezeichnung eingeben.", _txtName);
            return true;
        }
    }

    public class DlgAddKostenStelle : NumberNameInputForm
    {
        private readonly bool _bNumericOnly;

        /// <param name="nKstLen">Maximal length of the cost centre number.</param>
        /// <param name="nBezLen">Maximal length of the name.</param>
        /// <param name="bNumericOnly">The bookkeeping takes cost centre numbers of digits only.</param>
        public DlgAddKostenStelle(int nKstLen, int nBezLen, bool bNumericOnly) : base("Kostenstelle", "Kostenstelle")
        {
            _txtNr.MaxLength = nKstLen;
            _txtName.MaxLength = nBezLen;
            _bNumericOnly = bNumericOnly;
            if (bNumericOnly)
                _txtNr.KeyPress += (s, e) => { if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)) e.Handled = true; };
        }

        /// <summary>
        /// For the bookkeepings without own limits: sID is the record edited (null for a new one),
        /// the connection string that of the archive database the record lives in.
        /// </summary>
        public DlgAddKostenStelle(string sID, string sConnectionString) : this(36, 255, false)
        {
            ID = sID;
            ConnectionString = sConnectionString;
        }

        public string ID { get; private set; }

        public string ConnectionString { get; private set; }

        /// <summary>True: an existing cost centre is edited, its number is locked.</summary>
        public bool EditMode
        {
            get { return _txtNr.ReadOnly; }
            set { _txtNr.ReadOnly = value; }
        }

        public string Kostenstelle
        {
            get { return _txtNr.Text.Trim(); }
            set { _txtNr.Text = value ?? ""; }
        }

        public string Beschreibung
        {
            get { return _txtName.Text; }
            set { _txtName.Text = value ?? ""; }
        }

        protected override bool CheckInput()
        {
            string nr = _txtNr.Text.Trim();
            if (nr.Length == 0)
                return Fail("Bitte eine Kostenstelle eingeben.", _txtNr);
            if (_bNumericOnly && !nr.All(char.IsDigit))
                return Fail("Die Kostenstelle darf nur Ziffern enthalten.", _txtNr);
            return true;
        }
    }
}
