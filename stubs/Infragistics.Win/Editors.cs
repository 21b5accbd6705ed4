// Stand-in for Infragistics.Win.UltraWinEditors (UltraTextEditor, UltraComboEditor, UltraCheckEditor, UltraOptionSet,
// UltraDateTimeEditor, UltraNumericEditor, UltraPictureBox, UltraColorPicker, UltraFontNameEditor) and
// UltraWinEditors.UltraWinCalc (UltraCalculatorDropDown): thin classes over TextBox, ComboBox, CheckBox,
// RadioButtons, DateTimePicker, NumericUpDown, PictureBox, ColorDialog.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>What the text editors have in common (the stand-in editors derive from different WinForms controls).</summary>
    public interface TextEditorControlBase
    {
        bool AlwaysInEditMode { get; set; }
        bool ShowOverflowIndicator { get; set; }
        Image OverflowIndicatorImage { get; set; }
        void SelectAll();
        string Text { get; set; }
        object Value { get; set; }
        bool ReadOnly { get; set; }
    }

    internal static class Look
    {
        public static AppearanceBase Get(ref AppearanceBase field) { return field ?? (field = new Appearance()); }
    }

    public class UltraTextEditor : TextBox, TextEditorControlBase, ISupportInitialize
    {
        AppearanceBase appearance, nullTextAppearance;
        int updateLevel;
        public UltraTextEditor() { }
        public AppearanceBase Appearance { get { return Look.Get(ref appearance); } set { appearance = value; if (value != null) value.ApplyTo(this); } }
        public AppearanceBase NullTextAppearance { get { return Look.Get(ref nullTextAppearance); } set { nullTextAppearance = value; } }
        public bool AlwaysInEditMode { get; set; }
        public bool ShowOverflowIndicator { get; set; }
        public Image OverflowIndicatorImage { get; set; }
        public string NullText { get; set; }
        public bool Nullable { get; set; } = true;
        public new UIElementBorderStyle BorderStyle { get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? UIElementBorderStyle.None : UIElementBorderStyle.Default; } set { base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : value == UIElementBorderStyle.Solid ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.Fixed3D; } }
        public ScrollBars Scrollbars { get { return ScrollBars; } set { ScrollBars = value; } }
        public TextRenderingMode TextRenderingMode { get; set; }
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool IsInEditMode { get { return Focused; } }
        public bool IsUpdating { get { return updateLevel > 0; } }
        public void BeginUpdate() { updateLevel++; }
        public void EndUpdate() { if (updateLevel > 0) updateLevel--; Invalidate(); }
        public object Value { get { return Text; } set { Text = value == null || value is DBNull ? "" : Convert.ToString(value); } }
        public event EventHandler ValueChanged;
        public event CancelEventHandler BeforeEnterEditMode;
        public event EventHandler AfterEnterEditMode;
        public event EventHandler AfterExitEditMode;
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); var h = ValueChanged; if (h != null) h(this, e); }
        protected override void OnEnter(EventArgs e)
        {
            var c = new CancelEventArgs(); var h = BeforeEnterEditMode; if (h != null) h(this, c);
            base.OnEnter(e);
            var a = AfterEnterEditMode; if (!c.Cancel && a != null) a(this, e);
        }
        protected override void OnLeave(EventArgs e) { base.OnLeave(e); var h = AfterExitEditMode; if (h != null) h(this, e); }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UltraComboEditor : ComboBox, TextEditorControlBase, ISupportInitialize
    {
        readonly ValueList valueList = new ValueList();
        AppearanceBase appearance;
        int updateLevel;
        bool rebuilding;
        public UltraComboEditor()
        {
            valueList.ValueListItems.CollectionChanged += (s, e) => Rebuild();
            base.DropDownStyle = ComboBoxStyle.DropDown;
        }
        void Rebuild()
        {
            if (updateLevel > 0) return;
            rebuilding = true;
            try
            {
                object sel = base.SelectedItem;
                base.BeginUpdate();
                base.Items.Clear();
                foreach (ValueListItem i in valueList.ValueListItems) base.Items.Add(i);
                base.EndUpdate();
                if (sel != null && base.Items.Contains(sel)) base.SelectedItem = sel;
            }
            finally { rebuilding = false; }
            if (pendingIndex > -2 && pendingIndex < base.Items.Count) { int i = pendingIndex; pendingIndex = -2; base.SelectedIndex = i; }
        }
        public ValueList ValueList { get { return valueList; } }
        /// <summary>The value list; while the combo is bound (DataSource), a list of the bound rows as items.</summary>
        public new ValueListItemsCollection Items
        {
            get
            {
                if (DataSource == null) return valueList.ValueListItems;
                var bound = new ValueList();
                foreach (object o in base.Items)
                    bound.ValueListItems.Add(new ValueListItem(string.IsNullOrEmpty(ValueMember) ? o : FilterItemOnProperty(o, ValueMember), GetItemText(o)) { ListObject = o });
                return bound.ValueListItems;
            }
        }
        int pendingIndex = -2;
        /// <summary>An index beyond the current items is kept until the items arrive.</summary>
        public override int SelectedIndex
        {
            get { return base.SelectedIndex; }
            set { if (value >= base.Items.Count && DataSource == null) { pendingIndex = value; return; } pendingIndex = -2; base.SelectedIndex = value; }
        }
        public AppearanceBase Appearance { get { return Look.Get(ref appearance); } set { appearance = value; if (value != null) value.ApplyTo(this); } }
        public bool AlwaysInEditMode { get; set; }
        public bool ShowOverflowIndicator { get; set; }
        public Image OverflowIndicatorImage { get; set; }
        public bool LimitToList { get; set; }
        public bool Nullable { get; set; } = true;
        public string NullText { get; set; }
        public bool SyncWithCurrencyManager { get; set; } = true;
        public CharacterCasing CharacterCasing { get; set; }
        public bool ReadOnly { get; set; }
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public bool IsInEditMode { get { return Focused; } }
        public bool IsUpdating { get { return updateLevel > 0; } }
        public int DropDownListWidth { get { return DropDownWidth; } set { if (value > 0) DropDownWidth = value; } }
        public ValueListSortStyle SortStyle { get { return valueList.SortStyle; } set { valueList.SortStyle = value; Sorted = value == ValueListSortStyle.Ascending; } }
        public new DropDownStyle DropDownStyle
        {
            get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? Infragistics.Win.DropDownStyle.DropDownList : Infragistics.Win.DropDownStyle.DropDown; }
            set { base.DropDownStyle = value == Infragistics.Win.DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }
        public new AutoCompleteMode AutoCompleteMode
        {
            get { return (AutoCompleteMode)Enum.Parse(typeof(AutoCompleteMode), base.AutoCompleteMode.ToString()); }
            set
            {
                System.Windows.Forms.AutoCompleteMode m;
                if (value == AutoCompleteMode.Default || !Enum.TryParse(value.ToString(), out m)) m = System.Windows.Forms.AutoCompleteMode.None;
                try { base.AutoCompleteMode = m; if (m != System.Windows.Forms.AutoCompleteMode.None) AutoCompleteSource = AutoCompleteSource.ListItems; } catch (NotSupportedException) { }
            }
        }
        public new void BeginUpdate() { updateLevel++; base.BeginUpdate(); }
        public new void EndUpdate() { if (updateLevel > 0) updateLevel--; base.EndUpdate(); if (updateLevel == 0) Rebuild(); }

        /// <summary>Selected entry as a value list item (for a bound list a wrapper around the list object).</summary>
        public new ValueListItem SelectedItem
        {
            get
            {
                object o = base.SelectedItem;
                if (o == null) return null;
                var v = o as ValueListItem;
                if (v != null) return v;
                object data = string.IsNullOrEmpty(ValueMember) ? o : SelectedValue;
                return new ValueListItem(data, GetItemText(o)) { ListObject = o };
            }
            set
            {
                if (value == null) { base.SelectedIndex = -1; return; }
                if (DataSource != null && value.ListObject != null && base.Items.Contains(value.ListObject)) { base.SelectedItem = value.ListObject; return; }
                if (base.Items.Contains(value)) base.SelectedItem = value;
                else { var f = valueList.FindByDataValue(value.DataValue); if (f != null) base.SelectedItem = f; }
            }
        }

        public object Value
        {
            get
            {
                if (DataSource != null) return base.SelectedIndex >= 0 ? (string.IsNullOrEmpty(ValueMember) ? base.SelectedItem : SelectedValue) : (object)Text;
                var i = base.SelectedItem as ValueListItem;
                if (i != null) return i.DataValue;
                if (string.IsNullOrEmpty(Text)) return null;
                return Text;
            }
            set
            {
                if (value == null || value is DBNull) { base.SelectedIndex = -1; if (base.DropDownStyle != ComboBoxStyle.DropDownList) Text = ""; return; }
                if (DataSource != null && !string.IsNullOrEmpty(ValueMember)) { SelectedValue = value; return; }
                var f = valueList.FindByDataValue(value);
                if (f != null) base.SelectedItem = f;
                else if (base.DropDownStyle != ComboBoxStyle.DropDownList) { base.SelectedIndex = -1; Text = Convert.ToString(value); }
            }
        }

        public bool IsItemInList() { return IsItemInList(Text); }
        public bool IsItemInList(string text)
        {
            if (DataSource != null) return FindStringExact(text) >= 0;
            return valueList.FindStringExact(text) >= 0;
        }
        public void Clear() { valueList.ValueListItems.Clear(); base.Items.Clear(); Text = ""; }
        public void SelectAll() { base.SelectAll(); }

        public event EventHandler ValueChanged;
        public event EventHandler SelectionChanged;
        public event CancelEventHandler BeforeDropDown;
        public event EventHandler AfterDropDown;
        public event EventHandler AfterCloseUp;
        public event CancelEventHandler BeforeEnterEditMode;
        public event EventHandler AfterEnterEditMode;
        public event EventHandler AfterExitEditMode;
        void RaiseValueChanged() { if (rebuilding) return; var h = ValueChanged; if (h != null) h(this, EventArgs.Empty); }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (rebuilding) return;
            var s = SelectionChanged; if (s != null) s(this, e);
            RaiseValueChanged();
        }
        protected override void OnTextChanged(EventArgs e)
        {
            if (CharacterCasing != CharacterCasing.Normal && base.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                string t = CharacterCasing == CharacterCasing.Upper ? Text.ToUpper() : Text.ToLower();
                if (t != Text) { int st = SelectionStart; Text = t; SelectionStart = st; return; }
            }
            base.OnTextChanged(e);
            if (base.SelectedIndex < 0) RaiseValueChanged();
        }
        protected override void OnDropDown(EventArgs e)
        {
            var c = new CancelEventArgs(); var h = BeforeDropDown; if (h != null) h(this, c);
            if (c.Cancel || ReadOnly) { BeginInvoke((Action)(() => DroppedDown = false)); return; }
            base.OnDropDown(e);
            var a = AfterDropDown; if (a != null) a(this, e);
        }
        protected override void OnDropDownClosed(EventArgs e) { base.OnDropDownClosed(e); var a = AfterCloseUp; if (a != null) a(this, e); }
        protected override void OnKeyPress(KeyPressEventArgs e) { if (ReadOnly) e.Handled = true; base.OnKeyPress(e); }
        protected override void OnEnter(EventArgs e)
        {
            var c = new CancelEventArgs(); var h = BeforeEnterEditMode; if (h != null) h(this, c);
            base.OnEnter(e);
            var a = AfterEnterEditMode; if (a != null) a(this, e);
        }
        protected override void OnLeave(EventArgs e)
        {
            if (LimitToList && base.DropDownStyle != ComboBoxStyle.DropDownList && !string.IsNullOrEmpty(Text) && !IsItemInList()) Text = "";
            base.OnLeave(e);
            var h = AfterExitEditMode; if (h != null) h(this, e);
        }
        public void BeginInit() { }
        public void EndInit() { Rebuild(); }
    }

    public class UltraCheckEditor : CheckBox, ISupportInitialize
    {
        AppearanceBase appearance;
        public UltraCheckEditor() { }
        public AppearanceBase Appearance { get { return Look.Get(ref appearance); } set { appearance = value; if (value != null) value.ApplyTo(this); } }
        public event ToggleEditorBase.BeforeCheckStateChangedHandler BeforeCheckStateChanged;
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public GlyphStyle GlyphStyle { get; set; }
        public object Value { get { return CheckState == CheckState.Indeterminate ? null : (object)Checked; } set { if (value == null || value is DBNull) CheckState = ThreeState ? CheckState.Indeterminate : CheckState.Unchecked; else Checked = Convert.ToBoolean(value); } }
        protected override void OnClick(EventArgs e)
        {
            var c = new CancelEventArgs(); var h = BeforeCheckStateChanged; if (h != null) h(this, c);
            if (c.Cancel) return;
            base.OnClick(e);
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
    public enum GlyphStyle { Default, Standard, Office2007 }

    /// <summary>Radio buttons built from Items (value list items), laid out from ItemOrigin.</summary>
    public class UltraOptionSet : Panel, ISupportInitialize
    {
        readonly ValueList valueList = new ValueList();
        readonly List<RadioButton> buttons = new List<RadioButton>();
        AppearanceBase appearance, itemAppearance;
        bool building;
        public UltraOptionSet() { valueList.ValueListItems.CollectionChanged += (s, e) => Rebuild(); }
        public ValueListItemsCollection Items { get { return valueList.ValueListItems; } }
        public AppearanceBase Appearance { get { return Look.Get(ref appearance); } set { appearance = value; if (value != null) value.ApplyTo(this); } }
        public AppearanceBase ItemAppearance { get { return Look.Get(ref itemAppearance); } set { itemAppearance = value; } }
        public new UIElementBorderStyle BorderStyle { get; set; }
        public Point ItemOrigin { get; set; }
        public int ItemSpacingHorizontal { get; set; }
        public int ItemSpacingVertical { get; set; }
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public event EventHandler ValueChanged;
        void Rebuild()
        {
            int checkedIndex = CheckedIndex;
            building = true;
            SuspendLayout();
            foreach (var b in buttons) { Controls.Remove(b); b.Dispose(); }
            buttons.Clear();
            int x = ItemOrigin.X, y = ItemOrigin.Y;
            {
                int total = 0; int h = 0;
                foreach (ValueListItem i in Items) { h = Math.Max(h, TextRenderer.MeasureText(i.DisplayText, Font).Height + 4); total += h + ItemSpacingVertical; }
                bool horizontal = Height > 0 && total + ItemOrigin.Y > Height && Items.Count > 1;
                foreach (ValueListItem i in Items)
                {
                    var rb = new RadioButton { Text = i.DisplayText, Tag = i, AutoSize = true, Location = new Point(x, y), Enabled = Enabled };
                    var img = i.Appearance.GetImage(); if (img != null) { rb.Image = img; rb.TextImageRelation = TextImageRelation.ImageBeforeText; }
                    rb.CheckedChanged += (s, e) => { if (!building && ((RadioButton)s).Checked) { var v = ValueChanged; if (v != null) v(this, EventArgs.Empty); } };
                    buttons.Add(rb); Controls.Add(rb);
                    if (horizontal) x += rb.PreferredSize.Width + ItemSpacingHorizontal; else y += rb.PreferredSize.Height + ItemSpacingVertical;
                }
            }
            if (checkedIndex >= 0 && checkedIndex < buttons.Count) buttons[checkedIndex].Checked = true;
            ResumeLayout();
            building = false;
        }
        public int CheckedIndex
        {
            get { for (int i = 0; i < buttons.Count; i++) if (buttons[i].Checked) return i; return -1; }
            set { if (value < 0) { foreach (var b in buttons) b.Checked = false; } else if (value < buttons.Count) buttons[value].Checked = true; }
        }
        public ValueListItem CheckedItem
        {
            get { int i = CheckedIndex; return i < 0 ? null : Items[i]; }
            set { CheckedIndex = value == null ? -1 : Items.IndexOf(value); }
        }
        public object Value
        {
            get { var i = CheckedItem; return i == null ? null : i.DataValue; }
            set { CheckedItem = value == null ? null : valueList.FindByDataValue(value); }
        }
        public override string Text { get { var i = CheckedItem; return i == null ? base.Text : i.DisplayText; } set { base.Text = value; } }
        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); foreach (var b in buttons) b.Enabled = Enabled; }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); if (buttons.Count > 0) Rebuild(); }
        public void BeginInit() { }
        public void EndInit() { Rebuild(); }
    }

    /// <summary>Date editor over DateTimePicker; a null value shows as an unchecked box when Nullable.</summary>
    public class UltraDateTimeEditor : DateTimePicker, ISupportInitialize
    {
        AppearanceBase appearance;
        bool nullable = true;
        public UltraDateTimeEditor() { ShowCheckBox = true; Format = DateTimePickerFormat.Short; }
        public AppearanceBase Appearance { get { return Look.Get(ref appearance); } set { appearance = value; if (value != null) value.ApplyTo(this); } }
        public bool Nullable { get { return nullable; } set { nullable = value; ShowCheckBox = value; } }
        public string NullText { get; set; }
        public bool ReadOnly { get; set; }
        public bool AutoSize { get; set; }
        public Infragistics.Win.UltraWinMaskedEdit.AutoFillDate AutoFillDate { get; set; }
        public string MaskInput { get; set; }
        public bool AlwaysInEditMode { get; set; }
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public DropDownButtonDisplayStyle DropDownButtonDisplayStyle { get; set; }
        public string FormatString
        {
            get { return Format == DateTimePickerFormat.Custom ? CustomFormat : null; }
            set { if (string.IsNullOrEmpty(value)) Format = DateTimePickerFormat.Short; else { CustomFormat = value; Format = DateTimePickerFormat.Custom; } }
        }
        public DateTime DateTime { get { return base.Value; } set { base.Value = Clamp(value); } }
        DateTime Clamp(DateTime d) { return d < MinDate ? MinDate : d > MaxDate ? MaxDate : d; }
        public new object Value
        {
            get { return ShowCheckBox && !Checked ? null : (object)base.Value; }
            set
            {
                if (value == null || value is DBNull) { if (ShowCheckBox) Checked = false; return; }
                DateTime d = value is DateTime ? (DateTime)value : Convert.ToDateTime(value, CultureInfo.CurrentCulture);
                base.Value = Clamp(d); if (ShowCheckBox) Checked = true;
            }
        }
        public event EventHandler AfterCloseUp;
        public event EventHandler AfterDropDown;
        public event CancelEventHandler BeforeDropDown;
        public event EventHandler AfterEnterEditMode;
        public event CancelEventHandler BeforeEnterEditMode;
        public event EventHandler AfterExitEditMode;
        protected override void OnCloseUp(EventArgs e) { base.OnCloseUp(e); var h = AfterCloseUp; if (h != null) h(this, e); }
        protected override void OnDropDown(EventArgs e)
        {
            var c = new CancelEventArgs(); var b = BeforeDropDown; if (b != null) b(this, c);
            base.OnDropDown(e); var h = AfterDropDown; if (h != null) h(this, e);
        }
        protected override void OnEnter(EventArgs e)
        {
            var c = new CancelEventArgs(); var b = BeforeEnterEditMode; if (b != null) b(this, c);
            base.OnEnter(e); var h = AfterEnterEditMode; if (h != null) h(this, e);
        }
        protected override void OnLeave(EventArgs e) { base.OnLeave(e); var h = AfterExitEditMode; if (h != null) h(this, e); }
        protected override void OnKeyPress(KeyPressEventArgs e) { if (ReadOnly) e.Handled = true; base.OnKeyPress(e); }
        public void BeginInit() { }
        public void EndInit() { }
    }
    public enum DropDownButtonDisplayStyle { Default, Always, Never, OnMouseEnter }

    public enum NumericType { Default, Integer, Double, Decimal }

    public class UltraNumericEditor : NumericUpDown, TextEditorControlBase
    {
        AppearanceBase appearance;
        public UltraNumericEditor() { Minimum = int.MinValue; Maximum = int.MaxValue; }
        public AppearanceBase Appearance { get { return Look.Get(ref appearance); } set { appearance = value; if (value != null) value.ApplyTo(this); } }
        public object MaxValue { get { return Maximum; } set { Maximum = Convert.ToDecimal(value); } }
        public object MinValue { get { return Minimum; } set { Minimum = Convert.ToDecimal(value); } }
        public char PromptChar { get; set; }
        public bool AlwaysInEditMode { get; set; }
        public bool ShowOverflowIndicator { get; set; }
        public Image OverflowIndicatorImage { get; set; }
        public bool Nullable { get; set; }
        public string NullText { get; set; }
        public string FormatString { get; set; }
        public string MaskInput { get; set; }
        NumericType numericType;
        public NumericType NumericType { get { return numericType; } set { numericType = value; DecimalPlaces = value == NumericType.Integer || value == NumericType.Default ? 0 : 2; } }
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public new object Value
        {
            get { return numericType == NumericType.Double ? (object)(double)base.Value : numericType == NumericType.Decimal ? (object)base.Value : (object)(int)base.Value; }
            set { decimal d = value == null || value is DBNull ? 0m : Convert.ToDecimal(value); base.Value = Math.Max(Minimum, Math.Min(Maximum, d)); }
        }
        public void SelectAll() { Select(0, Text.Length); }
    }

    public class UltraPictureBox : PictureBox
    {
        public UltraPictureBox() { SizeMode = PictureBoxSizeMode.Zoom; }
        public new object Image { get { return base.Image; } set { base.Image = value as Image; } }
        public Color BorderShadowColor { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public AppearanceBase Appearance { get; set; }
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean AutoSize { get; set; }
        public bool ScaleImage { get; set; }
    }

    /// <summary>Colour swatch button that opens the ColorDialog.</summary>
    public class UltraColorPicker : Button, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        Color color = Color.Empty;
        public UltraColorPicker() { TextAlign = ContentAlignment.MiddleRight; }
        public event EventHandler ColorChanged;
        public Color Color
        {
            get { return color; }
            set { color = value; base.BackColor = value.IsEmpty ? SystemColors.Control : value; base.Text = value.IsEmpty ? "" : value.IsNamedColor ? value.Name : ColorTranslator.ToHtml(value); var h = ColorChanged; if (h != null) h(this, EventArgs.Empty); }
        }
        public override string Text { get { return base.Text; } set { try { Color = ColorTranslator.FromHtml(value); } catch { base.Text = value; } } }
        public object Value { get { return Color; } set { Color = value is Color ? (Color)value : Color.Empty; } }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (var d = new ColorDialog { Color = color, FullOpen = true })
                if (d.ShowDialog(FindForm()) == DialogResult.OK) Color = d.Color;
        }
    }

    /// <summary>Combo of the installed font family names.</summary>
    public class UltraFontNameEditor : ComboBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public UltraFontNameEditor()
        {
            AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend; AutoCompleteSource = AutoCompleteSource.ListItems;
            try { foreach (var f in FontFamily.Families) Items.Add(f.Name); } catch { }
        }
        public object Value { get { return Text; } set { Text = Convert.ToString(value); } }
        public event EventHandler ValueChanged;
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); var h = ValueChanged; if (h != null) h(this, e); }
    }
}

