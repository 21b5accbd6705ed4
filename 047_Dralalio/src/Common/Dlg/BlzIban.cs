/*
 * Shows a bank-code lookup dialog. The public constructor loads records from a file into a typed
 * table and binds it to the grid. The filter box narrows the table's default view to prefix
 * matches, and choosing a row copies its fields into public strings that the caller reads after
 * the dialog closes. GetSelectedRowData is the one place that fills or clears those strings, and
 * the buttons, a double click and Return all run it before the dialog ends.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Text;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using Dralalio.DB;
using System.Linq;


namespace Dralalio.Common.Dlg
{
	/// <summary>
	/// Zusammenfassung für BlzIban.
	/// </summary>
	public partial class BlzIban : System.Windows.Forms.Form
	{
		/// <summary>
		/// Stays null when the file passed in is null or missing; the filter handler then returns
		/// without doing anything.
		/// </summary>
		private Dralalio.DB.BLZ dsBlzData;

		#region Windows Form Designer generierter Code

		#region Eigene Felder
		/// <summary>
		/// Filled by GetSelectedRowData; label1 joins PLZ and Ort with one space, so PLZ "10115"
		/// and Ort "Berlin" give "10115 Berlin", and label2 repeats Name.
		/// </summary>
		public string label1 = String.Empty;
		public string label2 = String.Empty;
		public string PLZ = String.Empty;
		public string BIC = String.Empty;
		public string BLZ = String.Empty;
		public string Ort = String.Empty;
		public string Name = String.Empty;
		#endregion

		private Infragistics.Win.UltraWinGrid.UltraGrid gridBLZ;
		private Infragistics.Win.Misc.UltraButton butOK;
		private Infragistics.Win.Misc.UltraButton ultraButton2;
		#endregion
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilter;
		private common_cs.UAFormManager uaFormManager1;
		private System.Windows.Forms.Panel BlzIban_Fill_Panel;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _BlzIban_UltraFormManager_Dock_Area_Left;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _BlzIban_UltraFormManager_Dock_Area_Right;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _BlzIban_UltraFormManager_Dock_Area_Top;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _BlzIban_UltraFormManager_Dock_Area_Bottom;
		/// <summary>
		/// Die Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Konstruktor
		protected BlzIban()
		{
			//
			// Erforderlich für die Unterstützung des Windows Form-Designer
			//
			InitializeComponent();
			
			this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
		}

		public BlzIban(System.IO.FileInfo fiBlZ)
		{
			InitializeComponent();

			this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));

			// Without an existing file the grid gets no data source, and the dialog still opens
			// with an empty grid.
			if (fiBlZ != null && fiBlZ.Exists)
			{
				dsBlzData = GetBlzData(fiBlZ);
				gridBLZ.DataSource = dsBlzData.BLZ_DATEN;
			}

			txtFilter.Focus();
			// Replaces the designer's CellSelect, so a click activates a whole row, which
			// GetSelectedRowData reads through ActiveRow.
			gridBLZ.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
			gridBLZ.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.True;
		}
		#endregion


		#region Bereitstellung der Daten

		/// <summary>
		/// Adds one BLZ_DATEN row per BankData, passing the 14 values in the same column order the
		/// grid band declares.
		/// </summary>
		private BLZ GetBlzData(FileInfo fiBlz)
		{
			List<Dralalio.UACommonUD.Bank.BankData> banks = Dralalio.UACommonUD.Bank.BankHelper.GetBankData(fiBlz);
			BLZ blzData = new BLZ();

			banks.ForEach(x => blzData.BLZ_DATEN.AddBLZ_DATENRow(x.BLZ, x.BLZ_Zahlungsdienstleister, x.Bezeichnung, x.PLZ, x.Ort, x.Kurzbezeichnung, x.InstitutsNr_PAN, x.BIC, x.PRUEF_METHODE,
				x.Nr_Datensatz, x.Aenderungskennzeichen, x.LOESCH_FLAG, x.Nachfolge_BLZ, x.IBAN_REGEL));

			return blzData;
		}
		#endregion
		/// <summary>
		/// Both buttons share this handler, so Abbruch also copies the active row; only
		/// DialogResult tells the two cases apart.
		/// </summary>
		private void ultraButton1_Click(object sender, EventArgs e)
		{
			this.GetSelectedRowData();
		}

		/// <summary>
		/// Reads cell text by column name. With no active row, every public string is reset to
		/// empty, so an earlier selection does not survive.
		/// </summary>
		private void GetSelectedRowData()
		{
			UltraGridRow activeRow = gridBLZ.ActiveRow;

			if (activeRow != null)
			{
				PLZ = activeRow.Cells["PLZ"].Text;
				Ort = activeRow.Cells["Ort"].Text;
				BLZ = activeRow.Cells["BLZ"].Text;
				BIC = activeRow.Cells["BIC"].Text;
				Name = activeRow.Cells["Bezeichnung"].Text;

				label1 = PLZ + " " + Ort;
				label2 = Name;
			}
			else // Keinen Wert
			{
				label1 = String.Empty;
				label2 = String.Empty;
				PLZ = String.Empty;
				BIC = String.Empty;
				BLZ = String.Empty;
				Ort = String.Empty;
				Name = String.Empty;
			}
		}

		private void gridBLZ_DoubleClick(object sender, EventArgs e)
		{
			GetSelectedRowData();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void txtFilter_TextChanged(object sender, EventArgs e)
		{
			if (dsBlzData == null)
				return;

			if(txtFilter.Text.Length > 0)
			{
				string filterText = EscapeLikeValue(txtFilter.Text);
				// Builds a prefix match over four columns: typing "10" keeps rows whose BLZ, Ort,
				// PLZ or Bezeichnung starts with 10.
				string strFilter = $"BLZ LIKE '{filterText}%' OR "
					+ $"Ort LIKE '{filterText}%' OR "
					+ $"PLZ LIKE '{filterText}%' OR "
					+ $"Bezeichnung LIKE '{filterText}%' ";

				dsBlzData.BLZ_DATEN.DefaultView.RowFilter = strFilter;
				// Assigning the same DefaultView again rebinds the grid after the filter changes.
				this.gridBLZ.DataSource = dsBlzData.BLZ_DATEN.DefaultView;
			}
			else
			{
				dsBlzData.BLZ_DATEN.DefaultView.RowFilter = "";
				this.gridBLZ.DataSource = dsBlzData.BLZ_DATEN.DefaultView;
			}
		}

		/// <summary>
		/// Makes user text literal inside a DataView LIKE pattern. Wildcards and brackets are
		/// wrapped in brackets and a single quote is doubled, so "O'B*" becomes "O''B[*]".
		/// </summary>
		private static string EscapeLikeValue(string value)
		{
			StringBuilder sb = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c == '*' || c == '%' || c == '[' || c == ']')
					sb.Append('[').Append(c).Append(']');
				else if (c == '\'')
					sb.Append("''");
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
		#region Tastaturereignisse
		/// <summary>
		/// Return accepts whatever row is active and closes. Escape only sets Cancel, which ends a
		/// modally shown form.
		/// </summary>
		private void BlzIban_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				GetSelectedRowData();

				DialogResult = System.Windows.Forms.DialogResult.OK;
				e.Handled = true;
				Close();
			}
			if(e.KeyCode == Keys.Escape)
			{
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
			}
		}

	
		private void gridBLZ_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				GetSelectedRowData();

				DialogResult = System.Windows.Forms.DialogResult.OK;
				e.Handled = true;
				Close();
			}
			else
				if(e.KeyCode == Keys.Tab)
			{
				// Tab moves focus forward out of the grid, wrapping around, instead of letting the
				// grid handle it.
				SelectNextControl(gridBLZ, true, true, false, true);
				e.Handled = true;
			}
			else if(e.KeyCode == Keys.Escape)
			{
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
			}
		}

		private void txtFilter_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Escape)
			{
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
			}
		}
		#endregion
		#region Dispose
		/// <summary>
		/// Den verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
	}
}
