/*
 * Provides a text editor for a number that is resolved through SachKonto.GetById, and shows the
 * result's BEZEICHNUNG in a label the caller supplies. The constructor only stores the client
 * context, the connection string, the field description and the parent's control collection.
 * InitLayout, which WinForms runs when the control is laid out in its container, then creates a
 * SelectGKontoButton and, for field art 2504, places it beside the editor as a sibling control.
 * Leaving the editor runs SetTextValue, which looks up the typed number and fills or clears the
 * label.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data.Odbc;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

using common_cs;



using Dralalio.Context;
using UAManagement.Fibu;

using UAManagement.Archiv;

using Dralalio.UACommonUD;

namespace ErfassungControlUltra
{
	public class CErfUltraGKontoCtrl : UltraTextEditor
	{
      public CErfUltraGKontoCtrl(int nMandantNr, int nKanzleiNr, int nBetriebNr, FIBU enmFibu, string sConnectionString, UAManagement.Archiv.Feldbeschreibung feld, System.Windows.Forms.Control.ControlCollection CtrCollection, Infragistics.Win.Misc.UltraLabel ulGKontoBez)
		{
			_nMandantNr = nMandantNr;
			_nKanzleiNr = nKanzleiNr;
			_nBetriebNr = nBetriebNr;
			_enmFibu = enmFibu;
            _nFibu = (int)_enmFibu;
			_strConnectionString = sConnectionString;
			_ulGKontoBez = ulGKontoBez;
			_CtrCollection = CtrCollection;
			_feld = feld;
			
            base.ShowOverflowIndicator = true;
            base.OverflowIndicatorImage = new Bitmap(SystemIcons.Information.ToBitmap(), 13, 13);
			
			// A client number of -1 gives the editor a minimum height of 35 pixels, and InitLayout
			// then never places the selection button.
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
		Infragistics.Win.Misc.UltraLabel _ulGKontoBez;
		public SelectGKontoButton butSel;
		string _strConnectionString = "";
		int _nMandantNr = -1;
		//-----------------------------------------------------------------
		private string _sUnidesIniPath = "";
		//-----------------------------------------------------------------
		protected override void OnLeave(EventArgs e)
		{
			// The description is refreshed from whatever the user typed before the base class
			// raises Leave, so Leave handlers already see the updated label.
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
     // The button is created on every InitLayout call, even when it is never added to the form. It
     // shares the label with this editor, so a dialog selection fills the same description.
     butSel = new SelectGKontoButton(this, _nMandantNr, _nKanzleiNr, _nBetriebNr, _enmFibu, _strConnectionString, _sUnidesIniPath, _ulGKontoBez);
     int swidth = this.Width;
     int sx = this.Location.X;
     int sy = this.Location.Y;
     if (_feld.art == 2504 && _nMandantNr != -1)
     {
       int nBorderWidth = 1;
       int nAlpha = 20;
       // Example: a 200-pixel editor becomes 179 wide and the 20-pixel button starts at x + 179,
       // so together they end one pixel short of the original right edge.
       this.Width = swidth - nBorderWidth - nAlpha;
       // The enabled state is copied from ReadOnly once, at layout time; nothing here updates the
       // button afterwards.
       butSel.Enabled = !base.ReadOnly;
       butSel.Location = new Point(sx + this.Width, sy);
       butSel.Size = new Size(nAlpha, this.Height);
       butSel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
       butSel.Text = "...";
       butSel.Name = "SelButtonGKonto";
       butSel.feld = _feld;
       _CtrCollection.Add(butSel);
     }
   }
   //-----------------------------------------------------------------
   public void SetTextValue(string sTextValue )
   {
     string sBLText = "";
     if (!string.IsNullOrEmpty(sTextValue))
     {
       long nSelect = -1;
       // Only non-negative whole numbers are looked up. For "abc" or "-5" the label is cleared,
       // but the text is still stored as typed.
       if (long.TryParse(sTextValue, out nSelect) == true && nSelect >= 0)
       {
         try
         {
           // The connection is handed to GetById without an Open call here and is disposed when
           // the lookup ends.
           using (OdbcConnection conn = new OdbcConnection(_strConnectionString))
           {
             SachKontoInfo oInf = SachKonto.GetById(_nMandantNr, _nKanzleiNr, _nFibu, _nBetriebNr, nSelect, conn);
             if (oInf != null && oInf.Error == null)
             {
               sBLText = oInf.BEZEICHNUNG;
             }
           }
         }
         catch { sBLText = ""; }
       }
     }
     _ulGKontoBez.Text = sBLText;
     base.Text = sTextValue;
   }
   //-----------------------------------------------------------------
   public void SetTextValueAndDescription(string sTextValue, string sValueBez)
   {
     // Sets number and description together without a database lookup, for callers that already
     // hold the description.
     _ulGKontoBez.Text = sValueBez;
     base.Text = sTextValue;
   }
   //-----------------------------------------------------------------
   public Infragistics.Win.Misc.UltraLabel GetDescriptionLabel()
   {
     return _ulGKontoBez;
   }
	}
}
