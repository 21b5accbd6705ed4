// Stand-in for the Infragistics WPF controls used by the workflow designer: XamDockManager with SplitPane,
// ContentPane, TabGroupPane and DocumentContentHost (over DockPanel, ItemsControl, TabControl; panes keep their
// initial places: no drag docking, floating or pinning), XamNumericEditor (over TextBox) and XamMenu/XamMenuItem
// (over Menu/MenuItem).
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using Infragistics.Windows.DockManager.Events;
using Infragistics.Windows.Editors.Events;

[assembly: XmlnsDefinition("http://infragistics.com/DockManager", "Infragistics.Windows.DockManager")]
[assembly: XmlnsDefinition("http://infragistics.com/Editors", "Infragistics.Windows.Editors")]
[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Menus")]
[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Windows.DockManager")]
[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Windows.Editors")]

namespace Infragistics.Windows.Controls
{
    /// <summary>Placeholder: callers import this namespace only.</summary>
    internal static class ControlsNamespace { }
}

namespace Infragistics.Windows.DockManager.Events
{
    public class PaneClosingEventArgs : RoutedEventArgs
    {
        public PaneClosingEventArgs(object source) : base(null, source) { }
        public bool Cancel { get; set; }
    }
    public class PaneClosedEventArgs : RoutedEventArgs { public PaneClosedEventArgs(object source) : base(null, source) { } }
}

namespace Infragistics.Windows.DockManager
{
    public enum PaneLocation { Unknown, DockedLeft, DockedTop, DockedRight, DockedBottom, Floating, FloatingOnly, Document }
    public enum PaneCloseAction { HidePane, RemovePane }

    public static class ContentPaneCommands
    {
        public static readonly RoutedCommand Close = new RoutedCommand("Close", typeof(ContentPaneCommands));
        public static readonly RoutedCommand ActivatePane = new RoutedCommand("ActivatePane", typeof(ContentPaneCommands));
    }

    /// <summary>A pane with a header line over its content.</summary>
    public class ContentPane : ContentControl
    {
        static ContentPane()
        {
            var dock = new FrameworkElementFactory(typeof(DockPanel));
            var head = new FrameworkElementFactory(typeof(TextBlock));
            head.SetValue(DockPanel.DockProperty, Dock.Top);
            head.SetValue(TextBlock.PaddingProperty, new Thickness(4, 2, 4, 2));
            head.SetValue(TextBlock.FontWeightProperty, FontWeights.SemiBold);
            head.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding("Header") { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent });
            head.SetBinding(UIElement.VisibilityProperty, new System.Windows.Data.Binding("HeaderVisibility") { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent });
            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            dock.AppendChild(head); dock.AppendChild(content);
            TemplateProperty.OverrideMetadata(typeof(ContentPane), new FrameworkPropertyMetadata(new ControlTemplate(typeof(ContentPane)) { VisualTree = dock }));
        }
        public ContentPane() { }
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(object), typeof(ContentPane));
        public object Header { get { return GetValue(HeaderProperty); } set { SetValue(HeaderProperty, value); } }
        public static readonly DependencyProperty HeaderVisibilityProperty = DependencyProperty.Register("HeaderVisibility", typeof(Visibility), typeof(ContentPane), new PropertyMetadata(Visibility.Visible));
        public Visibility HeaderVisibility { get { return (Visibility)GetValue(HeaderVisibilityProperty); } set { SetValue(HeaderVisibilityProperty, value); } }
        public bool AllowClose { get; set; } = true;
        public bool AllowDocking { get; set; } = true;
        public bool AllowDockingFloating { get; set; } = true;
        public bool AllowFloatingOnly { get; set; } = true;
        public bool AllowPinning { get; set; } = true;
        public PaneCloseAction CloseAction { get; set; }
        public event EventHandler<PaneClosingEventArgs> Closing;
        public event EventHandler<PaneClosedEventArgs> Closed;
        public bool Activate() { var tg = Parent as TabGroupPane ?? ItemsControl.ItemsControlFromItemContainer(this) as TabGroupPane; if (tg == null) tg = FindParent<TabGroupPane>(); if (tg != null) tg.SelectedItem = this; return Focus(); }
        T FindParent<T>() where T : DependencyObject { DependencyObject d = this; while (d != null) { d = LogicalTreeHelper.GetParent(d) ?? System.Windows.Media.VisualTreeHelper.GetParent(d); if (d is T) return (T)d; } return null; }
        public bool ExecuteCommand(RoutedCommand command)
        {
            if (command == ContentPaneCommands.Close) return Close();
            if (command == ContentPaneCommands.ActivatePane) return Activate();
            return false;
        }
        /// <summary>Raises Closing; unless cancelled removes (RemovePane) or hides the pane.</summary>
        public bool Close()
        {
            if (!AllowClose) return false;
            var e = new PaneClosingEventArgs(this); var h = Closing; if (h != null) h(this, e);
            if (e.Cancel) return false;
            var tg = FindParent<TabGroupPane>();
            if (CloseAction == PaneCloseAction.RemovePane && tg != null && tg.Items.Contains(this)) tg.Items.Remove(this);
            else Visibility = Visibility.Collapsed;
            var c = Closed; if (c != null) c(this, new PaneClosedEventArgs(this));
            return true;
        }
    }

    /// <summary>Tabs of content panes (header from ContentPane.Header).</summary>
    public class TabGroupPane : TabControl
    {
        protected override bool IsItemItsOwnContainerOverride(object item) { return item is TabItem; }
        protected override DependencyObject GetContainerForItemOverride() { return new TabItem(); }
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            var ti = (TabItem)element; var cp = item as ContentPane;
            if (cp != null)
            {
                ti.Header = cp.Header; cp.HeaderVisibility = Visibility.Collapsed;
                if (cp.AllowClose) ti.MouseDown += (s, e) => { if (e.ChangedButton == MouseButton.Middle) cp.Close(); };
            }
            base.PrepareContainerForItemOverride(element, item);
        }
    }

    /// <summary>Panes side by side (SplitterOrientation Vertical) or stacked (Horizontal).</summary>
    public class SplitPane : ItemsControl
    {
        public static readonly DependencyProperty SplitterOrientationProperty = DependencyProperty.Register("SplitterOrientation", typeof(Orientation), typeof(SplitPane), new PropertyMetadata(Orientation.Vertical, (d, e) => ((SplitPane)d).SetPanel()));
        public Orientation SplitterOrientation { get { return (Orientation)GetValue(SplitterOrientationProperty); } set { SetValue(SplitterOrientationProperty, value); } }
        public SplitPane() { SetPanel(); }
        void SetPanel()
        {
            var f = new FrameworkElementFactory(typeof(UniformGrid));
            if (SplitterOrientation == Orientation.Horizontal) f.SetValue(UniformGrid.ColumnsProperty, 1); else f.SetValue(UniformGrid.RowsProperty, 1);
            ItemsPanel = new ItemsPanelTemplate(f);
        }
    }

    public class DocumentContentHost : ContentControl { }

    /// <summary>Docks its panes (SplitPanes at their InitialLocation) around the document host, which fills the rest.</summary>
    public class XamDockManager : DockPanel
    {
        public static readonly DependencyProperty InitialLocationProperty = DependencyProperty.RegisterAttached("InitialLocation", typeof(PaneLocation), typeof(XamDockManager), new PropertyMetadata(PaneLocation.DockedLeft));
        public static PaneLocation GetInitialLocation(DependencyObject d) { return (PaneLocation)d.GetValue(InitialLocationProperty); }
        public static void SetInitialLocation(DependencyObject d, PaneLocation value) { d.SetValue(InitialLocationProperty, value); }

        public ObservableCollection<FrameworkElement> Panes { get; } = new ObservableCollection<FrameworkElement>();
        public XamDockManager()
        {
            LastChildFill = true;
            Panes.CollectionChanged += (s, e) =>
            {
                if (e.OldItems != null) foreach (UIElement p in e.OldItems) Children.Remove(p);
                if (e.NewItems != null)
                    foreach (FrameworkElement p in e.NewItems)
                    {
                        var loc = GetInitialLocation(p);
                        SetDock(p, loc == PaneLocation.DockedRight ? Dock.Right : loc == PaneLocation.DockedTop ? Dock.Top : loc == PaneLocation.DockedBottom ? Dock.Bottom : Dock.Left);
                        Children.Insert(Panes.IndexOf(p), p);
                    }
            };
        }
        public ContentPane ActivePane { get; private set; }

        /// <summary>Adds a document pane to the first TabGroupPane of the document host and selects it.</summary>
        public ContentPane AddDocument(object header, object content)
        {
            var cp = new ContentPane { Header = header, Content = content };
            var tg = FindTabGroup(this);
            if (tg == null) throw new InvalidOperationException("XamDockManager has no document TabGroupPane");
            tg.Items.Add(cp); tg.SelectedItem = cp; ActivePane = cp;
            return cp;
        }
        static TabGroupPane FindTabGroup(DependencyObject d)
        {
            foreach (var c in LogicalTreeHelper.GetChildren(d).OfType<DependencyObject>())
            {
                var t = c as TabGroupPane;
                if (t != null && IsInDocumentHost(t)) return t;
                var inner = FindTabGroup(c); if (inner != null) return inner;
            }
            return null;
        }
        static bool IsInDocumentHost(DependencyObject d) { for (var p = LogicalTreeHelper.GetParent(d); p != null; p = LogicalTreeHelper.GetParent(p)) if (p is DocumentContentHost) return true; return false; }
    }
}

