// Stand-in for the Infragistics multi-column combo (Infragistics.Win.UltraWinGrid.UltraCombo): a ComboBox bound to the
// same data sources, with the drop-down's rows (Rows, SelectedRow) and DisplayLayout of the grid object model.
// The drop-down shows the DisplayMember column only (a ComboBox list has one column).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraCombo : ComboBox, ISupportInitialize
    {
        readonly UltraGridLayout layout = new UltraGridLayout();
        readonly RowsCollection rows;
        object dataSource;
        string dataMember = "";
        bool initializing;
        UltraComboStyle dropDownStyle;

        public UltraCombo()
        {
            rows = new RowsCollection(null, null) { items = new List<UltraGridRow>() };
        }

        public UltraGridLayout DisplayLayout { get { return layout; } }
        public RowsCollection Rows { get { return rows; } }
        public DefaultableBoolean AllowNull { get; set; }
        public bool LimitToList { get; set; }
        public bool ReadOnly { get { return !Enabled; } set { Enabled = !value; } }
        public DropDownResizeHandleStyle DropDownResizeHandleStyle { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool UseAppStyling { get; set; }
        public new Infragistics.Win.AutoCompleteMode AutoCompleteMode { get; set; }
        public event InitializeLayoutEventHandler InitializeLayout;
        public event InitializeRowEventHandler InitializeRow;
        public event EventHandler ValueChanged;
        public event CancelEventHandler BeforeDropDown;
        public event EventHandler AfterCloseUp;

        public new UltraComboStyle DropDownStyle
        {
            get { return dropDownStyle; }
            set { dropDownStyle = value; base.DropDownStyle = value == UltraComboStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        internal object ListSource { get { return GridBinding.List(dataSource, dataMember); } }

        public new object DataSource { get { return dataSource; } set { dataSource = value; Bind(); } }
        public string DataMember { get { return dataMember; } set { dataMember = value ?? ""; Bind(); } }
        public new string DisplayMember { get { return base.DisplayMember; } set { base.DisplayMember = value; } }
        public new string ValueMember { get { return base.ValueMember; } set { base.ValueMember = value; } }

        public void SetDataBinding(object dataSource, string dataMember) { this.dataSource = dataSource; this.dataMember = dataMember ?? ""; Bind(); }

        void Bind()
        {
            if (initializing) return;
            var items = rows.items;
            items.Clear();
            if (layout.Bands.Count == 0) layout.Bands.Add(new UltraGridBand(dataMember, -1));
            var band = layout.Bands[0];
            var list = ListSource as IList;
            if (dataSource != null)
            {
                foreach (PropertyDescriptor p in GridBinding.ItemProperties(dataSource, dataMember))
                {
                    var col = band.Columns.Find(p.Name);
                    if (col == null) { col = new UltraGridColumn(p.Name); band.Columns.Add(col); }
                    col.DataType = System.Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                }
            }
            if (list != null) for (int i = 0; i < list.Count; i++) items.Add(new UltraGridRow(band, list[i], i));
            var h = InitializeLayout;
            if (h != null) h(this, new InitializeLayoutEventArgs(layout));
            string display = base.DisplayMember, value = base.ValueMember;
            base.DataSource = list;
            if (list != null)
            {
                if (!string.IsNullOrEmpty(display)) base.DisplayMember = display;
                if (!string.IsNullOrEmpty(value)) base.ValueMember = value;
            }
            var ir = InitializeRow;
            if (ir != null) foreach (var r in items) ir(this, new InitializeRowEventArgs(r, false));
            if (AllowNull != DefaultableBoolean.False) SelectedIndex = -1;
        }

        public UltraGridRow SelectedRow
        {
            get { int i = SelectedIndex; return i >= 0 && i < rows.items.Count ? rows.items[i] : null; }
            set { SelectedIndex = value == null ? -1 : rows.items.IndexOf(value); }
        }

        public object Value
        {
            get
            {
                if (SelectedIndex < 0) return dropDownStyle == UltraComboStyle.DropDown && !string.IsNullOrEmpty(Text) ? Text : null;
                return string.IsNullOrEmpty(base.ValueMember) ? SelectedItem : SelectedValue;
            }
            set
            {
                if (value == null || value == DBNull.Value) { SelectedIndex = -1; if (dropDownStyle == UltraComboStyle.DropDown) Text = ""; return; }
                if (!string.IsNullOrEmpty(base.ValueMember) && base.DataSource != null) SelectedValue = value;
                else { int i = Items.IndexOf(value); if (i >= 0) SelectedIndex = i; else Text = value.ToString(); }
            }
        }

        public bool IsItemInList() { return SelectedIndex >= 0 || FindStringExact(Text) >= 0; }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            var h = ValueChanged;
            if (h != null) h(this, EventArgs.Empty);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (dropDownStyle == UltraComboStyle.DropDown && SelectedIndex < 0 && ValueChanged != null) ValueChanged(this, EventArgs.Empty);
        }

        protected override void OnDropDown(EventArgs e)
        {
            if (BeforeDropDown != null) BeforeDropDown(this, new CancelEventArgs());
            base.OnDropDown(e);
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
            if (AfterCloseUp != null) AfterCloseUp(this, EventArgs.Empty);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            if (LimitToList && !string.IsNullOrEmpty(Text) && !IsItemInList()) e.Cancel = true;
        }

        void ISupportInitialize.BeginInit() { initializing = true; }
        void ISupportInitialize.EndInit() { initializing = false; if (dataSource != null) Bind(); }
    }
}
