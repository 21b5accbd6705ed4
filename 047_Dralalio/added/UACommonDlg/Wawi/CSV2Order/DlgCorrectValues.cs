// Own code that the tree lacks: the two correction dialogs of the goods-receipt grid (OrderGrid):
// a different quantity/unit (DlgCorrectWaWiValues) and a different net or gross price
// (DlgCorrectPriceValues) of a receipt linked to an invoice. Both store the correction with
// UAManagement.Wawi.BuWk.CorrectDoubleValueWe on the link row (ID_BU_WK) and close with OK.
using System;
using System.Data.Odbc;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Dralalio.Context;
using UAManagement;
using UAManagement.Wawi;

namespace Dralalio.UACommonDlg.Wawi.CSV2Order
{
    /// <summary>Common layout: a table of label/field rows, a reason list, a text and OK/Abbrechen.</summary>
    public abstract class DlgCorrectValuesBase : Form
    {
        protected readonly TableLayoutPanel _table = new TableLayoutPanel();
        protected readonly ComboBox _cmbReason = new ComboBox();
        protected readonly TextBox _tbText = new TextBox();
        protected readonly Button _btnOK = new Button();
        protected readonly BuWkInfo _info;
        protected readonly BuWk.CORRECTION_TYPE _correctionType;

        protected DlgCorrectValuesBase(BuWk.CORRECTION_TYPE correctionType, BuWkInfo info, string sTitle)
        {
            _correctionType = correctionType;
            _info = info;
            Text = sTitle;
            Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 230);

            _table.Dock = DockStyle.Fill;
            _table.ColumnCount = 2;
            _table.Padding = new Padding(8);
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            _cmbReason.DropDownStyle = ComboBoxStyle.DropDownList;
            _cmbReason.Dock = DockStyle.Fill;
            _tbText.Dock = DockStyle.Fill;

            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            _btnOK.Text = "OK";
            _btnOK.Size = new Size(90, 24);
            _btnOK.Location = new Point(ClientSize.Width - 196, 6);
            _btnOK.Click += btnOK_Click;
            Button btnCancel = new Button { Text = "Abbrechen", Size = new Size(90, 24), Location = new Point(ClientSize.Width - 100, 6), DialogResult = DialogResult.Cancel };
            buttons.Controls.Add(_btnOK);
            buttons.Controls.Add(btnCancel);
            Controls.Add(_table);
            Controls.Add(buttons);
            AcceptButton = _btnOK;
            CancelButton = btnCancel;
        }

        protected void AddRow(string sLabel, Control field)
        {
            field.Dock = DockStyle.Top;
            _table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            _table.Controls.Add(new Label { Text = sLabel, AutoSize = true, Anchor = AnchorStyles.Left | AnchorStyles.Top, Padding = new Padding(0, 4, 0, 0) });
            _table.Controls.Add(field);
        }

        /// <summary>Only receipts linked to an invoice (with a link row) can be corrected.</summary>
        protected void CheckLinked()
        {
            if (_info == null || string.IsNullOrEmpty(_info.ID_BU_WK))
            {
                _btnOK.Enabled = false;
                AddRow("", new Label { Text = "Nur einer Rechnung zugeordnete Positionen können korrigiert werden.", AutoSize = true, ForeColor = Color.DarkRed });
            }
        }

        protected static string Format(double? d)
        {
            return d.HasValue ? d.Value.ToString("0.00##", CultureInfo.CurrentCulture) : string.Empty;
        }

        protected static bool TryParse(string s, out double d)
        {
            return double.TryParse(s, NumberStyles.Number, CultureInfo.CurrentCulture, out d);
        }

        protected BuWk.CORRECTION_REASON SelectedReason
        {
            get { return _cmbReason.SelectedItem is ReasonItem ? ((ReasonItem)_cmbReason.SelectedItem).Reason : BuWk.CORRECTION_REASON.OTHER; }
        }

        protected void AddReasons(params BuWk.CORRECTION_REASON[] reasons)
        {
            foreach (BuWk.CORRECTION_REASON r in reasons)
                _cmbReason.Items.Add(new ReasonItem(r));
            if (_cmbReason.Items.Count > 0)
                _cmbReason.SelectedIndex = 0;
        }

        /// <summary>Checks the input and stores it; false keeps the dialog open.</summary>
        protected abstract bool Save();

        protected BoolResult Store(OdbcConnection con, double dNetto, double dBrutto, double dMwst, string sMengeArt)
        {
            return BuWk.CorrectDoubleValueWe(SelectedReason, _correctionType, dNetto, dBrutto, dMwst, _tbText.Text, _info.ID_BU_WK, sMengeArt, con);
        }

