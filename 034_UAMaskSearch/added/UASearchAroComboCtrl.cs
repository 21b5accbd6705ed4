// Added for the build: the combo box of DlgSearchValueARO that lists the user's archive folders
// (ARO_LIST_ITEM, shown by ExternName). SelectedValue is the chosen ARO_LIST_ITEM itself.
using System.Windows.Forms;

namespace UAMaskSearch
{
    public class UASearchAroComboCtrl : ComboBox
    {
        public UASearchAroComboCtrl()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>Lists the folders and selects the one whose InternName is sPreSelectedAro.</summary>
        public void InitializeControl(ARO_LIST_ITEM[] aroArr, string sPreSelectedAro)
        {
            Items.Clear();
            DisplayMember = "ExternName";
            SelectedIndex = -1;
            if (aroArr == null)
                return;
            foreach (ARO_LIST_ITEM aro in aroArr)
            {
                int n = Items.Add(aro);
                if (!string.IsNullOrEmpty(sPreSelectedAro) && aro.InternName == sPreSelectedAro)
                    SelectedIndex = n;
            }
        }

        public new object SelectedValue
        {
            get { return SelectedItem; }
        }

        public void ClearValue()
        {
            SelectedIndex = -1;
        }
    }
}
