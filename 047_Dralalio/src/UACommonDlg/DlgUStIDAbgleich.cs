/*
 * Dialog shown when an invoice's VAT ID differs from the creditor's stored one; OK closes with
 * UpdateData set from the chosen option, while the cancel button returns Cancel and leaves
 * UpdateData false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UACommonDlg
{
    public partial class DlgUStIDAbgleich : Form
    {
        private bool _bUpdateData;

        public DlgUStIDAbgleich()
        {
            InitializeComponent();

            this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            pictureBox1.Image = SystemIcons.Question.ToBitmap();
            uosChoice.CheckedIndex = 0; 
        }

        public bool UpdateData
        {
            get { return _bUpdateData; }
        }

        private void ubCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void ubOK_Click(object sender, EventArgs e)
        {
            // Index 1 is the "update" item and index 0 "apply" is preselected, so this is true
            // only if the user switched options.
            _bUpdateData = uosChoice.CheckedIndex == 1;
            this.DialogResult = DialogResult.OK;
        }
    }
}
