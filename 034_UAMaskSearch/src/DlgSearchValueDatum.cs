/*
 * Shows a modal dialog around a date search control for one field, which is initialized with the
 * field name and an initial value. OK sets DialogResult to OK, and GetValue forwards the control's
 * value.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace UAMaskSearch
{
    public partial class DlgSearchValueDatum : Form
    {
        public DlgSearchValueDatum()
        {
            InitializeComponent();
        }

        public DlgSearchValueDatum(string sFeldName, string _sInitValue)
        {
            InitializeComponent();
            this.Text = sFeldName;
            uaSearchDatumCtrl1.InitializeControl(20, 27, sFeldName, _sInitValue);
        }

        public string GetValue()
        {
            // The text comes entirely from the date control, so the dialog itself does no parsing.
            return uaSearchDatumCtrl1.GetValue();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

    }
}
