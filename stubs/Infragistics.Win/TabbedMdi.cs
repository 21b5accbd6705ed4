// Stand-in for Infragistics.Win.UltraWinTabbedMdi (UltraTabbedMdiManager, MdiTab, MdiTabGroup) and
// Infragistics.Win.IGControls.IGMenuItem. The MDI children of MdiParent get a tab each on a tab strip
// (WinForms TabControl header) at the top of the MDI area; each tab group shows its selected form, groups
// split the MDI area side by side or stacked, borderless.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.IGControls
{
    /// <summary>Context-menu item that can carry an image (index or Image); drawn as a plain MenuItem.</summary>
    public class IGMenuItem : MenuItem
    {
        public IGMenuItem() { }
        public IGMenuItem(string text) : base(text) { }
        public IGMenuItem(string text, EventHandler onClick) : base(text, onClick) { }
        public object Image { get; set; }
    }
}

namespace Infragistics.Win.UltraWinTabbedMdi
{
    public enum MdiTabDragStyle { Default, None, WithinTabGroup, WithinAndAcrossTabGroups, Advanced }
    public enum MdiTabDropAction { DefaultAction, NotAllowed, MoveToTabGroup, CreateNewHorzTabGroup, CreateNewVertTabGroup, Reposition }
    public enum MdiTabCloseAction { Default, CloseForm, Hide, None }
    public enum MdiTabMenuItems { None, Close, NewHorizontalGroup, NewVerticalGroup, MoveToNextGroup, MoveToPreviousGroup, Cancel, Separator, Maximize, Custom }
    public enum MdiTabPosition { First, Last, Before, After, Next, Previous }
    public enum MdiTabGroupPosition { First, Last, Next, Previous }

    public class MdiTabSettings
    {
        public DefaultableBoolean AllowClose { get; set; }
        public MdiTabDragStyle AllowDrag { get; set; }
        public MdiTabCloseAction TabCloseAction { get; set; }
        public Infragistics.Win.UltraWinTabs.TabCloseButtonVisibility CloseButtonVisibility { get; set; }
        public AppearanceBase ActiveTabAppearance { get; set; }
        public AppearanceBase HotTrackTabAppearance { get; set; }
        public AppearanceBase TabAppearance { get; set; }
        public AppearanceBase SelectedTabAppearance { get; set; }
        public bool DisplayFormIcon { get; set; }
    }
    public class MdiTabGroupSettings
    {
        public DefaultableBoolean AllowDrop { get; set; }
        public Infragistics.Win.UltraWinTabs.TabCloseButtonLocation CloseButtonLocation { get; set; }
        public Infragistics.Win.UltraWinTabs.TabStyle TabStyle { get; set; }
        public AppearanceBase TabAreaAppearance { get; set; }
        public bool ShowCloseButton { get; set; }
    }

