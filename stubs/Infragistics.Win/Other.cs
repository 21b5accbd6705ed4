// Stand-in for the remaining small Infragistics WinForms parts: UltraWinToolTip (over ToolTip), UltraWinStatusBar
// (over StatusStrip), UltraWinProgressBar (over ProgressBar), UltraWinExplorerBar (item list with thumbnails over
// ListView), UltraWinRadialMenu (shown as a context menu: no radial renderer here), FormattedLinkLabel (markup shown
// as plain text in a TextBox), Printing.UltraPrintPreviewControl (over PrintPreviewControl), UltraWinCalcManager
// (formulas are not evaluated: no calc engine), UltraWinEditors.UltraControlContainerEditor, and namespaces that
// callers only import.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolTip
{
    public class UltraToolTipInfo
    {
        public UltraToolTipInfo() { }
        public UltraToolTipInfo(string toolTipText, ToolTipImage toolTipImage, string toolTipTitle, DefaultableBoolean enabled) { ToolTipText = toolTipText; ToolTipImage = toolTipImage; ToolTipTitle = toolTipTitle; Enabled = enabled; }
        public string ToolTipText { get; set; }
        public string ToolTipTitle { get; set; }
        public string ToolTipTextFormatted { get; set; }
        public ToolTipImage ToolTipImage { get; set; }
        public DefaultableBoolean Enabled { get; set; }
        public AppearanceBase Appearance { get; set; }
        public Image ToolTipImageCustom { get; set; }
    }

    /// <summary>Tool tips per control over a WinForms ToolTip (title and icon from the info).</summary>
    public class UltraToolTipManager : Component
    {
        readonly ToolTip tip = new ToolTip();
        readonly Dictionary<Control, UltraToolTipInfo> infos = new Dictionary<Control, UltraToolTipInfo>();
        public UltraToolTipManager() { }
        public UltraToolTipManager(IContainer container) { if (container != null) container.Add(this); }
        public Control ContainingControl { get; set; }
        public AppearanceBase Appearance { get; set; }
        public int AutoPopDelay { get { return tip.AutoPopDelay; } set { tip.AutoPopDelay = value; } }
        public int InitialDelay { get { return tip.InitialDelay; } set { tip.InitialDelay = value; } }
        public bool Enabled { get { return tip.Active; } set { tip.Active = value; } }
        public ToolTipDisplayStyle DisplayStyle { get; set; }
        public UltraToolTipInfo GetUltraToolTip(Control control)
        {
            UltraToolTipInfo i;
            if (!infos.TryGetValue(control, out i)) { i = new UltraToolTipInfo(); infos[control] = i; }
            return i;
        }
        public void SetUltraToolTip(Control control, UltraToolTipInfo info)
        {
            if (control == null) return;
            if (info == null) { infos.Remove(control); tip.SetToolTip(control, null); return; }
            infos[control] = info;
            tip.SetToolTip(control, info.Enabled == DefaultableBoolean.False ? null : Text(info));
        }
        static string Text(UltraToolTipInfo i) { return i.ToolTipText ?? (i.ToolTipTextFormatted == null ? null : Regex.Replace(i.ToolTipTextFormatted, "<[^>]+>", "")); }
        public void ShowToolTip(Control control) { ShowToolTip(control, Cursor.Position); }
        /// <summary>The callers (037 UAThmbCtrl.ScanOcrAndArchive) pass false only; the flag is not evaluated and the tip shows at the cursor.</summary>
        public void ShowToolTip(Control control, bool flag) { ShowToolTip(control, Cursor.Position); }
        public void ShowToolTip(Control control, Point screenLocation)
        {
            UltraToolTipInfo i; if (control == null || !infos.TryGetValue(control, out i)) return;
            tip.ToolTipTitle = i.ToolTipTitle ?? "";
            tip.ToolTipIcon = i.ToolTipImage == ToolTipImage.Error ? ToolTipIcon.Error : i.ToolTipImage == ToolTipImage.Info ? ToolTipIcon.Info : i.ToolTipImage == ToolTipImage.Warning ? ToolTipIcon.Warning : ToolTipIcon.None;
            var p = control.PointToClient(screenLocation);
            tip.Show(Text(i) ?? "", control, p.X, p.Y + 20, AutoPopDelay > 0 ? AutoPopDelay : 5000);
        }
        public void HideToolTip() { foreach (var c in infos.Keys) tip.Hide(c); }
        protected override void Dispose(bool disposing) { if (disposing) tip.Dispose(); base.Dispose(disposing); }
    }
    public enum ToolTipDisplayStyle { Default, Standard, BalloonTip, Office2007, WindowsVista }
}

