/*
 * Provides a "..." button beside a CErfUltraGKontoCtrl that opens DlgSachkonten with the same
 * client context and connection string as its editor. When the dialog ends with OK, the button
 * writes the dialog's number and description straight into the editor and its label.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;
using UAManagement.Archiv;

using common_cs;
using Dralalio.Context;

namespace ErfassungControlUltra
{
	public class SelectGKontoButton : UltraButton
	{
		public Feldbeschreibung feld;
		public Infragistics.Win.UltraWinEditors.UltraTextEditor _parentTextBox;
		int _nKanzleiNr;
		int _nBetriebNr;
		int _nFibu;
		FIBU _enmFibu;
		Infragistics.Win.Misc.UltraLabel _ulGKontoBez;
		//-------------------------------------------------------
		string _strConnectionString = "";
		/// <summary>
		/// The setter can replace the connection string given to the constructor; there is no
		/// getter.
		/// </summary>
		public string ConnectionString
		{
			set { _strConnectionString = value; }
		}
		int _nMandantNr = -1;
		string _sUnidesIniPath = "";
		//-------------------------------------------------------
		public SelectGKontoButton(CErfUltraGKontoCtrl parentTextBox, int nMandantNr, int nKanzleiNr, int nBetriebNr, FIBU enmFibu, string sConnectionString, string sUnidesIniPath, Infragistics.Win.Misc.UltraLabel ulGKonto)
		{
			_nMandantNr = nMandantNr;
			_nKanzleiNr = nKanzleiNr;
			_nBetriebNr = nBetriebNr;
			_enmFibu = enmFibu;
			_nFibu = (int) _enmFibu;
			_strConnectionString = sConnectionString;
			_sUnidesIniPath = sUnidesIniPath;
			_parentTextBox = parentTextBox;
			_ulGKontoBez = ulGKonto;
		}
		//---------------------------------------------------------
		protected override void OnClick(EventArgs e)
		{
			//Kontenplan
			Dralalio.UACommonUD.DlgSachkonten dlgKonto = new Dralalio.UACommonUD.DlgSachkonten(_nMandantNr, _nKanzleiNr, _nBetriebNr, _enmFibu, _strConnectionString, _sUnidesIniPath, false);
			if (dlgKonto.ShowDialog() == DialogResult.OK)
			{
				// The editor is focused first, so its OnLeave runs when the user moves on and
				// repeats the lookup for the chosen number. Setting Text here does not go through
				// SetTextValue.
				_parentTextBox.Focus();
				_ulGKontoBez.Text = dlgKonto.StrBeschreibung;
				_parentTextBox.Text = dlgKonto.Nr.ToString();
			}
		}
	}
}
