/*
 * Modal dialog that lets a user pick one ARO_LIST_ITEM from a combo box and return its InternName.
 * The constructor stores the user abbreviation, connection string and preselection. Load fetches
 * the user's list through CUASearchMask.GetUserAROs and passes it to the combo. OK copies the
 * selection into a field that the caller reads through GetValue after the dialog closes.
 */
using System;
using System.Windows.Forms;
using Dralalio;

namespace UAMaskSearch
{
    public partial class DlgSearchValueARO : Form
    {
        private string _sPreSelectedAro = "";
        private string _sConnectionString;
        private string _sUserKuerzel;
        /// <summary>
        /// Stays empty unless OK is clicked while an ARO_LIST_ITEM is selected.
        /// </summary>
        private string _sSelectedAro = "";

        /// <summary>
        /// allows the user to select a aro (only for designtime)!!!!
        /// </summary>
        public DlgSearchValueARO()
        {
            InitializeComponent();
        }

        /// <summary>
        /// allows the user to select an aro
        /// </summary>
        /// <param name="sUserKuerzel"></param>
        /// <param name="sConnectionString"></param>
        /// <param name="sPreSelectedAro"></param>
        public DlgSearchValueARO(string sUserKuerzel, string sConnectionString, string sPreSelectedAro)
        {
            _sPreSelectedAro = sPreSelectedAro;
            _sUserKuerzel = sUserKuerzel;
            _sConnectionString = sConnectionString;
            InitializeComponent();
        }

        private void DlgSearchValueARO_Load(object sender, EventArgs e)
        {
            // The designer constructor leaves both values null, so the combo then receives no
            // list.
            if (!string.IsNullOrEmpty(_sUserKuerzel) && !string.IsNullOrEmpty(_sConnectionString))
            {
                try
                {
                    ARO_LIST_ITEM[] aroArr = CUASearchMask.GetUserAROs(_sUserKuerzel, _sConnectionString);
                    uaSearchAroComboCtrl21.InitializeControl(aroArr, _sPreSelectedAro);
                }
                catch (Exception)
                {
                    // The exception is rethrown unchanged, so a lookup failure leaves the Load
                    // handler.
                    throw;
                }
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // If nothing valid is selected, the stored value is kept, but the dialog still returns
            // OK.
            if (uaSearchAroComboCtrl21.SelectedValue != null && uaSearchAroComboCtrl21.SelectedValue is ARO_LIST_ITEM)
            {
                ARO_LIST_ITEM aro=(ARO_LIST_ITEM)uaSearchAroComboCtrl21.SelectedValue;
                _sSelectedAro = aro.InternName;
            }
            // Setting DialogResult closes the modal form.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// gets the selected ARO InternName
        /// </summary>
        /// <returns></returns>
        public string GetValue()
        {
            return _sSelectedAro;
        }

        private void btnDeleteValue_Click(object sender, EventArgs e)
        {
            // This only clears the combo, and the stored result changes only when OK is clicked.
            uaSearchAroComboCtrl21.ClearValue();
        }
    }
}
