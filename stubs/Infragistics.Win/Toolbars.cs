// Stand-in for Infragistics.Win.UltraWinToolbars: UltraToolbarsManager and its tools rendered with WinForms
// ToolStrips (toolbars), a TabControl of ToolStrips (ribbon) and a MenuStrip (application menu, quick access tools).
// Tools are keyed; instance tools share the SharedProps of the root tool with the same key; clicks raise ToolClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
    public enum DockedPosition { Top, Bottom, Left, Right, Floating }
    public enum RibbonToolSize { Default, ImageOnly, Normal, Large }
    public enum ToolDisplayStyle { Default, ImageOnlyOnToolbars, TextOnlyInMenus, TextOnlyAlways, ImageAndText, DefaultForToolType }
    public enum StateButtonMenuDisplayStyle { Default, DisplayCheckmark, DisplayToolImage }
    public enum StateButtonToolbarDisplayStyle { Default, Button, Glyph }
    public enum RuntimeCustomizationOptions { None = 0, AllowCustomizeDialog = 1, AllowAltClickToolDragging = 2, AllowImageEditing = 4, AllowToolbarCustomization = 8, AllOptions = 15 }
    public enum GrabHandleStyle { Default, None, Hidden, Standard, Office2000, Office2003, VisualStudio2005 }
    public enum ToolbarStyle { Default, Office2000, OfficeXP, Office2003, VisualStudio2005, Office2007, Office2010, Office2013, WindowsVista }
    public enum LabelMenuDisplayStyle { Default, Standard, Header }
    public enum RibbonDisplayMode { Default, Normal, Minimized, TabsOnly }
    public enum QuickAccessToolbarLocation { AboveRibbon, BelowRibbon }

    public class ToolAppearances
    {
        public AppearanceBase Appearance { get; set; }
        public AppearanceBase HotTrackAppearance { get; set; }
        public AppearanceBase PressedAppearance { get; set; }
        public AppearanceBase DisabledAppearance { get; set; }
    }

    /// <summary>Properties shared by all instances of a tool key; changes update the rendered items.</summary>
    public class SharedProps
    {
        internal event EventHandler Changed;
        void Notify() { var h = Changed; if (h != null) h(this, EventArgs.Empty); }
        string caption, toolTipText; bool enabled = true, visible = true;
        public string Caption { get { return caption; } set { caption = value; Notify(); } }
        public string ToolTipText { get { return toolTipText; } set { toolTipText = value; Notify(); } }
        public string ToolTipTitle { get; set; }
        public string ToolTipTextFormatted { get; set; }
        public string StatusText { get; set; }
        public string Category { get; set; }
        public string CustomizerCaption { get; set; }
        public bool Enabled { get { return enabled; } set { enabled = value; Notify(); } }
        public bool Visible { get { return visible; } set { visible = value; Notify(); } }
        public ToolDisplayStyle DisplayStyle { get; set; }
        public Shortcut Shortcut { get; set; }
        public bool Spring { get; set; }
        public int Width { get; set; }
        public int MergeOrder { get; set; }
        public ToolAppearances AppearancesSmall { get; } = new ToolAppearances();
        public ToolAppearances AppearancesLarge { get; } = new ToolAppearances();
        public object Tag { get; set; }
        public void Refresh() { Notify(); }
        internal Image SmallImage { get { return AppearancesSmall.Appearance == null ? null : AppearancesSmall.Appearance.GetImage(); } }
        internal Image LargeImage { get { return AppearancesLarge.Appearance == null ? SmallImage : AppearancesLarge.Appearance.GetImage() ?? SmallImage; } }
    }

    public class InstanceProps
    {
        public string Caption { get; set; }
        public bool IsFirstInGroup { get; set; }
        public int MinWidth { get; set; }
        public int Width { get; set; }
        public RibbonToolSize MinimumSizeOnRibbon { get; set; }
        public RibbonToolSize PreferredSizeOnRibbon { get; set; }
        public RibbonToolSize MaximumSizeOnRibbon { get; set; }
        public DefaultableBoolean Visible { get; set; }
        public ToolDisplayStyle DisplayStyle { get; set; }
        public ToolAppearances AppearancesSmall { get; } = new ToolAppearances();
    }

    public abstract class ToolBase : KeyedSubObjectBase
    {
        readonly SharedProps sharedPropsInternal = new SharedProps();
        protected ToolBase(string key) { Key = key; }
        public SharedProps SharedPropsInternal { get { return sharedPropsInternal; } }
        public SharedProps SharedProps { get { var r = Root; return r != null && r != this ? r.SharedPropsInternal : sharedPropsInternal; } }
        public InstanceProps InstanceProps { get; } = new InstanceProps();
        public UltraToolbarsManager ToolbarsManager { get; internal set; }
        public ToolsCollectionBase ParentCollection { get; internal set; }
        public bool IsRootTool { get { return ParentCollection is RootToolsCollection; } }
        /// <summary>The root tool of this key in the manager (itself for root tools).</summary>
        public ToolBase Root
        {
            get
            {
                if (IsRootTool || ToolbarsManager == null) return this;
                int i = ToolbarsManager.Tools.IndexOf(Key);
                return i < 0 ? this : ToolbarsManager.Tools[i];
            }
        }
        public string CaptionResolved { get { return InstanceProps.Caption ?? SharedProps.Caption ?? Key; } }
        public bool VisibleResolved { get { return SharedProps.Visible && InstanceProps.Visible != DefaultableBoolean.False; } }
        public virtual ToolBase Clone() { var t = (ToolBase)Activator.CreateInstance(GetType(), Key); return t; }

        internal virtual ToolStripItem CreateItem(bool inMenu, RibbonToolSize size)
        {
            ToolStripItem item = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            item.Click += (s, e) => OnItemClick(item);
            return item;
        }
        internal virtual void UpdateItem(ToolStripItem item, bool inMenu, RibbonToolSize size)
        {
            var sp = SharedProps;
            var style = sp.DisplayStyle;
            bool large = size == RibbonToolSize.Large;
            Image img = large ? sp.LargeImage : sp.SmallImage;
            item.Text = CaptionResolved;
            item.Image = img;
            item.ToolTipText = sp.ToolTipText ?? sp.ToolTipTextFormatted;
            item.Enabled = sp.Enabled;
            item.Visible = VisibleResolved;
            if (!inMenu)
            {
                item.DisplayStyle = img == null || style == ToolDisplayStyle.TextOnlyAlways ? ToolStripItemDisplayStyle.Text
                    : style == ToolDisplayStyle.ImageOnlyOnToolbars || size == RibbonToolSize.ImageOnly ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
                item.TextImageRelation = large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
                if (large) item.ImageScaling = ToolStripItemImageScaling.None;
            }
            var mi = item as ToolStripMenuItem;
            if (mi != null && sp.Shortcut != Shortcut.None) { try { mi.ShortcutKeys = (Keys)sp.Shortcut; } catch { } }
        }
        internal virtual void OnItemClick(ToolStripItem item) { if (ToolbarsManager != null) ToolbarsManager.RaiseToolClick(this, null); }
        public override string ToString() { return Key; }
    }

    public class ButtonTool : ToolBase { public ButtonTool(string key) : base(key) { } }

    public class LabelTool : ToolBase
    {
        public LabelTool(string key) : base(key) { }
        internal override ToolStripItem CreateItem(bool inMenu, RibbonToolSize size) { return new ToolStripLabel(); }
    }

    public class StateButtonTool : ButtonTool
    {
        bool isChecked;
        public StateButtonTool(string key) : base(key) { }
        public StateButtonTool(string key, string optionSetKey) : base(key) { OptionSetKey = optionSetKey; }
        public string OptionSetKey { get; set; }
        public StateButtonMenuDisplayStyle MenuDisplayStyle { get; set; }
        public StateButtonToolbarDisplayStyle ToolbarDisplayStyle { get; set; }
        StateButtonTool RootState { get { return Root as StateButtonTool ?? this; } }
        public bool Checked
        {
            get { return RootState.isChecked; }
            set { if (RootState.isChecked == value) return; InitializeChecked(value); if (ToolbarsManager != null) ToolbarsManager.RaiseToolClick(this, null); }
        }
        /// <summary>Sets the state without raising ToolClick.</summary>
        public void InitializeChecked(bool value)
        {
            var r = RootState;
            r.isChecked = value;
            if (ToolbarsManager != null)
            {
                if (value && !string.IsNullOrEmpty(OptionSetKey))
                    foreach (ToolBase t in ToolbarsManager.Tools)
                    {
                        var sb = t as StateButtonTool;
                        if (sb != null && sb != r && sb.OptionSetKey == OptionSetKey) sb.isChecked = false;
                    }
                ToolbarsManager.RefreshTool(Key);
            }
        }
        internal override void UpdateItem(ToolStripItem item, bool inMenu, RibbonToolSize size)
        {
            base.UpdateItem(item, inMenu, size);
            var b = item as ToolStripButton; if (b != null) b.Checked = Checked;
            var m = item as ToolStripMenuItem; if (m != null) m.Checked = Checked;
        }
        internal override void OnItemClick(ToolStripItem item)
        {
            if (!string.IsNullOrEmpty(OptionSetKey) && Checked) { if (ToolbarsManager != null) ToolbarsManager.RaiseToolClick(this, null); return; }
            Checked = !Checked;
        }
    }

    public class ToolEventArgs : EventArgs
    {
        public ToolEventArgs(ToolBase tool) { Tool = tool; }
        public ToolBase Tool { get; private set; }
    }
    public delegate void ToolEventHandler(object sender, ToolEventArgs e);

    public class ComboBoxTool : ToolBase
    {
        ValueList valueList = new ValueList();
        object value;
        public ComboBoxTool(string key) : base(key) { }
        public ValueList ValueList { get { return (Root as ComboBoxTool ?? this).valueList; } set { (Root as ComboBoxTool ?? this).valueList = value ?? new ValueList(); } }
        public event ToolEventHandler ToolValueChanged;
        public string Text { get { return Value == null ? "" : (ValueList.FindByDataValue(Value) != null ? ValueList.FindByDataValue(Value).DisplayText : Value.ToString()); } set { Value = value; } }
        public bool LimitToList { get; set; }
        public DropDownStyle DropDownStyle { get; set; }
        public object Value
        {
            get { return (Root as ComboBoxTool ?? this).value; }
            set
            {
                var r = Root as ComboBoxTool ?? this;
                if (Equals(r.value, value)) return;
                r.value = value;
                if (ToolbarsManager != null) ToolbarsManager.RefreshTool(Key);
                RaiseValueChanged();
            }
        }
        internal void RaiseValueChanged()
        {
            var h = ToolValueChanged; if (h != null) h(this, new ToolEventArgs(this));
            var r = Root as ComboBoxTool; if (r != null && r != this) { var rh = r.ToolValueChanged; if (rh != null) rh(r, new ToolEventArgs(r)); }
            if (ToolbarsManager != null) ToolbarsManager.RaiseToolValueChanged(this);
        }
        public int SelectedIndex
        {
            get { var i = ValueList.FindByDataValue(Value); return i == null ? -1 : ValueList.ValueListItems.IndexOf(i); }
            set { Value = value < 0 || value >= ValueList.ValueListItems.Count ? null : ValueList.ValueListItems[value].DataValue; }
        }
        public ValueListItem SelectedItem { get { int i = SelectedIndex; return i < 0 ? null : ValueList.ValueListItems[i]; } set { Value = value == null ? null : value.DataValue; } }
        internal override ToolStripItem CreateItem(bool inMenu, RibbonToolSize size)
        {
            var cb = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            bool updating = false;
            cb.SelectedIndexChanged += (s, e) =>
            {
                if (updating || cb.Tag as string == "updating") return;
                var it = cb.SelectedItem as ValueListItem;
                Value = it == null ? null : it.DataValue;
            };
            return cb;
        }
        internal override void UpdateItem(ToolStripItem item, bool inMenu, RibbonToolSize size)
        {
            var cb = (ToolStripComboBox)item;
            cb.ToolTipText = SharedProps.ToolTipText;
            cb.Enabled = SharedProps.Enabled; cb.Visible = VisibleResolved;
            if (SharedProps.Width > 0) cb.Width = SharedProps.Width; else if (InstanceProps.Width > 0) cb.Width = InstanceProps.Width;
            cb.Tag = "updating";
            cb.Items.Clear();
            foreach (ValueListItem i in ValueList.ValueListItems) cb.Items.Add(i);
            cb.SelectedIndex = SelectedIndex;
            cb.Tag = null;
        }
    }

    public class ControlContainerTool : ToolBase
    {
        public ControlContainerTool(string key) : base(key) { }
        public string ControlName { get; set; }
        Control control;
        public Control Control
        {
            get
            {
                var r = Root as ControlContainerTool;
                if (r != null && r != this) return r.Control;
                if (control == null && ControlName != null && ToolbarsManager != null && ToolbarsManager.DockWithinContainer != null)
                {
                    var found = ToolbarsManager.DockWithinContainer.Controls.Find(ControlName, true);
                    if (found.Length > 0) control = found[0];
                }
                return control;
            }
            set { control = value; }
        }
        internal override ToolStripItem CreateItem(bool inMenu, RibbonToolSize size)
        {
            var c = Control;
            if (c == null) return new ToolStripLabel();
            return new ToolStripControlHost(c);
        }
        internal override void UpdateItem(ToolStripItem item, bool inMenu, RibbonToolSize size) { item.Visible = VisibleResolved; item.Enabled = SharedProps.Enabled; }
    }

    public class PopupMenuTool : ToolBase
    {
        public PopupMenuTool(string key) : base(key) { tools = new ToolsCollection(this); }
        readonly ToolsCollection tools;
        public ToolsCollection Tools { get { var r = Root as PopupMenuTool; return r != null && r != this && r.tools.Count > 0 && tools.Count == 0 ? r.tools : tools; } }
        public ToolsCollection NonInheritedTools { get { return tools; } }
        public ToolsCollection ToolsResolved { get { return Tools; } }
        public PopupMenuSettings Settings { get; } = new PopupMenuSettings();
        internal override ToolStripItem CreateItem(bool inMenu, RibbonToolSize size)
        {
            ToolStripDropDownItem item = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            item.DropDownOpening += (s, e) => { if (ToolbarsManager != null) ToolbarsManager.FillMenu(item.DropDownItems, Tools); };
            item.DropDownItems.Add(new ToolStripMenuItem("..."));
            return item;
        }
    }
    public class PopupMenuSettings { public AppearanceBase Appearance { get; set; } }

    public class PopupGalleryTool : PopupMenuTool
    {
        public PopupGalleryTool(string key) : base(key) { }
        public bool ShowPreviewInRibbon { get; set; }
    }

    public class PopupControlContainerTool : ToolBase
    {
        public PopupControlContainerTool(string key) : base(key) { }
        public Control Control { get; set; }
        internal override ToolStripItem CreateItem(bool inMenu, RibbonToolSize size)
        {
            ToolStripDropDownItem item = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            var r = Root as PopupControlContainerTool ?? this;
            if (r.Control != null) item.DropDown = new ToolStripDropDown { Items = { new ToolStripControlHost(r.Control) } };
            return item;
        }
    }

    public class ListToolItem : KeyedSubObjectBase
    {
        public ListToolItem() { }
        public ListToolItem(string key) { Key = key; }
        public ListToolItem(string key, string text) { Key = key; Text = text; }
        public string Text { get; set; }
        public bool Checked { get; set; }
        public object Value { get; set; }
        public AppearanceBase Appearance { get; set; }
    }
    public class ListToolItemsCollection : SubObjectsCollection<ListToolItem>
    {
        public ListToolItem Add(string key, string text) { var i = new ListToolItem(key, text); base.Add(i); return i; }
        public ListToolItem Add(string key, string text, bool isChecked) { var i = new ListToolItem(key, text) { Checked = isChecked }; base.Add(i); return i; }
        public new void Add(ListToolItem item) { base.Add(item); }
    }

    /// <summary>List of items shown as menu entries; a click raises ToolClick with ListToolItem.</summary>
    public class ListTool : ToolBase
    {
        public ListTool(string key) : base(key) { }
        readonly ListToolItemsCollection items = new ListToolItemsCollection();
        public ListToolItemsCollection ListToolItemsInternal { get { return items; } }
        public ListToolItemsCollection ListToolItems { get { return (Root as ListTool ?? this).items; } }
        public bool DisplayCheckmark { get; set; } = true;
        public int SelectedItemIndex { get; set; } = -1;
        internal override ToolStripItem CreateItem(bool inMenu, RibbonToolSize size)
        {
            ToolStripDropDownItem item = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            item.DropDownOpening += (s, e) =>
            {
                item.DropDownItems.Clear();
                foreach (ListToolItem li in ListToolItems)
                {
                    var l = li;
                    var mi = new ToolStripMenuItem(l.Text ?? l.Key) { Checked = DisplayCheckmark && l.Checked };
                    mi.Click += (a, b) => { SelectedItemIndex = ListToolItems.IndexOf(l); if (ToolbarsManager != null) ToolbarsManager.RaiseToolClick(this, l); };
                    item.DropDownItems.Add(mi);
                }
            };
            item.DropDownItems.Add(new ToolStripMenuItem("..."));
            return item;
        }
    }

    public class FontListTool : ComboBoxTool
    {
        public FontListTool(string key) : base(key) { try { foreach (var f in FontFamily.Families) ValueList.ValueListItems.Add(f.Name, f.Name); } catch { } }
    }

    public class TextBoxTool : ToolBase
    {
        public TextBoxTool(string key) : base(key) { }
        string text;
        public string Text { get { return (Root as TextBoxTool ?? this).text; } set { (Root as TextBoxTool ?? this).text = value; if (ToolbarsManager != null) ToolbarsManager.RefreshTool(Key); } }
        internal override ToolStripItem CreateItem(bool inMenu, RibbonToolSize size) { var t = new ToolStripTextBox(); t.TextChanged += (s, e) => { (Root as TextBoxTool ?? this).text = t.Text; }; return t; }
        internal override void UpdateItem(ToolStripItem item, bool inMenu, RibbonToolSize size) { if (item.Text != (Text ?? "")) item.Text = Text ?? ""; item.Enabled = SharedProps.Enabled; item.Visible = VisibleResolved; }
    }

    // ---------- collections ----------
    public abstract class ToolsCollectionBase : SubObjectsCollection<ToolBase>
    {
        internal UltraToolbarsManager Manager;
        protected override void OnAdded(ToolBase item) { item.ParentCollection = this; if (Manager != null) item.ToolbarsManager = Manager; }
        public void AddRange(ToolBase[] tools) { base.AddRange(tools); }
        public new void Remove(ToolBase tool) { base.Remove(tool); }
        public void Remove(string key) { int i = IndexOf(key); if (i >= 0) RemoveAt(i); }
        internal void SetManager(UltraToolbarsManager m) { Manager = m; foreach (ToolBase t in this) { t.ToolbarsManager = m; var p = t as PopupMenuTool; if (p != null) p.NonInheritedTools.SetManager(m); } }
    }

    public class RootToolsCollection : ToolsCollectionBase
    {
        public new int Add(ToolBase tool) { return base.Add(tool); }
    }

    public class ToolsCollection : ToolsCollectionBase
    {
        public ToolsCollection() { }
        public ToolsCollection(object owner) { Owner = owner; }
        public object Owner { get; private set; }
        /// <summary>Adds an instance of the root tool with this key.</summary>
        public ToolBase AddTool(string key)
        {
            ToolBase t = null;
            if (Manager != null) { int i = Manager.Tools.IndexOf(key); if (i >= 0) t = Manager.Tools[i].Clone(); }
            if (t == null) t = new ButtonTool(key);
            base.Add(t);
            if (Manager != null) Manager.Rebuild();
            return t;
        }
        public void AddToolRange(string[] keys) { foreach (var k in keys) AddTool(k); }
        public void InsertTool(int index, string key) { AddTool(key); }
    }

    public class ToolbarSettings
    {
        public DefaultableBoolean AllowCustomize { get; set; }
        public DefaultableBoolean AllowFloating { get; set; }
        public DefaultableBoolean AllowHiding { get; set; }
        public DefaultableBoolean AllowDockBottom { get; set; }
        public DefaultableBoolean AllowDockTop { get; set; }
        public DefaultableBoolean AllowDockLeft { get; set; }
        public DefaultableBoolean AllowDockRight { get; set; }
        public GrabHandleStyle GrabHandleStyle { get; set; }
        public int PaddingBottom { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public int PaddingTop { get; set; }
        public int ToolSpacing { get; set; }
        public AppearanceBase Appearance { get; set; }
        public AppearanceBase DockedAppearance { get; set; }
        public LabelMenuDisplayStyle LabelDisplayStyle { get; set; }
        public DefaultableBoolean UseLargeImages { get; set; }
    }

    public abstract class UltraToolbarBase : KeyedSubObjectBase
    {
        protected UltraToolbarBase() { tools = new ToolsCollection(this); }
        readonly ToolsCollection tools;
        public ToolsCollection Tools { get { return tools; } }
        public ToolsCollection NonInheritedTools { get { return tools; } }
        public ToolbarSettings Settings { get; } = new ToolbarSettings();
    }

    public class UltraToolbar : UltraToolbarBase
    {
        bool visible = true;
        public UltraToolbar(string key) { Key = key; }
        public string Text { get; set; }
        public DockedPosition DockedPosition { get; set; }
        public int DockedColumn { get; set; }
        public int DockedRow { get; set; }
        public Point FloatingLocation { get; set; }
        public Size FloatingSize { get; set; }
        public bool IsMainMenuBar { get; set; }
        public bool ShowInToolbarList { get; set; } = true;
        internal UltraToolbarsManager Manager;
        public bool Visible { get { return visible; } set { visible = value; if (Manager != null) Manager.Rebuild(); } }
    }

    public class UltraToolbarsCollection : SubObjectsCollection<UltraToolbar>
    {
        internal UltraToolbarsManager Manager;
        protected override void OnAdded(UltraToolbar item) { item.Manager = Manager; item.Tools.SetManager(Manager); }
        public UltraToolbar Add(string key) { var t = new UltraToolbar(key); base.Add(t); return t; }
        public void AddToolbar(string key) { Add(key); }
    }

    public class RibbonGroup : KeyedSubObjectBase
    {
        public RibbonGroup(string key) { Key = key; Tools = new ToolsCollection(this); }
        public RibbonGroup(string key, string caption) : this(key) { Caption = caption; }
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public ToolsCollection Tools { get; private set; }
        public RibbonGroupSettings Settings { get; } = new RibbonGroupSettings();
    }
    public class RibbonGroupSettings { public AppearanceBase Appearance { get; set; } public DefaultableBoolean CanCollapse { get; set; } }

    public class RibbonGroupsCollection : SubObjectsCollection<RibbonGroup>
    {
        internal UltraToolbarsManager Manager;
        protected override void OnAdded(RibbonGroup item) { item.Tools.SetManager(Manager); }
        public RibbonGroup Add(string key) { var g = new RibbonGroup(key); base.Add(g); return g; }
        public RibbonGroup Add(string key, string caption) { var g = new RibbonGroup(key, caption); base.Add(g); return g; }
    }

    public class RibbonTab : KeyedSubObjectBase
    {
        public RibbonTab(string key) { Key = key; Groups = new RibbonGroupsCollection(); }
        public RibbonTab(string key, string caption) : this(key) { Caption = caption; }
        public string Caption { get; set; }
        bool visible = true;
        internal UltraToolbarsManager Manager;
        public bool Visible { get { return visible; } set { visible = value; if (Manager != null) Manager.Rebuild(); } }
        public RibbonGroupsCollection Groups { get; private set; }
    }

    public class RibbonTabsCollection : SubObjectsCollection<RibbonTab>
    {
        internal UltraToolbarsManager Manager;
        protected override void OnAdded(RibbonTab item) { item.Manager = Manager; item.Groups.Manager = Manager; foreach (RibbonGroup g in item.Groups) g.Tools.SetManager(Manager); }
        public RibbonTab Add(string key) { var t = new RibbonTab(key); base.Add(t); return t; }
    }

    public class ApplicationMenuArea : UltraToolbarBase { }
    public class ApplicationMenu
    {
        public ApplicationMenuArea ToolAreaLeft { get; } = new ApplicationMenuArea();
        public ApplicationMenuArea ToolAreaRight { get; } = new ApplicationMenuArea();
        public ApplicationMenuArea FooterToolbar { get; } = new ApplicationMenuArea();
        public AppearanceBase Appearance { get; set; }
    }
    public class QuickAccessToolbar : UltraToolbarBase
    {
        public QuickAccessToolbarLocation Location { get; set; }
        public bool Visible { get; set; } = true;
    }
    public class TabItemToolbar : UltraToolbarBase { }

    public class Ribbon
    {
        readonly UltraToolbarsManager manager;
        bool visible;
        internal Ribbon(UltraToolbarsManager m)
        {
            manager = m;
            Tabs = new RibbonTabsCollection { Manager = m };
        }
        public RibbonTabsCollection Tabs { get; private set; }
        public RibbonTabsCollection NonInheritedRibbonTabs { get { return Tabs; } }
        public ApplicationMenu ApplicationMenu { get; } = new ApplicationMenu();
        public QuickAccessToolbar QuickAccessToolbar { get; } = new QuickAccessToolbar();
        public TabItemToolbar TabItemToolbar { get; } = new TabItemToolbar();
        public Image ApplicationMenuButtonImage { get; set; }
        public RibbonDisplayMode DisplayMode { get; set; }
        public string Caption { get; set; }
        public bool Visible { get { return visible; } set { visible = value; manager.Rebuild(); } }
        public RibbonTab SelectedTab { get; set; }
        internal IEnumerable<ToolsCollection> AllToolCollections()
        {
            yield return ApplicationMenu.ToolAreaLeft.Tools; yield return ApplicationMenu.ToolAreaRight.Tools; yield return ApplicationMenu.FooterToolbar.Tools;
            yield return QuickAccessToolbar.Tools; yield return TabItemToolbar.Tools;
            foreach (RibbonTab t in Tabs) foreach (RibbonGroup g in t.Groups) yield return g.Tools;
        }
    }

    public class ToolClickEventArgs : EventArgs
    {
        public ToolClickEventArgs(ToolBase tool, ListToolItem listToolItem) { Tool = tool; ListToolItem = listToolItem; }
        public ToolBase Tool { get; private set; }
        public ListToolItem ListToolItem { get; private set; }
    }
    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

    public class BeforeToolbarListDropdownEventArgs : CancelEventArgs
    {
        public BeforeToolbarListDropdownEventArgs(ToolBase tool) { Tool = tool; }
        public ToolBase Tool { get; private set; }
        public bool ShowQuickAccessToolbarAddRemoveMenuItem { get; set; } = true;
        public bool ShowToolbarList { get; set; } = true;
    }
    public delegate void BeforeToolbarListDropdownEventHandler(object sender, BeforeToolbarListDropdownEventArgs e);

    /// <summary>Dock area of a container: holds the rendered toolbars of its side.</summary>
    public class UltraToolbarsDockArea : Panel
    {
        DockedPosition position;
        UltraToolbarsManager manager;
        public UltraToolbarsDockArea() { AutoSize = true; AutoSizeMode = AutoSizeMode.GrowAndShrink; }
        public DockedPosition DockedPosition
        {
            get { return position; }
            set { position = value; Dock = value == DockedPosition.Left ? DockStyle.Left : value == DockedPosition.Right ? DockStyle.Right : value == DockedPosition.Bottom ? DockStyle.Bottom : DockStyle.Top; }
        }
        public UltraToolbarsManager ToolbarsManager { get { return manager; } set { manager = value; if (value != null) value.RegisterDockArea(this); } }
        public int InitialResizeAreaExtent { get; set; }
        public bool UseAppStyling { get; set; } = true;
    }

    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        readonly RootToolsCollection tools = new RootToolsCollection();
        readonly UltraToolbarsCollection toolbars = new UltraToolbarsCollection();
        readonly List<UltraToolbarsDockArea> dockAreas = new List<UltraToolbarsDockArea>();
        readonly List<KeyValuePair<ToolStripItem, ToolBase>> items = new List<KeyValuePair<ToolStripItem, ToolBase>>();
        readonly List<Control> built = new List<Control>();
        Ribbon ribbon;
        int updateLevel;
        bool initializing;
        Control container;

        public UltraToolbarsManager() { tools.Manager = this; toolbars.Manager = this; ribbon = new Ribbon(this); tools.CollectionChanged += (s, e) => HookShared(); }
        public UltraToolbarsManager(IContainer container) : this() { if (container != null) container.Add(this); }

        public RootToolsCollection Tools { get { return tools; } }
        public UltraToolbarsCollection Toolbars { get { return toolbars; } }
        public Ribbon Ribbon { get { return ribbon; } }
        public ToolbarSettings ToolbarSettings { get; } = new ToolbarSettings();
        public Control DockWithinContainer { get { return container; } set { container = value; if (container != null && !initializing) { container.HandleCreated -= ContainerHandleCreated; container.HandleCreated += ContainerHandleCreated; Rebuild(); } } }
        public Type DockWithinContainerBaseType { get; set; }
        public int DesignerFlags { get; set; }
        public bool Enabled { get; set; } = true;
        public Size ImageSizeSmall { get; set; } = new Size(16, 16);
        public Size ImageSizeLarge { get; set; } = new Size(32, 32);
        public bool IsGlassSupported { get; set; }
        public bool LockToolbars { get; set; }
        public RuntimeCustomizationOptions RuntimeCustomizationOptions { get; set; }
        public string SettingsKey { get; set; }
        public int ShowFullMenusDelay { get; set; }
        public bool ShowQuickCustomizeButton { get; set; }
        public bool ShowShortcutsInToolTips { get; set; }
        public bool ShowToolTips { get; set; } = true;
        public ToolbarStyle Style { get; set; }
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool IsUpdating { get { return updateLevel > 0; } }
        public object ImageListSmall { get; set; }
        public object ImageListLarge { get; set; }
        public AppearanceBase Appearance { get; set; }

        public event ToolClickEventHandler ToolClick;
        public event ToolEventHandler ToolValueChanged;
        public event BeforeToolbarListDropdownEventHandler BeforeToolbarListDropdown;

        internal void RaiseToolClick(ToolBase tool, ListToolItem item)
        {
            if (!Enabled) return;
            var h = ToolClick; if (h != null) h(this, new ToolClickEventArgs(tool, item));
        }
        internal void RaiseToolValueChanged(ToolBase tool) { var h = ToolValueChanged; if (h != null) h(this, new ToolEventArgs(tool)); }

        public void BeginUpdate() { updateLevel++; }
        public void EndUpdate() { if (updateLevel > 0) updateLevel--; if (updateLevel == 0) Rebuild(); }
        public void BeginInit() { initializing = true; }
        public void EndInit()
        {
            initializing = false;
            foreach (var c in ribbon.AllToolCollections()) c.SetManager(this);
            foreach (UltraToolbar t in toolbars) t.Tools.SetManager(this);
            ribbon.Tabs.Manager = this;
            foreach (RibbonTab t in ribbon.Tabs) { t.Manager = this; t.Groups.Manager = this; }
            if (container != null) { container.HandleCreated -= ContainerHandleCreated; container.HandleCreated += ContainerHandleCreated; }
            HookShared();
            Rebuild();
        }
        void ContainerHandleCreated(object sender, EventArgs e) { Rebuild(); }

        readonly HashSet<SharedProps> hooked = new HashSet<SharedProps>();
        void HookShared()
        {
            tools.SetManager(this);
            foreach (ToolBase t in tools)
            {
                var tool = t;
                if (hooked.Add(t.SharedPropsInternal)) t.SharedPropsInternal.Changed += (s, e) => RefreshTool(tool.Key);
            }
        }

        internal void RegisterDockArea(UltraToolbarsDockArea area) { if (!dockAreas.Contains(area)) dockAreas.Add(area); if (!initializing) Rebuild(); }

        /// <summary>Brings the rendered items of a key up to date (caption, image, enabled, visible, checked).</summary>
        public void RefreshTool(string key)
        {
            foreach (var p in items)
                if (p.Value.Key == key && !p.Key.IsDisposed)
                    p.Value.UpdateItem(p.Key, p.Key.Owner is ToolStripDropDown, SizeOf(p.Value));
        }
        static RibbonToolSize SizeOf(ToolBase t) { return t.InstanceProps.PreferredSizeOnRibbon != RibbonToolSize.Default ? t.InstanceProps.PreferredSizeOnRibbon : t.InstanceProps.MinimumSizeOnRibbon; }

        ToolStripItem Make(ToolBase t, bool inMenu, RibbonToolSize size)
        {
            var item = t.CreateItem(inMenu, size);
            t.UpdateItem(item, inMenu, size);
            items.Add(new KeyValuePair<ToolStripItem, ToolBase>(item, t));
            return item;
        }

        internal void FillMenu(ToolStripItemCollection target, ToolsCollection source)
        {
            target.Clear();
            foreach (ToolBase t in source)
            {
                t.ToolbarsManager = this;
                if (t.InstanceProps.IsFirstInGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(Make(t, true, RibbonToolSize.Normal));
            }
        }

        ToolStrip MakeStrip(IEnumerable<ToolBase> source, bool ribbonStyle)
        {
            var strip = new ToolStrip { GripStyle = LockToolbars || ToolbarSettings.GrabHandleStyle == GrabHandleStyle.None || ToolbarSettings.GrabHandleStyle == GrabHandleStyle.Hidden ? ToolStripGripStyle.Hidden : ToolStripGripStyle.Visible, ShowItemToolTips = ShowToolTips };
            if (ribbonStyle) strip.ImageScalingSize = ImageSizeLarge;
            foreach (ToolBase t in source)
            {
                t.ToolbarsManager = this;
                if (t.InstanceProps.IsFirstInGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                strip.Items.Add(Make(t, false, ribbonStyle ? SizeOf(t) : RibbonToolSize.Normal));
            }
            return strip;
        }

        /// <summary>Builds the WinForms strips from toolbars and ribbon into the dock areas (or the container).</summary>
        public void Rebuild()
        {
            if (initializing || updateLevel > 0 || container == null) return;
            foreach (var c in built) { if (c.Parent != null) c.Parent.Controls.Remove(c); c.Dispose(); }
            built.Clear(); items.Clear();

            var ordered = new List<Control>();
            if (ribbon.Visible)
            {
                var menu = new MenuStrip { Dock = DockStyle.Top };
                var app = new ToolStripMenuItem(ribbon.ApplicationMenuButtonImage == null ? (ribbon.Caption ?? "Datei") : "") { Image = ribbon.ApplicationMenuButtonImage };
                AddMenuTools(app.DropDownItems, ribbon.ApplicationMenu.ToolAreaLeft.Tools);
                if (ribbon.ApplicationMenu.ToolAreaRight.Tools.Count > 0) { app.DropDownItems.Add(new ToolStripSeparator()); AddMenuTools(app.DropDownItems, ribbon.ApplicationMenu.ToolAreaRight.Tools); }
                if (ribbon.ApplicationMenu.FooterToolbar.Tools.Count > 0) { app.DropDownItems.Add(new ToolStripSeparator()); AddMenuTools(app.DropDownItems, ribbon.ApplicationMenu.FooterToolbar.Tools); }
                menu.Items.Add(app);
                foreach (ToolBase t in ribbon.QuickAccessToolbar.Tools) { t.ToolbarsManager = this; menu.Items.Add(Make(t, false, RibbonToolSize.ImageOnly)); }
                foreach (ToolBase t in ribbon.TabItemToolbar.Tools) { t.ToolbarsManager = this; var it = Make(t, false, RibbonToolSize.Normal); it.Alignment = ToolStripItemAlignment.Right; menu.Items.Add(it); }

                var tabs = new TabControl { Dock = DockStyle.Top, Height = 100 };
                foreach (RibbonTab rt in ribbon.Tabs)
                {
                    if (!rt.Visible) continue;
                    var page = new TabPage(rt.Caption ?? rt.Key) { Tag = rt };
                    var list = new List<ToolBase>();
                    var strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, ImageScalingSize = ImageSizeLarge, ShowItemToolTips = ShowToolTips };
                    foreach (RibbonGroup g in rt.Groups)
                    {
                        if (!g.Visible) continue;
                        if (strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                        foreach (ToolBase t in g.Tools)
                        {
                            t.ToolbarsManager = this;
                            var it = Make(t, false, SizeOf(t) == RibbonToolSize.Default ? RibbonToolSize.Large : SizeOf(t));
                            if (string.IsNullOrEmpty(g.Caption) == false && it.ToolTipText == null) it.ToolTipText = g.Caption;
                            strip.Items.Add(it);
                        }
                    }
                    page.Controls.Add(strip);
                    tabs.TabPages.Add(page);
                }
                ordered.Add(menu); ordered.Add(tabs);
            }
            foreach (UltraToolbar tb in toolbars)
            {
                if (!tb.Visible) continue;
                var strip = MakeStrip(tb.Tools.Cast<ToolBase>(), false);
                strip.Tag = tb; strip.Text = tb.Text;
                ordered.Add(strip);
            }
            foreach (var c in ordered)
            {
                var tb = c.Tag as UltraToolbar;
                DockedPosition pos = tb != null ? tb.DockedPosition : DockedPosition.Top;
                var area = dockAreas.FirstOrDefault(a => a.DockedPosition == pos && !a.IsDisposed);
                if (c is ToolStrip && (pos == DockedPosition.Left || pos == DockedPosition.Right)) { ((ToolStrip)c).LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow; c.Dock = pos == DockedPosition.Left ? DockStyle.Left : DockStyle.Right; }
                else c.Dock = pos == DockedPosition.Bottom ? DockStyle.Bottom : DockStyle.Top;
                Control host = area ?? container;
                host.Controls.Add(c);
                if (pos == DockedPosition.Top || pos == DockedPosition.Left) c.BringToFront();
                built.Add(c);
            }
            foreach (var a in dockAreas) { if (a.IsDisposed) continue; a.PerformLayout(); }
        }

        void AddMenuTools(ToolStripItemCollection target, ToolsCollection source)
        {
            foreach (ToolBase t in source)
            {
                t.ToolbarsManager = this;
                if (t.InstanceProps.IsFirstInGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(Make(t, true, RibbonToolSize.Normal));
            }
        }

        // ---------- persistence of user customisation: toolbar visibility, state buttons, quick access tools ----------
        public void SaveAsXml(string fileName) { SaveAsXml(fileName, true); }
        public void SaveAsXml(string fileName, bool saveUserCustomizations) { using (var fs = File.Create(fileName)) SaveAsXml(fs, saveUserCustomizations); }
        public void SaveAsXml(Stream stream) { SaveAsXml(stream, true); }
        public void SaveAsXml(Stream stream, bool saveUserCustomizations)
        {
            var w = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, CloseOutput = false });
            w.WriteStartElement("ToolbarsManager");
            w.WriteStartElement("QuickAccessToolbar"); w.WriteAttributeString("Location", ribbon.QuickAccessToolbar.Location.ToString());
            foreach (ToolBase t in ribbon.QuickAccessToolbar.Tools) { w.WriteStartElement("Tool"); w.WriteAttributeString("Key", t.Key); w.WriteEndElement(); }
            w.WriteEndElement();
            foreach (UltraToolbar tb in toolbars) { w.WriteStartElement("Toolbar"); w.WriteAttributeString("Key", tb.Key); w.WriteAttributeString("Visible", tb.Visible.ToString()); w.WriteAttributeString("DockedPosition", tb.DockedPosition.ToString()); w.WriteEndElement(); }
            foreach (ToolBase t in tools) { var sb = t as StateButtonTool; if (sb != null) { w.WriteStartElement("State"); w.WriteAttributeString("Key", sb.Key); w.WriteAttributeString("Checked", sb.Checked.ToString()); w.WriteEndElement(); } }
            w.WriteEndElement();
            w.Flush();
        }
        public void LoadFromXml(string fileName) { using (var fs = File.OpenRead(fileName)) LoadFromXml(fs); }
        public void LoadFromXml(Stream stream)
        {
            var doc = new XmlDocument();
            doc.Load(stream);
            var root = doc.DocumentElement;
            if (root == null || root.Name != "ToolbarsManager") return;
            var q = root.SelectSingleNode("QuickAccessToolbar") as XmlElement;
            if (q != null)
            {
                QuickAccessToolbarLocation loc; if (Enum.TryParse(q.GetAttribute("Location"), out loc)) ribbon.QuickAccessToolbar.Location = loc;
                ribbon.QuickAccessToolbar.Tools.Clear();
                ribbon.QuickAccessToolbar.Tools.SetManager(this);
                foreach (XmlElement t in q.SelectNodes("Tool")) ribbon.QuickAccessToolbar.Tools.AddTool(t.GetAttribute("Key"));
            }
            foreach (XmlElement e in root.SelectNodes("Toolbar"))
            {
                int i = toolbars.IndexOf(e.GetAttribute("Key")); if (i < 0) continue;
                bool v; if (bool.TryParse(e.GetAttribute("Visible"), out v)) toolbars[i].Visible = v;
                DockedPosition p; if (Enum.TryParse(e.GetAttribute("DockedPosition"), out p)) toolbars[i].DockedPosition = p;
            }
            foreach (XmlElement e in root.SelectNodes("State"))
            {
                int i = tools.IndexOf(e.GetAttribute("Key")); var sb = i < 0 ? null : tools[i] as StateButtonTool;
                bool c; if (sb != null && bool.TryParse(e.GetAttribute("Checked"), out c)) sb.InitializeChecked(c);
            }
            Rebuild();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { foreach (var c in built) c.Dispose(); built.Clear(); }
            base.Dispose(disposing);
        }
    }
}