namespace Infragistics.Win.UltraWinStatusBar
{
    public class UltraStatusPanel : KeyedSubObjectBase
    {
        internal ToolStripStatusLabel Label = new ToolStripStatusLabel();
        public string Text { get { return Label.Text; } set { Label.Text = value; } }
        public int Width { get { return Label.Width; } set { Label.AutoSize = false; Label.Width = value; } }
        public bool Visible { get { return Label.Visible; } set { Label.Visible = value; } }
        public AppearanceBase Appearance { get; set; }
    }
    public class StatusPanelsCollection : SubObjectsCollection<UltraStatusPanel>
    {
        internal StatusStrip Strip;
        protected override void OnAdded(UltraStatusPanel item) { Strip.Items.Add(item.Label); }
        protected override void OnRemoved(UltraStatusPanel item) { Strip.Items.Remove(item.Label); }
        public UltraStatusPanel Add(string key) { var p = new UltraStatusPanel { Key = key }; base.Add(p); return p; }
        public void AddRange(UltraStatusPanel[] panels) { base.AddRange(panels); }
    }

    /// <summary>Status bar over StatusStrip; Text shows in a spring label, Panels add labels.</summary>
    public class UltraStatusBar : StatusStrip, ISupportInitialize
    {
        readonly ToolStripStatusLabel text = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
        public UltraStatusBar() { Items.Add(text); Panels = new StatusPanelsCollection { Strip = this }; }
        public override string Text { get { return text.Text; } set { text.Text = value; } }
        public StatusPanelsCollection Panels { get; private set; }
        AppearanceBase appearance;
        public AppearanceBase Appearance { get { return appearance ?? (appearance = new Appearance()); } set { appearance = value; } }
        public AppearanceBase PanelAppearance { get; set; }
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Infragistics.Win.UltraWinProgressBar
{
    public enum ProgressBarStyle { Default, Continuous, Segmented, SegmentedPartial }
    public class UltraProgressBar : ProgressBar
    {
        ProgressBarStyle style;
        public UltraProgressBar() { }
        public new ProgressBarStyle Style { get { return style; } set { style = value; base.Style = value == ProgressBarStyle.Continuous ? System.Windows.Forms.ProgressBarStyle.Continuous : System.Windows.Forms.ProgressBarStyle.Blocks; } }
        public AppearanceBase Appearance { get; set; }
        public AppearanceBase FillAppearance { get; set; }
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public new int Value { get { return base.Value; } set { base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); } }
    }
}

namespace Infragistics.Win.UltraWinExplorerBar
{
    public enum ClickArea { None, Group, ItemPart1, ItemPart2, ItemPart3, NavigationPane }
    public enum GroupStyle { Default, LargeImagesWithText, SmallImagesWithText, ControlContainer, Office2007 }
    public enum ItemDragStyle { Default, None, Enabled }
    public enum UltraExplorerBarStyle { Default, ExplorerBar, Listbar, OutlookNavigationPane, Toolbox, VisualStudio2005Toolbox, Outlook2007 }
    public enum UltraExplorerBarViewStyle { Default, Office2000, Office2003, Office2007, XP, XPExplorerBar, Outlook }

    public class ItemAppearances { public AppearanceBase Appearance { get; set; } = new Appearance(); public AppearanceBase ActiveAppearance { get; set; } public AppearanceBase CheckedAppearance { get; set; } public AppearanceBase HotTrackAppearance { get; set; } }
    public class ItemSettings
    {
        public ItemAppearances AppearancesSmall { get; } = new ItemAppearances();
        public ItemAppearances AppearancesLarge { get; } = new ItemAppearances();
        public ItemDragStyle AllowDragCopy { get; set; }
        public ItemDragStyle AllowDragMove { get; set; }
        public DefaultableBoolean AllowEdit { get; set; }
        public DefaultableBoolean HotTracking { get; set; }
        public string ToolTipText { get; set; }
    }
    public class GroupSettings
    {
        public ItemAppearances AppearancesSmall { get; } = new ItemAppearances();
        public ItemAppearances AppearancesLarge { get; } = new ItemAppearances();
        public DefaultableBoolean AllowDrag { get; set; }
        public DefaultableBoolean AllowEdit { get; set; }
        public DefaultableBoolean AllowItemDrop { get; set; }
        public GroupStyle Style { get; set; }
    }
    public class Margins { public bool ForceSerialization { get; set; } public int Left { get; set; } public int Top { get; set; } public int Right { get; set; } public int Bottom { get; set; } }

