// Stand-in for the Infragistics grid row and cell types (UltraGridRow, UltraGridGroupByRow, UltraGridChildBand,
// RowsCollection, CellsCollection, UltraGridCell, Selected and its collections). A row wraps a DataGridViewRow
// (UltraGrid) or just a list object (UltraCombo drop-down rows).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridRow
    {
        internal readonly UltraGrid grid;
        internal DataGridViewRow dgvRow;
        readonly object listObject;
        internal Dictionary<UltraGridColumn, object> unboundValues;
        CellsCollection cells;
        Appearance appearance;
        Activation activation;
        bool hidden;
        internal bool filteredOut;

        internal UltraGridRow(UltraGrid grid, DataGridViewRow dgvRow, UltraGridBand band)
        {
            this.grid = grid;
            this.dgvRow = dgvRow;
            Band = band;
        }
        internal UltraGridRow(UltraGridBand band, object listObject, int listIndex)
        {
            Band = band;
            this.listObject = listObject;
            this.listIndex = listIndex;
        }
        readonly int listIndex = -1;

        public UltraGridBand Band { get; private set; }
        public object ListObject { get { return dgvRow != null ? dgvRow.DataBoundItem : listObject; } }
        public int Index { get { return dgvRow != null ? dgvRow.Index : listIndex; } }
        public int ListIndex
        {
            get
            {
                if (dgvRow == null) return listIndex;
                var item = dgvRow.DataBoundItem;
                if (item == null) return -1;
                var list = grid == null ? null : grid.SourceList;
                return list == null ? dgvRow.Index : list.IndexOf(item);
            }
        }
        public int VisibleIndex
        {
            get
            {
                if (dgvRow == null || dgvRow.DataGridView == null) return Index;
                int n = 0;
                for (int i = 0; i < dgvRow.Index; i++) if (dgvRow.DataGridView.Rows[i].Visible) n++;
                return dgvRow.Visible ? n : -1;
            }
        }
        public object Tag { get; set; }
        public string Description { get; set; }
        public int Height { get { return dgvRow != null ? dgvRow.Height : 0; } set { if (dgvRow != null) dgvRow.Height = value; } }
        public bool Expanded { get; set; }
        public bool HasChild() { return false; }
        public virtual bool IsGroupByRow { get { return false; } }
        public bool IsFilterRow { get { return false; } }
        public bool IsSummaryRow { get { return false; } }
        public bool IsAddRow { get { return dgvRow != null && dgvRow.IsNewRow; } }
        public bool IsDataRow { get { return !IsGroupByRow; } }
        public bool IsFilteredOut { get { return filteredOut; } }
        public bool IsActiveRow { get { return Activated; } }
        public UltraGridRow ParentRow { get { return null; } }
        public RowsCollection ParentCollection { get { return grid != null ? grid.Rows : null; } }
        public ChildBandsCollection ChildBands { get; } = new ChildBandsCollection();
        public CellsCollection Cells { get { return cells ?? (cells = new CellsCollection(this)); } }

        public Appearance Appearance
        {
            get { return appearance ?? (appearance = new Appearance()); }
            set { appearance = value; Invalidate(); }
        }
        internal Appearance AppearanceIfSet { get { return appearance; } }
        public Appearance CellAppearance { get { return Appearance; } set { Appearance = value; } }

        public Activation Activation
        {
            get { return activation; }
            set { activation = value; if (dgvRow != null) dgvRow.ReadOnly = value == Activation.NoEdit || value == Activation.Disabled; }
        }

        public bool Hidden
        {
            get { return hidden; }
            set { hidden = value; UpdateVisible(); }
        }

        /// <summary>The DataGridView made a new row object for this data item: carry the row's state over.</summary>
        internal void Attach(DataGridViewRow r)
        {
            dgvRow = r;
            r.Tag = this;
            if (activation == Activation.NoEdit || activation == Activation.Disabled) r.ReadOnly = true;
            if (unboundValues != null)
                foreach (var kv in unboundValues.ToList())
                {
                    var c = kv.Key.dgvColumn;
                    if (c != null && c.DataGridView == r.DataGridView && c.Index >= 0) r.Cells[c.Index].Value = kv.Value;
                }
            UpdateVisible();
        }

        internal void UpdateVisible()
        {
            if (dgvRow == null || dgvRow.DataGridView == null) return;
            bool visible = !hidden && !filteredOut;
            if (dgvRow.Visible == visible) return;
            var g = dgvRow.DataGridView;
            try { dgvRow.Visible = visible; }
            catch (InvalidOperationException)
            {
                // the row under the currency manager's position cannot be hidden: suspend the binding around it
                var cm = g.DataSource == null || g.BindingContext == null ? null : g.BindingContext[g.DataSource, g.DataMember] as CurrencyManager;
                if (cm != null) { cm.SuspendBinding(); try { dgvRow.Visible = visible; } finally { cm.ResumeBinding(); } }
            }
        }

        public bool Selected
        {
            get { return dgvRow != null && dgvRow.Selected; }
            set { if (dgvRow != null) dgvRow.Selected = value; }
        }

        public bool Activated
        {
            get { return grid != null && grid.ActiveRow == this; }
            set { if (value) Activate(); else if (grid != null && Activated) grid.ActiveRow = null; }
        }
        public bool Activate() { if (grid == null) return false; grid.ActiveRow = this; return true; }

        public object GetCellValue(UltraGridColumn column) { return Cells[column].Value; }
        public object GetCellValue(string key) { return Cells[key].Value; }
        public string GetCellText(UltraGridColumn column) { return Cells[column].Text; }
        public string GetCellText(string key) { return Cells[key].Text; }

        public bool Delete() { return Delete(true); }
        public bool Delete(bool displayPrompt)
        {
            if (dgvRow == null || dgvRow.DataGridView == null || dgvRow.IsNewRow) return false;
            var item = ListObject;
            var drv = item as DataRowView;
            if (drv != null) { drv.Delete(); return true; }
            var list = grid == null ? null : grid.SourceList;
            if (item != null && list != null && !list.IsReadOnly && !list.IsFixedSize)
            {
                list.Remove(item);
                var sv = grid.BoundList as SortedView;
                if (sv != null) sv.Remove(item);
                else if (!(list is IBindingList)) grid.ReloadData();
                return true;
            }
            if (item == null) { dgvRow.DataGridView.Rows.Remove(dgvRow); return true; }
            return false;
        }

        public void Refresh() { Refresh(RefreshRow.RefreshDisplay); }
        public void Refresh(RefreshRow action)
        {
            if (action == RefreshRow.FireInitializeRow && grid != null) grid.RaiseInitializeRow(this, true);
            Invalidate();
        }
        public bool Update() { if (grid != null) grid.UpdateData(); return true; }
        public void CancelUpdate() { if (grid != null) grid.view.CancelEdit(); }

        /// <summary>Resolved colours of the row: row appearance over the grid's defaults.</summary>
        public void ResolveAppearance(ref AppearanceData appData)
        {
            Color back = Color.Empty, fore = Color.Empty;
            if (appearance != null) { back = appearance.BackColor; fore = appearance.ForeColor; }
            if (dgvRow != null && dgvRow.DataGridView != null)
            {
                var style = dgvRow.InheritedStyle;
                if (back.IsEmpty) back = Selected ? style.SelectionBackColor : style.BackColor;
                if (fore.IsEmpty) fore = Selected ? style.SelectionForeColor : style.ForeColor;
            }
            appData.BackColor = back;
            appData.ForeColor = fore;
        }

        internal void Invalidate() { if (dgvRow != null && dgvRow.DataGridView != null && dgvRow.Index >= 0) dgvRow.DataGridView.InvalidateRow(dgvRow.Index); }
    }

    /// <summary>Group-by rows need the outlook group-by view, which a DataGridView lacks; none are ever created.</summary>
    public class UltraGridGroupByRow : UltraGridRow
    {
        internal UltraGridGroupByRow(UltraGridBand band) : base(band, null, -1) { Rows = new RowsCollection(null, band); }
        public override bool IsGroupByRow { get { return true; } }
        public RowsCollection Rows { get; private set; }
        public object Value { get; set; }
        public UltraGridColumn Column { get; set; }
    }

    public class UltraGridChildBand
    {
        public UltraGridBand Band { get; set; }
        public RowsCollection Rows { get; } = new RowsCollection(null, null);
    }

    /// <summary>Child bands (hierarchical data) are not shown by the DataGridView stand-in; the collection stays empty.</summary>
    public class ChildBandsCollection : IEnumerable<UltraGridChildBand>
    {
        readonly List<UltraGridChildBand> list = new List<UltraGridChildBand>();
        public int Count { get { return list.Count; } }
        public UltraGridChildBand this[int index] { get { return list[index]; } }
        public IEnumerator<UltraGridChildBand> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }

    public class RowsCollection : IEnumerable<UltraGridRow>
    {
        readonly UltraGrid grid;
        readonly UltraGridBand band;
        internal List<UltraGridRow> items; // rows of a drop down (UltraCombo); null for the grid

        internal RowsCollection(UltraGrid grid, UltraGridBand band) { this.grid = grid; this.band = band; }

        public UltraGridBand Band { get { return grid != null ? grid.RootBand : band; } }
        public bool IsGroupByRows { get { return false; } }

        IList<UltraGridRow> Snapshot()
        {
            if (grid != null) return grid.AllRows();
            return (IList<UltraGridRow>)items ?? new UltraGridRow[0];
        }

        public int Count
        {
            get
            {
                if (grid != null) return grid.DataRowCount;
                return items == null ? 0 : items.Count;
            }
        }

        public UltraGridRow this[int index]
        {
            get
            {
                if (grid != null) return grid.RowAt(index);
                if (items == null) throw new ArgumentOutOfRangeException("index");
                return items[index];
            }
        }

        public bool Contains(UltraGridRow row) { return Snapshot().Contains(row); }
        public int IndexOf(UltraGridRow row) { return Snapshot().IndexOf(row); }
        public UltraGridRow[] GetAllNonGroupByRows() { return Snapshot().ToArray(); }
        public IEnumerable<UltraGridRow> GetFilteredInNonGroupByRows() { return Snapshot().Where(r => !r.IsFilteredOut).ToArray(); }
        public IEnumerable<UltraGridRow> GetFilteredOutNonGroupByRows() { return Snapshot().Where(r => r.IsFilteredOut).ToArray(); }
        public int FilteredInRowCount { get { return Snapshot().Count(r => !r.IsFilteredOut); } }
        public int VisibleRowCount { get { return Snapshot().Count(r => !r.IsFilteredOut && !r.Hidden); } }
        public void ExpandAll(bool recursive) { }
        public void CollapseAll(bool recursive) { }

        public void Refresh(RefreshRow action)
        {
            if (grid == null) return;
            if (action == RefreshRow.ReloadData) grid.ReloadData();
            if (action == RefreshRow.FireInitializeRow || action == RefreshRow.ReloadData) grid.RaiseInitializeRowForAll(true);
            grid.view.Invalidate();
        }
        public void Refresh(RefreshRow action, bool recursive) { Refresh(action); }

        public IEnumerator<UltraGridRow> GetEnumerator() { return Snapshot().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class CellsCollection : IEnumerable<UltraGridCell>
    {
        readonly UltraGridRow row;
        readonly Dictionary<UltraGridColumn, UltraGridCell> cells = new Dictionary<UltraGridColumn, UltraGridCell>();
        internal CellsCollection(UltraGridRow row) { this.row = row; }

        public int Count { get { return row.Band == null ? 0 : row.Band.Columns.Count; } }
        public UltraGridCell this[UltraGridColumn column]
        {
            get
            {
                if (column == null) throw new ArgumentNullException("column");
                UltraGridCell c;
                if (!cells.TryGetValue(column, out c)) cells[column] = c = new UltraGridCell(row, column);
                return c;
            }
        }
        public UltraGridCell this[string key]
        {
            get
            {
                var col = row.Band == null ? null : row.Band.Columns.Find(key);
                if (col == null) throw new ArgumentException("Cell '" + key + "' does not exist.");
                return this[col];
            }
        }
        public UltraGridCell this[int index] { get { return this[row.Band.Columns[index]]; } }
        public bool Exists(string key) { return row.Band != null && row.Band.Columns.Exists(key); }
        internal UltraGridCell Peek(UltraGridColumn column) { UltraGridCell c; return cells.TryGetValue(column, out c) ? c : null; }
        public IEnumerator<UltraGridCell> GetEnumerator()
        {
            if (row.Band == null) yield break;
            foreach (var col in row.Band.Columns.ToList()) yield return this[col];
        }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraGridCell
    {
        Appearance appearance;
        Activation activation;

        internal UltraGridCell(UltraGridRow row, UltraGridColumn column) { Row = row; Column = column; }

        public UltraGridRow Row { get; private set; }
        public UltraGridColumn Column { get; private set; }
        public UltraGridBand Band { get { return Row.Band; } }
        public object Tag { get; set; }
        public bool IsFilterRowCell { get { return false; } }
        public Appearance ActiveAppearance { get; set; } = new Appearance();
        public Appearance SelectedAppearance { get; set; } = new Appearance();
        public Appearance ButtonAppearance { get; set; } = new Appearance();
        public Appearance Appearance
        {
            get { return appearance ?? (appearance = new Appearance()); }
            set { appearance = value; Row.Invalidate(); }
        }
        internal Appearance AppearanceIfSet { get { return appearance; } }

        string toolTip;
        public string ToolTipText
        {
            get { return toolTip; }
            set { toolTip = value; var c = DgvCell; if (c != null) c.ToolTipText = value ?? ""; }
        }

        public Activation Activation
        {
            get { return activation; }
            set { activation = value; var c = DgvCell; if (c != null) c.ReadOnly = value == Activation.NoEdit || value == Activation.Disabled; }
        }

        public bool Hidden { get { return Column.Hidden; } set { } }

        internal DataGridViewCell DgvCell
        {
            get
            {
                var r = Row.dgvRow;
                var c = Column.dgvColumn;
                if (r == null || c == null || c.DataGridView == null || r.DataGridView != c.DataGridView || c.Index < 0) return null;
                return r.Cells[c.Index];
            }
        }

        PropertyDescriptor Property
        {
            get
            {
                var o = Row.ListObject;
                if (o == null || !Column.IsBound) return null;
                var custom = o as ICustomTypeDescriptor;
                var props = custom != null ? custom.GetProperties() : TypeDescriptor.GetProperties(o);
                return props.Find(Column.Key, true);
            }
        }

        public object Value
        {
            get
            {
                var p = Property;
                if (p != null) return p.GetValue(Row.ListObject);
                object v;
                if (Row.unboundValues != null && Row.unboundValues.TryGetValue(Column, out v)) return v;
                return Column.DefaultCellValue;
            }
            set
            {
                var p = Property;
                if (p != null && !p.IsReadOnly)
                {
                    object v = value;
                    if (v == DBNull.Value && !(Row.ListObject is DataRowView)) v = null;
                    var target = System.Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                    if (v != null && v != DBNull.Value && !target.IsInstanceOfType(v) && v is IConvertible && target != typeof(object))
                        v = Convert.ChangeType(v, target);
                    p.SetValue(Row.ListObject, v);
                    Row.Invalidate();
                    return;
                }
                if (Row.unboundValues == null) Row.unboundValues = new Dictionary<UltraGridColumn, object>();
                Row.unboundValues[Column] = value;
                var c = DgvCell;
                if (c != null && !Column.IsBound && !Equals(c.Value, value)) c.Value = value;
            }
        }

        public string Text
        {
            get
            {
                return UltraGrid.FormatValue(Column, Value);
            }
        }

        public object OriginalValue { get { return Value; } }
        public bool DataChanged { get { return Row.dgvRow != null && Row.dgvRow.DataGridView != null && Row.dgvRow.DataGridView.IsCurrentCellDirty && DgvCell == Row.dgvRow.DataGridView.CurrentCell; } }
        public bool IsInEditMode { get { var c = DgvCell; return c != null && c.IsInEditMode; } }
        public bool Selected
        {
            get { var c = DgvCell; return c != null && c.Selected; }
            set { var c = DgvCell; if (c != null) c.Selected = value; }
        }
        public bool Activated { get { return Row.grid != null && Row.grid.ActiveCell == this; } }
        public void Activate() { if (Row.grid != null) Row.grid.ActiveCell = this; }
        public void Refresh() { Row.Invalidate(); }
        public void CancelUpdate() { if (Row.grid != null) Row.grid.view.CancelEdit(); }
        public EmbeddableEditorBase EditorResolved { get { return Column.Editor; } }
        public UIElement GetUIElement() { return Row.grid == null ? null : Row.grid.ElementForCell(this); }
        public override string ToString() { return Text; }
    }

    /// <summary>The grid's selection (rows as in the DataGridView).</summary>
    public class Selected
    {
        internal Selected(UltraGrid grid)
        {
            Rows = new SelectedRowsCollection(grid);
            Cells = new SelectedCellsCollection(grid);
            Columns = new SelectedColsCollection();
        }
        public SelectedRowsCollection Rows { get; private set; }
        public SelectedCellsCollection Cells { get; private set; }
        public SelectedColsCollection Columns { get; private set; }
    }

    public class SelectedRowsCollection : IEnumerable<UltraGridRow>
    {
        readonly UltraGrid grid;
        internal SelectedRowsCollection(UltraGrid grid) { this.grid = grid; }

        List<UltraGridRow> Snapshot()
        {
            var l = new List<UltraGridRow>();
            if (grid == null) return l;
            foreach (DataGridViewRow r in grid.view.SelectedRows) if (!r.IsNewRow && r.Index >= 0) l.Add(grid.Wrap(r));
            l.Sort((a, b) => a.Index.CompareTo(b.Index));
            return l;
        }
        public int Count { get { return Snapshot().Count; } }
        public UltraGridRow this[int index] { get { return Snapshot()[index]; } }
        public bool Contains(UltraGridRow row) { return row != null && row.Selected; }
        public void Add(UltraGridRow row) { if (row != null) row.Selected = true; }
        public void AddRange(UltraGridRow[] rows) { foreach (var r in rows) Add(r); }
        public void AddRange(IEnumerable<UltraGridRow> rows) { foreach (var r in rows) Add(r); }
        /// <summary>Selects the rows; the two flags (callers pass false, false) change nothing in this stand-in.</summary>
        public void AddRange(UltraGridRow[] rows, bool bFlag1, bool bFlag2) { AddRange(rows); }
        public void Remove(UltraGridRow row) { if (row != null) row.Selected = false; }
        public void Clear() { foreach (var r in Snapshot()) r.Selected = false; }
        public UltraGridRow[] All { get { return Snapshot().ToArray(); } }
        public IEnumerator<UltraGridRow> GetEnumerator() { return Snapshot().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class SelectedCellsCollection : IEnumerable<UltraGridCell>
    {
        readonly UltraGrid grid;
        internal SelectedCellsCollection(UltraGrid grid) { this.grid = grid; }
        List<UltraGridCell> Snapshot() { return grid == null ? new List<UltraGridCell>() : grid.SelectedCellList(); }
        public int Count { get { return Snapshot().Count; } }
        public UltraGridCell this[int index] { get { return Snapshot()[index]; } }
        public void Clear() { foreach (var c in Snapshot()) c.Selected = false; }
        public void Add(UltraGridCell cell) { cell.Selected = true; }
        public IEnumerator<UltraGridCell> GetEnumerator() { return Snapshot().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Column selection is not offered by the DataGridView stand-in (SelectTypeCol); stays empty.</summary>
    public class SelectedColsCollection : IEnumerable<ColumnHeader>
    {
        readonly List<ColumnHeader> list = new List<ColumnHeader>();
        public int Count { get { return list.Count; } }
        public ColumnHeader this[int index] { get { return list[index]; } }
        public void Clear() { list.Clear(); }
        public IEnumerator<ColumnHeader> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }
}
