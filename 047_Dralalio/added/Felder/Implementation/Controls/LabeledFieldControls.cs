// Own code that the tree lacks: the labelled input fields of namespace
// Dralalio.Felder.Implementation.Controls that the SEPA entry form (CtrlSEPAErfassung) places:
// a caption above a text box (CtrlSingleText) or above a date picker (CtrlDateTimePicker),
// like CtrlUmsatz in UACommonUD.Felder.Controls.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dralalio.Felder.Implementation.Controls
{
    public class CtrlSingleText : UserControl
    {
        private readonly Label label = new Label();
        private readonly TextBox textBox = new TextBox();

        public CtrlSingleText()
        {
            label.Dock = DockStyle.Top;
            label.AutoSize = false;
            label.Height = 14;
            textBox.Dock = DockStyle.Top;
            Controls.Add(textBox);
            Controls.Add(label);
        }

        [Description("Text des Labels."), Category("Ansicht")]
        public string LabelText
        {
            get { return label.Text; }
            set { label.Text = value; }
        }

        /// <summary>The entered text.</summary>
        public string Value
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }
    }

    public class CtrlDateTimePicker : UserControl
    {
        private readonly Label label = new Label();
        private readonly DateTimePicker picker = new DateTimePicker();

        public CtrlDateTimePicker()
        {
            label.Dock = DockStyle.Top;
            label.AutoSize = false;
            label.Height = 14;
            picker.Dock = DockStyle.Top;
            picker.Format = DateTimePickerFormat.Short;
            Controls.Add(picker);
            Controls.Add(label);
        }

        [Description("Text des Labels."), Category("Ansicht")]
        public string LabelText
        {
            get { return label.Text; }
            set { label.Text = value; }
        }

        /// <summary>The chosen date.</summary>
        public DateTime Value
        {
            get { return picker.Value; }
            set { picker.Value = value; }
        }
    }
}