    public class UltraExplorerBarItem : KeyedSubObjectBase
    {
        internal readonly ListViewItem lvi = new ListViewItem();
        internal UltraExplorerBarGroup Group_;
        public UltraExplorerBarItem() { lvi.Tag = this; }
        public UltraExplorerBarItem(string key) : this() { Key = key; }
        public string Text { get { return lvi.Text; } set { lvi.Text = value ?? ""; } }
        public string ToolTipText { get { return lvi.ToolTipText; } set { lvi.ToolTipText = value; } }
        public ItemSettings Settings { get; } = new ItemSettings();
        public UltraExplorerBarGroup Group { get { return Group_; } }
        public int Index { get { return Group_ == null ? -1 : Group_.Items.IndexOf(this); } }
        bool isChecked;
        public bool Checked { get { return isChecked; } set { isChecked = value; lvi.Selected = value; if (value && Group_ != null && Group_.Bar != null) Group_.Bar.SetChecked(this); } }
        public void ResetChecked() { Checked = false; }
        internal void ResetCheckedSilently() { isChecked = false; }
        public bool Active { get { return Group_ != null && Group_.Bar != null && Group_.Bar.ActiveItem == this; } set { if (value && Group_ != null && Group_.Bar != null) Group_.Bar.ActiveItem = this; } }
        public bool Visible { get; set; } = true;
        public override string ToString() { return Text; }
    }

    public class UltraExplorerBarItemsCollection : SubObjectsCollection<UltraExplorerBarItem>
    {
        readonly UltraExplorerBarGroup group;
        public UltraExplorerBarItemsCollection(UltraExplorerBarGroup group) { this.group = group; }
        protected override void OnAdded(UltraExplorerBarItem item) { item.Group_ = group; if (group.Bar != null) group.Bar.Rebuild(); }
        protected override void OnRemoved(UltraExplorerBarItem item) { item.Group_ = null; item.lvi.Remove(); if (group.Bar != null) group.Bar.Rebuild(); }
        public UltraExplorerBarItem Add(string key) { var i = new UltraExplorerBarItem(key) { Text = key }; base.Add(i); return i; }
        public UltraExplorerBarItem Add(string key, string text) { var i = new UltraExplorerBarItem(key) { Text = text }; base.Add(i); return i; }
        public new UltraExplorerBarItem Add(UltraExplorerBarItem item) { base.Add(item); return item; }
        public void AddRange(UltraExplorerBarItem[] items) { base.AddRange(items); }
    }

    public class UltraExplorerBarGroup : KeyedSubObjectBase
    {
        internal UltraExplorerBar Bar;
        public UltraExplorerBarGroup() { Items = new UltraExplorerBarItemsCollection(this); }
        public UltraExplorerBarGroup(string key) : this() { Key = key; }
        public string Text { get; set; }
        public UltraExplorerBarItemsCollection Items { get; private set; }
        public bool Expanded { get; set; } = true;
        public bool Visible { get; set; } = true;
        public UltraExplorerBarItem CheckedItem { get { foreach (UltraExplorerBarItem i in Items) if (i.Checked) return i; return null; } }
        public GroupSettings Settings { get; } = new GroupSettings();
        public int Index { get { return Bar == null ? -1 : Bar.Groups.IndexOf(this); } }
    }

