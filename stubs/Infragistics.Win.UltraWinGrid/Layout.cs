// Stand-in for the Infragistics grid layout types (UltraGridLayout, UltraGridOverride, UltraGridBand, GroupByBox, AddNewBox
// and their collections). Settings that change nothing on a DataGridView are plain properties; the ones a DataGridView
// has (selection, sorting, editing, auto fit, header visibility) are applied to the grid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridLayout
    {
        internal UltraGrid grid;
        readonly BandsCollection bands;
        AutoFitStyle autoFitStyle;

        public UltraGridLayout() : this(null) { }
        internal UltraGridLayout(UltraGrid grid)
        {
            this.grid = grid;
            bands = new BandsCollection(this);
            Override = new UltraGridOverride(this);
            GroupByBox = new GroupByBox();
            AddNewBox = new AddNewBox();
            Appearance = new Appearance();
            CaptionAppearance = new Appearance();
            Appearances = new AppearancesCollection();
            ValueLists = new ValueListsCollection();
        }

        public UltraGrid Grid { get { return grid; } }
        public BandsCollection Bands { get { return bands; } }
        /// <summary>Designer bands: added in order and merged with the data source when the grid binds.</summary>
        public BandsCollection BandsSerializer { get { return bands; } }
        public UltraGridOverride Override { get; private set; }
        public GroupByBox GroupByBox { get; private set; }
        public AddNewBox AddNewBox { get; private set; }
        public Appearance Appearance { get; set; }
        public Appearance CaptionAppearance { get; set; }
        public AppearancesCollection Appearances { get; private set; }
        public ValueListsCollection ValueLists { get; private set; }
        public DefaultableBoolean CaptionVisible { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public UIElementBorderStyle BorderStyleCaption { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public Infragistics.Win.UltraWinScrollBar.ScrollBarLook ScrollBarLook { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public ViewStyle ViewStyle { get; set; }
        public ViewStyleBand ViewStyleBand { get; set; }
        public bool ShowDeleteRowsPrompt { get; set; }
        public Image FixedHeaderOffImage { get; set; }
        public Image FixedHeaderOnImage { get; set; }
        public Image FixedRowOffImage { get; set; }
        public Image FixedRowOnImage { get; set; }
        public bool UseFixedHeaders { get; set; }
        public int InterBandSpacing { get; set; }
        public string Key { get; set; }

        public AutoFitStyle AutoFitStyle
        {
            get { return autoFitStyle; }
            set { autoFitStyle = value; if (grid != null) grid.ApplyAutoFit(); }
        }

        public RowsCollection Rows { get { return grid == null ? new RowsCollection(null, null) : grid.Rows; } }

        public UIElement UIElement { get { return grid == null ? new UIElement() : grid.MainElement; } }

        public void ClearGroupByColumns()
        {
            foreach (UltraGridBand b in bands) b.SortedColumns.ClearGroupBy();
        }

        public UltraGridLayout Clone()
        {
            var l = new UltraGridLayout();
            l.CopyFrom(this);
            return l;
        }

        /// <summary>Takes over column settings (order, width, visibility, caption, sorting) of another layout.</summary>
        public void Load(UltraGridLayout other, PropertyCategories categories) { CopyFrom(other); }
        public void Load(UltraGridLayout other) { CopyFrom(other); }

        void CopyFrom(UltraGridLayout other)
        {
            if (other == null || other == this) return;
            autoFitStyle = other.autoFitStyle;
            ApplyXml(other.ToXml());
        }

        // Layout persistence: the column settings as XML (binary Save writes the same XML).
        public void Save(Stream stream) { Save(stream, PropertyCategories.All); }
        public void Save(Stream stream, PropertyCategories categories) { ToXml().Save(stream); }
        public void Save(string fileName) { ToXml().Save(fileName); }
        public void Save(string fileName, PropertyCategories categories) { ToXml().Save(fileName); }
        public void SaveAsXml(Stream stream) { Save(stream); }
        public void SaveAsXml(Stream stream, PropertyCategories categories) { Save(stream); }
        public void SaveAsXml(string fileName) { Save(fileName); }
        public void SaveAsXml(string fileName, PropertyCategories categories) { Save(fileName); }
        public void Load(Stream stream) { Load(stream, PropertyCategories.All); }
        public void Load(Stream stream, PropertyCategories categories) { ApplyXml(XDocument.Load(stream)); }
        public void Load(string fileName) { ApplyXml(XDocument.Load(fileName)); }
        public void Load(string fileName, PropertyCategories categories) { ApplyXml(XDocument.Load(fileName)); }
        public void LoadFromXml(Stream stream) { Load(stream); }
        public void LoadFromXml(Stream stream, PropertyCategories categories) { Load(stream); }
        public void LoadFromXml(string fileName) { Load(fileName); }
        public void LoadFromXml(string fileName, PropertyCategories categories) { Load(fileName); }

        internal XDocument ToXml()
        {
            var root = new XElement("GridLayout", new XAttribute("AutoFitStyle", autoFitStyle));
            foreach (UltraGridBand b in bands)
            {
                var be = new XElement("Band", new XAttribute("Key", b.Key ?? ""), new XAttribute("Index", b.Index));
                foreach (UltraGridColumn c in b.Columns)
                    be.Add(new XElement("Column",
                        new XAttribute("Key", c.Key ?? ""),
                        new XAttribute("Hidden", c.Hidden),
                        new XAttribute("Width", c.Width),
                        new XAttribute("VisiblePosition", c.Header.VisiblePosition),
                        new XAttribute("Caption", c.Header.Caption ?? ""),
                        new XAttribute("SortIndicator", c.SortIndicator)));
                root.Add(be);
            }
            return new XDocument(root);
        }

        internal void ApplyXml(XDocument doc)
        {
            var root = doc.Root;
            if (root == null) return;
            AutoFitStyle a;
            var af = (string)root.Attribute("AutoFitStyle");
            if (af != null && Enum.TryParse(af, out a)) autoFitStyle = a;
            foreach (var be in root.Elements("Band"))
            {
                int index = (int?)be.Attribute("Index") ?? 0;
                UltraGridBand band;
                if (index < bands.Count) band = bands[index];
                else { band = new UltraGridBand((string)be.Attribute("Key"), index - 1); bands.Add(band); }
                foreach (var ce in be.Elements("Column"))
                {
                    string key = (string)ce.Attribute("Key");
                    UltraGridColumn col = band.Columns.Exists(key) ? band.Columns[key] : band.Columns.Add(key);
                    col.Hidden = (bool?)ce.Attribute("Hidden") ?? false;
                    int w = (int?)ce.Attribute("Width") ?? 0;
                    if (w > 0) col.Width = w;
                    col.Header.VisiblePosition = (int?)ce.Attribute("VisiblePosition") ?? col.Header.VisiblePosition;
                    string cap = (string)ce.Attribute("Caption");
                    if (!string.IsNullOrEmpty(cap)) col.Header.Caption = cap;
                    SortIndicator s;
                    if (Enum.TryParse((string)ce.Attribute("SortIndicator") ?? "", out s) && s != SortIndicator.None) col.SortIndicator = s;
                }
            }
            if (grid != null) grid.ApplyLayout();
        }
    }

    public class GroupByBox
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance BandLabelAppearance { get; set; } = new Appearance();
        public Appearance PromptAppearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle { get; set; }
        public UIElementBorderStyle ButtonBorderStyle { get; set; }
        public bool Hidden { get; set; }
        public string Prompt { get; set; }
    }

    public class AddNewBox
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance ButtonAppearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle { get; set; }
        public Color ButtonConnectorColor { get; set; }
        public UIElementButtonStyle ButtonStyle { get; set; }
        public bool Hidden { get; set; } = true;
        public string Prompt { get; set; }
    }

    /// <summary>Behaviour settings of the whole grid (DisplayLayout.Override) or of one band (Band.Override).</summary>
    public class UltraGridOverride
    {
        readonly object owner;
        AllowAddNew allowAddNew;
        DefaultableBoolean allowDelete, allowUpdate, rowSelectors;
        CellClickAction cellClickAction;
        SelectType selectTypeRow;
        HeaderClickAction headerClickAction;

        internal UltraGridOverride(object owner) { this.owner = owner; }
        public UltraGridOverride() { }

        UltraGrid Grid
        {
            get
            {
                var l = owner as UltraGridLayout;
                if (l != null) return l.grid;
                var b = owner as UltraGridBand;
                return b != null && b.Layout != null ? b.Layout.grid : null;
            }
        }
        void Changed() { var g = Grid; if (g != null) g.ApplyBehaviour(); }

        public AllowAddNew AllowAddNew { get { return allowAddNew; } set { allowAddNew = value; Changed(); } }
        public DefaultableBoolean AllowDelete { get { return allowDelete; } set { allowDelete = value; Changed(); } }
        public DefaultableBoolean AllowUpdate { get { return allowUpdate; } set { allowUpdate = value; Changed(); } }
        public DefaultableBoolean RowSelectors { get { return rowSelectors; } set { rowSelectors = value; Changed(); } }
        public CellClickAction CellClickAction { get { return cellClickAction; } set { cellClickAction = value; Changed(); } }
        public SelectType SelectTypeRow { get { return selectTypeRow; } set { selectTypeRow = value; Changed(); } }
        public HeaderClickAction HeaderClickAction { get { return headerClickAction; } set { headerClickAction = value; Changed(); } }
        public SelectType SelectTypeCell { get; set; }
        public SelectType SelectTypeCol { get; set; }
        public SelectType SelectTypeGroupByRow { get; set; }
        public AllowColMoving AllowColMoving { get; set; }
        public AllowColSizing AllowColSizing { get; set; }
        public AllowColSwapping AllowColSwapping { get; set; }
        public DefaultableBoolean AllowGroupBy { get; set; }
        public AllowMultiCellOperation AllowMultiCellOperations { get; set; }
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public AllowRowSummaries AllowRowSummaries { get; set; }
        public DefaultableBoolean AutoEditMode { get; set; }
        public UIElementBorderStyle BorderStyleCardArea { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleHeader { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public UIElementButtonStyle ButtonStyle { get; set; }
        public Appearance ActiveCellAppearance { get; set; } = new Appearance();
        public Appearance ActiveRowAppearance { get; set; } = new Appearance();
        public Appearance CardAreaAppearance { get; set; } = new Appearance();
        public Appearance CellAppearance { get; set; } = new Appearance();
        public Appearance CellButtonAppearance { get; set; } = new Appearance();
        public Appearance FilterCellAppearance { get; set; } = new Appearance();
        public Appearance FilterClearButtonAppearance { get; set; } = new Appearance();
        public Appearance FilterRowPromptAppearance { get; set; } = new Appearance();
        public Appearance GroupByRowAppearance { get; set; } = new Appearance();
        public Appearance HeaderAppearance { get; set; } = new Appearance();
        public Appearance RowAppearance { get; set; } = new Appearance();
        public Appearance RowAlternateAppearance { get; set; } = new Appearance();
        public Appearance RowSelectorAppearance { get; set; } = new Appearance();
        public Appearance SelectedCellAppearance { get; set; } = new Appearance();
        public Appearance SelectedRowAppearance { get; set; } = new Appearance();
        public Appearance TemplateAddRowAppearance { get; set; } = new Appearance();
        public CellDisplayStyle CellDisplayStyle { get; set; }
        public int CellPadding { get; set; }
        public int CellSpacing { get; set; }
        public ShowExpansionIndicator ExpansionIndicator { get; set; }
        public FilterOperatorDefaultValue FilterOperatorDefaultValue { get; set; }
        public FilterUIType FilterUIType { get; set; }
        public DefaultableBoolean GroupByColumnsHidden { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public DefaultableBoolean HotTracking { get; set; }
        public RowSelectorHeaderStyle RowSelectorHeaderStyle { get; set; }
        public int RowSelectorWidth { get; set; }
        public SummaryDisplayAreas SummaryDisplayArea { get; set; }
        public int DefaultRowHeight { get; set; }
        public int MinRowHeight { get; set; }
    }

    public class BandsCollection : IEnumerable<UltraGridBand>
    {
        readonly UltraGridLayout layout;
        readonly List<UltraGridBand> list = new List<UltraGridBand>();
        internal BandsCollection(UltraGridLayout layout) { this.layout = layout; }

        public int Count { get { return list.Count; } }
        public UltraGridBand this[int index] { get { return list[index]; } }
        public UltraGridBand this[string key] { get { return list.First(b => string.Equals(b.Key, key, StringComparison.OrdinalIgnoreCase)); } }
        public bool Exists(string key) { return list.Any(b => string.Equals(b.Key, key, StringComparison.OrdinalIgnoreCase)); }
        public void Add(UltraGridBand band) { band.Layout = layout; list.Add(band); }
        public IEnumerator<UltraGridBand> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
        internal void Clear() { list.Clear(); }
    }

    public class UltraGridBand
    {
        bool colHeadersVisible = true;
        bool hidden;

        public UltraGridBand(string key, int parentIndex)
        {
            Key = key;
            ParentIndex = parentIndex;
            Columns = new ColumnsCollection(this);
            Override = new UltraGridOverride(this);
            SortedColumns = new SortedColumnsCollection(this);
            ColumnFilters = new ColumnFiltersCollection(this);
        }

        public string Key { get; set; }
        internal int ParentIndex { get; private set; }
        public UltraGridLayout Layout { get; internal set; }
        public int Index { get { if (Layout == null) return 0; int i = 0; foreach (var b in Layout.Bands) { if (b == this) return i; i++; } return -1; } }
        public UltraGridBand ParentBand { get { return Layout == null || ParentIndex < 0 || ParentIndex >= Layout.Bands.Count ? null : Layout.Bands[ParentIndex]; } }
        public ColumnsCollection Columns { get; private set; }
        public UltraGridOverride Override { get; private set; }
        public SortedColumnsCollection SortedColumns { get; private set; }
        public ColumnFiltersCollection ColumnFilters { get; private set; }
        public bool GroupHeadersVisible { get; set; }
        public string Header { get; set; }
        public bool CardView { get; set; }
        public bool HeaderVisible { get; set; }
        public bool AutoPreviewEnabled { get; set; }

        public bool ColHeadersVisible
        {
            get { return colHeadersVisible; }
            set { colHeadersVisible = value; if (Grid != null && Index == 0) Grid.view.ColumnHeadersVisible = value; }
        }

        public bool Hidden
        {
            get { return hidden; }
            set { hidden = value; foreach (var c in Columns) c.Apply(); }
        }

        internal UltraGrid Grid { get { return Layout == null ? null : Layout.grid; } }
    }

    public class ColumnsCollection : IEnumerable<UltraGridColumn>
    {
        readonly UltraGridBand band;
        readonly List<UltraGridColumn> list = new List<UltraGridColumn>();
        internal ColumnsCollection(UltraGridBand band) { this.band = band; }

        public int Count { get { return list.Count; } }
        public UltraGridBand Band { get { return band; } }
        public UltraGridColumn this[int index] { get { return list[index]; } }
        public UltraGridColumn this[string key]
        {
            get
            {
                var c = Find(key);
                if (c == null) throw new ArgumentException("Column '" + key + "' does not exist in band '" + band.Key + "'.");
                return c;
            }
        }
        public UltraGridColumn this[object keyOrIndex]
        {
            get
            {
                if (keyOrIndex is int) return this[(int)keyOrIndex];
                var col = keyOrIndex as UltraGridColumn;
                if (col != null) return this[col.Key];
                return this[Convert.ToString(keyOrIndex)];
            }
        }
        internal UltraGridColumn Find(string key)
        {
            foreach (var c in list) if (string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase)) return c;
            return null;
        }
        public bool Exists(string key) { return Find(key) != null; }
        public int IndexOf(string key) { var c = Find(key); return c == null ? -1 : list.IndexOf(c); }
        public int IndexOf(UltraGridColumn column) { return list.IndexOf(column); }
        public bool Contains(UltraGridColumn column) { return list.Contains(column); }

        /// <summary>Adds an unbound column.</summary>
        public UltraGridColumn Add(string key) { return Add(key, key); }
        public UltraGridColumn Add(string key, string caption)
        {
            var c = Find(key);
            if (c != null) return c;
            c = new UltraGridColumn(key) { IsBound = false };
            c.Header.Caption = caption;
            Add(c);
            return c;
        }
        public UltraGridColumn Add() { return Add("Column" + list.Count); }

        internal void Add(UltraGridColumn column)
        {
            column.Band = band;
            if (column.Header.VisiblePosition < 0) column.Header.VisiblePosition = list.Count;
            list.Add(column);
            if (band.Grid != null) band.Grid.ColumnAdded(column);
        }

        public void AddRange(object[] columns)
        {
            foreach (var o in columns)
            {
                var c = o as UltraGridColumn;
                if (c != null && !list.Contains(c)) Add(c);
            }
        }

        public void Remove(UltraGridColumn column)
        {
            if (!list.Remove(column)) return;
            if (band.Grid != null) band.Grid.ColumnRemoved(column);
        }
        public void Remove(string key) { var c = Find(key); if (c != null) Remove(c); }
        public void ClearUnbound() { foreach (var c in list.Where(x => !x.IsBound).ToList()) Remove(c); }

        internal void Insert(int index, UltraGridColumn column) { column.Band = band; list.Insert(index, column); }
        internal List<UltraGridColumn> List { get { return list; } }

        public IEnumerator<UltraGridColumn> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }

    /// <summary>Sort order of a band; applied to the DataGridView (one sort column) or to the DataView (several).</summary>
    public class SortedColumnsCollection : IEnumerable<UltraGridColumn>
    {
        readonly UltraGridBand band;
        readonly List<UltraGridColumn> list = new List<UltraGridColumn>();
        internal SortedColumnsCollection(UltraGridBand band) { this.band = band; }

        public int Count { get { return list.Count; } }
        public UltraGridColumn this[int index] { get { return list[index]; } }
        public UltraGridColumn this[string key] { get { return list.First(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase)); } }

        public int Add(string key, bool descending) { return Add(band.Columns[key], descending, false); }
        public int Add(string key, bool descending, bool groupBy) { return Add(band.Columns[key], descending, groupBy); }
        public int Add(UltraGridColumn column, bool descending) { return Add(column, descending, false); }
        public int Add(UltraGridColumn column, bool descending, bool groupBy)
        {
            if (!list.Contains(column)) list.Add(column);
            column.SetSort(descending ? SortIndicator.Descending : SortIndicator.Ascending, false);
            column.IsGroupByColumn = groupBy;
            Apply();
            return list.IndexOf(column);
        }
        public void Remove(UltraGridColumn column) { list.Remove(column); column.SetSort(SortIndicator.None, false); Apply(); }
        public void Clear()
        {
            foreach (var c in list) c.SetSort(SortIndicator.None, false);
            list.Clear();
            Apply();
        }
        public void RefreshSort(bool regroup) { Apply(); }
        internal void ClearGroupBy() { foreach (var c in list) c.IsGroupByColumn = false; }

        internal void SetFromColumn(UltraGridColumn column)
        {
            if (column.SortIndicator == SortIndicator.None || column.SortIndicator == SortIndicator.Disabled) list.Remove(column);
            else if (!list.Contains(column)) list.Add(column);
            Apply();
        }

        void Apply() { if (band.Grid != null && band.Index == 0) band.Grid.ApplySort(); }

        public IEnumerator<UltraGridColumn> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }
}
