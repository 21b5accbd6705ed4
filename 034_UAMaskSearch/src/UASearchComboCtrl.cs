/*
 * A combo box that fills its list from a database the first time it drops down, adding the entries
 * Feld.GetListFieldEntries returns for the control's Name over an ODBC connection built from the
 * stored connection string.
 */
using System;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Collections.Generic;
using UAManagement.Archiv;

namespace UAMaskSearch
{
	public class UASearchComboCtrl: ComboBox
	{
		private string _sConnectionString = null;
		private bool _ItemsInitialised = false;

		public UASearchComboCtrl()
			:base()
		{

		}

		public UASearchComboCtrl(string sConnectionString)
			: this()
		{
			_sConnectionString=sConnectionString;
		}

		public void InitializeControl(string sConnectionString)
		{
			_sConnectionString=sConnectionString;
		}

		protected override void OnDropDown(EventArgs e)
		{
			InitDBItems();

			base.OnDropDown(e);
		}

		private void InitDBItems()
		{
			if (!String.IsNullOrEmpty(_sConnectionString) && !_ItemsInitialised)
			{
				try
				{
					using(OdbcConnection cnn = new OdbcConnection(_sConnectionString))
					{
						cnn.Open();

						string[] arrFok = Feld.GetListFieldEntries(cnn,this.Name);
						Items.AddRange(arrFok);
					 }
				}
				catch(Exception ex)
				{}
			}

			// Set even when no connection string is stored or loading fails, so the query runs at
			// most once per control.
			_ItemsInitialised=true;
		}

		public void ClearValue()
		{
			this.SelectedIndex=-1;
			this.Text="";
		}
	}
}
