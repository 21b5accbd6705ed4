/*
 * Shows a modal dialog for choosing or typing a search value for one field in a search combo box,
 * which is initialized with the given connection string. The OK button or the Return key in the
 * combo sets DialogResult to OK, and the designer's Abbrechen button cancels. The delete button
 * clears the combo, and the caller reads the final text through GetValue after the dialog closes.
 */
using System;
using System.Windows.Forms;

namespace UAMaskSearch
{
    public partial class DlgSearchValueCombo : Form
    {
        private string _sConnString;

        public DlgSearchValueCombo()
        {
            InitializeComponent();
        }

        public string GetValue()
        {
            // Returns the combo's raw text, so a typed value that is not in the list comes back as
            // entered.
            return comboBox1.Text;
        }

        public DlgSearchValueCombo(string sFieldName, string sValue, string sConnectionString)
        {
            InitializeComponent();
            this.Text = string.Format("{0} - Wertauswahl", sFieldName);
            _sConnString = sConnectionString;
            comboBox1.Name = sFieldName;
            comboBox1.InitializeControl(_sConnString);

            // Assigned after InitializeControl, so the caller's initial value is the last text
            // written to the combo.
            comboBox1.Text = sValue;

            this.Load += new EventHandler(DlgSearchValueCombo_Load);
        }

        void DlgSearchValueCombo_Load(object sender, EventArgs e)
        {
            comboBox1.Focus();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            OnOK();
        }

        private void OnOK()
        {
            this.DialogResult = DialogResult.OK;
        }

        private void comboBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                OnOK();
            }
        }

        private void btnDeleteValue_Click(object sender, EventArgs e)
        {
            comboBox1.ClearValue();
        }
    }
}
