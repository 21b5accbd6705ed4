/*
 * Job options dialog that takes its starting values from the constructor and hands results back
 * through properties that callers read after it closes. The constructor fills the interval combo
 * with 1–30 minute entries stored as milliseconds, selects the entry matching nVorEinstellung and
 * sets both check boxes. The check-box handlers write their flags on every change, while the
 * interval is copied only in the OK click handler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using common_cs;
using Infragistics.Win;

namespace UACommonDlg
{
  public partial class DlgJobOptions : Form
  {
		/// <summary>
		/// Milliseconds (300000 = 5 minutes); this value stays unless OK is clicked with an item
		/// selected.
		/// </summary>
		private int _nRefreshInterval = 300000;

		private UniarchModul _modul = UniarchModul.UNITRANSFER;
		private string _sKuerzel = string.Empty;
		private int _nVorEinstellung = -1;
		private bool _bShowOnStart = false;
		private bool _bFilterCurrentMandant = false;

		public int RefreshInterval
		{
			get { return _nRefreshInterval; }
			internal set { _nRefreshInterval = value; }
		}

		public bool ShowOnStart
		{
			get { return _bShowOnStart; }
			internal set { _bShowOnStart = value; }
		}

		public bool FilterCurrentMandant
		{
			get { return _bFilterCurrentMandant; }
			internal set { _bFilterCurrentMandant = value;  }
		}

		public DlgJobOptions(string sKuerzel, UniarchModul modul, int nVorEinstellung, 
													bool bShowOnStart, bool bCurrentMandantFilter=false)
		{
			InitializeComponent();

      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            _modul = modul;
			_sKuerzel = sKuerzel;
			_nVorEinstellung = nVorEinstellung;
			_bShowOnStart = bShowOnStart;

			// Filling must come first, because SetComboDefaultValue searches the filled items.
			FillRefreshComboItems();
			SetComboDefaultValue();
			uceJobsOnStart.Checked = _bShowOnStart;
			// _bFilterCurrentMandant is not assigned here directly; only the CheckedChanged
			// handler sets it.
			uceEnableMandantFilter.Checked = bCurrentMandantFilter;
		}

		private void FillRefreshComboItems()
		{
			List<ValueListItem> items = new List<ValueListItem>();
			for (int i = 1; i <= 30; i++)
			{
				ValueListItem item = null;
				// The data value is minutes in milliseconds and the text is the minute count, e.g.
				// i = 5 gives 300000 shown as "5".
				item = new ValueListItem(i * (1000 * 60), i.ToString());
				items.Add(item);
			}

			ultraComboEditor1.Items.AddRange(items.ToArray());
		}

		private void SetComboDefaultValue()
		{
			int nIndex = -1;
			for (int ix = 0; ix < ultraComboEditor1.Items.Count; ix++)
			{
				ValueListItem item = ultraComboEditor1.Items[ix];
				// Matches only an exact millisecond value from 60000 to 1800000; anything else
				// leaves the combo unselected.
				if ((int)item.DataValue == _nVorEinstellung)
				{
					nIndex = ix;
					break;
				}
			}

			if (nIndex != -1)
			{
				System.Console.WriteLine("---------------- Item Found.....");
				ultraComboEditor1.SelectedIndex = nIndex;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// With no selection the interval keeps its earlier value.
			if (ultraComboEditor1.SelectedItem != null)
				_nRefreshInterval = (int)ultraComboEditor1.SelectedItem.DataValue;
		}

		private void uceJobsOnStart_CheckedChanged(object sender, EventArgs e)
		{
			_bShowOnStart = uceJobsOnStart.Checked;
		}

		private void uceEnableMandantFilter_CheckedChanged(object sender, EventArgs e)
		{
			_bFilterCurrentMandant = uceEnableMandantFilter.Checked;
		}
  }

}