    public class MdiTab : KeyedSubObjectBase
    {
        internal UltraTabbedMdiManager Manager;
        public MdiTab(Form form) { Form = form; }
        public Form Form { get; private set; }
        public MdiTabGroup TabGroup { get; internal set; }
        public string Text { get { return Form == null ? "" : Form.Text; } set { if (Form != null) Form.Text = value; } }
        public bool Visible { get; set; } = true;
        public int Index { get { return TabGroup == null ? -1 : TabGroup.Tabs.IndexOf(this); } }
        public bool Active { get { return Manager != null && Manager.ActiveTab == this; } }
        public bool IsFormVisible { get { return Form != null && Form.Visible; } }
        public MdiTabSettings Settings { get; } = new MdiTabSettings();
        public MdiTabSettings SettingsResolved
        {
            get
            {
                var d = Manager == null ? new MdiTabSettings() : Manager.TabSettings;
                return new MdiTabSettings
                {
                    AllowClose = Settings.AllowClose != DefaultableBoolean.Default ? Settings.AllowClose : d.AllowClose,
                    AllowDrag = Settings.AllowDrag != MdiTabDragStyle.Default ? Settings.AllowDrag : d.AllowDrag,
                    TabCloseAction = Settings.TabCloseAction != MdiTabCloseAction.Default ? Settings.TabCloseAction : d.TabCloseAction == MdiTabCloseAction.Default ? MdiTabCloseAction.CloseForm : d.TabCloseAction,
                    CloseButtonVisibility = Settings.CloseButtonVisibility
                };
            }
        }
        public void Activate() { if (Form != null) { if (!Form.Visible) Form.Show(); Form.Activate(); } }
        public void Show() { Activate(); }
        public void Close() { if (Manager != null) Manager.CloseTab(this); }
        public void MoveToGroup(MdiTabGroup group) { MoveToGroup(group, group == null ? 0 : group.Tabs.Count); }
        public void MoveToGroup(MdiTabGroup group, int index)
        {
            if (group == null || group == TabGroup || Manager == null) return;
            var old = TabGroup;
            if (old != null) old.Tabs.Remove(this);
            group.Tabs.Insert(Math.Min(index, group.Tabs.Count), this);
            Manager.Cleanup(); Manager.LayoutGroups();
        }
        public void MoveToGroup(MdiTabGroupPosition position)
        {
            if (Manager == null) return;
            var gs = Manager.TabGroups; int i = gs.IndexOf(TabGroup);
            MdiTabGroup target = position == MdiTabGroupPosition.First ? gs[0] : position == MdiTabGroupPosition.Last ? gs[gs.Count - 1]
                : position == MdiTabGroupPosition.Next ? (i + 1 < gs.Count ? gs[i + 1] : null) : (i > 0 ? gs[i - 1] : null);
            MoveToGroup(target);
        }
        public MdiTabGroup MoveToNewGroup() { return MoveToNewGroup(Orientation.Vertical); }
        public MdiTabGroup MoveToNewGroup(Orientation orientation) { return MoveToNewGroup(Manager == null || Manager.TabGroups.Count == 0 ? null : Manager.TabGroups[Manager.TabGroups.Count - 1], RelativePosition.After, orientation); }
        public MdiTabGroup MoveToNewGroup(MdiTabGroup relativeGroup, RelativePosition position, Orientation orientation)
        {
            if (Manager == null) return null;
            var g = new MdiTabGroup { Manager = Manager };
            int at = relativeGroup == null ? Manager.TabGroups.Count : Manager.TabGroups.IndexOf(relativeGroup) + (position == RelativePosition.After || position == RelativePosition.AfterGroup ? 1 : 0);
            Manager.Orientation = orientation;
            Manager.TabGroups.Insert(Math.Max(0, Math.Min(at, Manager.TabGroups.Count)), g);
            if (TabGroup != null) TabGroup.Tabs.Remove(this);
            g.Tabs.Add(this);
            Manager.Cleanup(); Manager.LayoutGroups();
            return g;
        }
        public void Reposition(MdiTab tab, MdiTabPosition position)
        {
            if (tab == null || tab.TabGroup == null) return;
            if (TabGroup != null) TabGroup.Tabs.Remove(this);
            var g = tab.TabGroup; int i = g.Tabs.IndexOf(tab);
            int at = position == MdiTabPosition.First ? 0 : position == MdiTabPosition.Last ? g.Tabs.Count : position == MdiTabPosition.Before || position == MdiTabPosition.Previous ? i : i + 1;
            g.Tabs.Insert(Math.Max(0, Math.Min(at, g.Tabs.Count)), this);
            if (Manager != null) { Manager.Cleanup(); Manager.LayoutGroups(); }
        }
        public override string ToString() { return Text; }
    }

    public class MdiTabsCollection : SubObjectsCollection<MdiTab>
    {
        readonly MdiTabGroup owner;
        internal MdiTabsCollection(MdiTabGroup owner) { this.owner = owner; }
        protected override void OnAdded(MdiTab item) { item.TabGroup = owner; item.Manager = owner.Manager; }
        public MdiTab[] All { get { return ToArray(); } }
        public MdiTab this[Form form] { get { return this.FirstOrDefault(t => t.Form == form); } }
    }

    public class MdiTabGroup : KeyedSubObjectBase
    {
        internal UltraTabbedMdiManager Manager;
        MdiTab selected;
        public MdiTabGroup() { Tabs = new MdiTabsCollection(this); }
        public MdiTabsCollection Tabs { get; private set; }
        public MdiTabGroupsCollection TabGroups { get { return Manager == null ? null : Manager.TabGroups; } }
        public MdiTabGroup Parent { get { return null; } }
        public int Index { get { return Manager == null ? -1 : Manager.TabGroups.IndexOf(this); } }
        public Orientation TabGroupOrientation { get { return Manager == null ? Orientation.Vertical : Manager.Orientation; } }
        public MdiTabGroupSettings Settings { get; } = new MdiTabGroupSettings();
        public MdiTab SelectedTab { get { return selected != null && Tabs.Contains(selected) ? selected : (Tabs.Count > 0 ? Tabs[0] : null); } set { selected = value; } }
        int extent;
        public int Extent { get { return extent; } set { extent = value; if (Manager != null) { Manager.LayoutGroups(); Manager.RaiseResized(this); } } }
        public int ClientExtent { get { return Extent; } }
    }

