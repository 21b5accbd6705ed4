// Stand-in for the base types of Infragistics.Win (Appearance, value lists, UI elements, editor base,
// control base, enums). Appearance values are kept and applied where a stand-in control can show them.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default = 0, True = 1, False = 2 }
    public enum HAlign { Default, Left, Center, Right }
    public enum VAlign { Default, Top, Middle, Bottom }
    public enum GradientStyle { Default, None, Vertical, Horizontal, BackwardDiagonal, ForwardDiagonal, Elliptical, Rectangular, Circular, VerticalBump, HorizontalBump, GlassTop20, GlassTop37, GlassTop50 }
    public enum GradientAlignment { Default, Element, Client, Container, Form }
    public enum UIElementBorderStyle { Default, None, Dotted, Dashed, Solid, Inset, Raised, InsetSoft, RaisedSoft, Etched, Rounded1, Rounded4, TwoColor, WindowsVista, Rounded1Etched, Rounded4Thick }
    public enum UIElementButtonStyle { Default, Button, Button3D, Flat, FlatBorderless, PopUp, Borderless, ButtonSoft, ButtonSoft3D, Office2003ToolbarButton, Office2007RibbonButton, OfficeXPToolbarButton, VisualStudio2005Button, WindowsVistaButton, WindowsXPCommandButton, ScenicRibbonButton, Office2010Button, Office2013Button, Windows8Button }
    public enum ButtonDisplayStyle { Always, Never, OnMouseEnter, OnRowActivate, OnCellActivate, OnMouseEnterOrCellActivate }
    public enum Alpha { Default, Opaque, Transparent, UseAlphaLevel }
    public enum AlphaBlendMode { Default, Disabled, Optimized, Standard }
    public enum TextTrimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum HeaderStyle { Default, Standard, XPThemed, WindowsXPCommand, WindowsXPCommandButton, WindowsVista, Office2007 }
    public enum DropDownStyle { Default, DropDown, DropDownList }
    public enum AutoCompleteMode { Default, None, Append, Suggest, SuggestAppend }
    public enum Office2007ColorScheme { Default, Blue, Black, Silver, SystemDefault }
    public enum ToolTipImage { Default, None, Error, Info, Warning, Custom }
    public enum TextRenderingMode { Default, GDI, GDIPlus }
    public enum ImageBackgroundStyle { Default, Centered, Stretched, Tiled, Dithered }
    public enum RelativePosition { Before, After, AfterGroup, BeforeGroup }
    public enum TextFlowDirection { Horizontal, Vertical }
    public enum ValueListSortStyle { None, Ascending, Descending, AscendingByValue, DescendingByValue }
    public enum DropDownResizeHandleStyle { Default, None, DiagonalResize, VerticalResize }
    public enum InfragisticsDpiAwareness { Default, DpiUnaware, DpiAware, PerMonitorDpiAware }
    public enum EmbeddableElementDisplayStyle { Default, Standard, Office2007, Office2010 }
    [Flags] public enum DrawPhase { None = 0, BeforeDrawElement = 1, BeforeDrawBackColor = 2, AfterDrawBackColor = 4, BeforeDrawImageBackground = 8, BeforeDrawImage = 16, AfterDrawImage = 32, BeforeDrawBorders = 64, AfterDrawBorders = 128, BeforeDrawForeground = 256, BeforeDrawChildElements = 512, AfterDrawElement = 1024, BeforeDrawFocus = 2048, AfterDrawParent = 4096 }

    public static class DpiUtilities
    {
        public static InfragisticsDpiAwareness MaxInfragisticsDpiAwareness { get; set; }
    }

    public delegate void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e);
    public class PropertyChangedEventArgs : EventArgs
    {
        public PropertyChangedEventArgs() { }
        public PropertyChangedEventArgs(object propId) { PropId = propId; }
        public object PropId { get; private set; }
    }

    public class ImageBackgroundStretchMargins
    {
        public ImageBackgroundStretchMargins() { }
        public ImageBackgroundStretchMargins(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }
    }

    public class TextOrientationInfo
    {
        public TextOrientationInfo(int degrees, TextFlowDirection flowDirection) { Degrees = degrees; FlowDirection = flowDirection; }
        public int Degrees { get; set; }
        public TextFlowDirection FlowDirection { get; set; }
    }

    public class FontData
    {
        public string Name { get; set; }
        public float SizeInPoints { get; set; }
        public DefaultableBoolean Bold { get; set; }
        public DefaultableBoolean Italic { get; set; }
        public DefaultableBoolean Underline { get; set; }
        public DefaultableBoolean Strikeout { get; set; }
        public string BoldAsString { get { return Bold.ToString(); } set { Bold = Parse(value); } }
        public string ItalicAsString { get { return Italic.ToString(); } set { Italic = Parse(value); } }
        public string UnderlineAsString { get { return Underline.ToString(); } set { Underline = Parse(value); } }
        public string StrikeoutAsString { get { return Strikeout.ToString(); } set { Strikeout = Parse(value); } }
        static DefaultableBoolean Parse(string s) { DefaultableBoolean b; return Enum.TryParse(s, true, out b) ? b : DefaultableBoolean.Default; }
        public void Reset() { Name = null; SizeInPoints = 0; Bold = Italic = Underline = Strikeout = DefaultableBoolean.Default; }

        /// <summary>Font from these settings over a base font (used by the stand-in controls).</summary>
        public Font ApplyTo(Font baseFont)
        {
            if (baseFont == null) baseFont = Control.DefaultFont;
            if (string.IsNullOrEmpty(Name) && SizeInPoints <= 0 && Bold == DefaultableBoolean.Default && Italic == DefaultableBoolean.Default
                && Underline == DefaultableBoolean.Default && Strikeout == DefaultableBoolean.Default) return baseFont;
            FontStyle st = baseFont.Style;
            st = Flag(st, FontStyle.Bold, Bold); st = Flag(st, FontStyle.Italic, Italic);
            st = Flag(st, FontStyle.Underline, Underline); st = Flag(st, FontStyle.Strikeout, Strikeout);
            try { return new Font(string.IsNullOrEmpty(Name) ? baseFont.FontFamily.Name : Name, SizeInPoints > 0 ? SizeInPoints : baseFont.SizeInPoints, st); }
            catch { return baseFont; }
        }
        static FontStyle Flag(FontStyle st, FontStyle f, DefaultableBoolean b)
        { return b == DefaultableBoolean.True ? st | f : b == DefaultableBoolean.False ? st & ~f : st; }
    }

    public abstract class AppearanceBase : KeyedSubObjectBase
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Alpha BackColorAlpha { get; set; }
        public Color BackColorDisabled { get; set; }
        public Color BackColorDisabled2 { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public Color BorderColor { get; set; }
        public Color BorderColor2 { get; set; }
        public Color BorderColor3DBase { get; set; }
        public Alpha BorderAlpha { get; set; }
        public Cursor Cursor { get; set; }
        public Color ForeColor { get; set; }
        public Color ForeColorDisabled { get; set; }
        public object Image { get; set; }
        public Image ImageBackground { get; set; }
        public Alpha ImageBackgroundAlpha { get; set; }
        public Image ImageBackgroundDisabled { get; set; }
        public ImageBackgroundStretchMargins ImageBackgroundStretchMargins { get; set; }
        public ImageBackgroundStyle ImageBackgroundStyle { get; set; }
        public ImageBackgroundOrigin ImageBackgroundOrigin { get; set; }
        public HAlign ImageHAlign { get; set; }
        public VAlign ImageVAlign { get; set; }
        public Alpha ImageAlpha { get; set; }
        public HAlign TextHAlign { get; set; }
        public VAlign TextVAlign { get; set; }
        public string TextHAlignAsString { get { return TextHAlign.ToString(); } set { HAlign h; if (Enum.TryParse(value, true, out h)) TextHAlign = h; } }
        public string TextVAlignAsString { get { return TextVAlign.ToString(); } set { VAlign v; if (Enum.TryParse(value, true, out v)) TextVAlign = v; } }
        public TextTrimming TextTrimming { get; set; }
        public Alpha ThemedElementAlpha { get; set; }
        public int AlphaLevel { get; set; }
        public DefaultableBoolean FontBold { get { return FontData.Bold; } set { FontData.Bold = value; } }
        readonly FontData fontData = new FontData();
        public FontData FontData { get { return fontData; } }

        public void ResetBackColor() { BackColor = Color.Empty; }
        public void ResetBackColor2() { BackColor2 = Color.Empty; }
        public void ResetForeColor() { ForeColor = Color.Empty; }
        public void ResetBorderColor() { BorderColor = Color.Empty; }
        public void ResetImage() { Image = null; }
        public void ResetImageBackground() { ImageBackground = null; }
        public void ResetFontData() { FontData.Reset(); }
        public void ResetBackGradientStyle() { BackGradientStyle = GradientStyle.Default; }
        public virtual void Reset()
        {
            BackColor = BackColor2 = BackColorDisabled = BackColorDisabled2 = BorderColor = BorderColor2 = BorderColor3DBase = ForeColor = ForeColorDisabled = Color.Empty;
            Image = null; ImageBackground = null; Cursor = null; FontData.Reset();
            TextHAlign = HAlign.Default; TextVAlign = VAlign.Default; ImageHAlign = HAlign.Default; ImageVAlign = VAlign.Default;
        }

        /// <summary>Image of this appearance as a System.Drawing.Image (an int index needs an image list, so none).</summary>
        public Image GetImage() { return Image as Image; }

        /// <summary>Puts the colours, font and image of this appearance onto a WinForms control.</summary>
        public void ApplyTo(Control c)
        {
            if (c == null) return;
            if (!BackColor.IsEmpty && BackColorAlpha != Alpha.Transparent) { try { c.BackColor = BackColor; } catch (ArgumentException) { } }
            if (!ForeColor.IsEmpty) c.ForeColor = ForeColor;
            var f = FontData.ApplyTo(c.Font); if (f != c.Font) c.Font = f;
            if (Cursor != null) c.Cursor = Cursor;
            if (ImageBackground != null) { c.BackgroundImage = ImageBackground; c.BackgroundImageLayout = ImageBackgroundStyle == ImageBackgroundStyle.Tiled ? ImageLayout.Tile : ImageBackgroundStyle == ImageBackgroundStyle.Centered ? ImageLayout.Center : ImageLayout.Stretch; }
            var bb = c as ButtonBase; if (bb != null && GetImage() != null) { bb.Image = GetImage(); bb.ImageAlign = ToContent(ImageHAlign, ImageVAlign); }
            var lb = c as Label; if (lb != null) { lb.TextAlign = ToContent(TextHAlign, TextVAlign, lb.TextAlign); if (GetImage() != null) { lb.Image = GetImage(); lb.ImageAlign = ToContent(ImageHAlign, ImageVAlign); } }
            if (bb != null && TextHAlign != HAlign.Default) bb.TextAlign = ToContent(TextHAlign, TextVAlign);
            var tb = c as TextBox; if (tb != null && TextHAlign != HAlign.Default) tb.TextAlign = TextHAlign == HAlign.Right ? HorizontalAlignment.Right : TextHAlign == HAlign.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
        }

        public static ContentAlignment ToContent(HAlign h, VAlign v, ContentAlignment dflt = ContentAlignment.MiddleCenter)
        {
            if (h == HAlign.Default && v == VAlign.Default) return dflt;
            int col = h == HAlign.Left ? 0 : h == HAlign.Right ? 2 : h == HAlign.Center ? 1 : ((int)Math.Log((int)dflt, 2) % 4);
            int row = v == VAlign.Top ? 0 : v == VAlign.Bottom ? 2 : v == VAlign.Middle ? 1 : ((int)Math.Log((int)dflt, 2) / 4);
            if (col > 2) col = 1; if (row > 2) row = 1;
            return (ContentAlignment)(1 << (row * 4 + col));
        }
    }

    public enum ImageBackgroundOrigin { Default, Client, Container, Form }

    public class Appearance : AppearanceBase
    {
        public Appearance() { }
        public Appearance(string key) { Key = key; }
        public Appearance Clone() { return (Appearance)MemberwiseClone(); }
    }

    /// <summary>Resolved appearance values (stand-in: a plain holder).</summary>
    public struct AppearanceData
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public Image Image { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public HAlign TextHAlign { get; set; }
        public VAlign TextVAlign { get; set; }
    }

    [Flags] public enum AppearancePropFlags : long { None = 0, BackColor = 1, ForeColor = 2, FontData = 4, Image = 8, AllRender = -1 }

    public class AppearancesCollection : SubObjectsCollection<AppearanceBase>
    {
        public new Appearance this[int index] { get { return (Appearance)base[index]; } }
        public new Appearance this[string key] { get { return (Appearance)base[key]; } }
        public Appearance Add(string key) { var a = new Appearance(key); base.Add(a); return a; }
        public int Add(Appearance appearance) { return base.Add(appearance); }
    }

    // ---------- value lists ----------
    public class ValueListItem : KeyedSubObjectBase
    {
        public ValueListItem() { }
        public ValueListItem(object dataValue) { DataValue = dataValue; }
        public ValueListItem(object dataValue, string displayText) { DataValue = dataValue; DisplayText = displayText; }
        public object DataValue { get; set; }
        string displayText;
        public string DisplayText { get { return displayText ?? (DataValue == null ? "" : DataValue.ToString()); } set { displayText = value; } }
        public CheckState CheckState { get; set; }
        public object ListObject { get; set; }
        public int Index { get { return ValueList == null ? -1 : ValueList.ValueListItems.IndexOf(this); } }
        public ValueList ValueList { get; internal set; }
        AppearanceBase appearance;
        public AppearanceBase Appearance { get { return appearance ?? (appearance = new Appearance()); } set { appearance = value; } }
        public override string ToString() { return DisplayText; }
    }

    public class ValueListItemsCollection : SubObjectsCollection<ValueListItem>
    {
        readonly ValueList owner;
        public ValueListItemsCollection(ValueList owner) { this.owner = owner; }
        public ValueList ValueList { get { return owner; } }
        protected override void OnAdded(ValueListItem item) { item.ValueList = owner; }
        public ValueListItem Add(object dataValue) { var i = new ValueListItem(dataValue); base.Add(i); return i; }
        public ValueListItem Add(object dataValue, string displayText) { var i = new ValueListItem(dataValue, displayText); base.Add(i); return i; }
        public ValueListItem Add(ValueListItem item) { base.Add(item); return item; }
        public void AddRange(ValueListItem[] items) { base.AddRange(items); }
        public ValueListItem Insert(int index, object dataValue, string displayText) { var i = new ValueListItem(dataValue, displayText); base.Insert(index, i); return i; }
        public ValueListItem[] All { get { return ToArray(); } }
        protected override ValueListItem ConvertItem(object value) { return new ValueListItem(value, Convert.ToString(value)); }
        /// <summary>True when an item has this data value (or is this item).</summary>
        public bool Contains(object dataValue) { var i = dataValue as ValueListItem; return i != null ? base.Contains(i) : owner.FindByDataValue(dataValue) != null; }
    }

    public interface IValueList { }

    public class ValueList : KeyedSubObjectBase, IValueList
    {
        public ValueList() { items = new ValueListItemsCollection(this); }
        public ValueList(int contextId) : this() { }
        readonly ValueListItemsCollection items;
        public ValueListItemsCollection ValueListItems { get { return items; } }
        public ValueListSortStyle SortStyle { get; set; }
        public ValueListDisplayStyle DisplayStyle { get; set; }
        public int MaxDropDownItems { get; set; }
        public Appearance Appearance { get; } = new Appearance();
        public ValueListItem FindByDataValue(object dataValue)
        {
            foreach (ValueListItem i in items) if (Equals(i.DataValue, dataValue) || (i.DataValue != null && dataValue != null && i.DataValue.ToString() == dataValue.ToString())) return i;
            return null;
        }
        /// <summary>Index of the first item whose text starts with text, or -1.</summary>
        public int FindString(string text) { return FindString(text, 0); }
        public int FindString(string text, int startIndex)
        {
            for (int n = Math.Max(0, startIndex); n < items.Count; n++) if (items[n].DisplayText.StartsWith(text ?? "", StringComparison.CurrentCultureIgnoreCase)) return n;
            return -1;
        }
        /// <summary>Index of the item whose text equals text, or -1.</summary>
        public int FindStringExact(string text) { return FindStringExact(text, 0); }
        public int FindStringExact(string text, int startIndex)
        {
            for (int n = Math.Max(0, startIndex); n < items.Count; n++) if (string.Equals(items[n].DisplayText, text, StringComparison.CurrentCultureIgnoreCase)) return n;
            return -1;
        }
        public string GetText(object dataValue) { var i = FindByDataValue(dataValue); return i == null ? null : i.DisplayText; }
    }

    public enum ValueListDisplayStyle { Default, DisplayText, DataValue, Picture, DisplayTextAndPicture, DataValueAndPicture }

    public class ValueListsCollection : SubObjectsCollection<ValueList>
    {
        public ValueList Add(string key) { var v = new ValueList { Key = key }; base.Add(v); return v; }
        public int Add(ValueList valueList) { return base.Add(valueList); }
    }

    // ---------- UI elements and draw filters ----------
    /// <summary>Stand-in UI element: one rectangle of a control (the stand-in controls draw with WinForms, so elements carry only what callers read).</summary>
    public class UIElement
    {
        public UIElement() { }
        public UIElement(UIElement parent, Control control, Rectangle rect, object context) { Parent = parent; Control = control; Rect = rect; Context = context; }
        public UIElement Parent { get; set; }
        public Control Control { get; set; }
        public Rectangle Rect { get; set; }
        public Rectangle RectInvalid { get { return Rect; } }
        public object Context { get; set; }
        public object SelectableItem { get { return Context; } }
        public ArrayList ChildElements { get; } = new ArrayList();
        public object GetContext(Type type) { return GetContext(type, true); }
        public object GetContext(Type type, bool checkParentElementContexts)
        {
            for (UIElement e = this; e != null; e = checkParentElementContexts ? e.Parent : null)
            {
                if (type == null) return e.Context;
                if (e.Context != null && type.IsInstanceOfType(e.Context)) return e.Context;
                if (type.IsInstanceOfType(e)) return e;
                if (!checkParentElementContexts) break;
            }
            return null;
        }
        public UIElement GetDescendant(Type type)
        {
            foreach (UIElement c in ChildElements) { if (type.IsInstanceOfType(c)) return c; var d = c.GetDescendant(type); if (d != null) return d; }
            return null;
        }
        public virtual UIElement ElementFromPoint(Point point)
        {
            if (!Rect.IsEmpty && !Rect.Contains(point)) return null;
            foreach (UIElement c in ChildElements) { var d = c.ElementFromPoint(point); if (d != null) return d; }
            return this;
        }
        public void Invalidate() { if (Control != null) Control.Invalidate(Rect); }
    }

    public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);
    public class UIElementEventArgs : EventArgs
    {
        public UIElementEventArgs(UIElement element) { Element = element; }
        public UIElement Element { get; private set; }
    }

    public struct UIElementDrawParams
    {
        public UIElement Element { get; set; }
        public Graphics Graphics { get; set; }
        public AppearanceData AppearanceData { get; set; }
        public Rectangle ElementDrawingRect { get { return Element == null ? Rectangle.Empty : Element.Rect; } }
    }

    public interface IUIElementDrawFilter
    {
        DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);
        bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
    }

    public interface IUIElementCreationFilter
    {
        void AfterCreateChildElements(UIElement parent);
        bool BeforeCreateChildElements(UIElement parent);
    }

    // ---------- editors ----------
    public delegate void BeforeExitEditModeEventHandler(object sender, BeforeExitEditModeEventArgs e);
    public class BeforeExitEditModeEventArgs : CancelEventArgs
    {
        public BeforeExitEditModeEventArgs() { }
        public BeforeExitEditModeEventArgs(bool forceExit, bool applyChanges) { ForceExit = forceExit; ApplyChanges = applyChanges; }
        public bool ForceExit { get; private set; }
        public bool ApplyChanges { get; set; }
    }

    /// <summary>Stand-in editor object: wraps the WinForms control that does the editing.</summary>
    public class EmbeddableEditorBase
    {
        public EmbeddableEditorBase() { }
        public EmbeddableEditorBase(Control control) { Control = control; }
        public Control Control { get; set; }
        public event BeforeExitEditModeEventHandler BeforeExitEditMode;
        public event EventHandler ValueChanged;
        public event EventHandler AfterExitEditMode;
        public virtual string CurrentEditText { get { return Control == null ? "" : Control.Text; } }
        public virtual bool IsValid { get { return true; } }
        public bool IsInEditMode { get { return Control != null && Control.Focused; } }
        public virtual object Value { get { return Control == null ? null : Control.Text; } set { if (Control != null) Control.Text = value == null ? "" : value.ToString(); } }
        public int SelectionStart
        {
            get { var t = Control as TextBoxBase; return t == null ? 0 : t.SelectionStart; }
            set { var t = Control as TextBoxBase; if (t != null) t.SelectionStart = value; }
        }
        public int SelectionLength
        {
            get { var t = Control as TextBoxBase; return t == null ? 0 : t.SelectionLength; }
            set { var t = Control as TextBoxBase; if (t != null) t.SelectionLength = value; }
        }
        public void SelectAll() { var t = Control as TextBoxBase; if (t != null) t.SelectAll(); }
        /// <summary>Raises BeforeExitEditMode; true when a handler cancelled.</summary>
        public bool RaiseBeforeExitEditMode() { var h = BeforeExitEditMode; if (h == null) return false; var e = new BeforeExitEditModeEventArgs(false, true); h(this, e); return e.Cancel; }
        public void RaiseAfterExitEditMode() { var h = AfterExitEditMode; if (h != null) h(this, EventArgs.Empty); }
        public void RaiseValueChanged() { var h = ValueChanged; if (h != null) h(this, EventArgs.Empty); }
        public bool ExitEditMode(bool forceExit, bool applyChanges) { return !RaiseBeforeExitEditMode() || forceExit; }
    }

    public class EditorWithText : EmbeddableEditorBase { public EditorWithText() { } public EditorWithText(Control c) : base(c) { } }

    public class EditorWithTextUIElement : UIElement
    {
        public EditorWithTextUIElement(UIElement parent, EmbeddableEditorBase editor) { Parent = parent; Editor = editor; if (parent != null) parent.ChildElements.Add(this); }
        public EmbeddableEditorBase Editor { get; private set; }
    }

    public abstract class ToggleEditorBase : EmbeddableEditorBase
    {
        public delegate void BeforeCheckStateChangedHandler(object sender, CancelEventArgs e);
    }

    // ---------- control base ----------
    /// <summary>Stand-in for the base of the Infragistics controls: a WinForms Control with the update bracket and styling switches.</summary>
    public class UltraControlBase : Control, ISupportInitialize
    {
        int updateLevel;
        public void BeginUpdate() { updateLevel++; SuspendLayout(); }
        public void EndUpdate() { EndUpdate(true); }
        public virtual void EndUpdate(bool invalidate) { if (updateLevel > 0) updateLevel--; ResumeLayout(); if (invalidate) Invalidate(); }
        public bool IsUpdating { get { return updateLevel > 0; } }
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public DefaultableBoolean UseFlatMode { get; set; }
        public DefaultableBoolean UseHotTracking { get; set; }
        public string StyleSetName { get; set; }
        public string StyleLibraryName { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public object DrawFilter { get; set; }
        public object CreationFilter { get; set; }
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }
}