    public class UltraExplorerBarGroupsCollection : SubObjectsCollection<UltraExplorerBarGroup>
    {
        readonly UltraExplorerBar bar;
        internal UltraExplorerBarGroupsCollection(UltraExplorerBar bar) { this.bar = bar; }
        protected override void OnAdded(UltraExplorerBarGroup item) { item.Bar = bar; bar.Rebuild(); }
        public UltraExplorerBarGroup Add(string key) { var g = new UltraExplorerBarGroup(key) { Text = key }; base.Add(g); return g; }
        public UltraExplorerBarGroup Add(string key, string text) { var g = new UltraExplorerBarGroup(key) { Text = text }; base.Add(g); return g; }
        public void AddRange(UltraExplorerBarGroup[] groups) { base.AddRange(groups); }
    }

    public class ItemEventArgs : EventArgs { public ItemEventArgs(UltraExplorerBarItem item) { Item = item; } public UltraExplorerBarItem Item { get; private set; } }
    public class ItemDroppedEventArgs : ItemEventArgs { public ItemDroppedEventArgs(UltraExplorerBarItem item, UltraExplorerBarGroup group) : base(item) { Group = group; } public UltraExplorerBarGroup Group { get; private set; } }
    public class CancelableContextMenuInitializingEventArgs : CancelEventArgs
    {
        public CancelableContextMenuInitializingEventArgs(ClickArea area, UltraExplorerBarItem item, UltraExplorerBarGroup group, ContextMenu menu) { ClickArea = area; Item = item; Group = group; ContextMenu = menu; }
        public ClickArea ClickArea { get; private set; }
        public UltraExplorerBarItem Item { get; private set; }
        public UltraExplorerBarGroup Group { get; private set; }
        public ContextMenu ContextMenu { get; set; }
    }
    public class CancelableNavigationContextMenuInitializingEventArgs : CancelEventArgs { public ContextMenu ContextMenu { get; set; } }
    public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);
    public delegate void ActiveItemChangedEventHandler(object sender, ItemEventArgs e);
    public delegate void ItemEventHandler(object sender, ItemEventArgs e);
    public delegate void ItemDroppedEventHandler(object sender, ItemDroppedEventArgs e);
    public delegate void ContextMenuInitializingEventHandler(object sender, CancelableContextMenuInitializingEventArgs e);
    public delegate void NavigationContextMenuInitializingEventHandler(object sender, CancelableNavigationContextMenuInitializingEventArgs e);

