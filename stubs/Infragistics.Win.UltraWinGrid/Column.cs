// Stand-in for the Infragistics grid column types (UltraGridColumn, ColumnHeader, ColumnFilter and its conditions).
// A column keeps its settings and, while its grid is bound, mirrors them onto a DataGridViewColumn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
    public enum PerformAutoSizeType { None, VisibleRows, AllRowsInBand }

    public class UltraGridColumn
    {
        internal DataGridViewColumn dgvColumn;
        bool hidden;
        int width;
        string format;
        Activation cellActivation;
        ColumnStyle style;
        object valueList;
        SortIndicator sortIndicator;
        Appearance cellAppearance = new Appearance();
        string nullText;

        public UltraGridColumn(string key)
        {
            Key = key;
            IsBound = true;
            Header = new ColumnHeader(this);
        }
        /// <summary>nonBoundPosition &gt;= 0 makes an unbound column (designer form).</summary>
        public UltraGridColumn(string key, int nonBoundPosition) : this(key) { IsBound = nonBoundPosition < 0; }
        public UltraGridColumn(string key, int nonBoundPosition, object valueList, int sortIndex, SortIndicator sortIndicator, bool hidden)
            : this(key, nonBoundPosition)
        {
            this.valueList = valueList;
            this.sortIndicator = sortIndicator;
            this.hidden = hidden;
        }

        public string Key { get; set; }
        public UltraGridBand Band { get; internal set; }
        public ColumnHeader Header { get; private set; }
        public int Index { get { return Band == null ? -1 : Band.Columns.IndexOf(this); } }
        public bool IsBound { get; internal set; }
        internal bool IsGroupByColumn { get; set; }
        public Type DataType { get; set; }
        public object DefaultCellValue { get; set; }
        public string Formula { get; set; }
        public DefaultableBoolean HiddenWhenGroupBy { get; set; }
        public Nullable Nullable { get; set; }
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
        public int MaxLength { get; set; }
        CellClickAction cellClickAction;
        public CellClickAction CellClickAction { get { return cellClickAction; } set { cellClickAction = value; Apply(); } }
        public CellDisplayStyle CellDisplayStyle { get; set; }
        public AllowRowSummaries AllowRowSummaries { get; set; }
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public DefaultableBoolean AllowGroupBy { get; set; }
        public FilterOperatorDefaultValue FilterOperatorDefaultValue { get; set; }
        public ButtonDisplayStyle ButtonDisplayStyle { get; set; }
        public Appearance CellButtonAppearance { get; set; } = new Appearance();
        public object Tag { get; set; }
        public object EditorComponent { get; set; }
        public EmbeddableEditorBase Editor { get; set; }
        public bool IsReadOnly { get { return cellActivation == Activation.NoEdit || cellActivation == Activation.Disabled; } }

        public bool Hidden
        {
            get { return hidden; }
            set { hidden = value; Apply(); }
        }

        public int Width
        {
            get { return dgvColumn != null ? dgvColumn.Width : width; }
            set { width = value; Apply(); }
        }

        public string Format
        {
            get { return format; }
            set { format = value; Apply(); }
        }

        public string NullText
        {
            get { return nullText; }
            set { nullText = value; Apply(); }
        }

        public Activation CellActivation
        {
            get { return cellActivation; }
            set { cellActivation = value; Apply(); }
        }

        public Appearance CellAppearance
        {
            get { return cellAppearance; }
            set { cellAppearance = value ?? new Appearance(); Refresh(); }
        }

        public ColumnStyle Style
        {
            get { return style; }
            set { style = value; Rebuild(); }
        }

        /// <summary>A Infragistics.Win.ValueList (or UltraDropDown/UltraCombo) whose items the cells pick from.</summary>
        public object ValueList
        {
            get { return valueList; }
            set { valueList = value; Rebuild(); }
        }

        public SortIndicator SortIndicator
        {
            get { return sortIndicator; }
            set { SetSort(value, true); }
        }

        internal void SetSort(SortIndicator value, bool notifyBand)
        {
            sortIndicator = value;
            if (notifyBand && Band != null) Band.SortedColumns.SetFromColumn(this);
        }

        internal int StoredWidth { get { return width; } }

        public void PerformAutoResize() { PerformAutoResize(PerformAutoSizeType.VisibleRows); }
        public void PerformAutoResize(PerformAutoSizeType type)
        {
            if (dgvColumn != null && dgvColumn.DataGridView != null)
                dgvColumn.DataGridView.AutoResizeColumn(dgvColumn.Index, type == PerformAutoSizeType.AllRowsInBand ? DataGridViewAutoSizeColumnMode.AllCells : DataGridViewAutoSizeColumnMode.DisplayedCells);
        }
        public void PerformAutoResize(int rows) { PerformAutoResize(PerformAutoSizeType.VisibleRows); }

        internal UltraGrid Grid { get { return Band == null || Band.Layout == null ? null : Band.Layout.grid; } }

        void Refresh() { if (dgvColumn != null && dgvColumn.DataGridView != null) dgvColumn.DataGridView.InvalidateColumn(dgvColumn.Index); }
        void Rebuild() { var g = Grid; if (g != null && dgvColumn != null) g.RebuildColumns(); }

        /// <summary>Copies the settings onto the DataGridViewColumn (when there is one).</summary>
        internal void Apply()
        {
            var c = dgvColumn;
            if (c == null) return;
            c.HeaderText = Header.Caption ?? Key;
            c.ToolTipText = Header.ToolTipText ?? "";
            bool visible = !hidden && (Band == null || !Band.Hidden);
            if (c.Visible != visible)
            {
                try { c.Visible = visible; }
                catch (InvalidOperationException) { if (c.DataGridView != null) { c.DataGridView.CurrentCell = null; c.Visible = visible; } }
            }
            if (width > 0 && c.Width != width) c.Width = width;
            if (MinWidth > 0) c.MinimumWidth = Math.Max(2, MinWidth);
            UltraGrid.SetReadOnly(c, Grid != null ? Grid.ColumnReadOnly(this) : IsReadOnly);
            c.DefaultCellStyle.Format = format ?? "";
            c.DefaultCellStyle.NullValue = nullText;
            if (DataType != null && c.ValueType == null) c.ValueType = DataType;
        }
    }

    public class ColumnHeader
    {
        string caption;
        int visiblePosition = -1;
        internal ColumnHeader(UltraGridColumn column) { Column = column; }

        public UltraGridColumn Column { get; private set; }
        public UltraGridBand Band { get { return Column.Band; } }
        public string Caption
        {
            get { return caption ?? Column.Key; }
            set { caption = value; Column.Apply(); }
        }
        public int VisiblePosition
        {
            get { return Column.dgvColumn != null && Column.dgvColumn.DataGridView != null ? Column.dgvColumn.DisplayIndex : visiblePosition; }
            set
            {
                visiblePosition = value;
                var c = Column.dgvColumn;
                if (c != null && c.DataGridView != null && value >= 0) c.DisplayIndex = Math.Min(value, c.DataGridView.Columns.Count - 1);
            }
        }
        internal int StoredVisiblePosition { get { return visiblePosition; } }
        public Appearance Appearance { get; set; } = new Appearance();
        public EmbeddableEditorBase Editor { get; set; }
        public TextOrientationInfo TextOrientation { get; set; }
        public string ToolTipText { get; set; }
        public bool Fixed { get; set; }
        public bool Selected { get; set; }
        public override string ToString() { return Caption; }
    }

    public class FilterCondition
    {
        public FilterCondition(FilterComparisionOperator comparisionOperator, object compareValue) { ComparisionOperator = comparisionOperator; CompareValue = compareValue; }
        public FilterComparisionOperator ComparisionOperator { get; set; }
        public object CompareValue { get; set; }

        internal bool Matches(object value)
        {
            if (value == DBNull.Value) value = null;
            string sv = value == null ? "" : Convert.ToString(value);
            string cv = CompareValue == null ? "" : Convert.ToString(CompareValue);
            int cmp = Compare(value, CompareValue);
            switch (ComparisionOperator)
            {
                case FilterComparisionOperator.Equals: return cmp == 0;
                case FilterComparisionOperator.NotEquals: return cmp != 0;
                case FilterComparisionOperator.LessThan: return value != null && cmp < 0;
                case FilterComparisionOperator.LessThanOrEqualTo: return value != null && cmp <= 0;
                case FilterComparisionOperator.GreaterThan: return value != null && cmp > 0;
                case FilterComparisionOperator.GreaterThanOrEqualTo: return value != null && cmp >= 0;
                case FilterComparisionOperator.Contains: return sv.IndexOf(cv, StringComparison.CurrentCultureIgnoreCase) >= 0;
                case FilterComparisionOperator.StartsWith: return sv.StartsWith(cv, StringComparison.CurrentCultureIgnoreCase);
                case FilterComparisionOperator.Like:
                    return System.Text.RegularExpressions.Regex.IsMatch(sv, "^" + System.Text.RegularExpressions.Regex.Escape(cv).Replace("\\*", ".*").Replace("\\?", ".") + "$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }
            return true;
        }

        static int Compare(object a, object b)
        {
            if (a == null && b == null) return 0;
            if (a == null) return -1;
            if (b == null) return 1;
            try
            {
                if (a.GetType() != b.GetType() && b is IConvertible) b = Convert.ChangeType(b, a.GetType());
                var ca = a as IComparable;
                if (ca != null) return ca.CompareTo(b);
            }
            catch (Exception) { }
            return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCultureIgnoreCase);
        }
    }

    public class FilterConditionsCollection : IEnumerable<FilterCondition>
    {
        readonly ColumnFilter owner;
        readonly List<FilterCondition> list = new List<FilterCondition>();
        internal FilterConditionsCollection(ColumnFilter owner) { this.owner = owner; }
        public int Count { get { return list.Count; } }
        public FilterCondition this[int index] { get { return list[index]; } }
        public FilterCondition Add(FilterComparisionOperator op, object compareValue)
        {
            var c = new FilterCondition(op, compareValue);
            list.Add(c);
            owner.Changed();
            return c;
        }
        public void Clear() { list.Clear(); owner.Changed(); }
        public IEnumerator<FilterCondition> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }

    public enum FilterLogicalOperator { And, Or }

    public class ColumnFilter
    {
        internal ColumnFilter(UltraGridBand band, string key)
        {
            Band = band;
            Key = key;
            FilterConditions = new FilterConditionsCollection(this);
        }
        internal UltraGridBand Band { get; private set; }
        internal string Key { get; private set; }
        public UltraGridColumn Column { get { return Band.Columns.Find(Key); } }
        public FilterConditionsCollection FilterConditions { get; private set; }
        public FilterLogicalOperator LogicalOperator { get; set; }
        public void ClearFilterConditions() { FilterConditions.Clear(); }

        internal bool Matches(object value)
        {
            if (FilterConditions.Count == 0) return true;
            return LogicalOperator == FilterLogicalOperator.And
                ? FilterConditions.All(c => c.Matches(value))
                : FilterConditions.Any(c => c.Matches(value));
        }

        internal void Changed() { if (Band.Grid != null && Band.Index == 0) Band.Grid.ApplyFilters(); }
    }

    public class ColumnFiltersCollection : IEnumerable<ColumnFilter>
    {
        readonly UltraGridBand band;
        readonly Dictionary<string, ColumnFilter> filters = new Dictionary<string, ColumnFilter>(StringComparer.OrdinalIgnoreCase);
        internal ColumnFiltersCollection(UltraGridBand band) { this.band = band; }

        public ColumnFilter this[string key]
        {
            get
            {
                ColumnFilter f;
                if (!filters.TryGetValue(key, out f)) filters[key] = f = new ColumnFilter(band, key);
                return f;
            }
        }
        public ColumnFilter this[UltraGridColumn column] { get { return this[column.Key]; } }
        public ColumnFilter this[int index] { get { return this[band.Columns[index].Key]; } }
        public int Count { get { return filters.Count; } }
        public void ClearAllFilters()
        {
            foreach (var f in filters.Values) f.FilterConditions.Clear();
        }
        internal bool RowMatches(UltraGridRow row)
        {
            foreach (var f in filters.Values)
            {
                if (f.FilterConditions.Count == 0) continue;
                if (f.Column == null) continue;
                if (!f.Matches(row.GetCellValue(f.Column))) return false;
            }
            return true;
        }
        internal bool Any { get { return filters.Values.Any(f => f.FilterConditions.Count > 0); } }
        public IEnumerator<ColumnFilter> GetEnumerator() { return filters.Values.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return filters.Values.GetEnumerator(); }
    }
}