    public class MdiTabGroupsCollection : SubObjectsCollection<MdiTabGroup>
    {
        internal UltraTabbedMdiManager Manager;
        protected override void OnAdded(MdiTabGroup item) { item.Manager = Manager; }
    }

    public class MdiTabEventArgs : EventArgs { public MdiTabEventArgs(MdiTab tab) { Tab = tab; } public MdiTab Tab { get; private set; } }
    public class CancelableMdiTabEventArgs : CancelEventArgs { public CancelableMdiTabEventArgs(MdiTab tab) { Tab = tab; } public MdiTab Tab { get; private set; } }
    public class MdiTabDroppedEventArgs : MdiTabEventArgs { public MdiTabDroppedEventArgs(MdiTab tab) : base(tab) { } }
    public class MdiTabDragOverEventArgs : EventArgs
    {
        public MdiTabDragOverEventArgs(MdiTab tab, MdiTabDropAction action) { Tab = tab; DropAction = action; }
        public MdiTab Tab { get; private set; }
        public MdiTabDropAction DropAction { get; private set; }
        public bool AllowDrop { get; set; } = true;
        public Cursor DragCursor { get; set; }
        public Point Point { get; set; }
    }
    public class MdiTabContextMenuEventArgs : CancelableMdiTabEventArgs
    {
        readonly Dictionary<MenuItem, MdiTabMenuItems> types;
        public MdiTabContextMenuEventArgs(MdiTab tab, ContextMenu menu, Dictionary<MenuItem, MdiTabMenuItems> types) : base(tab) { ContextMenu = menu; this.types = types; }
        public ContextMenu ContextMenu { get; private set; }
        public MdiTabMenuItems GetMenuType(MenuItem item) { MdiTabMenuItems t; return item != null && types.TryGetValue(item, out t) ? t : MdiTabMenuItems.Custom; }
    }
    public class MdiTabGroupResizedEventArgs : EventArgs { public MdiTabGroupResizedEventArgs(MdiTabGroup g) { TabGroup = g; } public MdiTabGroup TabGroup { get; private set; } }
    public class MdiTabGroupResizingEventArgs : CancelEventArgs { public MdiTabGroupResizingEventArgs(MdiTabGroup g) { TabGroup = g; } public MdiTabGroup TabGroup { get; private set; } }
    public delegate void MdiTabEventHandler(object sender, MdiTabEventArgs e);
    public delegate void CancelableMdiTabEventHandler(object sender, CancelableMdiTabEventArgs e);
    public delegate void MdiTabDroppedEventHandler(object sender, MdiTabDroppedEventArgs e);
    public delegate void MdiTabDragOverEventHandler(object sender, MdiTabDragOverEventArgs e);
    public delegate void MdiTabContextMenuEventHandler(object sender, MdiTabContextMenuEventArgs e);
    public delegate void MdiTabGroupResizedEventHandler(object sender, MdiTabGroupResizedEventArgs e);
    public delegate void MdiTabGroupResizingEventHandler(object sender, MdiTabGroupResizingEventArgs e);

    public class UltraTabbedMdiManager : Component, ISupportInitialize
    {
        Form mdiParent;
        TabControl strip;
        MdiClient client;
        MdiTab active;
        int updateLevel;
        bool syncing;

        public UltraTabbedMdiManager() { TabGroups = new MdiTabGroupsCollection { Manager = this }; }
        public UltraTabbedMdiManager(IContainer container) : this() { if (container != null) container.Add(this); }

        public MdiTabGroupsCollection TabGroups { get; private set; }
        public MdiTabSettings TabSettings { get; } = new MdiTabSettings();
        public MdiTabGroupSettings TabGroupSettings { get; } = new MdiTabGroupSettings();
        public bool Enabled { get; set; } = true;
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool AllowHorizontalTabGroups { get; set; } = true;
        public bool AllowVerticalTabGroups { get; set; } = true;
        public int MaxTabGroups { get; set; }
        public bool IsUpdating { get { return updateLevel > 0; } }
        internal Orientation Orientation { get; set; } = Orientation.Vertical;
        public MdiTab ActiveTab { get { return active; } }