namespace Infragistics.Win.UltraWinEditors.UltraWinCalc
{
    /// <summary>A key of the calculator: pressing KeyCodeValue or KeyCodeAlternateValue types Text.</summary>
    public class CalculatorButton : KeyedSubObjectBase
    {
        public CalculatorButton() { }
        public CalculatorButton(int calculatorButtonType) { ButtonType = calculatorButtonType; }
        public int ButtonType { get; set; }
        public int KeyCodeValue { get; set; }
        public int KeyCodeAlternateValue { get; set; }
        public string Text { get; set; }
    }

    public class CalculatorButtonsCollection : SubObjectsCollection<CalculatorButton> { }

    /// <summary>Number field over TextBox (no calculator pop-up); its Buttons map keys to the text they type.</summary>
    public class UltraCalculatorDropDown : TextBox, TextEditorControlBase, ISupportInitialize
    {
        public UltraCalculatorDropDown() { TextAlign = HorizontalAlignment.Right; }
        public CalculatorButtonsCollection Buttons { get; } = new CalculatorButtonsCollection();
        public bool AlwaysInEditMode { get; set; }
        public bool ShowOverflowIndicator { get; set; }
        public Image OverflowIndicatorImage { get; set; }
        public bool Nullable { get; set; } = true;
        public string NullText { get; set; }
        public string FormatString { get; set; }
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public AppearanceBase Appearance { get; set; }
        public object Value
        {
            get { double d; return double.TryParse(Text, NumberStyles.Any, CultureInfo.CurrentCulture, out d) ? (object)d : null; }
            set { Text = value == null || value is DBNull ? "" : (string.IsNullOrEmpty(FormatString) ? Convert.ToString(value, CultureInfo.CurrentCulture) : Convert.ToDouble(value).ToString(FormatString)); }
        }
        public event EventHandler ValueChanged;
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); var h = ValueChanged; if (h != null) h(this, e); }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || ReadOnly) return;
            foreach (CalculatorButton b in Buttons)
                if (b.Text != null && (e.KeyValue == b.KeyCodeValue || e.KeyValue == b.KeyCodeAlternateValue))
                { SelectedText = b.Text; e.Handled = true; e.SuppressKeyPress = true; return; }
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
