// Added for the build: the input of DlgSearchValueTree for a tree index field: a text box with the
// chosen node's path and a button that opens the tree picker of common_cs (DlgTreeNodePic) on the
// field's tree table.
using System;
using System.Windows.Forms;
using common_cs;

namespace UAMaskSearch
{
    public class UASearchTreeCtrl : UserControl
    {
        private readonly TextBox _txtNode = new TextBox();
        private readonly Button _btnPick = new Button();
        private string _sFieldName = "";
        private string _sConnectionString = "";

        public UASearchTreeCtrl()
        {
            _btnPick.Text = "...";
            _btnPick.Dock = DockStyle.Right;
            _btnPick.Width = 24;
            _btnPick.Click += BtnPick_Click;
            _txtNode.Dock = DockStyle.Fill;
            Controls.Add(_txtNode);
            Controls.Add(_btnPick);
            Height = 21;
        }

        public void InitializeControl(string sFieldName, string sPreSelectedValue, string sConnectionString)
        {
            _sFieldName = sFieldName ?? "";
            _sConnectionString = sConnectionString ?? "";
            _txtNode.Text = sPreSelectedValue ?? "";
        }

        /// <summary>The chosen node as the picker gives it (its path), or the text typed in.</summary>
        public string SelectedNode
        {
            get { return _txtNode.Text; }
        }

        public void ClearValue()
        {
            _txtNode.Text = "";
        }

        private void BtnPick_Click(object sender, EventArgs e)
        {
            using (DlgTreeNodePic dlg = new DlgTreeNodePic())
            {
                dlg.ConnectionString = _sConnectionString;
                dlg.FieldName = _sFieldName;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    _txtNode.Text = dlg.FieldValue;
            }
        }
    }
}
