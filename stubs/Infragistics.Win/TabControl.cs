// Stand-in for Infragistics.Win.UltraWinTabControl (UltraTabControl, UltraTab, UltraTabPageControl,
// UltraTabSharedControlsPage) over the WinForms TabControl: each UltraTab shows its UltraTabPageControl (a TabPage);
// hidden tabs are taken out of TabPages; shared controls move to the selected page.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabControl
{
    public enum UltraTabControlStyle { Default, Flat, PropertyPage, StateButtons, Office2003, VisualStudio, VisualStudio2005, Office2007Ribbon, Excel, Wizard, NotePage }
    public enum TabOrientation { Default, TopLeft, TopRight, BottomLeft, BottomRight, LeftTop, LeftBottom, RightTop, RightBottom }

    public class UltraTabPageControl : TabPage
    {
        public UltraTabPageControl() { }
        public UltraTab Tab { get; internal set; }
    }

    public class UltraTabSharedControlsPage : Panel
    {
        public UltraTabSharedControlsPage() { }
    }

    public class UltraTab : KeyedSubObjectBase
    {
        string text; bool visible = true, enabled = true;
        UltraTabPageControl page;
        public UltraTab() { }
        public UltraTab(string key) { Key = key; }
        public UltraTab(string key, string text) { Key = key; Text = text; }
        internal UltraTabControl Owner;
        public UltraTabControl TabControl { get { return Owner; } }
        public string Text { get { return text; } set { text = value; if (page != null) page.Text = value ?? ""; } }
        public UltraTabPageControl TabPage
        {
            get { return page; }
            set { page = value; if (page != null) { page.Tab = this; if (text != null) page.Text = text; } if (Owner != null) Owner.SyncPages(); }
        }
        public bool Visible { get { return visible; } set { visible = value; if (Owner != null) Owner.SyncPages(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; if (page != null) page.Enabled = value; } }
        public AppearanceBase Appearance { get; set; }
        public AppearanceBase ActiveAppearance { get; set; }
        public AppearanceBase SelectedAppearance { get; set; }
        public AppearanceBase ClientAreaAppearance { get; set; }
        public string ToolTipText { get { return page == null ? null : page.ToolTipText; } set { if (page != null) page.ToolTipText = value; } }
        public int Index { get { return Owner == null ? -1 : Owner.Tabs.IndexOf(this); } }
        public int VisibleIndex { get { return Owner == null ? -1 : Owner.Tabs.Where(t => t.Visible).ToList().IndexOf(this); } }
        public bool Selected { get { return Owner != null && Owner.SelectedTab == this; } set { if (value && Owner != null) Owner.SelectedTab = this; } }
        public bool Active { get { return Selected; } set { Selected = value; } }
        public override string ToString() { return Text ?? Key; }
    }

    public class UltraTabsCollection : SubObjectsCollection<UltraTab>
    {
        readonly UltraTabControl owner;
        internal UltraTabsCollection(UltraTabControl owner) { this.owner = owner; }
        protected override void OnAdded(UltraTab item) { item.Owner = owner; if (item.TabPage == null) item.TabPage = new UltraTabPageControl(); owner.SyncPages(); }
        protected override void OnRemoved(UltraTab item) { item.Owner = null; owner.SyncPages(); }
        public UltraTab Add(string key) { var t = new UltraTab(key, key); base.Add(t); return t; }
        public UltraTab Add(string key, string text) { var t = new UltraTab(key, text); base.Add(t); return t; }
        public void AddRange(UltraTab[] tabs) { base.AddRange(tabs); }
    }

    public class SelectedTabChangedEventArgs : EventArgs { public SelectedTabChangedEventArgs(UltraTab tab, UltraTab previous) { Tab = tab; PreviousSelectedTab = previous; } public UltraTab Tab { get; private set; } public UltraTab PreviousSelectedTab { get; private set; } }
    public class SelectedTabChangingEventArgs : CancelEventArgs { public SelectedTabChangingEventArgs(UltraTab tab) { Tab = tab; } public UltraTab Tab { get; private set; } }
    public class ActiveTabChangedEventArgs : EventArgs { public ActiveTabChangedEventArgs(UltraTab tab, UltraTab previous) { Tab = tab; PreviousActiveTab = previous; } public UltraTab Tab { get; private set; } public UltraTab PreviousActiveTab { get; private set; } }
    public class ActiveTabChangingEventArgs : CancelEventArgs { public ActiveTabChangingEventArgs(UltraTab tab) { Tab = tab; } public UltraTab Tab { get; private set; } }
    public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);
    public delegate void SelectedTabChangingEventHandler(object sender, SelectedTabChangingEventArgs e);
    public delegate void ActiveTabChangedEventHandler(object sender, ActiveTabChangedEventArgs e);
    public delegate void ActiveTabChangingEventHandler(object sender, ActiveTabChangingEventArgs e);

    public class UltraTabControl : TabControl, ISupportInitialize
    {
        readonly UltraTabsCollection tabs;
        readonly List<Control> shared = new List<Control>();
        UltraTabSharedControlsPage sharedPage;
        UltraTab previous;
        int updateLevel;
        bool syncing, initializing;

        class TabControls : TabControl.ControlCollection
        {
            readonly UltraTabControl owner;
            public TabControls(UltraTabControl owner) : base(owner) { this.owner = owner; }
            public override void Add(Control value)
            {
                if (value is UltraTabSharedControlsPage) { owner.SharedControlsPage = (UltraTabSharedControlsPage)value; return; }
                var p = value as UltraTabPageControl;
                if (p != null && !owner.syncing && (p.Tab == null || !p.Tab.Visible || owner.initializing)) return;
                base.Add(value);
            }
        }
        protected override Control.ControlCollection CreateControlsInstance() { return new TabControls(this); }

        public UltraTabControl() { tabs = new UltraTabsCollection(this); }
        public UltraTabsCollection Tabs { get { return tabs; } }
        public UltraTabSharedControlsPage SharedControlsPage
        {
            get { return sharedPage; }
            set { sharedPage = value; if (value != null) { foreach (Control c in value.Controls) if (!shared.Contains(c)) shared.Add(c); value.ControlAdded += (s, e) => { if (!shared.Contains(e.Control)) shared.Add(e.Control); MoveShared(); }; } }
        }
        public SharedControlsCollection SharedControls { get { return new SharedControlsCollection(this); } }
        public class SharedControlsCollection
        {
            readonly UltraTabControl o;
            internal SharedControlsCollection(UltraTabControl o) { this.o = o; }
            public void AddRange(Control[] controls) { foreach (var c in controls) Add(c); }
            public void Add(Control c) { if (!o.shared.Contains(c)) o.shared.Add(c); o.MoveShared(); }
            public int Count { get { return o.shared.Count; } }
        }
        public AppearanceBase ClientAreaAppearance { get; set; }
        public AppearanceBase Appearance { get; set; }
        public AppearanceBase ActiveTabAppearance { get; set; }
        public AppearanceBase SelectedTabAppearance { get; set; }
        public AppearanceBase HotTrackAppearance { get; set; }
        public bool AllowTabClosing { get; set; }
        public UltraTabControlStyle Style { get; set; }
        public Infragistics.Win.UltraWinTabs.TabLayoutStyle TabLayoutStyle { get; set; }
        public Infragistics.Win.UltraWinTabs.TabCloseButtonVisibility CloseButtonVisibility { get; set; }
        public TabOrientation TabOrientation { get; set; }
        public DefaultableBoolean ShowTabListButton { get; set; }
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool UseHotTracking { get; set; }
        public bool IsUpdating { get { return updateLevel > 0; } }

        public event SelectedTabChangedEventHandler SelectedTabChanged;
        public event SelectedTabChangingEventHandler SelectedTabChanging;
        public event ActiveTabChangedEventHandler ActiveTabChanged;
        public event ActiveTabChangingEventHandler ActiveTabChanging;

        public void BeginUpdate() { updateLevel++; }
        public void EndUpdate() { if (updateLevel > 0) updateLevel--; SyncPages(); }
        public void BeginInit() { initializing = true; }
        public void EndInit() { initializing = false; SyncPages(); }

        /// <summary>Puts the pages of the visible tabs, in tab order, into TabPages.</summary>
        internal void SyncPages()
        {
            if (initializing || updateLevel > 0 || syncing) return;
            syncing = true;
            try
            {
                var want = tabs.Where(t => t.Visible && t.TabPage != null).Select(t => (TabPage)t.TabPage).ToList();
                var sel = base.SelectedTab;
                bool same = want.Count == TabPages.Count && want.Select((p, i) => TabPages[i] == p).All(x => x);
                if (!same)
                {
                    SuspendLayout();
                    TabPages.Clear();
                    foreach (var p in want) TabPages.Add(p);
                    if (sel != null && want.Contains(sel)) base.SelectedTab = sel;
                    ResumeLayout();
                }
            }
            finally { syncing = false; }
            MoveShared();
        }

        void MoveShared()
        {
            var page = base.SelectedTab;
            if (page == null) return;
            foreach (var c in shared) if (c.Parent != page) { page.Controls.Add(c); c.BringToFront(); }
        }

        public new UltraTab SelectedTab
        {
            get { var p = base.SelectedTab as UltraTabPageControl; return p == null ? null : p.Tab; }
            set { if (value != null && value.TabPage != null && TabPages.Contains(value.TabPage)) base.SelectedTab = value.TabPage; }
        }
        public UltraTab ActiveTab { get { return SelectedTab; } set { SelectedTab = value; } }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            if (syncing) return;
            var p = e.TabPage as UltraTabPageControl;
            if (p == null || p.Tab == null) return;
            var h = SelectedTabChanging; if (h != null) { var a = new SelectedTabChangingEventArgs(p.Tab); h(this, a); if (a.Cancel) { e.Cancel = true; return; } }
            var h2 = ActiveTabChanging; if (h2 != null) { var a = new ActiveTabChangingEventArgs(p.Tab); h2(this, a); if (a.Cancel) e.Cancel = true; }
        }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            MoveShared();
            var tab = SelectedTab;
            var prev = previous; previous = tab;
            if (tab == prev) return;
            var h = SelectedTabChanged; if (h != null) h(this, new SelectedTabChangedEventArgs(tab, prev));
            var a = ActiveTabChanged; if (a != null) a(this, new ActiveTabChangedEventArgs(tab, prev));
        }
        protected override void OnCreateControl() { base.OnCreateControl(); previous = SelectedTab; MoveShared(); }
    }
}
