/*
 * Provides the "+" button beside a CErfasUltraComboBox. It opens CDlgSchlagwort for the button's
 * field and, when the dialog ends with OK, reloads the combo box from feld.ItemsStrinListe and
 * selects the entry the dialog reports. feld and parentComboBox must be set before any click,
 * because OnClick reads both.
 */
using System;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

using UAManagement.Archiv;


namespace ErfassungControlUltra
{
	public class CErfasAddButton : UltraButton
	{
		public Feldbeschreibung feld;
		public CErfasUltraComboBox parentComboBox;
		string m_strConnectionString = "";
		public string ConnectionString 
		{
			set { m_strConnectionString = value; }
		}
		//---------------------------------------------
		protected override void OnClick(EventArgs e)
		{
			CDlgSchlagwort dlgSchlagwort = new CDlgSchlagwort();
			dlgSchlagwort.feld = feld;
			dlgSchlagwort.Text += feld.szName;
			dlgSchlagwort.ConnectionString  = m_strConnectionString;
            if (dlgSchlagwort.ShowDialog() == DialogResult.OK)
            {
				// The list is rebuilt completely, so it mirrors whatever the dialog left in
				// feld.ItemsStrinListe.
				parentComboBox.Items.Clear();
				foreach(string itm in feld.ItemsStrinListe)
				{
					parentComboBox.Items.Add(itm);
				}
				if (!string.IsNullOrEmpty(dlgSchlagwort.strSelItem))
				{
					// FindStringExact returns -1 when the text is absent, and the selection then
					// stays unchanged.
					int nIndex = parentComboBox.Items.ValueList.FindStringExact(dlgSchlagwort.strSelItem);
					if (nIndex != -1)
					{
						parentComboBox.SelectedIndex = nIndex;
					}
				}
			}
			// The base call comes last, so Click handlers see the refreshed list.
			base.OnClick(e);
		}
	}
}
