/*
 * Wraps a progress bar that shows a StatusValue: its process number fills the bar and its
 * statusText becomes the bar's text. A paint handler can draw that text centered over the control,
 * shortened with "..." by GetTruncatedText so it fits the control's width. Minimum and Maximum
 * pass straight through to the bar, so the range can be changed after construction.
 */
using System.Drawing;
using System.Windows.Forms;

namespace common_cs.SessionMng
{
    public partial class StatusProgressCtrl : UserControl
    {
        public StatusProgressCtrl()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the 0 to 100 range and the Continuous style
            // replace the designer's segmented style. The designer value of 50 stays shown until
            // Value is set.
            ultraProgressBar1.Minimum = 0;
            ultraProgressBar1.Maximum = 100;
            ultraProgressBar1.Style = Infragistics.Win.UltraWinProgressBar.ProgressBarStyle.Continuous;
        }

        private StatusValue _Value = null;

        public StatusValue Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;

                // A null value is stored, but the bar keeps showing its last value and text.
                if (value != null)
                {
                    ultraProgressBar1.Value = _Value.process;
                    ultraProgressBar1.Text = _Value.statusText;
                }
                Invalidate();
            }
        }


        public int Maximum
        {
            get
            {
                return ultraProgressBar1.Maximum;
            }

            set
            {
                ultraProgressBar1.Maximum = value;
            }
        }


        public int Minimum
        {
            get
            {
                return ultraProgressBar1.Minimum;
            }

            set
            {
                ultraProgressBar1.Minimum = value;
            }
        }
        private void UltraProgressBar1_Paint(object sender, PaintEventArgs e)
        {
            // A null Value or null statusText becomes an empty string, which draws nothing
            // visible.
            string statusText = GetTruncatedText(Value?.statusText ?? "", e.Graphics, this.Font, this.Width);
            SizeF textSize = e.Graphics.MeasureString(statusText, this.Font);
            // Centering example: with Width 115 and text 75 wide, x is (115 - 75) / 2 = 20.
            float x = (this.Width - textSize.Width) / 2;
            float y = (this.Height - textSize.Height) / 2;

            using (Brush textBrush = new SolidBrush(Color.FromArgb(255, Color.Black))) // Change the Alpha channel value as needed
            {
                e.Graphics.DrawString(statusText, this.Font, textBrush, x, y);
            }
        }

        private string GetTruncatedText(string text, Graphics graphics, Font font, int maxWidth)
        {
            string truncatedText = text;
            SizeF textSize = graphics.MeasureString(text, font);

            if (textSize.Width > maxWidth)
            {
                // The first pass tests the full text, so at least one character is always dropped;
                // later passes measure the shortened text plus "...". If even "..." is wider than
                // maxWidth, the loop runs until the text is empty and returns "..." alone, which
                // is still wider than the limit.
                while (textSize.Width > maxWidth && truncatedText.Length > 0)
                {
                    truncatedText = truncatedText.Substring(0, truncatedText.Length - 1);
                    textSize = graphics.MeasureString(truncatedText + "...", font);
                }

                truncatedText += "...";
            }

            return truncatedText;
        }
    }
}
