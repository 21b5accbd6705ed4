/*
 * Dialog for entering a new debtor or creditor account: it collects an account number, a supplier
 * number and a description, and the caller reads them back through the public properties after the
 * form closes. The constructor takes the account ranges, the role and the connection string, and
 * these decide which option can be chosen and whether the range check runs. The OK handler parses
 * and checks the input into the backing fields. The two lookup buttons each open their own ODBC
 * connection and fetch a suggested account number for the currently selected option.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Dralalio.Context;
using Dralalio.UACommonUD;

namespace Dralalio.UACommonUD
{
	public partial class DlgAddDebitorKreditor : Form
	{
		private int _nMandNr;
		private int _nKanzlei;
		private FIBU _nFibu;
		private int _nBetriebNr;
		private string _sConnection;
		private IdxFieldValidation.CValidatorManager _FieldValidator;
		private long _lDebiVon;
		private long _lDebiBis;
		private long _lKrediVon;
		private long _lKrediBis;
		private bool _bCheckKonto;
		private long _nKontoNummer = 0L;
		/// <summary>
		/// Stays -1 until OK is pressed; after that it holds the integer parsed from the selected
		/// option's Tag, or 0 if that Tag is not an integer.
		/// </summary>
		private long _nSA = -1L;
		private long _nLiefNummer = 0L;
		private string _strBeschreibung = string.Empty;
		private int _nPKTOLEN = 0;
		public long SA
		{
			get { return _nSA; }
			set { _nSA = value; }
		}

		public long KontoNummer
		{
			get { return _nKontoNummer; }
			// Values below 1 clear the text box instead of showing them, so 0 and negatives appear
			// as an empty field.
			set
			{
				_nKontoNummer = value;
				if (_nKontoNummer < 1)
					txtKontoNummer.Text = "";
				else
					txtKontoNummer.Text = value.ToString();
			}
		}
		public long LiefNummer
		{
			get { return _nLiefNummer; }
			set
			{
				_nLiefNummer = value;
				if (_nLiefNummer < 1)
					edLiefNr.Text = "";
				else
					edLiefNr.Text = value.ToString();
			}
		}
		public string Beschreibung
		{
			get { return _strBeschreibung; }
			set
			{
				_strBeschreibung = value;
				txtBeschreibung.Text = value;
			}
		}

		public DlgAddDebitorKreditor(OPTION_ROLE role, int nMandNr, int nKanzlei, FIBU nFibu, int nBetriebNr, bool bKrediIsLief,
			int PKTOLEN, string sConnection,
			long lDebiVon, long lDebiBis, long lKrediVon, long lKrediBis, bool bCheckKontoNr)
		{
			InitializeComponent();

			Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, (byte)0);

			_nPKTOLEN = PKTOLEN;
			_nMandNr = nMandNr;
			_nKanzlei = nKanzlei;
			_nFibu = nFibu;
			_nBetriebNr = nBetriebNr;
			_sConnection = sConnection;
			_lDebiVon = lDebiVon;
			_lDebiBis = lDebiBis;
			_lKrediVon = lKrediVon;
			_lKrediBis = lKrediBis;
			_bCheckKonto = bCheckKontoNr;

			// Both KREDITOR and DEBITOR preselect an option and lock the choice, while
			// KREDITOR_DEBITOR preselects the same item as KREDITOR but leaves it changeable.
			switch (role)
			{
				case OPTION_ROLE.KREDITOR:
					ultraOptionSet1.CheckedItem = ultraOptionSet1.Items[1];
					ultraOptionSet1.Enabled = false;
					break;
				case OPTION_ROLE.DEBITOR:
					ultraOptionSet1.CheckedItem = ultraOptionSet1.Items[0];
					ultraOptionSet1.Enabled = false;
					break;
				case OPTION_ROLE.KREDITOR_DEBITOR:
					ultraOptionSet1.CheckedItem = ultraOptionSet1.Items[1];
					break;
			}

			chkKrediIsLief.Checked = bKrediIsLief;
			// When the supplier number is taken from the account number, the separate supplier
			// field is hidden.
			if (bKrediIsLief)
			{
				lblLiefNummer.Visible = false;
				edLiefNr.Visible = false;
			}

			_FieldValidator = new IdxFieldValidation.CValidatorManager();
			// The account field's length comes from the PKTOLEN argument, while the supplier field
			// gets a fixed 63.
			_FieldValidator.RegisterStdControl(txtKontoNummer, PKTOLEN, true, true, false, true, true,
				true, false);
			_FieldValidator.RegisterStdControl(edLiefNr, 63, true, true, false, true, true,
				true, false);

			txtKontoNummer.Select();
			txtKontoNummer.Focus();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(txtKontoNummer.Text) &&
				string.IsNullOrEmpty(edLiefNr.Text))
			{
				MessageBox.Show("Bitte geben Sie eine Kontonummer oder Lieferantennummer an.", "Konto/Lieferantennummer",
				   MessageBoxButtons.OK, MessageBoxIcon.Information);
				// Setting DialogResult to None keeps the form open so the user can correct the
				// input.
				this.DialogResult = DialogResult.None;
				return;
			}
			int nSA = -1;

			// If the Tag does not parse, TryParse sets nSA to 0, so neither range check below
			// applies.
			int.TryParse(ultraOptionSet1.CheckedItem.Tag.ToString(), out nSA);

			long n = 0;
			if (Int64.TryParse(txtKontoNummer.Text, out n))
			{
				if (_bCheckKonto) // Bereiche nur prüfen, wenn Kontonummerngültigkeiten in den Mandanteneinstellungen gesetzt sind
				{
					if (nSA == 2) // kreditor
					{
						// Example: with a creditor range of 70000 to 79999, entering 80000 shows
						// the message, since 80000 is above _lKrediBis.
						if (_lKrediVon > n || n > _lKrediBis)
						{
							MessageBox.Show(
								string.Format("Die Nummer sollte zwischen {0} und {1} liegen.", _lKrediVon, _lKrediBis),
								"Konto/Lieferantennummer",
								MessageBoxButtons.OK, MessageBoxIcon.Information);
							this.DialogResult = DialogResult.None;
						}
					}
					else if (nSA == 1) // debitor
					{
						if (_lDebiVon > n || n > _lDebiBis)
						{
							MessageBox.Show(
								string.Format("Die Nummer sollte zwischen {0} und {1} liegen.", _lDebiVon, _lDebiBis),
								"Konto/Lieferantennummer",
								MessageBoxButtons.OK, MessageBoxIcon.Information);
							this.DialogResult = DialogResult.None;
						}
					}
				}

				// If the account text is not a number, this assignment is skipped and
				// _nKontoNummer keeps its earlier value.
				_nKontoNummer = n;
			}
			_strBeschreibung = txtBeschreibung.Text;
			if (chkKrediIsLief.Checked)
			{
				// The copied value is the stored account number, which can be the earlier value if
				// the text did not parse.
				_nLiefNummer = _nKontoNummer;
			}
			else
			{
				Int64 nLiefNummer = 0;
				if (Int64.TryParse(edLiefNr.Text, out nLiefNummer))
				{
					_nLiefNummer = nLiefNummer;
				}
			}

			_nSA = nSA;
		}

		private void butErsterFreier_Click(object sender, EventArgs e)
		{
			int nSA = -1;
			using (System.Data.Odbc.OdbcConnection conn = new System.Data.Odbc.OdbcConnection(_sConnection))
			{
				if (conn.State != ConnectionState.Open)
					conn.Open();

				int.TryParse(ultraOptionSet1.CheckedItem.Tag.ToString(), out nSA);

				// Assigning through the KontoNummer property also writes the number into the text
				// box. The true argument is the only difference from butLetzte_Click.
				KontoNummer = UAManagement.Fibu.PersonenKonto.GetNextFreeNumber(_nMandNr, _nKanzlei, (int)_nFibu, _nBetriebNr, 0, nSA,
					true, conn);
				if (chkKrediIsLief.Checked)
				{
					LiefNummer = KontoNummer;
				}
			}
		}

		private void butLetzte_Click(object sender, EventArgs e)
		{
			int nSA = -1;
			using (System.Data.Odbc.OdbcConnection conn = new System.Data.Odbc.OdbcConnection(_sConnection))
			{
				if (conn.State != ConnectionState.Open)
					conn.Open();

				int.TryParse(ultraOptionSet1.CheckedItem.Tag.ToString(), out nSA);

				KontoNummer = UAManagement.Fibu.PersonenKonto.GetNextFreeNumber(_nMandNr, _nKanzlei, (int)_nFibu, _nBetriebNr, 0, nSA,
					false, conn);
			}
			if (chkKrediIsLief.Checked)
			{
				LiefNummer = KontoNummer;
			}
		}

		private void ultraOptionSet1_ValueChanged(object sender, EventArgs e)
		{

		}

		private void DlgAddDebitorKreditor_Load(object sender, EventArgs e)
		{

		}
	}
}
