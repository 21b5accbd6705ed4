/*
 * Provides a "..." button beside a CErfUltraKostenstellenCtrl that opens DlgKostenStellen for its
 * editor's KostenstellenArt. This way the dialog and the editor's own lookup work on the same
 * kind. When the dialog ends with OK, the chosen key is written into the editor as text and the
 * dialog's description into the label.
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
    public class SelectKostenstellenButton : UltraButton
    {
        public Feldbeschreibung feld;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor _parentTextBox;
        int _nKanzleiNr;
        int _nBetriebNr;
        int _nFibu;
        FIBU _enmFibu;
        Infragistics.Win.Misc.UltraLabel _ulKontoBez;
        //-------------------------------------------------------
        string _strConnectionString = "";
        public string ConnectionString
        {
            set { _strConnectionString = value; }
        }
        int _nMandantNr = -1;
        string _sUnidesIniPath = "";
        /// <summary>
        /// The KOST1 default is always replaced by the constructor argument.
        /// </summary>
        private Dralalio.UACommonUD.DlgKostenStellen.KostenstellenArt _Art = Dralalio.UACommonUD.DlgKostenStellen.KostenstellenArt.KOST1;
        //-------------------------------------------------------
        public SelectKostenstellenButton(CErfUltraKostenstellenCtrl parentTextBox, int nMandantNr, int nKanzleiNr, int nBetriebNr, FIBU enmFibu, Dralalio.UACommonUD.DlgKostenStellen.KostenstellenArt Art, string sConnectionString, string sUnidesIniPath, Infragistics.Win.Misc.UltraLabel ulKonto)
        {
            _nMandantNr = nMandantNr;
            _nKanzleiNr = nKanzleiNr;
            _nBetriebNr = nBetriebNr;
            _enmFibu = enmFibu;
            _nFibu = (int)_enmFibu;
            _Art = Art;
            _strConnectionString = sConnectionString;
            _sUnidesIniPath = sUnidesIniPath;
            _parentTextBox = parentTextBox;
            _ulKontoBez = ulKonto;
        }
        //---------------------------------------------------------
        protected override void OnClick(EventArgs e)
        {
            Dralalio.UACommonUD.DlgKostenStellen dlgKonto = new Dralalio.UACommonUD.DlgKostenStellen(_nMandantNr, _nKanzleiNr, _nBetriebNr, _enmFibu, _Art, _strConnectionString, _sUnidesIniPath);
            // Unlike the other selection buttons, this one does not focus the editor first. The
            // editor's OnLeave lookup therefore runs only if the user enters and leaves it later,
            // and until then the label shows the dialog's description.
            if (dlgKonto.ShowDialog() == DialogResult.OK)
            {
                // Text is set before the label, the reverse of the other buttons. Setting Text
                // here does not go through SetTextValue.
                _parentTextBox.Text = dlgKonto.KostenStelle;
                _ulKontoBez.Text = dlgKonto.StrBeschreibung;
            }
        }
    }
}