    /// <summary>Items of the groups in a ListView with large icons (item images are thumbnails); the group text is the column header.</summary>
    public class UltraExplorerBar : ListView, ISupportInitialize
    {
        readonly ImageList images = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
        int updateLevel;
        UltraExplorerBarItem active;
        bool initializing;
        public UltraExplorerBar()
        {
            Groups = new UltraExplorerBarGroupsCollection(this);
            View = View.LargeIcon; MultiSelect = false; HideSelection = false;
            LargeImageList = images; images.ImageSize = new Size(40, 56);
        }
        public new UltraExplorerBarGroupsCollection Groups { get; private set; }
        public GroupSettings GroupSettings { get; } = new GroupSettings();
        public ItemSettings ItemSettings { get; } = new ItemSettings();
        public Margins Margins { get; } = new Margins();
        public Size ImageSizeLarge { get; set; }
        public Size ImageSizeSmall { get { return images.ImageSize; } set { if (value.Width > 0 && value.Height > 0 && value.Width <= 256 && value.Height <= 256) images.ImageSize = value; } }
        public UltraExplorerBarStyle Style { get; set; }
        public UltraExplorerBarViewStyle ViewStyle { get; set; }
        public DefaultableBoolean UseLargeGroupHeaderImages { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool UseAppStyling { get; set; } = true;
        public bool IsUpdating { get { return updateLevel > 0; } }
        public event ItemClickEventHandler ItemClick;
        public event ActiveItemChangedEventHandler ActiveItemChanged;
        public event ItemDroppedEventHandler ItemDropped;
        public event ContextMenuInitializingEventHandler ContextMenuInitializing;
        public event NavigationContextMenuInitializingEventHandler NavigationContextMenuInitializing;
        public void BeginUpdate() { updateLevel++; base.BeginUpdate(); }
        public void EndUpdate() { if (updateLevel > 0) updateLevel--; base.EndUpdate(); if (updateLevel == 0) Rebuild(); }
        public void BeginInit() { initializing = true; }
        public void EndInit() { initializing = false; Rebuild(); }
        public override void Refresh() { Rebuild(); base.Refresh(); }
        public void ResetGroupHeaderContextMenu() { }
        public UltraExplorerBarItem ActiveItem
        {
            get { return active; }
            set { if (active == value) return; active = value; if (value != null) { value.lvi.Selected = true; value.lvi.EnsureVisible(); } var h = ActiveItemChanged; if (h != null) h(this, new ItemEventArgs(value)); }
        }
        internal void SetChecked(UltraExplorerBarItem item) { foreach (UltraExplorerBarGroup g in Groups) foreach (UltraExplorerBarItem i in g.Items) if (i != item) i.ResetCheckedSilently(); }
        public UltraExplorerBarItem ItemFromPoint(int x, int y) { var l = GetItemAt(x, y); return l == null ? null : l.Tag as UltraExplorerBarItem; }
        public UltraExplorerBarItem ItemFromPoint(Point p) { return ItemFromPoint(p.X, p.Y); }

        /// <summary>Puts all items (with their current images) into the list.</summary>
        internal void Rebuild()
        {
            if (initializing || updateLevel > 0) return;
            base.BeginUpdate();
            Items.Clear();
            images.Images.Clear();
            foreach (UltraExplorerBarGroup g in Groups)
            {
                if (!g.Visible || !g.Expanded) continue;
                foreach (UltraExplorerBarItem i in g.Items)
                {
                    if (!i.Visible) continue;
                    var img = i.Settings.AppearancesSmall.Appearance == null ? null : i.Settings.AppearancesSmall.Appearance.GetImage();
                    if (img != null) { images.Images.Add(img); i.lvi.ImageIndex = images.Images.Count - 1; } else i.lvi.ImageIndex = -1;
                    Items.Add(i.lvi);
                }
            }
            base.EndUpdate();
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var item = ItemFromPoint(e.X, e.Y); if (item == null || e.Button != MouseButtons.Left) return;
            ActiveItem = item;
            var h = ItemClick; if (h != null) h(this, new ItemEventArgs(item));
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right) return;
            var item = ItemFromPoint(e.X, e.Y);
            var menu = ContextMenu ?? new ContextMenu();
            var a = new CancelableContextMenuInitializingEventArgs(item == null ? ClickArea.None : ClickArea.ItemPart1, item, item == null ? null : item.Group, menu);
            var h = ContextMenuInitializing; if (h != null) h(this, a);
            if (!a.Cancel && a.ContextMenu != null && a.ContextMenu.MenuItems.Count > 0 && ContextMenu == null) a.ContextMenu.Show(this, e.Location);
        }
    }

}

namespace Infragistics.Win.UltraWinRadialMenu
{
    public enum UltraRadialMenuAction { None, Close, Open, DrillDownMenuItem, DrillUp }
    public enum CenterButtonClickAction { CenterAction, DrillUpAction, Close }

    public class RadialMenuToolSettings
    {
        public AppearanceBase Appearance { get; set; }
        public AppearanceBase CenterBackButtonAppearance { get; set; }
        public AppearanceBase CenterButtonAppearance { get; set; }
        public AppearanceBase CenterToggleButtonAppearance { get; set; }
        public AppearanceBase DrillDownButtonAppearance { get; set; }
        public AppearanceBase DrillDownButtonHotTrackAppearance { get; set; }
        public AppearanceBase InnerToolAreaHotTrackAppearance { get; set; }
        public AppearanceBase ToolTipAppearance { get; set; }
        /// <summary>False hides the tools' tool tips (set on the menu's ToolSettings).</summary>
        public DefaultableBoolean ShowToolTips { get; set; }
    }
    public class RadialMenuSettings
    {
        public Size Size { get; set; } = new Size(300, 300);
        public int WedgeCount { get; set; }
        public Size CenterButtonImageSize { get; set; }
        public AppearanceBase OuterRingAppearance { get; set; }
    }

