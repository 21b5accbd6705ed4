/*
 * Shows a modal dialog that collects a sub-account number and description under a given parent
 * number. The constructor picks add mode when no number is passed and edit mode otherwise, which
 * locks the number field. The OK handler copies the inputs into fields that the caller reads
 * through the properties after the dialog closes. In add mode it raises CheckUnterkontoExists so
 * the caller can reject a duplicate number.
 */
#region Using
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using common_cs;
#endregion

namespace Dralalio.UACommonDlg
{
	public partial class DlgAddEditUKNR : Form
	{
		#region Private Fields

		string _sBeschreibung = "";
		/// <summary>
		/// -1 means no number has been chosen yet; the constructor treats -1 as the signal for add
		/// mode.
		/// </summary>
		int _nNr = -1;
		long _nSK_NR = -1;
		string _sConnectionString = string.Empty;

		bool _bEditMode = false;

		#endregion

		#region Public Properties

		public string Beschreibung { get { return _sBeschreibung; } }
		public int Nr { get { return _nNr; } }
		public long SK_NR { get { return _nSK_NR; } }

		#endregion

		#region Events

		/// <summary>
		/// Raised only in add mode; a subscriber sets Cancel on the args to report that the number
		/// already exists.
		/// </summary>
		public event EventHandler<UnterkontoExistEventArgs> CheckUnterkontoExists = null;

		#endregion

		#region Konstruktoren

		public DlgAddEditUKNR(string sConnectionString, long nSK_Nr,int nNr = -1, string sBeschreibung = "")
		{
			InitializeComponent();
			Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_sConnectionString = sConnectionString;
			_nSK_NR = nSK_Nr;
			// With nNr -1 the field starts empty; otherwise the number is shown but disabled, so
			// only the description can change.
			if (nNr == -1)
			{
				this.neUKNR.Value = null;
				this.neUKNR.Focus();
			}
			else
			{
				_bEditMode = true;
				_nNr = nNr;
				_sBeschreibung = sBeschreibung;
				this.neUKNR.Value = nNr;
				this.txtBeschreibung.Text = sBeschreibung;
				this.Text = "Unterkonto bearbeiten";
				this.btnOK.Text = "Speichern";
				this.neUKNR.Enabled = false;
				this.txtBeschreibung.Focus();
			}
		}
		#endregion

		#region Handler

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (!string.IsNullOrWhiteSpace(neUKNR.Value.ToString()))
			{
				_nNr = (int)neUKNR.Value;
				_sBeschreibung = txtBeschreibung.Text;
				if (!_bEditMode)
				{
					if (CheckUnterkontoExists != null)
					{
                        UnterkontoExistEventArgs e_ = new UnterkontoExistEventArgs(_nSK_NR, _nNr);
                        CheckUnterkontoExists.Invoke(this, e_);
						// Cancel set by any subscriber marks the number as taken.
						if (e_.Cancel)
						{
                            MessageBox.Show("Das Unterkonto ist bereits vorhanden.", "Unterkonto", MessageBoxButtons.OK, MessageBoxIcon.Information);
							// Setting None overrides btnOK's DialogResult.OK, so the dialog stays
							// open for correction.
							this.DialogResult = DialogResult.None;
						}
					}
				}
			}
			else
			{
				MessageBox.Show("Bitte geben Sie eine Unterkontonummer an.", "Unterkontonummer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.DialogResult = DialogResult.None;
			}
        }

        private void btnCancel_Click(object sender, EventArgs e)
		{
		}

		#endregion
	}

	/// <summary>
	/// Carries the parent number and the candidate number to CheckUnterkontoExists handlers.
	/// </summary>
	public class UnterkontoExistEventArgs : CancelEventArgs
	{
		 
		long _nSK_NR = -1;
		long _nUKNR = -1;
		public long SK_NR { get { return _nSK_NR; } }
		public long UKNR { get { return _nUKNR; } }

		public UnterkontoExistEventArgs(long nSK_NR, long nUKNR)
		{
            _nSK_NR = nSK_NR;
            _nUKNR = nUKNR;
        }

    }

}
