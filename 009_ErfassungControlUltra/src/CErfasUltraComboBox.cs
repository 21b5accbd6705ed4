/*
 * Combo editor that accepts free text with suggest-append autocompletion and can place a companion
 * add button beside itself in a shared control collection. Callers set feld, CtrCollection and
 * ConnectionString before layout runs, because InitLayout reads all three. Dispose later removes
 * the button from that same collection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;



using UAManagement.Archiv;


namespace ErfassungControlUltra
{
	public class CErfasUltraComboBox : UltraComboEditor
	{
		public Feldbeschreibung feld;
		public System.Windows.Forms.Control.ControlCollection CtrCollection;
		public CErfasAddButton but;
		//--------------------------------------------------
		public string ConnectionString 
		{
			set { m_strConnectionString = value; }
		}
		string m_strConnectionString = "";
		//--------------------------------------------------
		public CErfasUltraComboBox()
		{
			but = new CErfasAddButton();
			// Turning off LimitToList lets users enter values that are not in the list.
			base.LimitToList = false;
			base.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
            base.ShowOverflowIndicator = true;
			base.OverflowIndicatorImage = new Bitmap(SystemIcons.Information.ToBitmap(), 13, 13);
		}
		//-----------------------------------------------------------
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
		}
        //-----------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (but != null)
            {
                // The button is taken out of the shared collection before the editor itself is
                // disposed.
                CtrCollection.Remove(but);
            }
            base.Dispose(disposing);
        }
        //-----------------------------------------------------------
        protected override void InitLayout()
        {
            but = new CErfasAddButton();
            // The connection string is copied only at layout time, so setting it later does not
            // reach the button.
            but.ConnectionString = m_strConnectionString;
            but.parentComboBox = this;
            int swidth = this.Width;
            int sx = this.Location.X;
            int sy = this.Location.Y;
            // The button is added to the collection only when art is 9.
            if (feld.art == 9)
            {
                // Gives up 21 pixels: 20 for the button and 1 spare. For example, a width of 200
                // becomes 179, and the button spans sx+179 to sx+199.
                this.Width = swidth - 21;
                but.Enabled = !base.ReadOnly;
                but.Location = new Point(sx + this.Width, sy);
                but.Size = new Size(20, this.Height);
                but.Font = new Font("Microsoft Sans Serif", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                but.Text = "+";
                but.Name = "AddButton";
                but.feld = feld;
                CtrCollection.Add(but);
            }
        }
	}
}
