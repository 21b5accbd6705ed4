// Stand-in for the Infragistics WinForms grid control (Infragistics.Win.UltraWinGrid.UltraGrid): a DataGridView that
// binds the same data sources (DataTable, DataSet + member, DataView, BindingSource, lists), keeps the Infragistics
// object model (DisplayLayout, Bands, Columns, Rows, Cells, Selected, ActiveRow) over the DataGridView's rows and columns
// and raises the grid events the code handles from the DataGridView's events.
// Not offered (no engine for it here): group-by rows, child bands, summary rows, the filter row and formulas.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>List and item properties of a data source + data member (DataSet tables, DataTable, DataView, BindingSource, lists).</summary>
    internal static class GridBinding
    {
        internal static object List(object dataSource, string dataMember)
        {
            if (dataSource == null) return null;
            var ds = dataSource as DataSet;
            if (ds != null && !string.IsNullOrEmpty(dataMember))
            {
                string table = dataMember.Split('.')[0];
                return ds.Tables.Contains(table) ? ds.Tables[table].DefaultView : null;
            }
            try { return ListBindingHelper.GetList(dataSource, dataMember ?? ""); }
            catch (Exception) { return ListBindingHelper.GetList(dataSource); }
        }

        internal static PropertyDescriptorCollection ItemProperties(object dataSource, string dataMember)
        {
            var empty = new PropertyDescriptorCollection(new PropertyDescriptor[0]);
            var list = List(dataSource, dataMember);
            if (list == null) return empty;
            try { return ListBindingHelper.GetListItemProperties(list) ?? empty; }
            catch (Exception) { return empty; }
        }
    }

    /// <summary>Sortable copy of a plain list (List&lt;T&gt;, array) for the DataGridView; the items are the list's own objects.</summary>
    internal class SortedView : BindingList<object>, ITypedList
    {
        readonly PropertyDescriptorCollection props;
        bool sorted;
        PropertyDescriptor sortProperty;
        ListSortDirection sortDirection;

        internal SortedView(IList source, PropertyDescriptorCollection props) : base(source.Cast<object>().ToList())
        {
            this.props = props;
            AllowNew = false;
        }

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) { return props; }
        public string GetListName(PropertyDescriptor[] listAccessors) { return ""; }
        protected override bool SupportsSortingCore { get { return true; } }
        protected override bool IsSortedCore { get { return sorted; } }
        protected override PropertyDescriptor SortPropertyCore { get { return sortProperty; } }
        protected override ListSortDirection SortDirectionCore { get { return sortDirection; } }
        protected override void RemoveSortCore() { sorted = false; }
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            SortBy(new List<KeyValuePair<PropertyDescriptor, ListSortDirection>> { new KeyValuePair<PropertyDescriptor, ListSortDirection>(prop, direction) });
        }

        internal void SortBy(IList<KeyValuePair<PropertyDescriptor, ListSortDirection>> keys)
        {
            if (keys.Count == 0) return;
            var items = (List<object>)Items;
            var ordered = items.Select((o, i) => new { o, i }).ToList();
            ordered.Sort((a, b) =>
            {
                foreach (var k in keys)
                {
                    int c = Compare(k.Key.GetValue(a.o), k.Key.GetValue(b.o));
                    if (c != 0) return k.Value == ListSortDirection.Descending ? -c : c;
                }
                return a.i.CompareTo(b.i);
            });
            items.Clear();
            items.AddRange(ordered.Select(x => x.o));
            sorted = true;
            sortProperty = keys[0].Key;
            sortDirection = keys[0].Value;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        static int Compare(object a, object b)
        {
            if (a == DBNull.Value) a = null;
            if (b == DBNull.Value) b = null;
            if (a == null) return b == null ? 0 : -1;
            if (b == null) return 1;
            var ca = a as IComparable;
            if (ca != null && a.GetType() == b.GetType()) return ca.CompareTo(b);
            return string.Compare(Convert.ToString(a, CultureInfo.CurrentCulture), Convert.ToString(b, CultureInfo.CurrentCulture), StringComparison.CurrentCulture);
        }
    }

    public class GridEventManager
    {
        readonly HashSet<GridEventIds> disabled = new HashSet<GridEventIds>();
        public bool AllEventsEnabled { get; set; } = true;
        public void SetEnabled(GridEventIds id, bool enabled) { if (enabled) disabled.Remove(id); else disabled.Add(id); }
        public bool IsEnabled(GridEventIds id) { return AllEventsEnabled && !disabled.Contains(id); }
    }

    /// <summary>The DataGridView inside the grid; binds with a binding context of its own until the grid sits on a form.</summary>
    internal class UltraGridView : DataGridView
    {
        BindingContext ownContext;
        internal UltraGridView() { }
        public override BindingContext BindingContext
        {
            get { return base.BindingContext ?? (ownContext ?? (ownContext = new BindingContext())); }
            set { base.BindingContext = value; }
        }
    }

    public class UltraGrid : UltraControlBase
    {
        internal readonly UltraGridView view;
        readonly UltraGridLayout layout;
        readonly RowsCollection rows;
        object dataSource;
        string dataMember = "";
        bool initializing, pendingBind, binding;
        string boundSignature;
        readonly HashSet<UltraGridColumn> presentBound = new HashSet<UltraGridColumn>();
        GridUIElement mainElement;
        readonly Dictionary<object, UltraGridRow> rowMap = new Dictionary<object, UltraGridRow>();
        bool initializingRows;
        UltraGridRow lastActiveRow;

        public UltraGrid()
        {
            layout = new UltraGridLayout(this);
            rows = new RowsCollection(this, null);
            Selected = new Selected(this);
            EventManager = new GridEventManager();
            SetStyle(ControlStyles.Selectable, true);
            view = new UltraGridView();
            view.Dock = DockStyle.Fill;
            view.AutoGenerateColumns = false;
            view.AllowUserToAddRows = false;
            view.AllowUserToDeleteRows = false;
            view.AllowUserToResizeRows = false;
            view.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            view.BackgroundColor = SystemColors.Window;
            view.RowHeadersWidth = 24;
            view.RowTemplate.Height = 20;
            HookView();
            Controls.Add(view);
        }

        protected override Size DefaultSize { get { return new Size(550, 250); } }

        public new bool Focused { get { return base.Focused || view.Focused || view.ContainsFocus; } }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (!view.ContainsFocus) view.Focus();
        }

        public override ContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip; }
            set { base.ContextMenuStrip = value; view.ContextMenuStrip = value; }
        }

        public override Cursor Cursor
        {
            get { return base.Cursor; }
            set { base.Cursor = value; if (view != null) view.Cursor = value; }
        }

        void HookView()
        {
            // input on the DataGridView is the grid's input
            view.MouseDown += (s, e) => OnMouseDown(e);
            view.MouseUp += (s, e) => OnMouseUp(e);
            view.MouseMove += (s, e) => OnMouseMove(e);
            view.MouseClick += (s, e) => OnMouseClick(e);
            view.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
            view.MouseEnter += (s, e) => OnMouseEnter(e);
            view.MouseLeave += (s, e) => OnMouseLeave(e);
            view.MouseWheel += (s, e) => OnMouseWheel(e);
            view.Click += (s, e) => OnClick(e);
            view.DoubleClick += (s, e) => OnDoubleClick(e);
            view.KeyDown += (s, e) => OnKeyDown(e);
            view.KeyUp += (s, e) => OnKeyUp(e);
            view.KeyPress += (s, e) => OnKeyPress(e);
            view.GotFocus += (s, e) => OnGotFocus(e);
            view.LostFocus += (s, e) => OnLostFocus(e);
            view.Enter += (s, e) => OnEnter(e);
            view.Leave += (s, e) => OnLeave(e);
            // grid events
            view.DataBindingComplete += (s, e) => ViewDataBindingComplete(e);
            view.RowsAdded += (s, e) => ViewRowsAdded(e);
            view.SelectionChanged += (s, e) => ViewSelectionChanged();
            view.CurrentCellChanged += (s, e) => ViewCurrentCellChanged();
            view.CellClick += (s, e) => ViewCellClick(e);
            view.CellDoubleClick += (s, e) => ViewCellDoubleClick(e);
            view.CellBeginEdit += (s, e) => ViewCellBeginEdit(e);
            view.CellValidating += (s, e) => ViewCellValidating(e);
            view.CellEndEdit += (s, e) => ViewCellEndEdit(e);
            view.CurrentCellDirtyStateChanged += (s, e) => ViewCurrentCellDirtyStateChanged();
            view.CellValueChanged += (s, e) => ViewCellValueChanged(e);
            view.ColumnDisplayIndexChanged += (s, e) => RaiseColPos(PosChanged.Moved, e.Column);
            // a column sized by the user (the view's own fitting of the columns is no such change)
            view.ColumnWidthChanged += (s, e) => { if (Control.MouseButtons != MouseButtons.None) RaiseColPos(PosChanged.Sized, e.Column); };
            view.Sorted += (s, e) => ViewSorted();
            view.DataError += (s, e) => { e.ThrowException = false; };
            view.CellMouseEnter += (s, e) => ViewCellMouseEnter(e);
            view.CellMouseLeave += (s, e) => ViewCellMouseLeave(e);
            view.CellFormatting += (s, e) => ViewCellFormatting(e);
        }

        // ---------- object model ----------
        public UltraGridLayout DisplayLayout { get { return layout; } }
        public RowsCollection Rows { get { return rows; } }
        public Selected Selected { get; private set; }
        public GridEventManager EventManager { get; private set; }
        public object CalcManager { get; set; }
        public UpdateMode UpdateMode { get; set; }
        public RowUpdateCancelAction RowUpdateCancelAction { get; set; }
        public bool SyncWithCurrencyManager { get; set; } = true;
        
        internal UltraGridBand RootBand
        {
            get
            {
                if (layout.Bands.Count == 0) layout.Bands.Add(new UltraGridBand(dataMember ?? "", -1));
                return layout.Bands[0];
            }
        }

        internal GridUIElement MainElement { get { return mainElement ?? (mainElement = new GridUIElement(this)); } }

        // ---------- data binding ----------
        public object DataSource
        {
            get { return dataSource; }
            set { SetDataBinding(value, dataMember); }
        }

        public string DataMember
        {
            get { return dataMember; }
            set { SetDataBinding(dataSource, value); }
        }

        public void SetDataBinding(object dataSource, string dataMember) { SetDataBinding(dataSource, dataMember, false, false); }
        public void SetDataBinding(object dataSource, string dataMember, bool hideNewColumns) { SetDataBinding(dataSource, dataMember, hideNewColumns, false); }
        public void SetDataBinding(object dataSource, string dataMember, bool hideNewColumns, bool hideNewBands)
        {
            this.dataSource = dataSource;
            this.dataMember = dataMember ?? "";
            Bind(hideNewColumns);
        }

        public void DataBind() { Bind(false); }

        internal void ReloadData()
        {
            if (viewSource is SortedView)
            {
                bool was = binding;
                binding = true;
                try { AttachSource(); }
                finally { binding = was; }
                ApplySort();
                return;
            }
            var cm = CurrentManager;
            if (cm != null) cm.Refresh();
        }


        CurrencyManager CurrentManager
        {
            get
            {
                if (viewSource == null) return null;
                try { return view.BindingContext[viewSource] as CurrencyManager; }
                catch (ArgumentException) { return null; }
            }
        }

        static bool IsChildList(PropertyDescriptor p)
        {
            var t = p.PropertyType;
            return t != typeof(string) && t != typeof(byte[]) && typeof(IList).IsAssignableFrom(t);
        }

        PropertyDescriptorCollection SourceProperties()
        {
            if (dataSource == null) return new PropertyDescriptorCollection(new PropertyDescriptor[0]);
            return GridBinding.ItemProperties(dataSource, dataMember);
        }

        static string Signature(PropertyDescriptorCollection props)
        {
            return string.Join("|", props.Cast<PropertyDescriptor>().Select(p => p.Name));
        }

        void Bind(bool hideNewColumns)
        {
            if (initializing) { pendingBind = true; return; }
            var notify = dataSource as ISupportInitializeNotification;
            if (notify != null && !notify.IsInitialized)
            {
                // a designer BindingSource still initializing: bind once it is ready
                notify.Initialized -= SourceInitialized;
                notify.Initialized += SourceInitialized;
                return;
            }
            binding = true;
            try
            {
                view.DataSource = null;
                DetachColumns();
                rowMap.Clear();
                var band = RootBand;
                presentBound.Clear();
                var props = SourceProperties();
                boundSignature = Signature(props);
                foreach (PropertyDescriptor p in props)
                {
                    if (IsChildList(p)) continue;
                    var col = band.Columns.Find(p.Name);
                    if (col == null)
                    {
                        col = new UltraGridColumn(p.Name);
                        if (hideNewColumns) col.Hidden = true;
                        band.Columns.Add(col);
                    }
                    col.IsBound = true;
                    col.DataType = System.Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                    presentBound.Add(col);
                }
                var h = InitializeLayout;
                if (h != null && dataSource != null) h(this, new InitializeLayoutEventArgs(layout));
                CreateColumns();
                AttachSource();
                ApplyLayout();
            }
            finally { binding = false; }
            ApplySort();
            RaiseInitializeRowForAll(false);
            ApplyFilters();
        }

        object viewSource;
        IList sourceList;
        internal IList SourceList { get { return sourceList; } }
        IBindingList watchedList;

        /// <summary>Binds the DataGridView: to the source itself, or with a data member to the list it names
        /// (the DataGridView of Mono binds a DataSet + member to the DataSet's view manager).</summary>
        void AttachSource()
        {
            var list = GridBinding.List(dataSource, dataMember);
            sourceList = list as IList;
            if (sourceList != null && !(list is IBindingList))
                viewSource = new SortedView(sourceList, SourceProperties()); // plain lists and arrays: sortable copy, like the original grid sorts any list
            else
                viewSource = string.IsNullOrEmpty(dataMember) ? dataSource : list;
            view.DataMember = "";
            view.DataSource = viewSource;
            var bl = GridBinding.List(dataSource, dataMember) as IBindingList;
            if (bl != watchedList)
            {
                if (watchedList != null) watchedList.ListChanged -= SourceListChanged;
                watchedList = bl;
                if (bl != null) bl.ListChanged += SourceListChanged;
            }
        }

        internal object BoundList { get { return viewSource; } }

        void SourceListChanged(object sender, ListChangedEventArgs e)
        {
            if (binding) return;
            if (e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemChanged)
            {
                // rows the DataGridView just made for new or changed items get their InitializeRow
                if (e.NewIndex >= 0 && e.NewIndex < DataRowCount)
                {
                    var r = view.Rows[e.NewIndex];
                    bool known = r.Tag is UltraGridRow && ((UltraGridRow)r.Tag).dgvRow == r;
                    var w = Wrap(r);
                    if (known && e.ListChangedType == ListChangedType.ItemChanged) RaiseInitializeRow(w, true);
                }
                if (filtersActive) ApplyFilters();
                return;
            }
            if ((e.ListChangedType != ListChangedType.Reset && e.ListChangedType != ListChangedType.PropertyDescriptorAdded
                && e.ListChangedType != ListChangedType.PropertyDescriptorChanged && e.ListChangedType != ListChangedType.PropertyDescriptorDeleted)) return;
            // a new schema under the same source (e.g. BindingSource.DataSource replaced): lay the grid out again
            if (Signature(SourceProperties()) == boundSignature) return;
            if (IsHandleCreated && InvokeRequired) BeginInvoke((MethodInvoker)(() => Bind(false)));
            else Bind(false);
        }

        void SourceInitialized(object sender, EventArgs e)
        {
            ((ISupportInitializeNotification)sender).Initialized -= SourceInitialized;
            if (sender == dataSource) Bind(false);
        }

        void DetachColumns()
        {
            foreach (DataGridViewColumn c in view.Columns)
            {
                var col = c.Tag as UltraGridColumn;
                if (col != null) col.dgvColumn = null;
            }
            view.Columns.Clear();
        }

        IEnumerable<UltraGridColumn> ShownColumns()
        {
            var band = RootBand;
            return band.Columns.Where(c => !c.IsBound || presentBound.Contains(c))
                .Select((c, i) => new { c, i })
                .OrderBy(x => x.c.Header.StoredVisiblePosition < 0 ? int.MaxValue : x.c.Header.StoredVisiblePosition)
                .ThenBy(x => x.i)
                .Select(x => x.c)
                .ToList();
        }

        void CreateColumns()
        {
            foreach (var col in ShownColumns())
            {
                DataGridViewColumn c;
                var vl = col.ValueList;
                if (col.Style == ColumnStyle.CheckBox || (col.DataType == typeof(bool) && col.Style == ColumnStyle.Default && vl == null))
                    c = new DataGridViewCheckBoxColumn();
                else if (vl != null && (vl is ValueList || vl is UltraCombo))
                    c = ComboColumn(col, vl);
                else
                    c = new DataGridViewTextBoxColumn();
                c.Name = col.Key;
                c.DataPropertyName = col.IsBound ? col.Key : "";
                c.Tag = col;
                if (!col.IsBound && col.DataType != null) c.ValueType = col.DataType;
                c.SortMode = HeaderClick == HeaderClickAction.Select ? DataGridViewColumnSortMode.NotSortable : DataGridViewColumnSortMode.Automatic;
                col.dgvColumn = c;
                view.Columns.Add(c);
            }
        }

        static DataGridViewComboBoxColumn ComboColumn(UltraGridColumn col, object vl)
        {
            var cb = new DataGridViewComboBoxColumn();
            cb.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
            cb.DisplayStyleForCurrentCellOnly = true;
            var list = vl as ValueList;
            if (list != null)
            {
                var items = new List<KeyValuePair<object, string>>();
                foreach (ValueListItem i in list.ValueListItems) items.Add(new KeyValuePair<object, string>(i.DataValue, i.DisplayText));
                cb.DataSource = items;
                cb.ValueMember = "Key";
                cb.DisplayMember = "Value";
            }
            else
            {
                var dd = (UltraCombo)vl;
                cb.DataSource = dd.ListSource;
                cb.ValueMember = dd.ValueMember;
                cb.DisplayMember = string.IsNullOrEmpty(dd.DisplayMember) ? dd.ValueMember : dd.DisplayMember;
            }
            return cb;
        }

        /// <summary>Column list changed after binding (new unbound column, style or value list): rebuild the DataGridView columns.</summary>
        internal void RebuildColumns()
        {
            if (binding || initializing) return;
            bool wasBound = view.DataSource != null;
            binding = true;
            try
            {
                view.DataSource = null;
                DetachColumns();
                CreateColumns();
                if (wasBound) AttachSource();
                ApplyLayout();
            }
            finally { binding = false; }
            ApplySort();
            RaiseInitializeRowForAll(true);
            ApplyFilters();
        }

        internal void ColumnAdded(UltraGridColumn column) { if (!binding && column.Band == RootBand && (view.Columns.Count > 0 || dataSource != null)) RebuildColumns(); }
        internal void ColumnRemoved(UltraGridColumn column) { if (column.dgvColumn != null) RebuildColumns(); }

        internal void ApplyLayout()
        {
            bool was = binding;
            binding = true;
            try { ApplyLayoutCore(); }
            finally { binding = was; }
        }

        void ApplyLayoutCore()
        {
            var shown = ShownColumns();
            foreach (var col in shown) col.Apply();
            int pos = 0;
            foreach (var col in shown)
                if (col.dgvColumn != null && col.dgvColumn.DataGridView == view) col.dgvColumn.DisplayIndex = Math.Min(pos++, view.Columns.Count - 1);
            view.ColumnHeadersVisible = RootBand.ColHeadersVisible;
            ApplyAutoFit();
            ApplyBehaviour();
        }

        internal void ApplyAutoFit()
        {
            if (view.Columns.Count == 0) return;
            var style = layout.AutoFitStyle;
            view.AutoSizeColumnsMode = style == AutoFitStyle.ResizeAllColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            if (style != AutoFitStyle.ExtendLastColumn) return;
            var last = view.Columns.GetLastColumn(DataGridViewElementStates.Visible, DataGridViewElementStates.None);
            foreach (DataGridViewColumn c in view.Columns) c.AutoSizeMode = c == last ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.NotSet;
        }

        T Resolve<T>(Func<UltraGridOverride, T> get, T none)
        {
            if (layout.Bands.Count > 0)
            {
                var v = get(layout.Bands[0].Override);
                if (!EqualityComparer<T>.Default.Equals(v, none)) return v;
            }
            return get(layout.Override);
        }

        HeaderClickAction HeaderClick { get { return Resolve(o => o.HeaderClickAction, HeaderClickAction.Default); } }

        internal void ApplyBehaviour()
        {
            var click = Resolve(o => o.CellClickAction, CellClickAction.Default);
            var selectRow = Resolve(o => o.SelectTypeRow, SelectType.Default);
            var update = Resolve(o => o.AllowUpdate, DefaultableBoolean.Default);
            var delete = Resolve(o => o.AllowDelete, DefaultableBoolean.Default);
            var addNew = Resolve(o => o.AllowAddNew, AllowAddNew.Default);
            var selectors = Resolve(o => o.RowSelectors, DefaultableBoolean.Default);
            try { view.SelectionMode = click == CellClickAction.RowSelect ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.RowHeaderSelect; }
            catch (InvalidOperationException) { }
            view.MultiSelect = selectRow != SelectType.Single && selectRow != SelectType.None;
            view.ReadOnly = update == DefaultableBoolean.False;
            view.AllowUserToDeleteRows = delete == DefaultableBoolean.True;
            view.AllowUserToAddRows = addNew == AllowAddNew.Yes && dataSource != null;
            view.RowHeadersVisible = selectors != DefaultableBoolean.False;
            foreach (DataGridViewColumn c in view.Columns)
            {
                var col = c.Tag as UltraGridColumn;
                if (col == null) continue;
                SetReadOnly(c, ColumnReadOnly(col));
                c.SortMode = HeaderClick == HeaderClickAction.Select ? DataGridViewColumnSortMode.NotSortable : DataGridViewColumnSortMode.Automatic;
            }
        }

        internal bool ColumnReadOnly(UltraGridColumn col)
        {
            var click = col.CellClickAction != CellClickAction.Default ? col.CellClickAction : Resolve(o => o.CellClickAction, CellClickAction.Default);
            return col.IsReadOnly || click == CellClickAction.RowSelect;
        }

        internal static void SetReadOnly(DataGridViewColumn c, bool value)
        {
            if (c.ReadOnly == value) return;
            try { c.ReadOnly = value; }
            catch (InvalidOperationException) { } // read-only data field
        }

        internal void ApplySort()
        {
            if (binding || view.Columns.Count == 0 || layout.Bands.Count == 0) return;
            var sorted = RootBand.SortedColumns.Where(c => c.SortIndicator == SortIndicator.Ascending || c.SortIndicator == SortIndicator.Descending).ToList();
            if (sorted.Count == 0) return;
            string sortExpr = string.Join(", ", sorted.Select(c => "[" + c.Key + "]" + (c.SortIndicator == SortIndicator.Descending ? " DESC" : " ASC")));
            var list = GridBinding.List(dataSource, dataMember);
            try
            {
                var bs = dataSource as BindingSource;
                if (bs != null && bs.SupportsSorting) { bs.Sort = sortExpr; }
                else if (list is DataView) { ((DataView)list).Sort = sortExpr; }
                else if (viewSource is SortedView)
                {
                    var props = SourceProperties();
                    ((SortedView)viewSource).SortBy(sorted.Select(c => new KeyValuePair<PropertyDescriptor, ListSortDirection>(props.Find(c.Key, true),
                        c.SortIndicator == SortIndicator.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending)).Where(k => k.Key != null).ToList());
                }
                else if (sorted[0].dgvColumn != null && list is IBindingList && ((IBindingList)list).SupportsSorting)
                    view.Sort(sorted[0].dgvColumn, sorted[0].SortIndicator == SortIndicator.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending);
            }
            catch (Exception) { }
            foreach (DataGridViewColumn c in view.Columns)
            {
                var col = c.Tag as UltraGridColumn;
                if (col == null || c.SortMode == DataGridViewColumnSortMode.NotSortable) continue;
                c.HeaderCell.SortGlyphDirection = col.SortIndicator == SortIndicator.Ascending ? SortOrder.Ascending
                    : col.SortIndicator == SortIndicator.Descending ? SortOrder.Descending : SortOrder.None;
            }
        }

        bool filtersActive;
        internal void ApplyFilters()
        {
            if (binding || layout.Bands.Count == 0) return;
            var filters = RootBand.ColumnFilters;
            if (!filters.Any && !filtersActive) return;
            filtersActive = filters.Any;
            foreach (var r in AllRows())
            {
                r.filteredOut = filtersActive && !filters.RowMatches(r);
                r.UpdateVisible();
            }
            var h = AfterRowFilterChanged;
            if (h != null) h(this, new AfterRowFilterChangedEventArgs(null));
        }

        // ---------- rows ----------
        internal int DataRowCount
        {
            get
            {
                int n = view.Rows.Count;
                if (n > 0 && view.AllowUserToAddRows && view.Rows[n - 1].IsNewRow) n--;
                return n;
            }
        }

        internal UltraGridRow Wrap(DataGridViewRow r)
        {
            if (r == null || r.Index < 0) return null;
            var w = r.Tag as UltraGridRow;
            if (w != null && w.dgvRow == r) return w;
            // one row object per data item, so that unbound values, appearance and tags survive the DataGridView re-creating its rows
            object item = r.DataBoundItem;
            var drv = item as DataRowView;
            object key = drv != null ? (object)drv.Row : item;
            if (key != null && rowMap.TryGetValue(key, out w)) { w.Attach(r); return w; }
            w = new UltraGridRow(this, r, RootBand);
            r.Tag = w;
            if (key != null) rowMap[key] = w;
            if (!binding && !initializingRows) RaiseInitializeRow(w, false);
            return w;
        }

        internal UltraGridRow RowAt(int index)
        {
            if (index < 0 || index >= DataRowCount) throw new ArgumentOutOfRangeException("index");
            return Wrap(view.Rows[index]);
        }

        internal List<UltraGridRow> AllRows()
        {
            int n = DataRowCount;
            var l = new List<UltraGridRow>(n);
            for (int i = 0; i < n; i++) l.Add(Wrap(view.Rows[i]));
            return l;
        }

        internal List<UltraGridCell> SelectedCellList()
        {
            var l = new List<UltraGridCell>();
            foreach (DataGridViewCell c in view.SelectedCells)
            {
                var col = view.Columns[c.ColumnIndex].Tag as UltraGridColumn;
                if (col != null && c.RowIndex >= 0 && c.RowIndex < DataRowCount) l.Add(RowAt(c.RowIndex).Cells[col]);
            }
            return l;
        }

        public UltraGridRow ActiveRow
        {
            get
            {
                var c = view.CurrentCell;
                if (c == null || c.RowIndex < 0 || c.RowIndex >= DataRowCount) return null;
                return RowAt(c.RowIndex);
            }
            set
            {
                try
                {
                    if (value == null || value.dgvRow == null || value.dgvRow.DataGridView != view) { view.CurrentCell = null; return; }
                    DataGridViewCell target = null;
                    if (view.CurrentCell != null && view.CurrentCell.RowIndex == value.dgvRow.Index) return;
                    foreach (DataGridViewCell cell in value.dgvRow.Cells) if (cell.Visible) { target = cell; break; }
                    if (target != null) view.CurrentCell = target;
                }
                catch (InvalidOperationException) { }
            }
        }

        public UltraGridCell ActiveCell
        {
            get
            {
                var c = view.CurrentCell;
                if (c == null || c.RowIndex < 0 || c.RowIndex >= DataRowCount) return null;
                var col = view.Columns[c.ColumnIndex].Tag as UltraGridColumn;
                return col == null ? null : RowAt(c.RowIndex).Cells[col];
            }
            set
            {
                try { view.CurrentCell = value == null ? null : value.DgvCell; }
                catch (InvalidOperationException) { }
            }
        }

        /// <summary>Exported rows are the grid's own rows in this stand-in.</summary>
        public UltraGridRow GetRowFromPrintRow(UltraGridRow printRow) { return printRow; }

        public override void EndUpdate(bool invalidate)
        {
            base.EndUpdate(invalidate);
            if (!IsUpdating && invalidate) view.Invalidate();
        }

        public void UpdateData()
        {
            view.EndEdit();
            var cm = CurrentManager;
            if (cm != null) { try { cm.EndCurrentEdit(); } catch (Exception) { } }
        }

        public void DeleteSelectedRows() { DeleteSelectedRows(true); }
        public void DeleteSelectedRows(bool displayPrompt)
        {
            var sel = Selected.Rows.ToList();
            if (sel.Count == 0) return;
            if (displayPrompt && MessageBox.Show(this, sel.Count + " Zeile(n) löschen?", Text, MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            foreach (var r in sel) r.Delete(false);
        }


        public bool PerformAction(UltraGridAction action) { return PerformAction(action, false, false); }
        public bool PerformAction(UltraGridAction action, bool shift, bool control)
        {
            var h = BeforePerformAction;
            if (h != null) { var e = new BeforeUltraGridPerformActionEventArgs(action); h(this, e); if (e.Cancel) return false; }
            var cur = view.CurrentCell;
            try
            {
                switch (action)
                {
                    case UltraGridAction.EnterEditMode: return view.BeginEdit(true);
                    case UltraGridAction.ExitEditMode: return view.EndEdit();
                    case UltraGridAction.ToggleCellSel: if (cur != null) cur.Selected = !cur.Selected; return true;
                    case UltraGridAction.AboveCell:
                        if (cur != null && cur.RowIndex > 0) { view.CurrentCell = view.Rows[cur.RowIndex - 1].Cells[cur.ColumnIndex]; return true; }
                        return false;
                    case UltraGridAction.BelowCell:
                        if (cur != null && cur.RowIndex + 1 < DataRowCount) { view.CurrentCell = view.Rows[cur.RowIndex + 1].Cells[cur.ColumnIndex]; return true; }
                        return false;
                }
            }
            catch (InvalidOperationException) { return false; }
            return false;
        }

        // ---------- ISupportInitialize (designer): binding waits for EndInit ----------
        public override void BeginInit() { initializing = true; }
        public override void EndInit()
        {
            initializing = false;
            if (pendingBind || dataSource != null) { pendingBind = false; Bind(false); }
            else if (layout.Bands.Count > 0 && layout.Bands[0].Columns.Count > 0 && view.Columns.Count == 0) RebuildColumns();
        }

        // ---------- events ----------
        public event InitializeLayoutEventHandler InitializeLayout;
        public event InitializeRowEventHandler InitializeRow;
        public event InitializeGroupByRowEventHandler InitializeGroupByRow;
        public event AfterSelectChangeEventHandler AfterSelectChange;
        public event EventHandler AfterRowActivate;
        public event EventHandler AfterCellActivate;
        public event DoubleClickRowEventHandler DoubleClickRow;
        public event DoubleClickCellEventHandler DoubleClickCell;
        public event ClickCellEventHandler ClickCell;
        public event BeforeCellUpdateEventHandler BeforeCellUpdate;
        public event CellEventHandler AfterCellUpdate;
        public event CellEventHandler CellChange;
        public event CellEventHandler AfterCellListCloseUp;
        public event CancelEventHandler BeforeEnterEditMode;
        public event BeforeExitEditModeEventHandler BeforeExitEditMode;
        public event EventHandler AfterExitEditMode;
        public event EventHandler AfterEnterEditMode;
        public event AfterColPosChangedEventHandler AfterColPosChanged;
        public event AfterRowFilterChangedEventHandler AfterRowFilterChanged;
        public event AfterRowLayoutItemResizedEventHandler AfterRowLayoutItemResized;
        public event BeforeBandHiddenChangedEventHandler BeforeBandHiddenChanged;
        public event BeforeUltraGridPerformActionEventHandler BeforePerformAction;
        public event FilterCellValueChangedEventHandler FilterCellValueChanged;
        public event FilterRowEventHandler FilterRow;
        public event UIElementEventHandler MouseEnterElement;
        public event UIElementEventHandler MouseLeaveElement;

        bool inInitializeRow;
        internal void RaiseInitializeRow(UltraGridRow row, bool reInitialize)
        {
            var h = InitializeRow;
            if (h == null || row == null || inInitializeRow) return;
            inInitializeRow = true;
            try { h(this, new InitializeRowEventArgs(row, reInitialize)); }
            finally { inInitializeRow = false; }
        }

        internal void RaiseInitializeRowForAll(bool reInitialize)
        {
            initializingRows = true;
            List<UltraGridRow> all;
            try { all = AllRows(); }
            finally { initializingRows = false; }
            if (InitializeRow == null) return;
            foreach (var r in all) RaiseInitializeRow(r, reInitialize);
        }

        UltraGridCell CellAt(int rowIndex, int columnIndex)
        {
            if (rowIndex < 0 || rowIndex >= DataRowCount || columnIndex < 0) return null;
            var col = view.Columns[columnIndex].Tag as UltraGridColumn;
            return col == null ? null : RowAt(rowIndex).Cells[col];
        }

        void ViewDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            if (binding || e.ListChangedType != ListChangedType.Reset || dataSource == null) return;
            if (Signature(SourceProperties()) != boundSignature) Bind(false);
        }

        void ViewRowsAdded(DataGridViewRowsAddedEventArgs e)
        {
            if (binding) return;
            // new data items get their InitializeRow when wrapped; known ones take over their state
            int n = DataRowCount;
            for (int i = e.RowIndex; i < e.RowIndex + e.RowCount && i < n; i++) RowAt(i);
            if (filtersActive) ApplyFilters();
        }

        void ViewSelectionChanged()
        {
            if (binding) return;
            var h = AfterSelectChange;
            if (h != null) h(this, new AfterSelectChangeEventArgs(typeof(UltraGridRow)));
        }

        void ViewCurrentCellChanged()
        {
            if (binding) return;
            var row = ActiveRow;
            if (row != lastActiveRow)
            {
                lastActiveRow = row;
                if (row != null && AfterRowActivate != null) AfterRowActivate(this, EventArgs.Empty);
            }
            if (view.CurrentCell != null && AfterCellActivate != null) AfterCellActivate(this, EventArgs.Empty);
        }

        void ViewCellClick(DataGridViewCellEventArgs e)
        {
            var cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell != null && ClickCell != null) ClickCell(this, new ClickCellEventArgs(cell));
        }

        void ViewCellDoubleClick(DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= DataRowCount) return;
            var cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell != null && DoubleClickCell != null) DoubleClickCell(this, new DoubleClickCellEventArgs(cell));
            if (DoubleClickRow != null && EventManager.IsEnabled(GridEventIds.DoubleClickRow))
                DoubleClickRow(this, new DoubleClickRowEventArgs(RowAt(e.RowIndex), e.ColumnIndex < 0 ? RowArea.RowSelector : RowArea.Cell));
        }

        void ViewCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            if (BeforeEnterEditMode != null) { var c = new CancelEventArgs(); BeforeEnterEditMode(this, c); if (c.Cancel) e.Cancel = true; }
            if (!e.Cancel && AfterEnterEditMode != null) AfterEnterEditMode(this, EventArgs.Empty);
        }

        void ViewCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            if (e.Cancel || binding || !view.IsCurrentCellInEditMode) return;
            if (BeforeExitEditMode != null && EventManager.IsEnabled(GridEventIds.BeforeExitEditMode))
            {
                var x = new BeforeExitEditModeEventArgs(false, true);
                BeforeExitEditMode(this, x);
                if (x.Cancel) { e.Cancel = true; return; }
            }
            if (!view.IsCurrentCellDirty || BeforeCellUpdate == null) return;
            var cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell == null) return;
            object newValue = e.FormattedValue;
            try
            {
                var dc = view.Columns[e.ColumnIndex];
                var t = cell.Column.DataType ?? dc.ValueType;
                if (t != null && newValue is string && t != typeof(string))
                    newValue = string.IsNullOrEmpty((string)newValue) ? (object)DBNull.Value : Convert.ChangeType(newValue, System.Nullable.GetUnderlyingType(t) ?? t, CultureInfo.CurrentCulture);
            }
            catch (Exception) { }
            var a = new BeforeCellUpdateEventArgs(cell, newValue);
            BeforeCellUpdate(this, a);
            if (a.Cancel) { e.Cancel = true; view.CancelEdit(); }
        }

        void ViewCellEndEdit(DataGridViewCellEventArgs e)
        {
            if (AfterExitEditMode != null) AfterExitEditMode(this, EventArgs.Empty);
            if (AfterCellListCloseUp != null && view.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
            {
                var cell = CellAt(e.RowIndex, e.ColumnIndex);
                if (cell != null) AfterCellListCloseUp(this, new CellEventArgs(cell));
            }
        }

        void ViewCurrentCellDirtyStateChanged()
        {
            if (!view.IsCurrentCellDirty || CellChange == null) return;
            var c = view.CurrentCell;
            var cell = c == null ? null : CellAt(c.RowIndex, c.ColumnIndex);
            if (cell != null) CellChange(this, new CellEventArgs(cell));
        }

        void ViewCellValueChanged(DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= DataRowCount) return;
            var ucol = view.Columns[e.ColumnIndex].Tag as UltraGridColumn;
            if (ucol != null && !ucol.IsBound)
            {
                var w = view.Rows[e.RowIndex].Tag as UltraGridRow;
                if (w != null && w.dgvRow == view.Rows[e.RowIndex])
                {
                    if (w.unboundValues == null) w.unboundValues = new Dictionary<UltraGridColumn, object>();
                    w.unboundValues[ucol] = view.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                }
            }
            if (binding || AfterCellUpdate == null) return;
            var cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell != null) AfterCellUpdate(this, new CellEventArgs(cell));
        }

        void RaiseColPos(PosChanged kind, DataGridViewColumn c)
        {
            if (binding || AfterColPosChanged == null) return;
            var col = c.Tag as UltraGridColumn;
            if (col != null) AfterColPosChanged(this, new AfterColPosChangedEventArgs(kind, new[] { col.Header }));
        }

        void ViewSorted()
        {
            foreach (DataGridViewColumn c in view.Columns)
            {
                var col = c.Tag as UltraGridColumn;
                if (col == null) continue;
                var s = c == view.SortedColumn ? (view.SortOrder == SortOrder.Descending ? SortIndicator.Descending : SortIndicator.Ascending) : SortIndicator.None;
                col.SetSort(s, false);
            }
        }

        UIElement hoverElement;
        void ViewCellMouseEnter(DataGridViewCellEventArgs e)
        {
            if (MouseEnterElement == null || e.RowIndex < 0 || e.RowIndex >= DataRowCount) return;
            var row = RowAt(e.RowIndex);
            var rowEl = new RowUIElement(MainElement, row);
            hoverElement = e.ColumnIndex >= 0 && CellAt(e.RowIndex, e.ColumnIndex) != null ? (UIElement)new CellUIElement(rowEl, CellAt(e.RowIndex, e.ColumnIndex)) : rowEl;
            MouseEnterElement(this, new UIElementEventArgs(rowEl));
            if (hoverElement != rowEl) MouseEnterElement(this, new UIElementEventArgs(hoverElement));
        }

        void ViewCellMouseLeave(DataGridViewCellEventArgs e)
        {
            if (MouseLeaveElement != null && hoverElement != null) MouseLeaveElement(this, new UIElementEventArgs(hoverElement));
            hoverElement = null;
        }

        // ---------- appearance ----------
        void ViewCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= view.Rows.Count) return;
            var col = view.Columns[e.ColumnIndex].Tag as UltraGridColumn;
            var shared = view.Rows.SharedRow(e.RowIndex);
            var row = shared.Tag as UltraGridRow;
            if (col != null && !col.IsBound && (row == null || row.dgvRow != shared) && e.RowIndex < DataRowCount)
            {
                row = RowAt(e.RowIndex);
                object v;
                if (row.unboundValues != null && row.unboundValues.TryGetValue(col, out v)) { e.Value = v; }
            }
            if (row != null && row.dgvRow != shared) row = null;
            Appearance cellApp = null;
            if (row != null && col != null)
            {
                var cell = row.Cells.Peek(col);
                if (cell != null) cellApp = cell.AppearanceIfSet;
            }
            ApplyAppearance(e.CellStyle, col == null ? null : col.CellAppearance);
            ApplyAppearance(e.CellStyle, row == null ? null : row.AppearanceIfSet);
            ApplyAppearance(e.CellStyle, cellApp);
            if (col != null && col.IsBound && col.dgvColumn is DataGridViewTextBoxColumn && (e.Value == null || e.Value == DBNull.Value) && col.NullText != null)
            {
                e.Value = col.NullText;
                e.FormattingApplied = true;
            }
        }

        void ApplyAppearance(DataGridViewCellStyle style, AppearanceBase a)
        {
            if (a == null) return;
            if (!a.BackColor.IsEmpty) style.BackColor = a.BackColor;
            if (!a.ForeColor.IsEmpty) style.ForeColor = a.ForeColor;
            if (a.FontData.Bold != DefaultableBoolean.Default || a.FontData.Italic != DefaultableBoolean.Default || a.FontData.Underline != DefaultableBoolean.Default
                || !string.IsNullOrEmpty(a.FontData.Name) || a.FontData.SizeInPoints > 0)
                style.Font = a.FontData.ApplyTo(style.Font ?? Font);
            switch (a.TextHAlign)
            {
                case HAlign.Left: style.Alignment = DataGridViewContentAlignment.MiddleLeft; break;
                case HAlign.Center: style.Alignment = DataGridViewContentAlignment.MiddleCenter; break;
                case HAlign.Right: style.Alignment = DataGridViewContentAlignment.MiddleRight; break;
            }
        }

        /// <summary>Text of a value as the grid shows it (value list display text, column format, null text).</summary>
        internal static string FormatValue(UltraGridColumn column, object value)
        {
            if (value == null || value == DBNull.Value) return column.NullText ?? "";
            var vl = column.ValueList as ValueList;
            if (vl != null) { var item = vl.FindByDataValue(value); if (item != null) return item.DisplayText; }
            var f = value as IFormattable;
            if (f != null && !string.IsNullOrEmpty(column.Format)) return f.ToString(column.Format, CultureInfo.CurrentCulture);
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        internal UIElement ElementForCell(UltraGridCell cell)
        {
            return new CellUIElement(new RowUIElement(MainElement, cell.Row), cell);
        }
    }
}
