/*
 * A modal form that asks the user for a name. The caller sets the title, label text, optional
 * maximum length and current name before showing it, and the Load handler copies these onto the
 * controls, prefilling and selecting the old name. Pressing OK or Enter runs the same check: a
 * non-empty entry is stored in NewName and closes the dialog with OK, and an empty one shows a
 * message and leaves it open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace UACommonDlg
{
    public partial class DlgNewName : System.Windows.Forms.Form
    {
        private string _windowTitle = string.Empty;
        private string _labelText = string.Empty;
        private string _oldName = string.Empty;
        private string _newName = string.Empty;
        /// <summary>
        /// Null means no length limit. The value reaches the text box only when the form loads.
        /// </summary>
        private int? _nnNameMaxLenght = null;

        public DlgNewName()
		{
			InitializeComponent();
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		}

        /// <summary>
        /// Must be called before the form is shown, because the Load handler reads these fields
        /// once.
        /// </summary>
        public void Init(string sWindowTitle, string sLabelText, int? nnNameMaxLenght)
        {
            _windowTitle = sWindowTitle;
            _labelText = sLabelText;
            _nnNameMaxLenght = nnNameMaxLenght;
        }

        public string WindowTitle
        {
            get { return _windowTitle; }
            set { _windowTitle = value; }
        }
        
        public string LabelText
        {
            get { return _labelText; }
            set { _labelText = value; }
        }

        public string OldName
        {
            get { return _oldName; }
            set { _oldName = value; }
        }
        
        public string NewName
        {
            get { return _newName; }
            set { _newName = value; }
        }

        public int? NameMaxLenght
        {
            get { return _nnNameMaxLenght; }
            set { _nnNameMaxLenght = value; }
        }
        
        private void ubtnOk_Click(object sender, System.EventArgs e)
        {
            onOk();
        }

        private void onOk()
        {
            if (!string.IsNullOrEmpty(uteNewName.Text))
            {

                _newName = uteNewName.Text;
                // Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                // The label's current text names the field in the message, so a label "Name" gives
                // "Name darf nicht leer sein."
                MessageBox.Show(this, string.Format("{0} darf nicht leer sein.", ulName.Text), this.Text);
            }
        }

        private void DlgRename_Load(object sender, EventArgs e)
        {
            this.Text = _windowTitle;
            ulName.Text = _labelText;

            if (_nnNameMaxLenght.HasValue)
                uteNewName.MaxLength = _nnNameMaxLenght.Value;

            uteNewName.Text = _oldName;
            uteNewName.SelectAll();
            uteNewName.Focus();
        }

        /// <summary>
        /// Character 13 is the carriage return sent by Enter, so Enter submits exactly like the OK
        /// button.
        /// </summary>
        private void uteNewName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter Taste
            if (e.KeyChar == 13)
            {
                onOk();
            }
        }
    }
}
