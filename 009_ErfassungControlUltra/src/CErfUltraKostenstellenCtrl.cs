/*
 * Provides a text editor for a key that is resolved through CKostenStelle.GetByPKey, with the
 * result's BEZEICHNUNG shown in a label the caller supplies and a SelectKostenstellenButton for
 * choosing a key. The constructor stores the client context, the KostenstellenArt _Art and the
 * parent's control collection. InitLayout adds the button beside the editor for field arts 2904
 * and 3004, and leaving the editor runs SetTextValue. Unlike the account editors, the key is
 * passed on as text rather than parsed as a number.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data.Odbc;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

using common_cs;

using UAManagement.Archiv;

using Dralalio.Context;
using UAManagement.Fibu;

using Dralalio.UACommonUD;

namespace ErfassungControlUltra
{
    public class CErfUltraKostenstellenCtrl : UltraTextEditor
    {
        public CErfUltraKostenstellenCtrl(int nMandantNr, int nKanzleiNr, int nBetriebNr, FIBU enmFibu, DlgKostenStellen.KostenstellenArt Art, string sConnectionString, UAManagement.Archiv.Feldbeschreibung feld, System.Windows.Forms.Control.ControlCollection CtrCollection, Infragistics.Win.Misc.UltraLabel ulKostenstellenBez)
        {
            _nMandantNr = nMandantNr;
            _nKanzleiNr = nKanzleiNr;
            _nBetriebNr = nBetriebNr;
            _enmFibu = enmFibu;
            _nFibu = (int)_enmFibu;
            _strConnectionString = sConnectionString;
            _ulKostenstellenBez = ulKostenstellenBez;
            _CtrCollection = CtrCollection;
            _Art = Art;
            _feld = feld;

            base.ShowOverflowIndicator = true;
            base.OverflowIndicatorImage = new Bitmap(SystemIcons.Information.ToBitmap(), 13, 13);

            // A client number of -1 gives a minimum height of 35 pixels and keeps InitLayout from
            // placing the button.
            if (_nMandantNr == -1)
            {
                this.MinimumSize = new Size(0, 35);
            }
        }
        //-----------------------------------------------------------------
        UAManagement.Archiv.Feldbeschreibung _feld;
        System.Windows.Forms.Control.ControlCollection _CtrCollection;
        int _nKanzleiNr;
        int _nBetriebNr;
        private int _nFibu;
        FIBU _enmFibu;
        Infragistics.Win.Misc.UltraLabel _ulKostenstellenBez;
        public SelectKostenstellenButton butSelKonto;
        string _strConnectionString = "";
        int _nMandantNr = -1;
        //-----------------------------------------------------------------
        private string _sUnidesIniPath = "";
        /// <summary>
        /// The KOST1 default is always replaced by the constructor argument.
        /// </summary>
        private DlgKostenStellen.KostenstellenArt _Art = DlgKostenStellen.KostenstellenArt.KOST1;
        //-----------------------------------------------------------------
        protected override void OnLeave(EventArgs e)
        {
            SetTextValue(base.Text);
            base.OnLeave(e);
        }
        //-----------------------------------------------------------------
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }
        //-----------------------------------------------------------------
        protected override void InitLayout()
        {
            // The button receives the same _Art, so its dialog lists the kind that SetTextValue
            // looks up.
            butSelKonto = new SelectKostenstellenButton(this, _nMandantNr, _nKanzleiNr, _nBetriebNr, _enmFibu, _Art, _strConnectionString, _sUnidesIniPath, _ulKostenstellenBez);
            int swidth = this.Width;
            int sx = this.Location.X;
            int sy = this.Location.Y;
            
            // For other arts the button is created but never added to the form.
            if (_feld.art == 2904 ||
                _feld.art == 3004)
            {
                if (_nMandantNr != -1)
                {
                    int nBorderWidth = 1;
                    int nAlpha = 20;
                    // The editor gives up 21 pixels: 20 for the button and one left over at the
                    // right edge.
                    this.Width = swidth - nBorderWidth - nAlpha;
                    butSelKonto.Enabled = !base.ReadOnly;
                    butSelKonto.Location = new Point(sx + this.Width, sy);
                    butSelKonto.Size = new Size(nAlpha, this.Height);
                    butSelKonto.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                    butSelKonto.Text = "...";
                    butSelKonto.Name = "SelButtonKonto";
                    butSelKonto.feld = _feld;
                    _CtrCollection.Add(butSelKonto);
                }
            }
        }
        //-----------------------------------------------------------------
        public void SetTextValue(string sTextValue)
        {
            string sBLText = "";
            // Null or empty text clears the label without opening a connection.
            if (string.IsNullOrEmpty(sTextValue) == false)
            {
                try
                {
                    // The connection is handed to GetByPKey without an Open call here and is
                    // disposed after the lookup.
                    using (OdbcConnection conn = new OdbcConnection(_strConnectionString))
                    {
                        // The text goes in unchanged as the key, so input such as "A1" or " 42" is
                        // looked up exactly as typed. The value (int)_Art selects the kind.
                        KostenStelleInfo oInf = CKostenStelle.GetByPKey(_nMandantNr, _nKanzleiNr, _nFibu, _nBetriebNr, sTextValue, (int)this._Art, conn, true);
                        if (oInf != null && oInf.Error == null)
                        {
                            sBLText = oInf.BEZEICHNUNG;
                        }
                    }
                }
                catch { sBLText = ""; }
            }
            // A failed lookup or a caught exception leaves the description empty, while the typed
            // key is still stored.
            _ulKostenstellenBez.Text = sBLText;
            base.Text = sTextValue;
        }
        //-----------------------------------------------------------------
        public void SetTextValueAndDescription(string sTextValue, string sValueBez)
        {
            // Sets key and description directly, without a lookup.
            _ulKostenstellenBez.Text = sValueBez;
            base.Text = sTextValue;
        }

    }
}
