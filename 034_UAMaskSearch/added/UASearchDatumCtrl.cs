// Added for the build: the date input of DlgSearchValueDatum: the field name above a from and a to
// date, each switched on by its check box. GetValue gives the chosen dates as dd.MM.yyyy, two of
// them separated by "|" (the form DlgSearchMaskEdit reads with CHelpers.ParseDates).
using System.Text.RegularExpressions;
using System.Windows.Forms;
using common_cs;

namespace UAMaskSearch
{
    public class UASearchDatumCtrl : UserControl
    {
        private readonly TableLayoutPanel _table = new TableLayoutPanel();
        private readonly Label _lFieldName = new Label();
        private readonly DateTimePicker _dtVon = new DateTimePicker();
        private readonly DateTimePicker _dtBis = new DateTimePicker();

        public UASearchDatumCtrl()
        {
            foreach (DateTimePicker dtp in new[] { _dtVon, _dtBis })
            {
                dtp.Format = DateTimePickerFormat.Custom;
                dtp.CustomFormat = "dd.MM.yyyy";
                dtp.ShowCheckBox = true;
                dtp.Checked = false;
                dtp.Dock = DockStyle.Fill;
            }
            _lFieldName.Dock = DockStyle.Fill;
            _table.Dock = DockStyle.Fill;
            _table.ColumnCount = 2;
            _table.RowCount = 2;
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _table.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            _table.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            _table.Controls.Add(_lFieldName, 0, 0);
            _table.SetColumnSpan(_lFieldName, 2);
            _table.Controls.Add(_dtVon, 0, 1);
            _table.Controls.Add(_dtBis, 1, 1);
            Controls.Add(_table);
        }

        /// <summary>
        /// Sets the heights of the label row and the date row, the label text, and the dates of
        /// InitValue (one or two dates in day.month.year form, e.g. "01.02.2024 - 31.03.2024").
        /// </summary>
        public void InitializeControl(float fLabelHeight, float fControlHeight, string sFeldName, string InitValue)
        {
            _table.RowStyles.Clear();
            _table.RowStyles.Add(new RowStyle(SizeType.Absolute, fLabelHeight));
            _table.RowStyles.Add(new RowStyle(SizeType.Absolute, fControlHeight));
            _lFieldName.Text = sFeldName;

            MatchCollection dates = CHelpers.ParseDates(InitValue, false);
            if (dates.Count > 0)
                SetDate(_dtVon, dates[0]);
            if (dates.Count > 1)
                SetDate(_dtBis, dates[1]);
        }

        private static void SetDate(DateTimePicker dtp, Match m)
        {
            try
            {
                dtp.Value = new System.DateTime(int.Parse(m.Groups["year"].Value), int.Parse(m.Groups["month"].Value), int.Parse(m.Groups["day"].Value));
                dtp.Checked = true;
            }
            catch (System.ArgumentOutOfRangeException)
            {
                // a day the month does not have (31.02.) leaves the date off
            }
        }

        /// <summary>"" with no date, "von" with one, "von|bis" with both (the earlier date first).</summary>
        public string GetValue()
        {
            if (_dtVon.Checked && _dtBis.Checked)
            {
                System.DateTime d1 = _dtVon.Value.Date, d2 = _dtBis.Value.Date;
                if (d1 > d2) { System.DateTime t = d1; d1 = d2; d2 = t; }
                return d1.ToString("dd.MM.yyyy") + "|" + d2.ToString("dd.MM.yyyy");
            }
            if (_dtVon.Checked)
                return _dtVon.Value.ToString("dd.MM.yyyy");
            if (_dtBis.Checked)
                return _dtBis.Value.ToString("dd.MM.yyyy");
            return "";
        }
    }
}