    public class RadialMenuTool : KeyedSubObjectBase
    {
        public RadialMenuTool() { Tools = new RadialMenuToolsCollection(this); }
        public RadialMenuTool(string key) : this() { Key = key; }
        public string Text { get; set; }
        public string ToolTipText { get; set; }
        public bool Checkable { get; set; }
        public bool Checked { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public int VisiblePosition { get; set; }
        public RadialMenuToolSettings ToolSettings { get; } = new RadialMenuToolSettings();
        public RadialMenuToolsCollection Tools { get; private set; }
        public RadialMenuToolsCollection ParentCollection { get; internal set; }
        public RadialMenuTool Parent { get { return ParentCollection == null ? null : ParentCollection.Owner; } }
    }
    public class RadialMenuToolsCollection : SubObjectsCollection<RadialMenuTool>
    {
        internal RadialMenuToolsCollection(RadialMenuTool owner) { Owner = owner; }
        public RadialMenuTool Owner { get; private set; }
        protected override void OnAdded(RadialMenuTool item) { item.ParentCollection = this; }
    }

    public class RadialMenuToolClickEventArgs : EventArgs { public RadialMenuToolClickEventArgs(RadialMenuTool tool) { Tool = tool; } public RadialMenuTool Tool { get; private set; } }
    public class RadialMenuToolDrillDownButtonClickEventArgs : CancelEventArgs { public RadialMenuToolDrillDownButtonClickEventArgs(RadialMenuTool tool) { Tool = tool; } public RadialMenuTool Tool { get; private set; } }
    public class CenterButtonClickEventArgs : EventArgs { public CenterButtonClickEventArgs(CenterButtonClickAction action) { Action = action; } public CenterButtonClickAction Action { get; private set; } }

    /// <summary>Stand-in: the radial menu is shown as a context menu (sub tools as sub menus) at the requested point.</summary>
    public class UltraRadialMenu : Component, ISupportInitialize
    {
        ContextMenuStrip menu;
        public void BeginInit() { }
        public void EndInit() { }
        public UltraRadialMenu() { }
        public UltraRadialMenu(IContainer container) { if (container != null) container.Add(this); }
        public RadialMenuTool CenterTool { get; set; } = new RadialMenuTool("Center");
        public Control OwningControl { get; set; }
        public RadialMenuSettings MenuSettings { get; } = new RadialMenuSettings();
        public RadialMenuToolSettings ToolSettings { get; } = new RadialMenuToolSettings();
        public CenterButtonClickAction CenterButtonClickAction { get; set; }
        public bool Expanded { get; set; }
        public bool IsOpen { get { return menu != null && menu.Visible; } }
        public event EventHandler<RadialMenuToolClickEventArgs> ToolClick;
        public event EventHandler<RadialMenuToolDrillDownButtonClickEventArgs> DrillDownButtonClick;
        public event EventHandler<CenterButtonClickEventArgs> CenterButtonClick;
        public event EventHandler Closed;
        public RadialMenuTool FindRootTool() { return CenterTool; }
        public void PerformAction(UltraRadialMenuAction action) { if (action == UltraRadialMenuAction.Close) Hide(); }
        void Fill(ToolStripItemCollection items, RadialMenuTool parent)
        {
            foreach (var t in parent.Tools.OrderBy(x => x.VisiblePosition))
            {
                if (!t.Visible) continue;
                var tool = t;
                var mi = new ToolStripMenuItem(t.Text ?? t.Key) { ToolTipText = t.ToolTipText, Enabled = t.Enabled, Checked = t.Checkable && t.Checked };
                var img = t.ToolSettings.Appearance == null ? null : t.ToolSettings.Appearance.GetImage(); if (img != null) mi.Image = img;
                if (t.Tools.Count > 0)
                {
                    Fill(mi.DropDownItems, t);
                    mi.DropDownOpening += (s, e) => { var h = DrillDownButtonClick; if (h != null) h(this, new RadialMenuToolDrillDownButtonClickEventArgs(tool)); };
                }
                else mi.Click += (s, e) => { if (tool.Checkable) tool.Checked = !tool.Checked; var h = ToolClick; if (h != null) h(this, new RadialMenuToolClickEventArgs(tool)); };
                items.Add(mi);
            }
        }
        public void Show(Control control, Point location)
        {
            Hide();
            menu = new ContextMenuStrip { ShowItemToolTips = ToolSettings.ShowToolTips != DefaultableBoolean.False };
            Fill(menu.Items, CenterTool);
            menu.Closed += (s, e) => { Expanded = false; var h = Closed; if (h != null) h(this, EventArgs.Empty); };
            Expanded = true;
            menu.Show(control ?? OwningControl, location);
        }
        public void Show(Point screenLocation) { if (OwningControl != null) Show(OwningControl, OwningControl.PointToClient(screenLocation)); }
        public void Hide() { if (menu != null) { var m = menu; menu = null; m.Close(); m.Dispose(); } Expanded = false; }
    }
}

namespace Infragistics.Win.FormattedLinkLabel
{
    public class ParsedFormattedTextValue
    {
        public ParsedFormattedTextValue(string value) { Value = value; }
        public string Value { get; private set; }
        public string UnformattedText { get { return Regex.Replace(Value ?? "", "<[^>]+>", ""); } }
        public override string ToString() { return Value; }
    }
    public class FormattedTextEditInfo { readonly TextBox box; internal FormattedTextEditInfo(TextBox b) { box = b; } public void SelectAll() { box.SelectAll(); } }