        public event MdiTabEventHandler TabActivated, TabClosed, TabDisplayed, TabSelected, TabMoved;
        public event CancelableMdiTabEventHandler TabClosing, TabDisplaying;
        public event MdiTabDroppedEventHandler TabDropped;
        public event MdiTabDragOverEventHandler TabDragOver;
        public event MdiTabContextMenuEventHandler InitializeContextMenu;
        public event MdiTabGroupResizedEventHandler TabGroupResized;
        public event MdiTabGroupResizingEventHandler TabGroupResizing;

        public void BeginUpdate() { updateLevel++; }
        public void EndUpdate() { if (updateLevel > 0) updateLevel--; if (updateLevel == 0) { Cleanup(); LayoutGroups(); } }
        public void BeginInit() { }
        public void EndInit() { }

        public Form MdiParent
        {
            get { return mdiParent; }
            set
            {
                if (mdiParent == value) return;
                mdiParent = value;
                if (value == null) return;
                value.ControlAdded += (s, e) => EnsureClient();
                value.HandleCreated += (s, e) => EnsureClient();
                value.MdiChildActivate += (s, e) => OnChildActivate();
                EnsureClient();
            }
        }

        /// <summary>Finds the MdiClient (it exists once IsMdiContainer is set) and puts the tab strip right above it.</summary>
        void EnsureClient()
        {
            if (client != null || mdiParent == null) return;
            client = mdiParent.Controls.OfType<MdiClient>().FirstOrDefault();
            if (client == null) return;
            strip = new TabControl { Dock = DockStyle.Top, Height = 22, Visible = false };
            strip.SelectedIndexChanged += (s, e) => { if (!syncing && strip.SelectedTab != null) { var t = strip.SelectedTab.Tag as MdiTab; if (t != null) t.Activate(); } };
            strip.MouseUp += StripMouseUp;
            mdiParent.Controls.Add(strip);
            strip.BringToFront();
            client.ControlAdded += (s, e) => Track(e.Control as Form);
            client.Resize += (s, e) => LayoutGroups();
            foreach (var f in mdiParent.MdiChildren) Track(f);
        }

        internal void RaiseResized(MdiTabGroup g) { var h = TabGroupResized; if (h != null) h(this, new MdiTabGroupResizedEventArgs(g)); }
        public MdiTab TabFromForm(Form form) { foreach (MdiTabGroup g in TabGroups) foreach (MdiTab t in g.Tabs) if (t.Form == form) return t; return null; }
        public MdiTab TabFromKey(string key) { foreach (MdiTabGroup g in TabGroups) foreach (MdiTab t in g.Tabs) if (t.Key == key) return t; return null; }

        void Track(Form f)
        {
            if (f == null || TabFromForm(f) != null) return;
            if (TabGroups.Count == 0) TabGroups.Add(new MdiTabGroup());
            var tab = new MdiTab(f) { Manager = this, Key = f.Name };
            var c = new CancelableMdiTabEventArgs(tab); var h = TabDisplaying; if (h != null) h(this, c);
            TabGroups[TabGroups.Count - 1].Tabs.Add(tab);
            f.FormBorderStyle = FormBorderStyle.None;
            f.TextChanged += (s, e) => SyncStrip();
            f.FormClosing += (s, e) =>
            {
                if (e.Cancel) return;
                var t = TabFromForm(f); if (t == null) return;
                var a = new CancelableMdiTabEventArgs(t); var ch = TabClosing; if (ch != null) ch(this, a); if (a.Cancel) e.Cancel = true;
            };
            f.FormClosed += (s, e) =>
            {
                var t = TabFromForm(f); if (t == null) return;
                if (t.TabGroup != null) t.TabGroup.Tabs.Remove(t);
                if (active == t) active = null;
                var ch = TabClosed; if (ch != null) ch(this, new MdiTabEventArgs(t));
                Cleanup(); LayoutGroups();
            };
            f.VisibleChanged += (s, e) => { if (f.Visible) { var d = TabDisplayed; if (d != null) d(this, new MdiTabEventArgs(tab)); } };
            LayoutGroups();
        }

        internal void Cleanup() { foreach (var g in TabGroups.ToArray()) if (g.Tabs.Count == 0) TabGroups.Remove(g); }

