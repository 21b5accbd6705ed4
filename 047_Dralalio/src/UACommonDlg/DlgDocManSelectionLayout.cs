/*
 * Modal dialog with a foreground color picker, a font name editor and a background color picker.
 * Clicking OK writes the picked values to the console and closes the dialog with OK.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace UACommonDlg
{
    public partial class DlgDocManSelectionLayout : System.Windows.Forms.Form
    {
        public DlgDocManSelectionLayout()
        {
            InitializeComponent();
            // Set after InitializeComponent, so this font replaces any font the designer put on
            // the form.
            this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
        }

        private void ubtnOk_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("VGColor:");
            sb.AppendLine(ucpVGColor.Color.ToString());
            sb.AppendLine("Font:");
            sb.AppendLine(ultraFontNameEditor1.Font.ToString());
            sb.AppendLine("HGColor:");
            sb.AppendLine(ucpHGColor.Color.ToString());
            Console.WriteLine(sb.ToString());


            // Setting DialogResult closes a form shown with ShowDialog.
            DialogResult = DialogResult.OK;
        }
    }
}
