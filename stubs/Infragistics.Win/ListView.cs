// Stand-in for Infragistics.Win.UltraWinListView (UltraListView, items, sub-items, columns) over the WinForms
// ListView in details/icon view: the main column is the first ListView column, sub-item columns follow.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinListView
{
    public enum UltraListViewStyle { Details, List, Icons, Tiles, Thumbnails }
    public enum AutoFitColumns { None, ResizeAllColumns, ResizeThenFillSpace }
    public enum Sorting { None, Ascending, Descending }
    public enum SelectionType { Default, None, Single, Extended }
    public enum ItemDragStyle { Default, None, Enabled }

    public class UltraListViewColumnBase : KeyedSubObjectBase
    {
        internal UltraListView Owner;
        string text; int width = 100;
        public string Text { get { return text ?? Key; } set { text = value; if (Owner != null) Owner.RebuildColumns(); } }
        public int Width { get { return width; } set { width = value; if (Owner != null) Owner.RebuildColumns(); } }
        public Type DataType { get; set; } = typeof(string);
        public DefaultableBoolean AllowMoving { get; set; }
        public DefaultableBoolean AllowSizing { get; set; }
        public DefaultableBoolean AllowSorting { get; set; }
        public Sorting Sorting { get; set; }
        public int VisiblePositionInDetailsView { get; set; }
        public DefaultableBoolean VisibleInDetailsView { get; set; }
        public string Format { get; set; }
        public AppearanceBase HeaderAppearance { get; set; }
    }
    public class UltraListViewMainColumn : UltraListViewColumnBase { }
    public class UltraListViewSubItemColumn : UltraListViewColumnBase
    {
        public UltraListViewSubItemColumn() { }
        public UltraListViewSubItemColumn(string key) { Key = key; }
        public int Index { get { return Owner == null ? -1 : Owner.SubItemColumns.IndexOf(this); } }
    }

    public class UltraListViewSubItemColumnsCollection : SubObjectsCollection<UltraListViewSubItemColumn>
    {
        readonly UltraListView owner;
        internal UltraListViewSubItemColumnsCollection(UltraListView owner) { this.owner = owner; }
        protected override void OnAdded(UltraListViewSubItemColumn item) { item.Owner = owner; owner.RebuildColumns(); }
        protected override void OnRemoved(UltraListViewSubItemColumn item) { owner.RebuildColumns(); }
        public UltraListViewSubItemColumn Add(string key) { var c = new UltraListViewSubItemColumn(key); base.Add(c); return c; }
        public UltraListViewSubItemColumn Add(string key, string text) { var c = new UltraListViewSubItemColumn(key) { Text = text }; base.Add(c); return c; }
        public void AddRange(UltraListViewSubItemColumn[] cols) { base.AddRange(cols); }
    }

    public class UltraListViewSubItem
    {
        internal UltraListViewItem Item;
        object value;
        public UltraListViewSubItem() { }
        public UltraListViewSubItem(object value) { this.value = value; }
        public UltraListViewSubItem(object value, AppearanceBase appearance) { this.value = value; Appearance = appearance; }
        public object Value { get { return value; } set { this.value = value; if (Item != null) Item.Sync(); } }
        public string Text { get { return value == null ? "" : Convert.ToString(value); } set { Value = value; } }
        public AppearanceBase Appearance { get; set; }
        public object Tag { get; set; }
        public override string ToString() { return Text; }
    }

    public class UltraListViewSubItemsCollection : IEnumerable<UltraListViewSubItem>
    {
        readonly UltraListViewItem item;
        internal readonly List<UltraListViewSubItem> list = new List<UltraListViewSubItem>();
        internal UltraListViewSubItemsCollection(UltraListViewItem item) { this.item = item; }
        UltraListViewSubItem At(int i) { while (list.Count <= i) list.Add(new UltraListViewSubItem { Item = item }); return list[i]; }
        public UltraListViewSubItem this[int index] { get { return At(index); } }
        public UltraListViewSubItem this[UltraListViewSubItemColumn column] { get { return At(column.Index < 0 ? 0 : column.Index); } }
        public UltraListViewSubItem this[string columnKey] { get { var lv = item.Owner; int i = lv == null ? -1 : lv.SubItemColumns.IndexOf(columnKey); return At(Math.Max(0, i)); } }
        public int Count { get { return Math.Max(list.Count, item.Owner == null ? 0 : item.Owner.SubItemColumns.Count); } }
        public void Add(UltraListViewSubItem s) { s.Item = item; list.Add(s); item.Sync(); }
        public IEnumerator<UltraListViewSubItem> GetEnumerator() { return list.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraListViewItem : KeyedSubObjectBase
    {
        internal readonly ListViewItem lvi = new ListViewItem();
        object value;
        public UltraListViewItem() { lvi.Tag = this; SubItems = new UltraListViewSubItemsCollection(this); }
        public UltraListViewItem(object value) : this() { Value = value; }
        public UltraListViewItem(object value, object[] subItemValues) : this()
        {
            Value = value;
            if (subItemValues != null) foreach (var v in subItemValues) SubItems.list.Add(v as UltraListViewSubItem ?? new UltraListViewSubItem(v));
            foreach (var s in SubItems.list) s.Item = this;
            Sync();
        }
        public UltraListViewItem(object value, UltraListViewSubItem[] subItems, AppearanceBase appearance) : this(value, subItems) { Appearance = appearance; }
        internal UltraListView Owner;
        public UltraListView Control { get { return Owner; } }
        public UltraListViewSubItemsCollection SubItems { get; private set; }
        public object Value { get { return value; } set { this.value = value; Sync(); } }
        public string Text { get { return value == null ? "" : Convert.ToString(value); } set { Value = value; } }
        public AppearanceBase Appearance { get; set; }
        public string ToolTipText { get { return lvi.ToolTipText; } set { lvi.ToolTipText = value; } }
        public int Index { get { return Owner == null ? -1 : Owner.Items.IndexOf(this); } }
        public bool IsSelected { get { return lvi.Selected; } }
        public bool IsActive { get { return Owner != null && Owner.ActiveItem == this; } }
        public CheckState CheckState { get { return lvi.Checked ? CheckState.Checked : CheckState.Unchecked; } set { lvi.Checked = value == CheckState.Checked; } }
        public void Activate() { if (Owner != null) Owner.ActiveItem = this; }
        public void BringIntoView() { lvi.EnsureVisible(); }
        internal void Sync()
        {
            lvi.Text = Text;
            int n = Owner == null ? SubItems.list.Count : Owner.SubItemColumns.Count;
            while (lvi.SubItems.Count < n + 1) lvi.SubItems.Add("");
            while (lvi.SubItems.Count > Math.Max(1, n + 1)) lvi.SubItems.RemoveAt(lvi.SubItems.Count - 1);
            for (int i = 0; i < n; i++) lvi.SubItems[i + 1].Text = i < SubItems.list.Count ? SubItems.list[i].Text : "";
            if (Appearance != null) { if (!Appearance.ForeColor.IsEmpty) lvi.ForeColor = Appearance.ForeColor; if (!Appearance.BackColor.IsEmpty) lvi.BackColor = Appearance.BackColor; }
        }
        public override string ToString() { return Text; }
    }

    public class UltraListViewItemsCollection : SubObjectsCollection<UltraListViewItem>
    {
        readonly UltraListView owner;
        internal UltraListViewItemsCollection(UltraListView owner) { this.owner = owner; }
        protected override void OnAdded(UltraListViewItem item) { item.Owner = owner; item.Sync(); owner.BaseItems.Add(item.lvi); }
        protected override void OnRemoved(UltraListViewItem item) { item.lvi.Remove(); item.Owner = null; }
        public UltraListViewItem Add(string key, object value) { var i = new UltraListViewItem(value) { Key = key }; base.Add(i); return i; }
        public new UltraListViewItem Add(UltraListViewItem item) { base.Add(item); return item; }
        public void AddRange(UltraListViewItem[] items) { owner.BeginUpdate(); base.AddRange(items); owner.EndUpdate(); }
        public override void Clear() { owner.BaseItems.Clear(); foreach (UltraListViewItem i in ToArray()) i.Owner = null; List.Clear(); OnChanged(); }
        public void RefreshSort() { owner.Sort(); }
        public void RefreshSort(bool b) { owner.Sort(); }
        public ValueList ValueList { get { var v = new ValueList(); foreach (UltraListViewItem i in this) v.ValueListItems.Add(i.Value, i.Text); return v; } }
    }

    public class UltraListViewSelectedItemsCollection : IEnumerable<UltraListViewItem>
    {
        readonly UltraListView owner;
        internal UltraListViewSelectedItemsCollection(UltraListView owner) { this.owner = owner; }
        List<UltraListViewItem> All { get { return owner.BaseSelected.Cast<ListViewItem>().Select(l => l.Tag as UltraListViewItem).Where(x => x != null).ToList(); } }
        public UltraListViewItem this[int index] { get { return All[index]; } }
        public int Count { get { return owner.BaseSelected.Count; } }
        public void Add(UltraListViewItem item) { item.lvi.Selected = true; }
        public void Add(UltraListViewItem item, bool clearExisting) { if (clearExisting) Clear(); item.lvi.Selected = true; }
        public void AddRange(UltraListViewItem[] items) { foreach (var i in items) i.lvi.Selected = true; }
        public void Remove(UltraListViewItem item) { item.lvi.Selected = false; }
        public void Clear() { foreach (ListViewItem l in owner.BaseSelected.Cast<ListViewItem>().ToList()) l.Selected = false; }
        public bool Contains(UltraListViewItem item) { return item.lvi.Selected; }
        public UltraListViewItem[] ToArray() { return All.ToArray(); }
        public IEnumerator<UltraListViewItem> GetEnumerator() { return All.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ItemSettings
    {
        public AppearanceBase ActiveAppearance { get; set; }
        public AppearanceBase SelectedAppearance { get; set; }
        public AppearanceBase HotTrackingAppearance { get; set; }
        public ToolAppearancesSmall AppearancesSmall { get; } = new ToolAppearancesSmall();
        public DefaultableBoolean AllowEdit { get; set; }
        public ItemDragStyle AllowDragCopy { get; set; }
        public bool HideSelection { get; set; } = true;
        public DefaultableBoolean HotTracking { get; set; }
        public SelectionType SelectionType { get; set; }
    }
    public class ToolAppearancesSmall { public AppearanceBase Appearance { get; set; } }
    public class ViewSettingsDetails
    {
        public AutoFitColumns AutoFitColumns { get; set; }
        public Size ColumnHeaderImageSize { get; set; }
        public bool ColumnsShowSortIndicators { get; set; } = true;
        public bool FullRowSelect { get; set; }
        public Size ImageSize { get; set; }
        public bool SubItemColumnsVisibleByDefault { get; set; } = true;
        public bool ColumnAutoSizeMode { get; set; }
    }
    public class ViewSettingsIcons { public Size ImageSize { get; set; } }

    public class ItemSelectionChangedEventArgs : EventArgs { public ItemSelectionChangedEventArgs(UltraListViewSelectedItemsCollection s) { SelectedItems = s; } public UltraListViewSelectedItemsCollection SelectedItems { get; private set; } }
    public class ItemSelectionChangingEventArgs : CancelEventArgs { public ItemSelectionChangingEventArgs(UltraListViewSelectedItemsCollection s) { SelectedItems = s; } public UltraListViewSelectedItemsCollection SelectedItems { get; private set; } }
    public class ItemDoubleClickEventArgs : EventArgs { public ItemDoubleClickEventArgs(UltraListViewItem item) { Item = item; } public UltraListViewItem Item { get; private set; } }
    public class ItemActivatedEventArgs : EventArgs { public ItemActivatedEventArgs(UltraListViewItem item) { Item = item; } public UltraListViewItem Item { get; private set; } }
    public delegate void ItemSelectionChangedEventHandler(object sender, ItemSelectionChangedEventArgs e);
    public delegate void ItemSelectionChangingEventHandler(object sender, ItemSelectionChangingEventArgs e);
    public delegate void ItemDoubleClickEventHandler(object sender, ItemDoubleClickEventArgs e);
    public delegate void ItemActivatedEventHandler(object sender, ItemActivatedEventArgs e);

    public class UltraListView : ListView, ISupportInitialize
    {
        UltraListViewStyle view = UltraListViewStyle.Details;
        bool selectionEventPending;
        public UltraListView()
        {
            MainColumn = new UltraListViewMainColumn { Owner = this };
            Items = new UltraListViewItemsCollection(this);
            SubItemColumns = new UltraListViewSubItemColumnsCollection(this);
            SelectedItems = new UltraListViewSelectedItemsCollection(this);
            base.View = System.Windows.Forms.View.Details;
            HideSelection = false;
            RebuildColumns();
        }
        internal ListView.ListViewItemCollection BaseItems { get { return base.Items; } }
        internal ListView.SelectedListViewItemCollection BaseSelected { get { return base.SelectedItems; } }
        public UltraListViewMainColumn MainColumn { get; private set; }
        public new UltraListViewItemsCollection Items { get; private set; }
        public UltraListViewSubItemColumnsCollection SubItemColumns { get; private set; }
        public new UltraListViewSelectedItemsCollection SelectedItems { get; private set; }
        public ItemSettings ItemSettings { get; } = new ItemSettings();
        public ViewSettingsDetails ViewSettingsDetails { get; } = new ViewSettingsDetails();
        public ViewSettingsIcons ViewSettingsIcons { get; } = new ViewSettingsIcons();
        public AppearanceBase Appearance { get; set; }
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public new UIElementBorderStyle BorderStyle { get; set; }
        public new UltraListViewStyle View
        {
            get { return view; }
            set { view = value; base.View = value == UltraListViewStyle.Details ? System.Windows.Forms.View.Details : value == UltraListViewStyle.List ? System.Windows.Forms.View.List : value == UltraListViewStyle.Tiles ? System.Windows.Forms.View.Tile : System.Windows.Forms.View.LargeIcon; }
        }
        public UltraListViewItem ActiveItem
        {
            get { var f = FocusedItem; return f == null ? null : f.Tag as UltraListViewItem; }
            set { if (value == null) return; FocusedItem = value.lvi; if (ItemSettings.SelectionType != SelectionType.None) { SelectedItems.Clear(); value.lvi.Selected = true; } value.lvi.EnsureVisible(); }
        }
        public event ItemSelectionChangedEventHandler ItemSelectionChanged;
        public event ItemSelectionChangingEventHandler ItemSelectionChanging;
        public event ItemDoubleClickEventHandler ItemDoubleClick;
        public event ItemActivatedEventHandler ItemActivated;

        internal void RebuildColumns()
        {
            if (Columns == null) return;
            BeginUpdate();
            Columns.Clear();
            Columns.Add(MainColumn.Text ?? "", MainColumn.Width);
            foreach (UltraListViewSubItemColumn c in SubItemColumns) Columns.Add(c.Text ?? "", c.Width);
            foreach (UltraListViewItem i in Items) i.Sync();
            EndUpdate();
            FitColumns();
        }
        void FitColumns()
        {
            if (view != UltraListViewStyle.Details || Columns.Count == 0 || ViewSettingsDetails.AutoFitColumns == AutoFitColumns.None) return;
            int w = ClientSize.Width / Columns.Count;
            if (w > 10) foreach (ColumnHeader c in Columns) c.Width = w;
        }
        protected override void OnResize(EventArgs e) { base.OnResize(e); FitColumns(); }
        protected override void OnItemSelectionChanged(ListViewItemSelectionChangedEventArgs e)
        {
            base.OnItemSelectionChanged(e);
            if (selectionEventPending || !IsHandleCreated) { if (!IsHandleCreated) RaiseSelection(); return; }
            selectionEventPending = true;
            BeginInvoke((Action)(() => { selectionEventPending = false; RaiseSelection(); }));
        }
        void RaiseSelection()
        {
            var h = ItemSelectionChanged; if (h != null) h(this, new ItemSelectionChangedEventArgs(SelectedItems));
            var a = ItemActivated; var act = ActiveItem; if (a != null && act != null) a(this, new ItemActivatedEventArgs(act));
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            var h = ItemSelectionChanging;
            if (h != null) { var c = new ItemSelectionChangingEventArgs(SelectedItems); h(this, c); if (c.Cancel) return; }
            base.OnMouseDown(e);
        }
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            var hit = GetItemAt(e.X, e.Y); var h = ItemDoubleClick;
            if (hit != null && h != null) h(this, new ItemDoubleClickEventArgs(hit.Tag as UltraListViewItem));
        }
        public void BeginInit() { }
        public void EndInit() { RebuildColumns(); }
    }
}
