/*
 * A user control that pairs a free-text account number box with a button opening the DlgSachkonten
 * picker for the Mandant chosen in a linked CtrlSelectionMandant. The host sets values through
 * InitializeControl, links the selector through SetMandantSelector and enables the button, which
 * starts disabled. A confirmed pick is written into the text box, and GetTextValue returns that
 * text unchanged.
 */
using System;
using System.Data.Odbc;
using System.Windows.Forms;

using Dralalio.UACommonStateResult;
using Dralalio.Controls;
using Dralalio.Context;
using UAManagement.Fibu;
using Dralalio.UACommonUD;
using common_cs;

namespace UAMaskSearch
{
    public partial class CSearchMaskSachKontoSelectionCtrl : UserControl, IMandantDependent
    {
        private int _nFibu { get; set; }
        private int _nSA { get; set; }
        private FIBU _fIBU { get; set; }
        private CtrlSelectionMandant _mandSelCtrl { get; set; }
        private UniarchModul _modul { get; set; } = UniarchModul.NICHTSPEZIFIZIERT;
        private string _strConnectionString { get; set; } = "";
        private string _sUserKuerzel { get; set; } = "";


        public CSearchMaskSachKontoSelectionCtrl()
        {
            InitializeComponent();

            // Disabled until SetSelectionButtonEnabling(true) is called.
            butSachKontoAuswahl.Enabled = false;
        }

        public void InitializeControl (string sUserKuerzel, int nSA, FIBU fIBU, string sConnectionString, UniarchModul modul)
        {
            _fIBU = fIBU;
            _nSA = nSA;
            _sUserKuerzel = sUserKuerzel;
            _strConnectionString = sConnectionString;
            _modul = modul;
        }

        private void butSachKontoAuswahl_Click (object sender, EventArgs e)
        {
            int nMandNr = -1;
            int nKzlNr = 0;
            int nBetrNr = 0;

            // Without a linked selector the click ends silently.
            if (_mandSelCtrl == null)
            {
                return;
            }

            nMandNr = _mandSelCtrl.MandantNr;
            nKzlNr = _mandSelCtrl.KanzleiNr;
            nBetrNr = _mandSelCtrl.BetriebNr;

            // -1 means no Mandant is chosen yet, so the user is prompted instead of opening the
            // picker.
            if (nMandNr == -1)
            {
                MessageBox.Show (this, "Bitte bestimmen Sie den Mandanten für diese Vorschlagliste.",
                                  "Mandant auswählen");
                return;
            }

            // No database lookup runs before this dialog; its last argument is always false here.
            DlgSachkonten dlgSknt = new DlgSachkonten(nMandNr, nKzlNr, nBetrNr,
                                                      _fIBU, _strConnectionString, "", false);

            // Only OK replaces the text; a cancelled dialog leaves any typed value in place.
            if (dlgSknt.ShowDialog() == DialogResult.OK)
            {
                uteSachKontoNr.Focus();
                uteSachKontoNr.Text = dlgSknt.Nr.ToString();
            }
        }


        public void SetMandantSelector (CtrlSelectionMandant mandSelCtrl)
        {
            _mandSelCtrl = mandSelCtrl;
        }


        internal void ClearValue()
        {
            uteSachKontoNr.Text = "";
        }

        public void SetSelectionButtonEnabling (bool bValue)
        {
            butSachKontoAuswahl.Enabled = bValue;
        }


        public string GetTextValue()
        {
            return uteSachKontoNr.Text;
        }
    }
}