        protected bool ShowResult(BoolResult res)
        {
            if (BoolResult.ToBool(res))
                return true;
            MessageBox.Show(this, "Die Korrektur konnte nicht gespeichert werden." + (res != null && res.Error != null ? "\r\n" + res.Error.ErrorMsg : ""), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (Save())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private class ReasonItem
        {
            public ReasonItem(BuWk.CORRECTION_REASON reason) { Reason = reason; }
            public BuWk.CORRECTION_REASON Reason { get; private set; }
            public override string ToString()
            {
                switch (Reason)
                {
                    case BuWk.CORRECTION_REASON.NEW_PRICE: return "Sonderpreis/Aktionspreis";
                    case BuWk.CORRECTION_REASON.NOT_ACTUAL: return "Nicht aktuell";
                    case BuWk.CORRECTION_REASON.NEW_MENGE_ART: return "Abweichende Einheit";
                    default: return "Sonstiges";
                }
            }
        }
    }

    /// <summary>Correction of the quantity (and unit) of a receipt.</summary>
    public class DlgCorrectWaWiValues : DlgCorrectValuesBase
    {
        private readonly TextBox _tbMenge = new TextBox();
        private readonly TextBox _tbMengeArt = new TextBox();

        public DlgCorrectWaWiValues(BuWk.CORRECTION_TYPE correctionType, BuWkInfo info)
            : base(correctionType, info, "Abweichung Menge")
        {
            AddRow("Menge bisher:", new Label { Text = info == null ? "" : Format(info.KORREKTUR_MENGE ?? info.MENGE) + " " + (info.KORREKTUR_MENGE_ART ?? info.MENGE_ART), AutoSize = true });
            _tbMenge.Text = info == null ? "" : Format(info.KORREKTUR_MENGE ?? info.MENGE);
            _tbMengeArt.Text = info == null ? "" : (info.KORREKTUR_MENGE_ART ?? info.MENGE_ART);
            AddRow("Neue Menge:", _tbMenge);
            AddRow("Einheit:", _tbMengeArt);
            AddRow("Grund:", _cmbReason);
            AddRow("Bemerkung:", _tbText);
            AddReasons(BuWk.CORRECTION_REASON.NOT_ACTUAL, BuWk.CORRECTION_REASON.NEW_MENGE_ART, BuWk.CORRECTION_REASON.OTHER);
            CheckLinked();
        }

        protected override bool Save()
        {
            double dMenge;
            if (!TryParse(_tbMenge.Text, out dMenge))
            {
                MessageBox.Show(this, "Bitte geben Sie eine gültige Menge ein.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            CSystemContext systemContext = new CSystemContext();
            using (OdbcConnection con = new OdbcConnection(systemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                // The new quantity travels in the gross argument (see BuWk.CorrectDoubleValueWe).
                return ShowResult(Store(con, 0d, dMenge, 0d, _tbMengeArt.Text));
            }
        }
    }

    /// <summary>Correction of the unit price of a receipt, entered net or gross ("Netto"/"Brutto").</summary>
    public class DlgCorrectPriceValues : DlgCorrectValuesBase
    {
        private readonly TextBox _tbPreis = new TextBox();
        private readonly TextBox _tbMwst = new TextBox();
        private readonly CSystemContext _systemContext;
        private readonly bool _bBrutto;

        public DlgCorrectPriceValues(BuWk.CORRECTION_TYPE correctionType, BuWkInfo info, CSystemContext systemContext, string sPriceKind)
            : base(correctionType, info, "Abweichung Preis (" + sPriceKind + ")")
        {
            _systemContext = systemContext;
            _bBrutto = string.Equals(sPriceKind, "Brutto", StringComparison.OrdinalIgnoreCase);
            double dMwst = info == null ? 0d : (info.KORREKTUR_MWST ?? info.MWST);
            double? dPreis = info == null ? (double?)null : _bBrutto ? (info.KORREKTUR_BRUTTO_PREIS ?? info.BRUTTO_PREIS) : (info.KORREKTUR_NETTO_PREIS ?? info.NETTO_PREIS);
            AddRow(sPriceKind + "preis bisher:", new Label { Text = Format(dPreis), AutoSize = true });
            _tbPreis.Text = Format(dPreis);
            _tbMwst.Text = (dMwst * 100d).ToString("0.##", CultureInfo.CurrentCulture);
            AddRow("Neuer " + sPriceKind + "preis:", _tbPreis);
            AddRow("MwSt. %:", _tbMwst);
            AddRow("Grund:", _cmbReason);
            AddRow("Bemerkung:", _tbText);
            AddReasons(BuWk.CORRECTION_REASON.NEW_PRICE, BuWk.CORRECTION_REASON.NOT_ACTUAL, BuWk.CORRECTION_REASON.OTHER);
            CheckLinked();
        }

        protected override bool Save()
        {
            double dPreis, dMwstProzent;
            if (!TryParse(_tbPreis.Text, out dPreis) || !TryParse(_tbMwst.Text, out dMwstProzent))
            {
                MessageBox.Show(this, "Bitte geben Sie einen gültigen Preis und Steuersatz ein.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            double dMwst = dMwstProzent / 100d;
            double dNetto = _bBrutto ? Math.Round(dPreis / (1d + dMwst), 4) : dPreis;
            double dBrutto = _bBrutto ? dPreis : Math.Round(dPreis * (1d + dMwst), 4);
            CSystemContext systemContext = _systemContext ?? new CSystemContext();
            using (OdbcConnection con = new OdbcConnection(systemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                return ShowResult(Store(con, dNetto, dBrutto, dMwst, null));
            }
        }
    }
}
