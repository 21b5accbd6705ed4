// Stand-in for DevExpress XtraEditors (forms, editors, buttons, labels, group boxes) as used by the ReWe
// plug-ins 001/002: each editor is a thin WinForms control (TextBox, ComboBox, DateTimePicker, CheckBox,
// Button, Label, Panel) with the DevExpress members the plug-ins call (EditValue, Properties, ...).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form { }

    public class XtraUserControl : UserControl { }

    public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }

    /// <summary>Group box; with BorderStyles.NoBorder it is a plain panel, otherwise it draws a frame and its caption.</summary>
    public class GroupControl : Panel, ISupportInitialize
    {
        private BorderStyles _borderStyle = BorderStyles.Default;
        public GroupControl() { Padding = new Padding(2, 20, 2, 2); ResizeRedraw = true; }
        public new BorderStyles BorderStyle
        {
            get => _borderStyle;
            set { _borderStyle = value; Padding = value == BorderStyles.NoBorder ? Padding.Empty : new Padding(2, 20, 2, 2); Invalidate(); }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_borderStyle == BorderStyles.NoBorder) return;
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            e.Graphics.DrawString(Text, Font, SystemBrushes.ControlText, 4, 3);
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Label that sizes itself to its text.</summary>
    public class LabelControl : Label
    {
        public LabelControl() { AutoSize = true; }
    }

    public class SimpleButtonImageOptions
    {
        private readonly SimpleButton _owner;
        private int _imageIndex = -1;
        private object _imageList;
        internal SimpleButtonImageOptions(SimpleButton owner) { _owner = owner; }
        public int ImageIndex { get => _imageIndex; set { _imageIndex = value; Apply(); } }
        public object ImageList { get => _imageList; set { _imageList = value; Apply(); } }
        public ImageLocation Location { get; set; }
        private void Apply()
        {
            var img = (_imageList as ImageCollection)?.GetImage(_imageIndex);
            if (img != null) { _owner.Image = img; _owner.ImageAlign = ContentAlignment.MiddleCenter; }
        }
    }

    public class SimpleButton : Button
    {
        public SimpleButton() { ImageOptions = new SimpleButtonImageOptions(this); }
        public SimpleButtonImageOptions ImageOptions { get; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
    }

    /// <summary>Base of the text editors: a container around one WinForms control that holds an EditValue.</summary>
    public abstract class BaseEdit : Control
    {
        public object MenuManager { get; set; }
        public bool EnterMoveNextControl { get; set; }
    }

    /// <summary>Single-line text editor over a TextBox. The value lives in EditValue; when the editor does
    /// not have the focus it shows the display text (DisplayFormat, then the CustomDisplayText event).</summary>
    public class TextEdit : BaseEdit
    {
        protected readonly Control Inner;
        private readonly RepositoryItemTextEdit _properties;
        private object _editValue;
        protected bool Updating;
        private Timer _bufferTimer;

        public TextEdit()
        {
            _properties = CreateProperties();
            _properties.Changed = OnPropertiesChanged;
            Inner = CreateInner();
            Inner.Dock = DockStyle.Fill;
            Controls.Add(Inner);
            Size = new Size(100, 20);
            Inner.Enter += (s, e) => ShowText(true);
            Inner.Leave += (s, e) => ShowText(false);
            Inner.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter && EnterMoveNextControl && Parent != null)
                    Parent.SelectNextControl(this, true, true, true, true);
            };
            Inner.KeyPress += (s, e) =>
            {
                // Numeric mask: only digits (and the decimal separator when the mask has one) can be typed.
                if (_properties.Mask.MaskType == MaskType.Numeric && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)
                    && !((_properties.Mask.EditMask ?? "").Contains(".") && e.KeyChar.ToString() == CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator))
                    e.Handled = true;
            };
            HookInner();
        }

        protected virtual Control CreateInner() => new TextBox();
        protected virtual RepositoryItemTextEdit CreateProperties() => new RepositoryItemTextEdit();
        protected virtual void HookInner() { Inner.TextChanged += (s, e) => { if (!Updating && Inner.Focused) SetValueFromUser(ParseText(Inner.Text)); }; }
        protected virtual void OnPropertiesChanged() { }

        public RepositoryItemTextEdit Properties => _properties;

        public event EventHandler EditValueChanged;
        public event CustomDisplayTextEventHandler CustomDisplayText;

        public object EditValue
        {
            get => _editValue;
            set
            {
                if (Equals(_editValue, value)) { ShowText(Inner.Focused); return; }
                _editValue = value;
                ShowText(Inner.Focused);
                RaiseEditValueChanged();
            }
        }

        public override string Text
        {
            get => Convert.ToString(_editValue) ?? "";
            set => EditValue = ParseText(value);
        }

        public new bool Focus() => Inner.Focus();

        protected void SetValueFromUser(object value)
        {
            if (Equals(_editValue, value)) return;
            _editValue = value;
            RaiseEditValueChanged();
        }

        /// <summary>Text typed by the user turned into the value: a number under a numeric mask, else the text.</summary>
        protected virtual object ParseText(string text)
        {
            if (_properties.Mask.MaskType == MaskType.Numeric)
            {
                if (string.IsNullOrEmpty(text)) return null;
                return decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out var d) ? (object)d : text;
            }
            return text;
        }

        protected virtual string GetDisplayText(object value)
        {
            string text = _properties.DisplayFormat.Format(value);
            var handler = CustomDisplayText;
            if (handler != null)
            {
                var args = new CustomDisplayTextEventArgs(value, text);
                handler(this, args);
                text = args.DisplayText;
            }
            return text;
        }

        protected virtual void ShowValue(string text) { Inner.Text = text; }

        private void ShowText(bool editing)
        {
            Updating = true;
            try { ShowValue(editing ? Convert.ToString(_editValue) ?? "" : GetDisplayText(_editValue)); }
            finally { Updating = false; }
        }

        private void RaiseEditValueChanged()
        {
            if (_properties.EditValueChangedFiringMode == EditValueChangedFiringMode.Buffered && _properties.EditValueChangedDelay > 0 && Inner.Focused)
            {
                // Buffered: the event fires once the value has stopped changing for EditValueChangedDelay ms.
                if (_bufferTimer == null)
                {
                    _bufferTimer = new Timer();
                    _bufferTimer.Tick += (s, e) => { _bufferTimer.Stop(); EditValueChanged?.Invoke(this, EventArgs.Empty); };
                }
                _bufferTimer.Stop();
                _bufferTimer.Interval = _properties.EditValueChangedDelay;
                _bufferTimer.Start();
                return;
            }
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _bufferTimer?.Dispose();
            base.Dispose(disposing);
        }
    }

    public class ButtonEdit : TextEdit
    {
        protected override RepositoryItemTextEdit CreateProperties() => new RepositoryItemButtonEdit();
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;
    }

    /// <summary>Date editor over a DateTimePicker; an empty value (null or "") unticks the picker's check box.</summary>
    public class DateEdit : ButtonEdit
    {
        private DateTimePicker Picker => (DateTimePicker)Inner;
        protected override Control CreateInner() => new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false };
        protected override RepositoryItemTextEdit CreateProperties() => new RepositoryItemDateEdit();
        protected override void HookInner() { Picker.ValueChanged += (s, e) => { if (!Updating) SetValueFromUser(Picker.Checked ? (object)Picker.Value.Date : null); }; }
        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;

        public DateTime DateTime
        {
            get => EditValue is DateTime d ? d : DateTime.MinValue;
            set => EditValue = value;
        }

        protected override object ParseText(string text)
            => DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out var d) ? (object)d : null;

        protected override void ShowValue(string text)
        {
            if (EditValue is DateTime d && d >= DateTimePicker.MinimumDateTime && d <= DateTimePicker.MaximumDateTime)
            {
                Picker.Value = d;
                Picker.Checked = true;
            }
            else
                Picker.Checked = false;
        }
    }

    /// <summary>Drop-down list over a ComboBox; EditValue is the selected item.</summary>
    public class ComboBoxEdit : ButtonEdit
    {
        private ComboBox Combo => (ComboBox)Inner;
        protected override Control CreateInner() => new ComboBox();
        protected override RepositoryItemTextEdit CreateProperties() => new RepositoryItemComboBox();
        protected override void HookInner()
        {
            Combo.SelectedIndexChanged += (s, e) =>
            {
                if (!Updating) SetValueFromUser(Combo.SelectedItem);
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            };
        }
        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;
        public event EventHandler SelectedIndexChanged;

        public int SelectedIndex
        {
            get => Combo.SelectedIndex;
            set => Combo.SelectedIndex = value;
        }

        protected override void OnPropertiesChanged()
        {
            var p = Properties;
            Combo.DropDownStyle = p.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            Combo.MaxDropDownItems = Math.Max(1, p.DropDownRows);
            if (Combo.Items.Count != p.Items.Count)
            {
                Combo.Items.Clear();
                foreach (var item in p.Items) Combo.Items.Add(item);
            }
            ShowValue(null);
        }

        protected override void ShowValue(string text)
        {
            int i = EditValue == null ? -1 : Combo.Items.IndexOf(EditValue);
            if (Combo.SelectedIndex != i) Combo.SelectedIndex = i;
        }
    }

    /// <summary>Check box; EditValue is the checked state.</summary>
    public class CheckEdit : CheckBox
    {
        public CheckEdit() { Properties = new RepositoryItemCheckEdit(); Properties.Changed = () => Text = Properties.Caption; }
        public RepositoryItemCheckEdit Properties { get; }
        public object MenuManager { get; set; }
        public object EditValue
        {
            get => Checked;
            set => Checked = value is bool b && b;
        }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }

    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003, Default }
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Undo, Redo, Combo, DropDown, OK, Plus, Minus, Delete, Search, Clear }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum EditValueChangedFiringMode { Default, Buffered }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; set; }
    }

    public class EditorButtonCollection : List<EditorButton> { }

    public class ComboBoxItemCollection : List<object>
    {
        internal Action Changed;
        public void AddRange(object[] items) { base.AddRange(items); Changed?.Invoke(); }
    }

    public class CustomDisplayTextEventArgs : EventArgs
    {
        public CustomDisplayTextEventArgs(object value, string displayText) { Value = value; DisplayText = displayText; }
        public object Value { get; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of an editor (its Properties).</summary>
    public class RepositoryItem : ISupportInitialize
    {
        internal Action Changed;
        protected void OnChanged() => Changed?.Invoke();
        public void BeginInit() { }
        public void EndInit() { OnChanged(); }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public MaskProperties Mask { get; } = new MaskProperties();
        public int EditValueChangedDelay { get; set; }
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles _textEditStyle;
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get => _textEditStyle; set { _textEditStyle = value; OnChanged(); } }
    }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemButtonEdit CalendarTimeProperties { get; } = new RepositoryItemButtonEdit();
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        private int _dropDownRows = 7;
        public RepositoryItemComboBox() { Items.Changed = OnChanged; }
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        public int DropDownRows { get => _dropDownRows; set { _dropDownRows = value; OnChanged(); } }
        public bool ItemAutoHeight { get; set; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string _caption = "";
        public string Caption { get => _caption; set { _caption = value; OnChanged(); } }
        public BorderStyles BorderStyle { get; set; }
    }
}
