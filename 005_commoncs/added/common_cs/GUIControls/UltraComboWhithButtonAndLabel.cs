// Own code missing from the source: the base control of CProjectCtrl, a caption (uLabel) over a
// drop-down list (uCombo) with a button (uButton) beside it. Written from CProjectCtrl and the
// masks that place it (044, 046): they set LabelText, read and set Text (the combo's text) and
// override OnButtonClick.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;

namespace common_cs.GUIControls
{
    public class UltraComboWhithButtonAndLabel : UserControl
    {
        protected UltraLabel uLabel;
        protected UltraCombo uCombo;
        protected UltraButton uButton;

        public UltraComboWhithButtonAndLabel()
        {
            uLabel = new UltraLabel();
            uCombo = new UltraCombo();
            uButton = new UltraButton();
            ((ISupportInitialize)uCombo).BeginInit();
            SuspendLayout();

            uLabel.Location = new Point(3, 3);
            uLabel.Size = new Size(268, 14);
            uLabel.Name = "uLabel";

            uCombo.Location = new Point(3, 20);
            uCombo.Size = new Size(245, 22);
            uCombo.Name = "uCombo";
            uCombo.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            uCombo.TextChanged += (s, e) => OnTextChanged(e);

            uButton.Location = new Point(252, 20);
            uButton.Size = new Size(20, 22);
            uButton.Name = "uButton";
            uButton.Text = "...";
            uButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            uButton.Click += (s, e) => OnButtonClick();

            Controls.Add(uLabel);
            Controls.Add(uCombo);
            Controls.Add(uButton);
            Size = new Size(275, 44);
            ((ISupportInitialize)uCombo).EndInit();
            ResumeLayout(false);
        }

        /// <summary>Caption above the list.</summary>
        public string LabelText
        {
            get { return uLabel.Text; }
            set { uLabel.Text = value; }
        }

        /// <summary>Text of the list (the chosen entry).</summary>
        [Browsable(true)]
        public override string Text
        {
            get { return uCombo.Text; }
            set { uCombo.Text = value; }
        }

        /// <summary>Runs when the button beside the list is clicked.</summary>
        internal virtual void OnButtonClick()
        {
        }
    }
}
