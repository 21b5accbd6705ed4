// Stand-in for Infragistics.Win.UltraWinMaskedEdit (UltraMaskedEdit over MaskedTextBox) and
// Infragistics.Win.UltraWinSchedule (UltraCalendarCombo over DateTimePicker, DateButton, Outlook2007ColorScheme).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule.CalendarCombo;

namespace Infragistics.Win.UltraWinMaskedEdit
{
    public enum EditAsType { UseSpecifiedMask, String, Integer, Int32, Double, Decimal, Date, Time, DateTime, Currency }
    public enum AutoFillDate { None, Year, MonthAndYear }
    public enum MaskSelectAllBehavior { Default, SelectAllCharacters, EntireText }
    public enum MaskMode { Raw, IncludeLiterals, IncludePromptChars, IncludeBoth }

    /// <summary>Masked entry over MaskedTextBox; the mask characters of the callers are mapped to MaskedTextBox ones.</summary>
    public class UltraMaskedEdit : MaskedTextBox, ISupportInitialize
    {
        string inputMask;
        EditAsType editAs;
        public UltraMaskedEdit() { }
        public AppearanceBase Appearance { get; set; }
        public bool AutoSize { get; set; }
        public int NonAutoSizeHeight { get { return Height; } set { Height = value; } }
        public MaskSelectAllBehavior SelectAllBehavior { get; set; }
        public MaskMode DataMode { get; set; }
        public MaskMode DisplayMode { get; set; }
        public object MinValue { get; set; }
        public object MaxValue { get; set; }
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public EditAsType EditAs { get { return editAs; } set { editAs = value; if (string.IsNullOrEmpty(inputMask)) ApplyMask(); } }
        public string InputMask { get { return inputMask; } set { inputMask = value; ApplyMask(); } }

        void ApplyMask()
        {
            string m = inputMask;
            if (string.IsNullOrEmpty(m))
            {
                if (editAs == EditAsType.Time) m = "{time}";
                else if (editAs == EditAsType.Date) m = "{date}";
                else { Mask = ""; return; }
            }
            if (m == "{time}") { Mask = "00:00"; return; }
            if (m == "{date}") { Mask = "00/00/0000"; return; }
            if (m == "{LOC}hh:mm" || m == "hh:mm") { Mask = "00:00"; return; }
            var sb = new StringBuilder();
            foreach (char c in m)
            {
                switch (c)
                {
                    case 'n': case '#': sb.Append('9'); break;
                    case 'A': sb.Append('a'); break;
                    case 'a': sb.Append('a'); break;
                    case '&': sb.Append('&'); break;
                    case 'C': sb.Append('C'); break;
                    case '>': case '<': sb.Append(c); break;
                    case '0': case '9': case 'L': case '?': case '.': case ',': case ':': case '/': case '$': case '|': sb.Append('\\').Append(c); break;
                    case '\\': sb.Append("\\\\"); break;
                    default: sb.Append(c); break;
                }
            }
            Mask = sb.ToString();
        }

        string Raw { get { var t = Text; if (PromptChar != ' ') t = t.Replace(PromptChar, ' '); return t.Trim(); } }

