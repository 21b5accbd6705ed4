// Stand-in for Infragistics.Win.UltraWinTree (UltraTree, UltraTreeNode, collections, events) over the WinForms
// TreeView: each UltraTreeNode owns a TreeNode; multi-selection, check states and node appearances are kept here
// and shown through the TreeNode colours. Also Infragistics.Win.Touch gesture delegates (no touch input here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.Touch
{
    public class GestureEventArgs : EventArgs { public Point Location { get; set; } public bool Handled { get; set; } }
    public class PressAndHoldGestureEventArgs : GestureEventArgs { }
    public class GestureStartingEventArgs : CancelEventArgs { public Point Location { get; set; } }
    public class GestureQueryStatusEventArgs : EventArgs { public bool Enabled { get; set; } public Point Location { get; set; } }
    public delegate void PressAndHoldGestureHandler(object sender, PressAndHoldGestureEventArgs e);
    public delegate void GestureStartingHandler(object sender, GestureStartingEventArgs e);
    public delegate void GestureQueryStatusHandler(object sender, GestureQueryStatusEventArgs e);
}

namespace Infragistics.Win.UltraWinTree
{
    public enum SelectType { Default, None, Single, SingleAutoDrag, Extended, ExtendedAutoDrag }
    public enum NodeStyle { Default, Standard, CheckBox, CheckBoxTriState, OptionButton, Synchronized }
    public enum NodePosition { First, Last, Next, Previous }
    public enum ViewStyle { Default, Standard, FreeForm, OutlookExpress, Grid }
    public enum AutoFitColumns { None, ResizeAllColumns, ResizeThenFillSpace }
    public enum SelectionBehavior { Default, Standard, FullRowSelect, ExtendedSelectionOnNode }
    public enum NodeDoubleClickAction { Default, None, ToggleExpansion }
    public enum ShowExpansionIndicator { Default, Always, Never, CheckOnDisplay, CheckOnExpand }
    public enum HotTrackingStyle { Default, None, Node, Text, Full }

    public class Override
    {
        public Override() { }
        AppearanceBase nodeAppearance, selectedNodeAppearance, hotTrackingNodeAppearance, expandedNodeAppearance, activeNodeAppearance;
        public AppearanceBase NodeAppearance { get { return nodeAppearance ?? (nodeAppearance = new Appearance()); } set { nodeAppearance = value; } }
        public AppearanceBase SelectedNodeAppearance { get { return selectedNodeAppearance ?? (selectedNodeAppearance = new Appearance()); } set { selectedNodeAppearance = value; } }
        public AppearanceBase HotTrackingNodeAppearance { get { return hotTrackingNodeAppearance ?? (hotTrackingNodeAppearance = new Appearance()); } set { hotTrackingNodeAppearance = value; } }
        public AppearanceBase ExpandedNodeAppearance { get { return expandedNodeAppearance ?? (expandedNodeAppearance = new Appearance()); } set { expandedNodeAppearance = value; } }
        public AppearanceBase ActiveNodeAppearance { get { return activeNodeAppearance ?? (activeNodeAppearance = new Appearance()); } set { activeNodeAppearance = value; } }
        internal bool HasNodeAppearance { get { return nodeAppearance != null; } }
        internal bool HasSelectedAppearance { get { return selectedNodeAppearance != null; } }
        public NodeStyle NodeStyle { get; set; }
        public SelectType SelectionType { get; set; }
        public NodeDoubleClickAction NodeDoubleClickAction { get; set; }
        public DefaultableBoolean Multiline { get; set; }
        public DefaultableBoolean HotTracking { get; set; }
        public DefaultableBoolean LabelEdit { get; set; }
        public DefaultableBoolean Sort { get; set; }
        public int NodeSpacingAfter { get; set; }
        public int NodeSpacingBefore { get; set; }
        public ShowExpansionIndicator ShowExpansionIndicator { get; set; }
        public UIElementBorderStyle BorderStyleNode { get; set; }
        public int ItemHeight { get; set; }
    }

    public class ColumnSettings { public AutoFitColumns AutoFitColumns { get; set; } public DefaultableBoolean AllowSorting { get; set; } }

