/*
 * Provides a text editor for a number that is resolved through PersonenKonto.GetById, shows the
 * result's BEZEICHNUNG in a label the caller supplies, and offers a SelectKontoButton for choosing
 * a number. The constructor stores the client context, _nSA and the parent's control collection.
 * InitLayout places the button for the extended field arts 2604, 2704 and 2804, and leaving the
 * editor runs SetTextValue. In SetTextValue, an _nSA of 1 or 2 queries that kind directly, while
 * any other value tries the kinds 2, 1 and 0 in turn.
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
	public class CErfUltraKontoCtrl : UltraTextEditor
	{
      public CErfUltraKontoCtrl(int nMandantNr, int nKanzleiNr, int nBetriebNr, FIBU enmFibu, int nSA, string sConnectionString, UAManagement.Archiv.Feldbeschreibung feld, System.Windows.Forms.Control.ControlCollection CtrCollection, Infragistics.Win.Misc.UltraLabel ulKontoBez)
		{
			_nMandantNr = nMandantNr;
			_nKanzleiNr = nKanzleiNr;
			_nBetriebNr = nBetriebNr;
			_enmFibu = enmFibu;
      _nFibu = (int)_enmFibu;
			_strConnectionString = sConnectionString;
			_ulKontoBez = ulKontoBez;
			_CtrCollection = CtrCollection;
			_nSA = nSA;
			_feld = feld;

			base.ShowOverflowIndicator = true;
			base.OverflowIndicatorImage = new Bitmap(SystemIcons.Information.ToBitmap(), 13, 13);

			if (_nMandantNr == -1)
			{
				this.MinimumSize = new Size(0, 35);
			}
		}
		//-----------------------------------------------------------------
        Feldbeschreibung _feld;
		System.Windows.Forms.Control.ControlCollection _CtrCollection;
		int _nKanzleiNr;
		int _nBetriebNr;
        private int _nFibu;
        FIBU _enmFibu;
		Infragistics.Win.Misc.UltraLabel _ulKontoBez;
		public SelectKontoButton butSelKonto;
		/// <summary>
		/// _nSA is passed unchanged both to the selection dialog and to PersonenKonto.GetById. Only
		/// 1 and 2 select a single kind; every other value triggers the fallback search.
		/// </summary>
		int _nSA;
		string _strConnectionString = "";
		int _nMandantNr = -1;
		//-----------------------------------------------------------------
		private string _sUnidesIniPath = "";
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
   //-----------------------------------------------------------------------
   protected override void InitLayout()
   {
     butSelKonto = new SelectKontoButton(this, _nMandantNr, _nKanzleiNr, _nBetriebNr, _enmFibu, _nSA, _strConnectionString, _sUnidesIniPath, _ulKontoBez);
     int swidth = this.Width;
     int sx = this.Location.X;
     int sy = this.Location.Y;
     // Unlike the other editors, this test reads ExtArt rather than art, and the client check sits
     // in a separate nested condition.
     if (_feld.ExtArt == 2604 ||
       _feld.ExtArt == 2704 ||
       _feld.ExtArt == 2804)
     {
       if (_nMandantNr != -1)
       {
         int nBorderWidth = 1;
         int nAlpha = 20;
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
     long nSelect = -1;
     string sBLText = "";
     // long.TryParse returns false for null or empty text, so no separate empty check is needed
     // here; such input simply clears the label.
     if (long.TryParse(sTextValue, out nSelect) == true && nSelect >= 0)
     {
       try
       {
         using (OdbcConnection conn = new OdbcConnection(_strConnectionString))
         {
           // The connection is opened explicitly, shared by up to three GetById calls, and closed
           // when the using block ends.
           conn.Open();
           PersonenKontoInfo oInf = null;
           // The single | evaluates both comparisons; because neither has side effects, the result
           // is the same as with ||.
           if (_nSA == 1 | _nSA == 2)
           {
             //personenkonto
             //nur debitoren oder kreditoren
             oInf = UAManagement.Fibu.PersonenKonto.GetById(_nMandantNr, _nKanzleiNr, _nFibu, _nBetriebNr, nSelect, _nSA, conn, false);
             if (oInf != null && oInf.Error == null)
             {
               sBLText = oInf.BEZEICHNUNG;
             }
           }
           else
           {
             // The next kind is tried only when the previous call returned null. Example with _nSA
             // 0 and number 10000: kind 2 returns null and kind 1 returns an entry without Error,
             // so that entry's BEZEICHNUNG is shown and kind 0 is never queried. Had kind 2
             // returned an entry carrying an Error, the chain would stop there with an empty
             // label.
             oInf = UAManagement.Fibu.PersonenKonto.GetById(_nMandantNr, _nKanzleiNr, _nFibu, _nBetriebNr, nSelect, 2, conn, false);
             if (oInf != null && oInf.Error == null)
             {
               sBLText = oInf.BEZEICHNUNG;
             }
             else if (oInf == null)
             {
               oInf = UAManagement.Fibu.PersonenKonto.GetById(_nMandantNr, _nKanzleiNr, _nFibu, _nBetriebNr, nSelect, 1, conn, false);
               if (oInf != null && oInf.Error == null)
               {
                 sBLText = oInf.BEZEICHNUNG;
               }
               else if (oInf == null)
               {
                 oInf = UAManagement.Fibu.PersonenKonto.GetById(_nMandantNr, _nKanzleiNr, _nFibu, _nBetriebNr, nSelect, 0, conn, false);
                 if (oInf != null && oInf.Error == null)
                 {
                   sBLText = oInf.BEZEICHNUNG;
                 }
               }
             }
           }
         }
       }
       catch { sBLText = ""; }
     }
     // Non-numeric or negative input, a failed lookup and any caught exception all reach this
     // point with an empty description, while the typed text is kept.
     _ulKontoBez.Text = sBLText;
     base.Text = sTextValue;
   }
   //-----------------------------------------------------------------
   public void SetTextValueAndDescription(string sTextValue, string sValueBez)
   {
     // Sets both values without touching the database, for callers that already know the
     // description.
     _ulKontoBez.Text = sValueBez;
     base.Text = sTextValue;
   }
   //-----------------------------------------------------------------
   public Infragistics.Win.Misc.UltraLabel GetDescriptionLabel()
   {
     return _ulKontoBez;
   }
	}
}
