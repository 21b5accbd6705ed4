/*
 * Provides a "..." button beside a CErfUltraKontoCtrl that opens DlgPersonenkonten for its
 * editor's _nSA value. Before the dialog opens, OnClick reads the client record through
 * Mandant.GetById on a connection of its own and passes its LFR_NR_EQ_KTO_NR setting to the dialog
 * as a flag. When the dialog ends with OK, the chosen number and description are written into the
 * editor and its label.
 */
using System;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

using common_cs;
using System.Data.Odbc;
using Dralalio.Context;
using UAManagement.Fibu;

using UAManagement.Archiv;

namespace ErfassungControlUltra
{
	public class SelectKontoButton : UltraButton
	{
		public Feldbeschreibung feld;
		public Infragistics.Win.UltraWinEditors.UltraTextEditor _parentTextBox;
		int _nKanzleiNr;
		int _nBetriebNr;
        private int _nFibu;
		FIBU _enmFibu;
		Infragistics.Win.Misc.UltraLabel _ulKontoBez;
		int _nSA;
		//-------------------------------------------------------
		string _strConnectionString = "";
		public string ConnectionString
		{
			set { _strConnectionString = value; }
		}
		int _nMandantNr = -1;
		string _sUnidesIniPath = "";
		//-------------------------------------------------------
        public SelectKontoButton(CErfUltraKontoCtrl parentTextBox, int nMandantNr, int nKanzleiNr, int nBetriebNr, FIBU enmFibu, int nSA, string sConnectionString, string sUnidesIniPath, Infragistics.Win.Misc.UltraLabel ulKonto)
		{
			_nMandantNr = nMandantNr;
			_nKanzleiNr = nKanzleiNr;
			_nBetriebNr = nBetriebNr;
			_enmFibu = enmFibu;
            _nFibu = (int)_enmFibu;
			_nSA = nSA;
			_strConnectionString = sConnectionString;
			_sUnidesIniPath = sUnidesIniPath;
			_parentTextBox = parentTextBox;
			_ulKontoBez = ulKonto;
		}
		//---------------------------------------------------------
		protected override void OnClick(EventArgs e)
		{
            // The flag becomes true only when the client record exists and LFR_NR_EQ_KTO_NR equals
            // 1; a null result or any other value leaves it false.
            bool bLfrNrEqKto = false;
            // Exceptions from opening the connection or from the query are not caught here, so
            // they leave OnClick before the dialog is shown.
            using (OdbcConnection conn = new OdbcConnection(_strConnectionString))
            {
                conn.Open();
                UAManagement.Fibu.MandantInfo mInfo = UAManagement.Fibu.Mandant.GetById(_nMandantNr, _nKanzleiNr, _nFibu, conn);
                // The connection is closed before the dialog opens, so it is not held while the
                // user chooses.
                if (mInfo != null && mInfo.LFR_NR_EQ_KTO_NR == 1)
                {
                    bLfrNrEqKto = true;
                }
            }
            //Personenkonto
            //1 Debitor 
            //2 Kreditor 
            //3 Konto
            Dralalio.UACommonUD.DlgPersonenkonten dlgKonto = new Dralalio.UACommonUD.DlgPersonenkonten(_nMandantNr, _nKanzleiNr, _nBetriebNr, _enmFibu, _nSA, _strConnectionString, _sUnidesIniPath, bLfrNrEqKto, common_cs.UniarchModul.FIBUUD);
			if (dlgKonto.ShowDialog() == DialogResult.OK)
			{
				// As in SelectGKontoButton, the editor is focused before its text is set, so
				// leaving it later repeats the lookup in SetTextValue.
				_parentTextBox.Focus();
				_ulKontoBez.Text = dlgKonto.Description;
				_parentTextBox.Text = dlgKonto.Nr.ToString();
			}
		}
	}
}