    public class OverridesCollection
    {
        readonly Dictionary<int, Override> map = new Dictionary<int, Override>();
        public Override this[int level] { get { Override o; if (!map.TryGetValue(level, out o)) map[level] = o = new Override(); return o; } }
        internal Override Find(int level) { Override o; return map.TryGetValue(level, out o) ? o : null; }
    }

    public class UltraTreeNode : KeyedSubObjectBase
    {
        internal readonly TreeNode tn = new TreeNode();
        readonly TreeNodesCollection nodes;
        CheckState checkedState;
        bool visible = true, enabled = true;
        Override ovr;

        public UltraTreeNode() { tn.Tag = this; nodes = new TreeNodesCollection(this); }
        public UltraTreeNode(string key) : this() { Key = key; }
        public UltraTreeNode(string key, string text) : this() { Key = key; Text = text; }

        public override string Key { get { return base.Key; } set { base.Key = value; tn.Name = value ?? ""; } }
        public virtual string Text { get { return tn.Text; } set { tn.Text = value ?? ""; } }
        public TreeNodesCollection Nodes { get { return nodes; } }
        public UltraTreeNode Parent { get; internal set; }
        internal TreeNodesCollection ParentCollection { get; set; }
        public UltraTree Control { get { return ParentCollection == null ? null : ParentCollection.Tree; } }
        public Override Override { get { return ovr ?? (ovr = new Override()); } set { ovr = value; } }
        internal bool HasOverride { get { return ovr != null; } }
        public bool HasNodes { get { return nodes.Count > 0; } }
        public bool HasVisibleNodes { get { foreach (UltraTreeNode n in nodes) if (n.Visible) return true; return false; } }
        public int Index { get { return ParentCollection == null ? -1 : ParentCollection.IndexOf(this); } }
        public int Level { get { int l = 0; for (var p = Parent; p != null; p = p.Parent) l++; return l; } }
        public string FullPath { get { return tn.FullPath; } }
        public Rectangle Bounds { get { return tn.Bounds; } }
        public bool IsInView { get { return tn.IsVisible; } }
        public object DataKey { get; set; }
        public object ListObject { get; set; }
        public AppearanceBase LeftImages { get; set; }