    /// <summary>Formatted text editor over TextBox: the markup is shown without tags.</summary>
    public class UltraFormattedTextEditor : TextBox
    {
        public UltraFormattedTextEditor() { Multiline = true; EditInfo = new FormattedTextEditInfo(this); }
        public FormattedTextEditInfo EditInfo { get; private set; }
        public object Value { get { return Text; } set { Text = value is ParsedFormattedTextValue ? ((ParsedFormattedTextValue)value).UnformattedText : Convert.ToString(value); } }
        public AppearanceBase Appearance { get; set; }
        public bool UseAppStyling { get; set; } = true;
    }
}

namespace Infragistics.Win.Printing
{
    /// <summary>Print preview over PrintPreviewControl.</summary>
    public class UltraPrintPreviewControl : PrintPreviewControl, System.ComponentModel.ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public Color BackColorInternal { get { return BackColor; } set { BackColor = value; } }
        public AppearanceBase Appearance { get; set; }
    }
    public class UltraPrintDocument : System.Drawing.Printing.PrintDocument
    {
        public UltraPrintDocument() { }
        public UltraPrintDocument(IContainer container) { if (container != null) container.Add(this); }
        public AppearanceBase Page { get; set; }
        public string Header { get; set; }
        public string Footer { get; set; }
    }
}

namespace Infragistics.Win.Printing.Platform { internal static class PlatformNamespace { } }
namespace Infragistics.Win.Layout { internal static class LayoutNamespace { } }
namespace Infragistics.Win.DataSource { internal static class DataSourceNamespace { } }
namespace Infragistics.Win.UltraWinTreeNav { internal static class TreeNavNamespace { } }
namespace Infragistics.Excel { internal static class ExcelNamespace { } }

namespace Infragistics.Win.UltraWinCalcManager
{
    /// <summary>Stand-in: there is no formula engine here, so formulas of grid columns are not evaluated.</summary>
    public class UltraCalcManager : Component, ISupportInitialize
    {
        public UltraCalcManager() { }
        public UltraCalcManager(IContainer container) { if (container != null) container.Add(this); }
        public Control ContainingControl { get; set; }
        public bool DeferredCalculationsEnabled { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>Editor that shows a control (RenderingControl) in grid cells, its RenderingControlPropertyName bound to the cell value.</summary>
    public class UltraControlContainerEditor : Component
    {
        public UltraControlContainerEditor() { }
        public UltraControlContainerEditor(IContainer container) { if (container != null) container.Add(this); }
        public Control RenderingControl { get; set; }
        public string RenderingControlPropertyName { get; set; }
        public Control EditingControl { get; set; }
        public string EditingControlPropertyName { get; set; }
        public bool ApplyOwnerAppearanceToRenderingControl { get; set; }
        /// <summary>Sets the rendering control's bound property to value and draws the control into a bitmap.</summary>
        public Bitmap Render(object value, Size size)
        {
            if (RenderingControl == null || size.Width <= 0 || size.Height <= 0) return null;
            var p = RenderingControlPropertyName == null ? null : RenderingControl.GetType().GetProperty(RenderingControlPropertyName);
            if (p != null && p.CanWrite) { try { p.SetValue(RenderingControl, value == null || value is DBNull ? null : Convert.ChangeType(value, p.PropertyType)); } catch { } }
            RenderingControl.Size = size;
            var bmp = new Bitmap(size.Width, size.Height);
            try { RenderingControl.DrawToBitmap(bmp, new Rectangle(Point.Empty, size)); } catch { }
            return bmp;
        }
    }
}