namespace Infragistics.Windows.Editors.Events
{
    public class EditModeValidationErrorEventArgs : RoutedEventArgs
    {
        public EditModeValidationErrorEventArgs(object source, string message) : base(null, source) { ErrorMessage = message; }
        public string ErrorMessage { get; private set; }
        public bool Handled2 { get; set; }
        public InvalidValueBehavior InvalidValueBehavior { get; set; }
    }
    public enum InvalidValueBehavior { Default, RetainValue, RevertValue, DisplayErrorMessage }
}

namespace Infragistics.Windows.Editors
{
    /// <summary>Number entry over TextBox. Mask "{number:min-max}" limits the range; an empty text is a null Value.</summary>
    public class XamNumericEditor : ContentControl
    {
        readonly TextBox box = new TextBox { VerticalContentAlignment = VerticalAlignment.Center };
        bool updating;
        public XamNumericEditor()
        {
            Content = box; Focusable = false;
            box.PreviewTextInput += (s, e) => { if (IsReadOnly || !e.Text.All(ch => char.IsDigit(ch) || ch == '-' || ch == ',' || ch == '.')) e.Handled = true; };
            box.TextChanged += (s, e) => OnTextChanged();
            box.LostFocus += (s, e) => Validate();
        }
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(XamNumericEditor), new PropertyMetadata(null, (d, e) => ((XamNumericEditor)d).ShowValue()));
        public object Value { get { var v = GetValue(ValueProperty); return Convert(v); } set { SetValue(ValueProperty, value); } }
        public Type ValueType { get; set; } = typeof(int);
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(XamNumericEditor), new PropertyMetadata(false, (d, e) => ((XamNumericEditor)d).box.IsReadOnly = (bool)e.NewValue));
        public bool IsReadOnly { get { return (bool)GetValue(IsReadOnlyProperty); } set { SetValue(IsReadOnlyProperty, value); } }
        public string Mask { get; set; }
        string nullText;
        public string NullText { get { return nullText; } set { nullText = value; box.ToolTip = value; } }
        public string Format { get; set; }
        public string Text { get { return box.Text; } set { box.Text = value; } }
        public event RoutedPropertyChangedEventHandler<string> TextChanged;
        public event EventHandler<EditModeValidationErrorEventArgs> EditModeValidationError;
        string lastText = "";

        object Convert(object v)
        {
            if (v == null || v is DBNull) return v;
            if (v is string && ((string)v).Trim() == "") return null;
            try { return System.Convert.ChangeType(v, ValueType ?? typeof(int), CultureInfo.CurrentCulture); } catch { return null; }
        }
        void ShowValue()
        {
            if (updating) return;
            updating = true;
            var v = Convert(GetValue(ValueProperty));
            box.Text = v == null || v is DBNull ? "" : (string.IsNullOrEmpty(Format) ? System.Convert.ToString(v, CultureInfo.CurrentCulture) : string.Format("{0:" + Format + "}", v));
            updating = false;
        }
        void OnTextChanged()
        {
            string old = lastText; lastText = box.Text;
            if (!updating)
            {
                updating = true;
                object v = null; decimal d;
                if (decimal.TryParse(box.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out d)) v = Convert(d);
                SetValue(ValueProperty, v);
                updating = false;
            }
            var h = TextChanged; if (h != null) h(this, new RoutedPropertyChangedEventArgs<string>(old, box.Text));
        }
        void Validate()
        {
            var m = Mask == null ? null : Regex.Match(Mask, @"\{number:(-?\d+)-(-?\d+)\}");
            if (m == null || !m.Success) return;
            decimal min = decimal.Parse(m.Groups[1].Value), max = decimal.Parse(m.Groups[2].Value), d;
            if (box.Text.Trim() == "" || !decimal.TryParse(box.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out d)) return;
            if (d < min || d > max)
            {
                var h = EditModeValidationError; if (h != null) h(this, new EditModeValidationErrorEventArgs(this, "Wert außerhalb von " + min + " - " + max));
                Value = Math.Max(min, Math.Min(max, d));
            }
        }
    }
}

namespace Infragistics.Controls.Menus
{
    public class XamMenu : Menu { }
    public class XamMenuItem : MenuItem { }
}