        public bool Expanded
        {
            get { return tn.IsExpanded; }
            set { if (value) tn.Expand(); else tn.Collapse(); }
        }
        public bool Visible
        {
            get { return visible; }
            set { if (visible == value) return; visible = value; if (ParentCollection != null) ParentCollection.Sync(); }
        }
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; var t = Control; if (t != null) t.ApplyStyle(this); }
        }
        public CheckState CheckedState
        {
            get { return checkedState; }
            set
            {
                if (checkedState == value) return;
                var t = Control;
                if (t != null && !t.RaiseBeforeCheck(this, value)) return;
                checkedState = value;
                if (t != null) t.SetTnChecked(this, value == CheckState.Checked);
                else tn.Checked = value == CheckState.Checked;
                if (t != null) t.RaiseAfterCheck(this);
            }
        }
        internal void SetCheckedSilently(CheckState s) { checkedState = s; }
        public bool Selected
        {
            get { var t = Control; return t != null && t.SelectedNodes.Contains(this); }
            set
            {
                var t = Control; if (t == null) return;
                if (value) { if (!t.SelectedNodes.Contains(this)) t.SelectNodes(new[] { this }, t.IsMultiSelect); }
                else if (t.SelectedNodes.Contains(this)) { t.SelectedNodes.RemoveInternal(this); t.ApplyStyle(this); }
            }
        }
        public UltraTreeNode NextVisibleNode { get { var n = tn.NextVisibleNode; return n == null ? null : n.Tag as UltraTreeNode; } }
        public UltraTreeNode PrevVisibleNode { get { var n = tn.PrevVisibleNode; return n == null ? null : n.Tag as UltraTreeNode; } }
        public UltraTreeNode GetSibling(NodePosition position)
        {
            var c = ParentCollection; if (c == null || c.Count == 0) return null;
            int i = c.IndexOf(this);
            switch (position)
            {
                case NodePosition.First: return c[0];
                case NodePosition.Last: return c[c.Count - 1];
                case NodePosition.Next: return i + 1 < c.Count ? c[i + 1] : null;
                default: return i > 0 ? c[i - 1] : null;
            }
        }
        public bool IsAncestorOf(UltraTreeNode node) { for (var p = node == null ? null : node.Parent; p != null; p = p.Parent) if (p == this) return true; return false; }
        public void BringIntoView() { tn.EnsureVisible(); }
        public void BringIntoView(bool scrollToTop) { tn.EnsureVisible(); }
        public void ExpandAll() { tn.ExpandAll(); }
        public void CollapseAll() { tn.Collapse(false); }
        public void Toggle() { tn.Toggle(); }
        public void BeginEdit() { var t = Control; if (t != null) { t.LabelEdit = true; tn.BeginEdit(); } }
        public void EndEdit(bool cancel) { tn.EndEdit(cancel); }
        public void Remove() { if (ParentCollection != null) ParentCollection.Remove(this); }
        public void Refresh() { var t = Control; if (t != null) t.ApplyStyle(this); }
        public override string ToString() { return Text; }
    }

    public class TreeNodesCollection : SubObjectsCollection<UltraTreeNode>
    {
        internal readonly UltraTreeNode ParentNode;
        internal UltraTree OwnerTree;
        public TreeNodesCollection(UltraTreeNode parent) { ParentNode = parent; }
        internal TreeNodesCollection(UltraTree tree) { OwnerTree = tree; }
        internal UltraTree Tree { get { if (OwnerTree != null) return OwnerTree; for (var n = ParentNode; n != null; n = n.Parent) if (n.ParentCollection != null && n.ParentCollection.OwnerTree != null) return n.ParentCollection.OwnerTree; return null; } }
        TreeNodeCollection Target { get { return OwnerTree != null ? OwnerTree.BaseNodes : ParentNode.tn.Nodes; } }
        protected override void OnAdded(UltraTreeNode item)
        {
            if (item.ParentCollection != null && item.ParentCollection != this) item.ParentCollection.Remove(item);
            item.ParentCollection = this; item.Parent = ParentNode;
            Sync();
            var t = Tree; if (t != null) t.ApplyStyleDeep(item);
        }
        protected override void OnRemoved(UltraTreeNode item)
        {
            var t = Tree; if (t != null) t.Forget(item);
            item.tn.Remove(); item.ParentCollection = null; item.Parent = null;
        }
        /// <summary>Puts the TreeNodes of the visible children in order under the parent.</summary>
        internal void Sync()
        {
            var target = Target;
            int pos = 0;
            foreach (UltraTreeNode n in List)
            {
                if (!n.Visible) { if (n.tn.TreeView != null || n.tn.Parent != null) n.tn.Remove(); continue; }
                if (pos < target.Count && target[pos] == n.tn) { pos++; continue; }
                if (n.tn.TreeView != null || n.tn.Parent != null) n.tn.Remove();
                target.Insert(pos++, n.tn);
            }
            while (target.Count > pos) target.RemoveAt(target.Count - 1);
        }
        public UltraTreeNode Add() { var n = new UltraTreeNode(); base.Add(n); return n; }
        public UltraTreeNode Add(string key) { var n = new UltraTreeNode(key, key); base.Add(n); return n; }
        public UltraTreeNode Add(string key, string text) { var n = new UltraTreeNode(key, text); base.Add(n); return n; }
        public new UltraTreeNode Add(UltraTreeNode node) { base.Add(node); return node; }
        public void AddRange(UltraTreeNode[] nodes) { base.AddRange(nodes); }
        public UltraTreeNode Insert(int index, string key, string text) { var n = new UltraTreeNode(key, text); base.Insert(index, n); return n; }
        public new void Insert(int index, UltraTreeNode node) { base.Insert(index, node); }
        public UltraTreeNode Parent { get { return ParentNode; } }
    }

    public class SelectedNodesCollection : SubObjectsCollection<UltraTreeNode>
    {
        public SelectedNodesCollection() { }
        public SelectedNodesCollection(IEnumerable<UltraTreeNode> nodes) { if (nodes != null) foreach (var n in nodes) List.Add(n); }
        internal void RemoveInternal(UltraTreeNode n) { List.Remove(n); }
        internal void AddInternal(UltraTreeNode n) { if (!List.Contains(n)) List.Add(n); }
        internal void ClearInternal() { List.Clear(); }
        public SelectedNodesCollection Clone() { return new SelectedNodesCollection(this.ToArray()); }
        /// <summary>Selects the nodes in their tree; with bReplace (what the callers pass) they become the whole selection.</summary>
        public void AddRange(IEnumerable<UltraTreeNode> nodes, bool bReplace)
        {
            var l = nodes.ToList();
            var t = l.Count > 0 ? l[0].Control : null;
            if (t != null) t.SelectNodes(l, !bReplace);
        }
        /// <summary>Orders the nodes as they appear in the tree.</summary>
        public void SortByPosition()
        {
            var arr = ToArray();
            var order = new Dictionary<UltraTreeNode, int>();
            Func<UltraTreeNode, string> path = n => { var parts = new List<string>(); for (var x = n; x != null; x = x.Parent) parts.Insert(0, x.Index.ToString("D6")); return string.Join(".", parts); };
            Array.Sort(arr, (a, b) => string.CompareOrdinal(path(a), path(b)));
            List.Clear(); foreach (var n in arr) List.Add(n);
        }
        public void Dispose() { }
        public override string ToString() { return "Count = " + Count; }
    }

    /// <summary>Walks all nodes below a collection, depth first.</summary>
    public class NodeEnumerator : IEnumerator
    {
        readonly TreeNodesCollection root;
        List<UltraTreeNode> all;
        int pos = -1;
        public NodeEnumerator(TreeNodesCollection nodes) { root = nodes; }
        void Fill(TreeNodesCollection c) { foreach (UltraTreeNode n in c) { all.Add(n); Fill(n.Nodes); } }
        public UltraTreeNode Current { get { return all != null && pos >= 0 && pos < all.Count ? all[pos] : null; } }
        object IEnumerator.Current { get { return Current; } }
        public bool MoveNext() { if (all == null) { all = new List<UltraTreeNode>(); Fill(root); } return ++pos < all.Count; }
        public void Reset() { all = null; pos = -1; }
    }

    public class NodeEventArgs : EventArgs { public NodeEventArgs(UltraTreeNode node) { TreeNode = node; } public UltraTreeNode TreeNode { get; private set; } }
    public class CancelableNodeEventArgs : CancelEventArgs { public CancelableNodeEventArgs(UltraTreeNode node) { TreeNode = node; } public UltraTreeNode TreeNode { get; private set; } }
    public class BeforeCheckEventArgs : CancelableNodeEventArgs { public BeforeCheckEventArgs(UltraTreeNode node, CheckState newValue) : base(node) { NewValue = newValue; } public CheckState NewValue { get; private set; } }
    public class SelectEventArgs : EventArgs { public SelectEventArgs(SelectedNodesCollection s) { NewSelections = s; } public SelectedNodesCollection NewSelections { get; private set; } }
    public class BeforeSelectEventArgs : CancelEventArgs { public BeforeSelectEventArgs(SelectedNodesCollection s) { NewSelections = s; } public SelectedNodesCollection NewSelections { get; private set; } }
    public class NodeTextUIElement : UIElement { public UltraTreeNode Node { get { return Context as UltraTreeNode; } } }
    public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);
    public delegate void BeforeNodeChangedEventHandler(object sender, CancelableNodeEventArgs e);
    public delegate void BeforeCheckEventHandler(object sender, BeforeCheckEventArgs e);
    public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);
    public delegate void BeforeNodeSelectEventHandler(object sender, BeforeSelectEventArgs e);

    public class UltraTree : TreeView, ISupportInitialize
    {
        readonly TreeNodesCollection nodes;
        readonly SelectedNodesCollection selected = new SelectedNodesCollection();
        readonly OverridesCollection levelOverrides = new OverridesCollection();
        Override ovr = new Override();
        AppearanceBase appearance;
        int updateLevel;
        bool internalChange;
        UltraTreeNode anchor, hotNode;

        public UltraTree() { nodes = new TreeNodesCollection(this); HideSelection = false; }
        internal TreeNodeCollection BaseNodes { get { return base.Nodes; } }

        public new TreeNodesCollection Nodes { get { return nodes; } }
        public SelectedNodesCollection SelectedNodes { get { return selected; } }
        public OverridesCollection NodeLevelOverrides { get { return levelOverrides; } }
        public Override Override { get { return ovr; } set { ovr = value ?? new Override(); ApplyOverride(); } }
        public ColumnSettings ColumnSettings { get; } = new ColumnSettings();
        public AppearanceBase Appearance { get { return appearance ?? (appearance = new Appearance()); } set { appearance = value; if (value != null) value.ApplyTo(this); } }
        public new ViewStyle ViewStyle { get; set; }
        public SelectionBehavior SelectionBehavior { get; set; }
        public DefaultableBoolean IncludeCollapsedDescendantsOnRangeSelection { get; set; }
        public string SettingsKey { get; set; }
        public IUIElementDrawFilter DrawFilter { get; set; }
        public object CreationFilter { get; set; }
        public Image ExpansionIndicatorImageCollapsed { get; set; }
        public Image ExpansionIndicatorImageExpanded { get; set; }
        public Size ExpansionIndicatorSize { get; set; }
        public DefaultableBoolean GesturesEnabled { get; set; }
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public bool IsUpdating { get { return updateLevel > 0; } }
        internal bool IsMultiSelect { get { return ovr.SelectionType == SelectType.Extended || ovr.SelectionType == SelectType.ExtendedAutoDrag; } }

        public event AfterNodeChangedEventHandler AfterCheck, AfterExpand, AfterCollapse, AfterLabelEdit, AfterActivate;
        public event BeforeNodeChangedEventHandler BeforeExpand, BeforeCollapse, BeforeLabelEdit, BeforeActivate;
        public event BeforeCheckEventHandler BeforeCheck;
        public event AfterNodeSelectEventHandler AfterSelect;
        public event BeforeNodeSelectEventHandler BeforeSelect;
        public event UIElementEventHandler MouseEnterElement, MouseLeaveElement;
        public event EventHandler SelectionDragStart;
        public event Infragistics.Win.Touch.PressAndHoldGestureHandler PressAndHoldGesture;
        public event Infragistics.Win.Touch.GestureStartingHandler GestureStarting;
        public event Infragistics.Win.Touch.GestureQueryStatusHandler GestureQueryStatus;

        public UltraTreeNode ActiveNode
        {
            get { var n = base.SelectedNode; return n == null ? null : n.Tag as UltraTreeNode; }
            set { internalChange = true; try { base.SelectedNode = value == null ? null : value.tn; } finally { internalChange = false; } }
        }
        public new void BeginUpdate() { updateLevel++; base.BeginUpdate(); }
        public new void EndUpdate() { EndUpdate(true); }
        public void EndUpdate(bool invalidate) { if (updateLevel > 0) updateLevel--; base.EndUpdate(); if (updateLevel == 0) ApplyStyleAll(); }
        public void BeginInit() { }
        public void EndInit() { ApplyOverride(); }
        public override void Refresh() { ApplyStyleAll(); base.Refresh(); }

        public UltraTreeNode GetNodeByKey(string key)
        {
            var e = new NodeEnumerator(nodes);
            while (e.MoveNext()) if (e.Current.Key == key) return e.Current;
            return null;
        }
        public UltraTreeNode GetNodeFromPoint(Point p) { var n = GetNodeAt(p); return n == null ? null : n.Tag as UltraTreeNode; }
        public UltraTreeNode GetNodeFromPoint(int x, int y) { return GetNodeFromPoint(new Point(x, y)); }
        public new void ExpandAll() { base.ExpandAll(); }
        public new void CollapseAll() { base.CollapseAll(); }

        void ApplyOverride()
        {
            CheckBoxes = ovr.NodeStyle == NodeStyle.CheckBox || ovr.NodeStyle == NodeStyle.CheckBoxTriState;
            LabelEdit = ovr.LabelEdit == DefaultableBoolean.True;
            HotTracking = ovr.HotTracking == DefaultableBoolean.True;
            if (ovr.ItemHeight > 0) ItemHeight = ovr.ItemHeight;
            if (ovr.SelectedNodeAppearance != null && !ovr.SelectedNodeAppearance.BackColor.IsEmpty) HideSelection = false;
            ApplyStyleAll();
        }

        internal void Forget(UltraTreeNode n)
        {
            if (selected.Contains(n)) selected.RemoveInternal(n);
            foreach (UltraTreeNode c in n.Nodes) Forget(c);
        }

        internal void SetTnChecked(UltraTreeNode n, bool value) { internalChange = true; try { n.tn.Checked = value; } finally { internalChange = false; } }
        internal bool RaiseBeforeCheck(UltraTreeNode n, CheckState value) { var h = BeforeCheck; if (h == null) return true; var e = new BeforeCheckEventArgs(n, value); h(this, e); return !e.Cancel; }
        internal void RaiseAfterCheck(UltraTreeNode n) { var h = AfterCheck; if (h != null) h(this, new NodeEventArgs(n)); }

        Override Resolved(UltraTreeNode n, Func<Override, bool> has)
        {
            if (n.HasOverride && has(n.Override)) return n.Override;
            var lvl = levelOverrides.Find(n.Level); if (lvl != null && has(lvl)) return lvl;
            return has(ovr) ? ovr : null;
        }
        internal void ApplyStyle(UltraTreeNode n)
        {
            bool sel = selected.Contains(n);
            Color back = Color.Empty, fore = Color.Empty; Font font = null;
            var o = Resolved(n, x => x.HasNodeAppearance);
            if (o != null) { back = o.NodeAppearance.BackColor; fore = o.NodeAppearance.ForeColor; var f = o.NodeAppearance.FontData.ApplyTo(Font); if (f != Font) font = f; }
            if (sel && (IsMultiSelect || !Focused))
            {
                var so = Resolved(n, x => x.HasSelectedAppearance);
                Color sb = so == null ? Color.Empty : so.SelectedNodeAppearance.BackColor, sf = so == null ? Color.Empty : so.SelectedNodeAppearance.ForeColor;
                back = sb.IsEmpty ? SystemColors.Highlight : sb; fore = sf.IsEmpty ? SystemColors.HighlightText : sf;
                if (so != null) { var f = so.SelectedNodeAppearance.FontData.ApplyTo(font ?? Font); if (f != Font) font = f; }
            }
            if (!n.Enabled) fore = SystemColors.GrayText;
            if (n.tn.BackColor != back) n.tn.BackColor = back;
            if (n.tn.ForeColor != fore) n.tn.ForeColor = fore;
            if (!Equals(n.tn.NodeFont, font)) n.tn.NodeFont = font;
            if (CheckBoxes && n.tn.Checked != (n.CheckedState == CheckState.Checked)) SetTnChecked(n, n.CheckedState == CheckState.Checked);
        }
        internal void ApplyStyleDeep(UltraTreeNode n) { if (updateLevel > 0) return; ApplyStyle(n); foreach (UltraTreeNode c in n.Nodes) ApplyStyleDeep(c); }
        void ApplyStyleAll() { if (updateLevel > 0) return; foreach (UltraTreeNode n in nodes) ApplyStyleDeep(n); }

        /// <summary>Replaces (or extends) the selection, raising BeforeSelect/AfterSelect.</summary>
        internal void SelectNodes(IList<UltraTreeNode> newNodes, bool add)
        {
            if (ovr.SelectionType == SelectType.None) return;
            var next = new SelectedNodesCollection(add ? selected.Concat(newNodes).Distinct().ToList() : newNodes);
            var b = BeforeSelect;
            if (b != null) { var e = new BeforeSelectEventArgs(next); b(this, e); if (e.Cancel) return; }
            var old = selected.ToArray();
            selected.ClearInternal();
            foreach (UltraTreeNode n in next) selected.AddInternal(n);
            foreach (var n in old) ApplyStyle(n);
            foreach (UltraTreeNode n in selected) ApplyStyle(n);
            var a = AfterSelect; if (a != null) a(this, new SelectEventArgs(selected.Clone()));
        }

        IEnumerable<UltraTreeNode> VisibleOrder()
        {
            for (var t = base.Nodes.Count > 0 ? base.Nodes[0] : null; t != null; t = t.NextVisibleNode) { var u = t.Tag as UltraTreeNode; if (u != null) yield return u; }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            var n = GetNodeFromPoint(e.Location);
            if (n != null && e.Button == MouseButtons.Left && IsMultiSelect && n.tn.Bounds.Contains(e.Location))
            {
                if ((ModifierKeys & Keys.Control) != 0)
                {
                    if (selected.Contains(n)) { var rest = selected.Where(x => x != n).ToList(); SelectNodes(rest, false); }
                    else SelectNodes(new[] { n }, true);
                    anchor = n;
                }
                else if ((ModifierKeys & Keys.Shift) != 0 && anchor != null)
                {
                    var order = VisibleOrder().ToList();
                    int a = order.IndexOf(anchor), b = order.IndexOf(n);
                    if (a >= 0 && b >= 0) SelectNodes(order.GetRange(Math.Min(a, b), Math.Abs(a - b) + 1), false);
                }
            }
            base.OnMouseDown(e);
        }
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            var n = e.Node == null ? null : e.Node.Tag as UltraTreeNode;
            if (n == null) return;
            var act = AfterActivate; if (act != null) act(this, new NodeEventArgs(n));
            if (internalChange) return;
            bool multi = IsMultiSelect && (ModifierKeys & (Keys.Control | Keys.Shift)) != 0;
            if (!multi) { anchor = n; if (!(selected.Count == 1 && selected[0] == n)) SelectNodes(new[] { n }, false); }
        }
        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);
            var n = e.Node == null ? null : e.Node.Tag as UltraTreeNode;
            if (n != null && !n.Enabled) { e.Cancel = true; return; }
            var h = BeforeActivate; if (h != null && n != null) { var a = new CancelableNodeEventArgs(n); h(this, a); e.Cancel = a.Cancel; }
        }
        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            var n = e.Node.Tag as UltraTreeNode; var h = BeforeExpand;
            if (n != null && h != null) { var a = new CancelableNodeEventArgs(n); h(this, a); e.Cancel = a.Cancel; }
        }
        protected override void OnAfterExpand(TreeViewEventArgs e) { base.OnAfterExpand(e); var n = e.Node.Tag as UltraTreeNode; var h = AfterExpand; if (n != null && h != null) h(this, new NodeEventArgs(n)); }
        protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
        {
            base.OnBeforeCollapse(e);
            var n = e.Node.Tag as UltraTreeNode; var h = BeforeCollapse;
            if (n != null && h != null) { var a = new CancelableNodeEventArgs(n); h(this, a); e.Cancel = a.Cancel; }
        }
        protected override void OnAfterCollapse(TreeViewEventArgs e) { base.OnAfterCollapse(e); var n = e.Node.Tag as UltraTreeNode; var h = AfterCollapse; if (n != null && h != null) h(this, new NodeEventArgs(n)); }
        protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
        {
            base.OnBeforeCheck(e);
            if (internalChange) return;
            var n = e.Node.Tag as UltraTreeNode;
            if (n != null && !RaiseBeforeCheck(n, e.Node.Checked ? CheckState.Unchecked : CheckState.Checked)) e.Cancel = true;
        }
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (internalChange) return;
            var n = e.Node.Tag as UltraTreeNode;
            if (n == null) return;
            n.SetCheckedSilently(e.Node.Checked ? CheckState.Checked : CheckState.Unchecked);
            RaiseAfterCheck(n);
        }
        protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnBeforeLabelEdit(e);
            var n = e.Node.Tag as UltraTreeNode; var h = BeforeLabelEdit;
            if (n != null && h != null) { var a = new CancelableNodeEventArgs(n); h(this, a); e.CancelEdit = a.Cancel; }
        }
        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnAfterLabelEdit(e);
            var n = e.Node.Tag as UltraTreeNode;
            if (n == null || e.CancelEdit) return;
            if (e.Label != null) n.tn.Text = e.Label;
            var h = AfterLabelEdit;
            if (h != null) BeginInvoke((Action)(() => h(this, new NodeEventArgs(n))));
        }
        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e) { base.OnNodeMouseDoubleClick(e); }
        protected override void OnItemDrag(ItemDragEventArgs e) { base.OnItemDrag(e); var h = SelectionDragStart; if (h != null) h(this, EventArgs.Empty); }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var n = GetNodeFromPoint(e.Location);
            if (n == hotNode) return;
            if (hotNode != null) { var l = MouseLeaveElement; if (l != null) l(this, new UIElementEventArgs(new NodeTextUIElement { Control = this, Rect = hotNode.Bounds, Context = hotNode })); }
            hotNode = n;
            if (n != null) { var h = MouseEnterElement; if (h != null) h(this, new UIElementEventArgs(new NodeTextUIElement { Control = this, Rect = n.Bounds, Context = n })); }
        }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); ApplyOverride(); }
        protected override void OnVisibleChanged(EventArgs e) { base.OnVisibleChanged(e); if (Visible) ApplyStyleAll(); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); ApplyStyleAll(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); ApplyStyleAll(); }
    }
}