        public object Value
        {
            get
            {
                string raw = Raw;
                switch (editAs)
                {
                    case EditAsType.Integer: case EditAsType.Int32: { int i; return int.TryParse(raw.Replace(" ", ""), out i) ? (object)i : null; }
                    case EditAsType.Double: { double d; return double.TryParse(raw, NumberStyles.Any, CultureInfo.CurrentCulture, out d) ? (object)d : null; }
                    case EditAsType.Decimal: case EditAsType.Currency: { decimal d; return decimal.TryParse(raw, NumberStyles.Any, CultureInfo.CurrentCulture, out d) ? (object)d : null; }
                    case EditAsType.Time: { DateTime d; return DateTime.TryParse(raw.Replace(" ", "0"), CultureInfo.CurrentCulture, DateTimeStyles.NoCurrentDateDefault, out d) ? (object)d.TimeOfDay : null; }
                    case EditAsType.Date: case EditAsType.DateTime: { DateTime d; return DateTime.TryParse(raw, CultureInfo.CurrentCulture, DateTimeStyles.None, out d) ? (object)d : null; }
                    default: return raw;
                }
            }
            set
            {
                if (value == null || value is DBNull) { Text = ""; return; }
                if (value is TimeSpan) { var t = (TimeSpan)value; Text = t.Hours.ToString("00") + t.Minutes.ToString("00"); return; }
                if (value is DateTime && editAs == EditAsType.Time) { var d = (DateTime)value; Text = d.Hour.ToString("00") + d.Minute.ToString("00"); return; }
                if (string.IsNullOrEmpty(Mask)) { Text = Convert.ToString(value, CultureInfo.CurrentCulture); return; }
                string s = Convert.ToString(value, CultureInfo.CurrentCulture);
                int slots = 0; foreach (char c in Mask) if (c == '9' || c == '0' || c == '#') slots++;
                if ((editAs == EditAsType.Integer || editAs == EditAsType.Int32) && slots > s.Length) s = s.PadLeft(slots, ' ');
                Text = s;
            }
        }
        public event EventHandler ValueChanged;
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); var h = ValueChanged; if (h != null) h(this, e); }
        protected override void OnEnter(EventArgs e) { base.OnEnter(e); if (SelectAllBehavior != MaskSelectAllBehavior.Default) BeginInvoke((Action)SelectAll); }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Infragistics.Win.UltraWinSchedule
{
    public enum DateButtonType { Today, None, Clear, Cancel, Custom }
    public enum DateButtonAction { None, SelectDay, ActivateDay, Clear, Cancel }

    public class UltraCalendarComboUIElement : UIElement { }

    public class DateButtonsCollection : SubObjectsCollection<DateButton> { }

    /// <summary>Date combo over DateTimePicker. A null value is an unchecked box; the Today/Clear date buttons become a context menu.</summary>
    public class UltraCalendarCombo : DateTimePicker, ISupportInitialize
    {
        readonly EmbeddableEditorBase editor;
        readonly UltraCalendarComboUIElement uiElement;
        string format;
        public UltraCalendarCombo()
        {
            ShowCheckBox = true;
            base.Format = DateTimePickerFormat.Short;
            editor = new EmbeddableEditorBase(this);
            uiElement = new UltraCalendarComboUIElement { Control = this };
            new EditorWithTextUIElement(uiElement, editor) { Control = this };
            DateButtons.CollectionChanged += (s, e) => BuildMenu();
        }
        void BuildMenu()
        {
            var menu = new ContextMenuStrip();
            foreach (DateButton b in DateButtons)
            {
                var btn = b;
                string caption = btn.Caption ?? (btn.Type == DateButtonType.Today ? "Heute" : btn.Type == DateButtonType.Clear ? "Leeren" : btn.Type == DateButtonType.Cancel ? "Abbrechen" : btn.Key);
                menu.Items.Add(caption, null, (s, e) => { if (btn.Type == DateButtonType.Today) Value = DateTime.Today; else if (btn.Type == DateButtonType.Clear) Value = null; });
            }
            ContextMenuStrip = menu;
        }
        public DateButtonsCollection DateButtons { get; } = new DateButtonsCollection();
        public UltraCalendarComboUIElement UIElement { get { return uiElement; } }
        public AppearanceBase Appearance { get; set; }
        public string NullDateLabel { get; set; }
        public bool AutoSize { get; set; }
        public int NonAutoSizeHeight { get { return Height; } set { Height = value; } }
        public bool AllowNull { get { return ShowCheckBox; } set { ShowCheckBox = value; } }
        public bool ReadOnly { get; set; }
        public DropDownStyle DropDownStyle { get; set; }
        public bool UseAppStyling { get; set; } = true;
        public DefaultableBoolean UseOsThemes { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public new string Format
        {
            get { return format; }
            set { format = value; if (string.IsNullOrEmpty(value)) base.Format = DateTimePickerFormat.Short; else { CustomFormat = value; base.Format = DateTimePickerFormat.Custom; } }
        }
        public new object Value
        {
            get { return ShowCheckBox && !Checked ? null : (object)base.Value.Date; }
            set
            {
                if (value == null || value is DBNull || (value is string && ((string)value).Trim() == "")) { if (ShowCheckBox) Checked = false; return; }
                DateTime d;
                if (value is DateTime) d = (DateTime)value;
                else if (!DateTime.TryParse(Convert.ToString(value), CultureInfo.CurrentCulture, DateTimeStyles.None, out d)) return;
                if (d < MinDate) d = MinDate; if (d > MaxDate) d = MaxDate;
                base.Value = d; if (ShowCheckBox) Checked = true;
            }
        }
        public event BeforeExitEditModeEventHandler BeforeExitEditMode;
        protected override void OnValidating(CancelEventArgs e)
        {
            var h = BeforeExitEditMode;
            if (h != null) { var a = new BeforeExitEditModeEventArgs(false, true); h(this, a); if (a.Cancel) { e.Cancel = true; return; } }
            if (editor.RaiseBeforeExitEditMode()) { e.Cancel = true; return; }
            base.OnValidating(e);
        }
        protected override void OnValueChanged(EventArgs e) { base.OnValueChanged(e); editor.RaiseValueChanged(); }
        protected override void OnKeyPress(KeyPressEventArgs e) { if (ReadOnly) e.Handled = true; base.OnKeyPress(e); }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Colours derived from a base colour (lighter tints for slots, the base for text).</summary>
    public class Outlook2007ColorScheme
    {
        public Outlook2007ColorScheme(Color baseColor) { BaseColor = baseColor; }
        public Color BaseColor { get; private set; }
        public Color OwnerForeColor { get { return ControlPaint.Dark(BaseColor); } }
        public Color SelectedTimeSlotBackColor { get { return ControlPaint.LightLight(BaseColor); } }
    }
}

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
    public class DateButton : KeyedSubObjectBase
    {
        public DateButton() { }
        public Infragistics.Win.UltraWinSchedule.DateButtonType Type { get; set; }
        public string Caption { get; set; }
        public Infragistics.Win.UltraWinSchedule.DateButtonAction Action { get; set; }
    }
}
