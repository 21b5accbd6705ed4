// Stand-in for Infragistics.Win.UltraWinDock (UltraDockManager, dock areas, panes and their host controls).
// The designer already places each pane's control in a DockableWindow inside a WindowDockingArea; the stand-in
// works on those WinForms panels: closing hides the window, unpinning hides it and puts a button on the
// UnpinnedTabArea of its side that flies the window out (AutoHideControl) on click. No floating or drag-docking,
// so AfterToggleDockState (docked <-> floating, which pinning does not change) is never raised.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDock
{
    public enum DockedLocation { Floating, DockedLeft, DockedRight, DockedTop, DockedBottom }
    public enum DockedState { Docked, Floating }
    public enum ChildPaneStyle { Default, HorizontalSplit, VerticalSplit, TabGroup, SlidingGroup, VerticalStacked }
    public enum DragWindowStyle { Default, Outline, OutlineWithoutSize, Solid, SolidWithOutline, LayeredWindow, LayeredWindowWithIndicators, WindowsXP, Docking }
    public enum WindowStyle { Default, Standard, VisualStudio2005, VisualStudio2008, Office2003, Office2007, ExplorerBar, WindowsVista }
    public enum DockAreaLayoutStyle { Traditional, FillContainer }
    public enum PaneDoubleClickAction { Default, None, ToggleDockState, TabbedMdi, Close }
    public enum PanePosition { Top, Bottom, Left, Right, Center, OverHome, Home }
    public enum PaneButton { Close, Pin, Maximize, Menu }
    public class CaptionButtonImageUIElement : UIElement { }

    public class PaneSettings
    {
        public DefaultableBoolean AllowClose { get; set; }
        public DefaultableBoolean AllowDockAsTab { get; set; }
        public DefaultableBoolean AllowDockBottom { get; set; }
        public DefaultableBoolean AllowDockLeft { get; set; }
        public DefaultableBoolean AllowDockRight { get; set; }
        public DefaultableBoolean AllowDockTop { get; set; }
        public DefaultableBoolean AllowDragging { get; set; }
        public DefaultableBoolean AllowFloating { get; set; }
        public DefaultableBoolean AllowMaximize { get; set; }
        public DefaultableBoolean AllowPin { get; set; }
        public DefaultableBoolean ShowCaption { get; set; }
        public PaneDoubleClickAction DoubleClickAction { get; set; }
        public AppearanceBase Appearance { get; set; }
        public AppearanceBase ActiveCaptionAppearance { get; set; }
        public AppearanceBase ActivePaneAppearance { get; set; }
        public AppearanceBase ActiveTabAppearance { get; set; }
        public AppearanceBase CaptionAppearance { get; set; }
        public AppearanceBase PaneAppearance { get; set; }
        public AppearanceBase TabAppearance { get; set; }
        public bool ForceSerialization { get; set; }
    }

    public abstract class DockablePaneBase : KeyedSubObjectBase
    {
        internal UltraDockManager Manager;
        public string Text { get; set; }
        public string TextTab { get; set; }
        public Size MinimumSize { get; set; }
        public PaneSettings Settings { get; } = new PaneSettings();
        public DockableGroupPane Parent { get; internal set; }
        public DockAreaPane DockAreaPane { get { DockablePaneBase p = this; while (p.Parent != null) p = p.Parent; return p as DockAreaPane; } }
        public DockedState DockedState { get { return DockedState.Docked; } }
        public UltraDockManager Owner { get { return Manager; } }
        public virtual Size Size { get; set; }
        public virtual Size ActualSize { get { return Size; } }
        public virtual bool Closed { get; set; }
        public virtual bool Pinned { get; set; } = true;
        public bool IsVisible { get { return !Closed; } }
        public void Pin() { Pinned = true; }
        public void Unpin() { Pinned = false; }
        public void Close() { Closed = true; }
        public void Show() { Closed = false; }
        public virtual void Activate() { }
        public void ToggleDockState() { }
        /// <summary>Stand-in: panes stay where the designer put them.</summary>
        public void RepositionToPane(DockablePaneBase pane, PanePosition position) { }
        public IEnumerable<DockableControlPane> ControlPanes()
        {
            var c = this as DockableControlPane; if (c != null) { yield return c; yield break; }
            var g = this as DockableGroupPane; if (g != null) foreach (DockablePaneBase p in g.Panes) foreach (var x in p.ControlPanes()) yield return x;
        }
    }

    public class DockablePanesCollection : SubObjectsCollection<DockablePaneBase>
    {
        readonly DockableGroupPane owner;
        internal DockablePanesCollection(DockableGroupPane owner) { this.owner = owner; }
        protected override void OnAdded(DockablePaneBase item) { item.Parent = owner; item.Manager = owner.Manager; if (owner.Manager != null) owner.Manager.Attach(item); }
        public void AddRange(DockablePaneBase[] panes) { base.AddRange(panes); }
    }

    public class DockableGroupPane : DockablePaneBase
    {
        public DockableGroupPane() { Panes = new DockablePanesCollection(this); }
        public DockableGroupPane(string key) : this() { Key = key; }
        public DockablePanesCollection Panes { get; private set; }
        public ChildPaneStyle ChildPaneStyle { get; set; }
        public PaneSettings DefaultPaneSettings { get; } = new PaneSettings();
        public override bool Closed { get { return ControlPanes().All(p => p.Closed); } set { foreach (var p in ControlPanes()) p.Closed = value; } }
        public override bool Pinned { get { return ControlPanes().All(p => p.Pinned); } set { foreach (var p in ControlPanes()) p.Pinned = value; } }
    }

    public class DockAreaPane : DockableGroupPane
    {
        public DockAreaPane() { }
        public DockAreaPane(DockedLocation location) { DockedLocation = location; }
        public DockAreaPane(DockedLocation location, Guid id) { DockedLocation = location; Id = id; }
        public Guid Id { get; private set; }
        public DockedLocation DockedLocation { get; set; }
        public Guid DockedBefore { get; set; }
        public Size UnfilledSize { get; set; }
        public WindowDockingArea DockingArea { get; internal set; }
        public override Size Size
        {
            get { return DockingArea != null ? DockingArea.Size : base.Size; }
            set { base.Size = value; if (DockingArea != null) { if (DockingArea.Dock == DockStyle.Left || DockingArea.Dock == DockStyle.Right) DockingArea.Width = value.Width; else if (DockingArea.Dock != DockStyle.Fill) DockingArea.Height = value.Height; } }
        }
    }

    public class DockableControlPane : DockablePaneBase
    {
        bool closed, pinned = true;
        public DockableControlPane() { }
        public DockableControlPane(Guid id, Guid floatingParentId, int floatingIndex, Guid dockedParentId, int dockedIndex) { Id = id; }
        public DockableControlPane(string key, string text, Control control) { Key = key; Text = text; Control = control; }
        public DockableControlPane(Control control) { Control = control; }
        public Guid Id { get; private set; }
        public Control Control { get; set; }
        public Size FlyoutSize { get; set; }
        public Rectangle OriginalControlBounds { get; set; }
        /// <summary>The DockableWindow that hosts Control.</summary>
        public DockableWindow Window { get { for (var c = Control == null ? null : Control.Parent; c != null; c = c.Parent) { var w = c as DockableWindow; if (w != null) return w; } return null; } }
        public override Size ActualSize { get { var w = Window; return w != null && w.Visible ? w.Size : Size; } }
        public override Size Size
        {
            get { return base.Size; }
            set { base.Size = value; var w = Window; var a = w == null ? null : w.Parent as WindowDockingArea; if (a != null && value.Width > 0 && (a.Dock == DockStyle.Left || a.Dock == DockStyle.Right)) a.Width = value.Width; }
        }
        public override bool Closed
        {
            get { return closed; }
            set { if (closed == value) return; closed = value; if (Manager != null) Manager.UpdatePane(this, true); }
        }
        public override bool Pinned
        {
            get { return pinned; }
            set { if (pinned == value) return; pinned = value; if (Manager != null) Manager.UpdatePane(this, false); }
        }
        public override void Activate()
        {
            if (Closed) Closed = false;
            if (Control != null) Control.Focus();
            if (Manager != null) Manager.RaisePaneActivate(this);
        }
    }

    public class DockAreasCollection : SubObjectsCollection<DockAreaPane>
    {
        readonly UltraDockManager owner;
        internal DockAreasCollection(UltraDockManager owner) { this.owner = owner; }
        protected override void OnAdded(DockAreaPane item) { item.Manager = owner; owner.Attach(item); }
        public void AddRange(DockAreaPane[] panes) { base.AddRange(panes); }
    }

    public class ControlPanesCollection : IEnumerable<DockableControlPane>
    {
        readonly UltraDockManager owner;
        internal ControlPanesCollection(UltraDockManager owner) { this.owner = owner; }
        List<DockableControlPane> All { get { return owner.DockAreas.SelectMany(a => a.ControlPanes()).ToList(); } }
        public DockableControlPane this[Control control] { get { return All.FirstOrDefault(p => p.Control == control); } }
        public DockableControlPane this[string key] { get { return All.FirstOrDefault(p => p.Key == key); } }
        public DockableControlPane this[int index] { get { return All[index]; } }
        public int Count { get { return All.Count; } }
        public bool Exists(string key) { return this[key] != null; }
        public IEnumerator<DockableControlPane> GetEnumerator() { return All.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class PaneEventArgs : EventArgs { public PaneEventArgs(DockablePaneBase pane) { Pane = pane; } public DockablePaneBase Pane { get; private set; } }
    public class PaneButtonEventArgs : PaneEventArgs { public PaneButtonEventArgs(DockablePaneBase pane, PaneButton button) : base(pane) { Button = button; } public PaneButton Button { get; private set; } }
    public class CancelablePaneButtonEventArgs : CancelEventArgs { public CancelablePaneButtonEventArgs(DockablePaneBase pane, PaneButton button) { Pane = pane; Button = button; } public DockablePaneBase Pane { get; private set; } public PaneButton Button { get; private set; } }
    public class ControlPaneEventArgs : EventArgs { public ControlPaneEventArgs(DockableControlPane pane) { Pane = pane; } public DockableControlPane Pane { get; private set; } }
    public class CancelableControlPaneEventArgs : CancelEventArgs { public CancelableControlPaneEventArgs(DockableControlPane pane) { Pane = pane; } public DockableControlPane Pane { get; private set; } }
    public class PaneDisplayedEventArgs : EventArgs { public PaneDisplayedEventArgs(DockablePaneBase pane) { Pane = pane; } public DockablePaneBase Pane { get; private set; } }
    public class PaneHiddenEventArgs : EventArgs { public PaneHiddenEventArgs(DockablePaneBase pane) { Pane = pane; } public DockablePaneBase Pane { get; private set; } }
    public delegate void PaneEventHandler(object sender, PaneEventArgs e);
    public delegate void PaneButtonEventHandler(object sender, PaneButtonEventArgs e);
    public delegate void CancelablePaneButtonEventHandler(object sender, CancelablePaneButtonEventArgs e);
    public delegate void ControlPaneEventHandler(object sender, ControlPaneEventArgs e);
    public delegate void CancelableControlPaneEventHandler(object sender, CancelableControlPaneEventArgs e);
    public delegate void PaneDisplayedEventHandler(object sender, PaneDisplayedEventArgs e);
    public delegate void PaneHiddenEventHandler(object sender, PaneHiddenEventArgs e);

    public class DockableWindow : Panel
    {
        public DockableWindow() { }
        public UltraDockManager Owner { get; set; }
    }

    public class WindowDockingArea : Panel
    {
        public WindowDockingArea() { }
        public UltraDockManager Owner { get; set; }
        protected override void OnControlAdded(ControlEventArgs e) { base.OnControlAdded(e); Arrange(); }
        protected override void OnControlRemoved(ControlEventArgs e) { base.OnControlRemoved(e); Arrange(); }
        /// <summary>One window fills the area; several share it top to bottom.</summary>
        internal void Arrange()
        {
            var wins = Controls.OfType<DockableWindow>().Where(w => w.Visible || !IsHandleCreated).ToList();
            if (wins.Count == 1) { wins[0].Dock = DockStyle.Fill; return; }
            int h = wins.Count == 0 ? 0 : Math.Max(20, ClientSize.Height / wins.Count);
            foreach (var w in wins) { w.Dock = DockStyle.Top; w.Height = h; }
        }
        protected override void OnResize(EventArgs e) { base.OnResize(e); Arrange(); }
    }

    public class AutoHideControl : Panel
    {
        public AutoHideControl() { Visible = false; }
        public UltraDockManager Owner { get; set; }
    }

    /// <summary>Strip with a button per unpinned pane of its side.</summary>
    public class UnpinnedTabArea : FlowLayoutPanel
    {
        public UnpinnedTabArea() { AutoSize = true; AutoSizeMode = AutoSizeMode.GrowAndShrink; WrapContents = false; }
        UltraDockManager owner;
        public UltraDockManager Owner { get { return owner; } set { owner = value; if (value != null) value.Register(this); } }
        protected override void OnDockChanged(EventArgs e) { base.OnDockChanged(e); FlowDirection = Dock == DockStyle.Left || Dock == DockStyle.Right ? FlowDirection.TopDown : FlowDirection.LeftToRight; }
    }

    public class UltraDockManager : Component, ISupportInitialize
    {
        readonly List<UnpinnedTabArea> tabAreas = new List<UnpinnedTabArea>();
        AutoHideControl flyout;
        DockableControlPane flyoutPane;
        int updateLevel;
        bool initializing;

        public UltraDockManager() { DockAreas = new DockAreasCollection(this); ControlPanes = new ControlPanesCollection(this); }
        public UltraDockManager(IContainer container) : this() { if (container != null) container.Add(this); }

        public DockAreasCollection DockAreas { get; private set; }
        public ControlPanesCollection ControlPanes { get; private set; }
        public Control HostControl { get; set; }
        public PaneSettings DefaultPaneSettings { get; } = new PaneSettings();
        public PaneSettings DefaultGroupSettings { get; } = new PaneSettings();
        public bool AllowDrop { get; set; }
        public bool AnimationEnabled { get; set; }
        public int AutoHideDelay { get; set; }
        public bool CompressUnpinnedTabs { get; set; }
        public DragWindowStyle DragWindowStyle { get; set; }
        public DockAreaLayoutStyle LayoutStyle { get; set; }
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowPinButton { get; set; } = true;
        public bool UseDefaultContextMenus { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool UseAppStyling { get; set; } = true;
        public WindowStyle WindowStyle { get; set; }
        public IUIElementDrawFilter DrawFilter { get; set; }
        public bool IsUpdating { get { return updateLevel > 0; } }

        public event PaneEventHandler AfterDockChange, AfterToggleDockState, AfterPaneButtonClickPane;
        public event PaneButtonEventHandler AfterPaneButtonClick;
        public event CancelablePaneButtonEventHandler BeforePaneButtonClick;
        public event ControlPaneEventHandler PaneActivate, PaneDeactivate;
        public event CancelableControlPaneEventHandler BeforeShowFlyout;
        public event PaneDisplayedEventHandler PaneDisplayed;
        public event PaneHiddenEventHandler PaneHidden;
        public event PropertyChangedEventHandler PropertyChanged;

        public void BeginUpdate() { updateLevel++; }
        public void EndUpdate() { if (updateLevel > 0) updateLevel--; }
        public void SuspendLayout() { if (HostControl != null) HostControl.SuspendLayout(); }
        public void ResumeLayout() { ResumeLayout(true); }
        public void ResumeLayout(bool performLayout) { if (HostControl != null) HostControl.ResumeLayout(performLayout); }
        public void BeginInit() { initializing = true; }
        public void EndInit()
        {
            initializing = false;
            foreach (DockAreaPane a in DockAreas) Attach(a);
            foreach (var p in ControlPanes)
            {
                var w = p.Window; if (w == null || !p.Closed) continue;
                w.Visible = false;
                var area = w.Parent as WindowDockingArea; if (area != null) area.Visible = area.Controls.OfType<DockableWindow>().Any(x => x.Visible);
            }
            RefreshTabs();
        }

        public DockablePaneBase PaneFromKey(string key)
        {
            foreach (DockAreaPane a in DockAreas)
            {
                if (a.Key == key) return a;
                var stack = new Stack<DockablePaneBase>(); stack.Push(a);
                while (stack.Count > 0) { var p = stack.Pop(); if (p.Key == key) return p; var g = p as DockableGroupPane; if (g != null) foreach (DockablePaneBase c in g.Panes) stack.Push(c); }
            }
            return null;
        }
        public DockableControlPane PaneFromControl(Control control) { return ControlPanes[control]; }
        internal void RaisePaneActivate(DockableControlPane p) { var h = PaneActivate; if (h != null) h(this, new ControlPaneEventArgs(p)); }

        /// <summary>Makes sure each control pane's control sits in a DockableWindow inside a docking area of the host.</summary>
        internal void Attach(DockablePaneBase pane)
        {
            pane.Manager = this;
            var g = pane as DockableGroupPane; if (g != null) foreach (DockablePaneBase c in g.Panes) c.Manager = this;
            if (initializing || HostControl == null) return;
            var area = pane.DockAreaPane;
            foreach (var cp in pane.ControlPanes())
            {
                cp.Manager = this;
                if (cp.Control == null) continue;
                var w = cp.Window;
                if (w == null)
                {
                    WindowDockingArea host = area == null ? null : area.DockingArea;
                    if (host == null)
                    {
                        host = new WindowDockingArea { Owner = this };
                        var loc = area == null ? DockedLocation.DockedLeft : area.DockedLocation;
                        host.Dock = loc == DockedLocation.DockedRight ? DockStyle.Right : loc == DockedLocation.DockedTop ? DockStyle.Top : loc == DockedLocation.DockedBottom ? DockStyle.Bottom : DockStyle.Left;
                        if (host.Dock == DockStyle.Left || host.Dock == DockStyle.Right) host.Width = Math.Max(area != null && area.Size.Width > 0 ? area.Size.Width : 0, cp.Size.Width > 0 ? cp.Size.Width : 200);
                        else host.Height = area != null && area.Size.Height > 0 ? area.Size.Height : 150;
                        HostControl.Controls.Add(host);
                        if (area != null) area.DockingArea = host;
                    }
                    w = new DockableWindow { Owner = this };
                    if (cp.Control.Parent != null) cp.Control.Parent.Controls.Remove(cp.Control);
                    cp.Control.Dock = DockStyle.Fill;
                    w.Controls.Add(cp.Control);
                    host.Controls.Add(w);
                }
                else
                {
                    cp.Control.Dock = DockStyle.Fill;
                    if (area != null && area.DockingArea == null) area.DockingArea = w.Parent as WindowDockingArea;
                }
            }
        }

        internal void Register(UnpinnedTabArea a) { if (!tabAreas.Contains(a)) tabAreas.Add(a); if (!initializing) RefreshTabs(); }

        static DockStyle SideOf(DockableControlPane p)
        {
            var a = p.DockAreaPane;
            if (a != null)
                switch (a.DockedLocation) { case DockedLocation.DockedRight: return DockStyle.Right; case DockedLocation.DockedTop: return DockStyle.Top; case DockedLocation.DockedBottom: return DockStyle.Bottom; }
            return DockStyle.Left;
        }

        internal void UpdatePane(DockableControlPane p, bool closedChanged)
        {
            var w = p.Window;
            if (flyoutPane == p) HideFlyout();
            if (w != null)
            {
                bool show = !p.Closed && p.Pinned;
                var area = w.Parent as WindowDockingArea;
                if (!p.Pinned && !p.Closed && area != null)
                {
                    // an unpinned pane keeps its window in the docking area, hidden; the tab button flies it out
                }
                w.Visible = show;
                if (area != null) { area.Visible = area.Controls.OfType<DockableWindow>().Any(x => x.Visible); area.Arrange(); }
            }
            if (closedChanged)
            {
                if (p.Closed) { var h = PaneHidden; if (h != null) h(this, new PaneHiddenEventArgs(p)); }
                else { var h = PaneDisplayed; if (h != null) h(this, new PaneDisplayedEventArgs(p)); }
            }
            RefreshTabs();
        }

        void RefreshTabs()
        {
            foreach (var t in tabAreas)
            {
                if (t.IsDisposed) continue;
                t.Controls.Clear();
                foreach (var p in ControlPanes.Where(x => !x.Pinned && !x.Closed && SideOf(x) == t.Dock))
                {
                    var pane = p;
                    var b = new Button { Text = p.TextTab ?? p.Text ?? p.Key, AutoSize = true, FlatStyle = FlatStyle.Flat, Margin = new Padding(1) };
                    b.Click += (s, e) => ToggleFlyout(pane, t);
                    t.Controls.Add(b);
                }
            }
            // windows of unpinned panes stay hidden
            foreach (var p in ControlPanes) { var w = p.Window; if (w != null && !p.Pinned && flyoutPane != p) { w.Visible = false; var a = w.Parent as WindowDockingArea; if (a != null) a.Visible = a.Controls.OfType<DockableWindow>().Any(x => x.Visible); } }
        }

        void ToggleFlyout(DockableControlPane p, UnpinnedTabArea tabArea)
        {
            if (flyoutPane == p) { HideFlyout(); return; }
            HideFlyout();
            var c = new CancelableControlPaneEventArgs(p); var h = BeforeShowFlyout; if (h != null) h(this, c); if (c.Cancel) return;
            var w = p.Window; if (w == null || HostControl == null) return;
            if (flyout == null || flyout.IsDisposed) { flyout = HostControl.Controls.OfType<AutoHideControl>().FirstOrDefault() ?? new AutoHideControl { Owner = this }; if (flyout.Parent == null) HostControl.Controls.Add(flyout); }
            flyout.Tag = w.Parent;
            flyout.Dock = tabArea.Dock == DockStyle.Fill ? DockStyle.Left : tabArea.Dock;
            int ext = p.FlyoutSize.Width > 0 ? p.FlyoutSize.Width : p.OriginalControlBounds.Width > 0 ? p.OriginalControlBounds.Width : 250;
            if (flyout.Dock == DockStyle.Left || flyout.Dock == DockStyle.Right) flyout.Width = Math.Max(ext, 150); else flyout.Height = p.FlyoutSize.Height > 0 ? p.FlyoutSize.Height : 200;
            flyout.Controls.Add(w); w.Dock = DockStyle.Fill; w.Visible = true;
            flyout.Visible = true; flyout.BringToFront();
            flyoutPane = p;
        }

        void HideFlyout()
        {
            if (flyout == null || flyoutPane == null) { flyoutPane = null; return; }
            var w = flyoutPane.Window; var home = flyout.Tag as Control;
            if (w != null) { w.Visible = false; if (home != null && home != flyout) home.Controls.Add(w); }
            flyout.Visible = false; flyoutPane = null;
        }

        // ---------- layout persistence: closed / pinned state and size of each control pane ----------
        public void SaveAsXML(string fileName) { using (var fs = File.Create(fileName)) SaveAsXML(fs); }
        public void SaveAsXML(Stream stream)
        {
            var w = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, CloseOutput = false });
            w.WriteStartElement("DockManager");
            foreach (var p in ControlPanes)
            {
                w.WriteStartElement("Pane");
                w.WriteAttributeString("Key", p.Key ?? (p.Control == null ? "" : p.Control.Name));
                w.WriteAttributeString("Closed", p.Closed.ToString()); w.WriteAttributeString("Pinned", p.Pinned.ToString());
                var s = p.ActualSize; w.WriteAttributeString("Width", s.Width.ToString()); w.WriteAttributeString("Height", s.Height.ToString());
                w.WriteEndElement();
            }
            w.WriteEndElement(); w.Flush();
        }
        public void LoadFromXML(string fileName) { using (var fs = File.OpenRead(fileName)) LoadFromXML(fs); }
        public void LoadFromXML(Stream stream)
        {
            var doc = new XmlDocument(); doc.Load(stream);
            if (doc.DocumentElement == null || doc.DocumentElement.Name != "DockManager") throw new InvalidDataException("Not a dock layout");
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("Pane"))
            {
                string key = e.GetAttribute("Key");
                var p = ControlPanes.FirstOrDefault(x => (x.Key ?? (x.Control == null ? "" : x.Control.Name)) == key);
                if (p == null) continue;
                bool b; int wdt, hgt;
                if (bool.TryParse(e.GetAttribute("Closed"), out b)) p.Closed = b;
                if (bool.TryParse(e.GetAttribute("Pinned"), out b)) p.Pinned = b;
                if (int.TryParse(e.GetAttribute("Width"), out wdt) && int.TryParse(e.GetAttribute("Height"), out hgt) && wdt > 0) p.Size = new Size(wdt, hgt);
            }
        }
        public void SaveAsBinary(Stream stream) { SaveAsXML(stream); }
        public void LoadFromBinary(Stream stream) { LoadFromXML(stream); }
    }
}