        void OnChildActivate()
        {
            if (mdiParent == null) return;
            var f = mdiParent.ActiveMdiChild; if (f == null) return;
            var t = TabFromForm(f); if (t == null) { Track(f); t = TabFromForm(f); if (t == null) return; }
            if (t.TabGroup != null) t.TabGroup.SelectedTab = t;
            bool changed = active != t;
            active = t;
            LayoutGroups();
            if (changed) { var h = TabActivated; if (h != null) h(this, new MdiTabEventArgs(t)); var s = TabSelected; if (s != null) s(this, new MdiTabEventArgs(t)); }
        }

        internal void CloseTab(MdiTab t)
        {
            if (t.Form == null) return;
            if (t.SettingsResolved.TabCloseAction == MdiTabCloseAction.Hide) t.Form.Hide(); else t.Form.Close();
        }

        void SyncStrip()
        {
            if (strip == null) return;
            syncing = true;
            try
            {
                strip.TabPages.Clear();
                foreach (MdiTabGroup g in TabGroups)
                    foreach (MdiTab t in g.Tabs)
                        if (t.Visible && t.Form != null && !t.Form.IsDisposed) { var p = new TabPage(t.Text) { Tag = t }; strip.TabPages.Add(p); if (t == active) strip.SelectedTab = p; }
                strip.Visible = strip.TabPages.Count > 0;
            }
            finally { syncing = false; }
        }

        void StripMouseUp(object sender, MouseEventArgs e)
        {
            for (int i = 0; i < strip.TabCount; i++)
            {
                if (!strip.GetTabRect(i).Contains(e.Location)) continue;
                var t = strip.TabPages[i].Tag as MdiTab; if (t == null) return;
                if (e.Button == MouseButtons.Middle && t.SettingsResolved.AllowClose != DefaultableBoolean.False) { CloseTab(t); return; }
                if (e.Button != MouseButtons.Right) return;
                var menu = new ContextMenu();
                var types = new Dictionary<MenuItem, MdiTabMenuItems>();
                var close = new MenuItem("Schließen", (a, b) => CloseTab(t)); types[close] = MdiTabMenuItems.Close; menu.MenuItems.Add(close);
                var horz = new MenuItem("Neue horizontale Registerkartengruppe", (a, b) => t.MoveToNewGroup(Orientation.Horizontal)); types[horz] = MdiTabMenuItems.NewHorizontalGroup; menu.MenuItems.Add(horz);
                var vert = new MenuItem("Neue vertikale Registerkartengruppe", (a, b) => t.MoveToNewGroup(Orientation.Vertical)); types[vert] = MdiTabMenuItems.NewVerticalGroup; menu.MenuItems.Add(vert);
                if (TabGroups.Count > 1) { var next = new MenuItem("In nächste Gruppe verschieben", (a, b) => t.MoveToGroup(MdiTabGroupPosition.Next)); types[next] = MdiTabMenuItems.MoveToNextGroup; menu.MenuItems.Add(next); }
                var args = new MdiTabContextMenuEventArgs(t, menu, types);
                var h = InitializeContextMenu; if (h != null) h(this, args);
                if (!args.Cancel) menu.Show(strip, e.Location);
                return;
            }
        }

        /// <summary>Shows the selected form of each group in its share of the MDI area; other forms stay behind.</summary>
        internal void LayoutGroups()
        {
            if (updateLevel > 0 || client == null) { SyncStrip(); return; }
            SyncStrip();
            var groups = TabGroups.Where(g => g.Tabs.Count > 0).ToList();
            if (groups.Count == 0) return;
            var area = client.ClientRectangle;
            bool vertical = Orientation == Orientation.Vertical;
            int total = vertical ? area.Width : area.Height, pos = 0;
            for (int i = 0; i < groups.Count; i++)
            {
                var g = groups[i];
                int size = i == groups.Count - 1 ? total - pos : (g.Extent > 0 ? Math.Min(g.Extent, total - pos) : total / groups.Count);
                var r = vertical ? new Rectangle(area.X + pos, area.Y, size, area.Height) : new Rectangle(area.X, area.Y + pos, area.Width, size);
                pos += size;
                var sel = g.SelectedTab;
                foreach (MdiTab t in g.Tabs)
                {
                    if (t.Form == null || t.Form.IsDisposed) continue;
                    if (t.Form.WindowState != FormWindowState.Normal) t.Form.WindowState = FormWindowState.Normal;
                    t.Form.Bounds = r;
                    if (t == sel && t.Form.Visible) t.Form.BringToFront();
                }
            }
        }
    }
}
