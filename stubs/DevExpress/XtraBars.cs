// Stand-in for DevExpress XtraBars (BarManager with a main menu bar) as used by the ReWe plug-ins 001/002:
// the bar is built as a WinForms ToolStrip inside the top BarDockControl; sub items become drop-down
// buttons, and a click raises the item's ItemClick event.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, LinkPersistInfo link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public LinkPersistInfo Link { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItemImageOptions
    {
        public int ImageIndex { get; set; } = -1;
    }

    public abstract class BarItem : Component
    {
        public string Caption { get; set; } = "";
        public int Id { get; set; }
        public string Name { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public event ItemClickEventHandler ItemClick;
        internal void OnClick(LinkPersistInfo link) => ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));
    }

    public class BarButtonItem : BarItem { }

    public class BarSubItem : BarItem
    {
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
        public BarItemPaintStyle PaintStyle { get; set; }
    }

    /// <summary>One entry of a bar or sub menu; beginGroup puts a separator before it.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; }
        public bool BeginGroup { get; }
    }

    public class OptionsBar
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DrawDragBorder { get; set; } = true;
        public bool MultiLine { get; set; }
        public bool RotateWhenVertical { get; set; } = true;
        public bool UseWholeRow { get; set; }
    }

    public class Bar
    {
        public string BarName { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; } = BarDockStyle.Top;
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
        public OptionsBar OptionsBar { get; } = new OptionsBar();
        public string Text { get; set; }
    }

    /// <summary>Area at one side of the form that holds the bars docked there.</summary>
    public class BarDockControl : Control
    {
        public BarManager Manager { get; set; }
    }

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager() { }
        public BarManager(IContainer container) { container?.Add(this); }

        public List<Bar> Bars { get; } = new List<Bar>();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public List<BarItem> Items { get; } = new List<BarItem>();
        public Control Form { get; set; }
        public object Images { get; set; }
        public Bar MainMenu { get; set; }
        public int MaxItemId { get; set; }

        public void BeginInit() { }

        /// <summary>Builds one ToolStrip per bar in the dock control of the bar's side.</summary>
        public void EndInit()
        {
            foreach (var bar in Bars)
            {
                var dock = DockControls.FirstOrDefault(d => d.Dock.ToString() == bar.DockStyle.ToString());
                if (dock == null) continue;
                var strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, Text = bar.Text };
                AddLinks(strip.Items, bar.LinksPersistInfo, false);
                dock.Controls.Add(strip);
            }
        }

        private void AddLinks(ToolStripItemCollection target, List<LinkPersistInfo> links, bool inMenu)
        {
            foreach (var link in links)
            {
                if (link.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                var item = link.Item;
                var image = (Images as ImageCollection)?.GetImage(item.ImageOptions.ImageIndex);
                if (item is BarSubItem sub)
                {
                    var drop = new ToolStripDropDownButton(sub.Caption, image);
                    AddLinks(drop.DropDownItems, sub.LinksPersistInfo, true);
                    target.Add(drop);
                }
                else
                {
                    ToolStripItem button = inMenu
                        ? (ToolStripItem)new ToolStripMenuItem(item.Caption, image)
                        : new ToolStripButton(item.Caption, image) { DisplayStyle = image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText };
                    var l = link;
                    button.Click += (s, e) => item.OnClick(l);
                    target.Add(button);
                }
            }
        }
    }
}
