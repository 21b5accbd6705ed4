/*
 * Asks the user for a new name for an object, and the caller gets the result from NewName once
 * DialogResult is OK. The caller sets the fields through Init or the properties before showing the
 * dialog, and the Load handler then copies the title, label text and length limit to the controls.
 * The OK button and the Enter key both run onOk. When a CheckNameExistence handler is attached,
 * onOk rejects an empty old name or one equal to the entry, and then lets the handler veto a name
 * already in use.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace UAMaskSearch
{
    public partial class DlgCopy : Form
    {
        #region Public Static

        public static string DIALOGNAME_PUBLISH = "Suchmaske veröffentlichen";

        #endregion


        private string _windowTitle = string.Empty; // Fenstertitel
        private string _labelText = string.Empty; // Name des Labels (z.B. für Liste, Ordner, Maske usw.)
        private string _oldName = string.Empty;
        private string _newName = string.Empty;


        #region Constructor

        public DlgCopy ()
        {
            InitializeComponent();
        }

        #endregion


        #region Public Property

        public string WindowTitle
        {
            // Titel des Dialogs
            get { return _windowTitle; }
            set { _windowTitle = value; }
        }

        public string LabelText
        {
            // Namenbeschreibung des Objektes;
            get { return _labelText; }
            set { _labelText = value; }
        }

        public string OldName
        {
            // alter Name des Objektes
            get { return _oldName; }
            set { _oldName = value; }
        }

        public string NewName
        {
            // neuer Name des Objektes
            get { return _newName; }
            set { _newName = value; }
        }

        public int? NameMaxLenght { get => _nnNameMaxLenght; set => _nnNameMaxLenght = value; }

        #endregion


        #region Private Property

        private int? _nnNameMaxLenght;

        #endregion


        #region Public Methode

        public void Init (string sWindowTitle,
                          string sLabelText,
                          string sOldName,
                          int? nnNameMaxLenght)
        {
            _windowTitle = sWindowTitle;
            _labelText = sLabelText;
            _oldName = sOldName;

            _nnNameMaxLenght = nnNameMaxLenght;

            // The box is prefilled only when the title equals this constant string, and SelectAll
            // makes the first keystroke replace the old name.
            if (sWindowTitle == DIALOGNAME_PUBLISH)
            {
                _oldName = sOldName;

                uteNewName.Text = _oldName;
                uteNewName.SelectAll();
            }

            // The check runs after the fields and the text box are set, so a throw leaves them
            // assigned. For example, a 12-character old name with a limit of 10 throws, and a null
            // limit skips the check.
            if (sOldName != null && nnNameMaxLenght.HasValue && sOldName.Length > nnNameMaxLenght)
            {
                throw new Exception("Alter Name ist länger als erlaubt.");
            }
        }

        #endregion


        #region event handlers

        // Ereignishandler
        private void ubtnOk_Click (object sender, EventArgs e)
        {
            onOk();
        }

        #endregion

        #region private Methode

        // private Methoden
        private void onOk()
        {
            if (!string.IsNullOrEmpty(uteNewName.Text))
            {
                if (CheckNameExistence != null)
                {
                    // Quelle nicht leer und nicht identisch mit dem Ziel?
                    if (!string.IsNullOrEmpty(_oldName)
                        && _oldName != uteNewName.Text)
                    {
                        // The name is stored before raising the event, so a handler that receives
                        // this dialog as sender can read NewName.
                        _newName = uteNewName.Text;

                        // sind die Namen schon in benutzung?
                        System.ComponentModel.CancelEventArgs eArgs = new CancelEventArgs(false);
                        CheckNameExistence?.Invoke(this, eArgs);

                        // A handler sets Cancel to true to report the name as taken, and the
                        // dialog then stays open for another try.
                        if (eArgs.Cancel)
                        {
                            MessageBox.Show (this, $"{_labelText} \"{uteNewName.Text}\" existiert schon.",
                                this.Text);
                        }
                        else
                        {
                            // Setting DialogResult on a modal form closes it.
                            DialogResult = DialogResult.OK;
                        }
                    }
                    else // die Quelle und ziel sind identisch
                    {
                        // This branch is also reached when the old name is null or empty, not only
                        // when the two names match.
                        MessageBox.Show (this, $"Die Quelle '{_oldName}' und Ziel  sind identisch",
                        this.Text);
                    }
                }
                else
                {
                    // Without a handler, any non-empty entry is accepted, including the old name
                    // itself.
                    _newName = uteNewName.Text;
                    DialogResult = DialogResult.OK;
                }
            }
            else
            {
                // The message takes the label caption that Load copied from LabelText.
                MessageBox.Show (this, $"{ulName.Text} darf nicht leer sein.",
                    this.Text);
            }
        }

        #endregion

        #region Ereigenishandler

        /// <summary>
        /// call back event für das nach einem neuen Name gefragt wird
        /// </summary>
        public event EventHandler<CancelEventArgs> CheckNameExistence;

        #endregion


        /// <summary>
        /// This runs when the form is first shown, so values must be set before ShowDialog to reach
        /// the controls.
        /// </summary>
        private void DlgCopy_Load(object sender, EventArgs e)
        {
            this.Text = _windowTitle;
            ulName.Text = _labelText;

            if (_nnNameMaxLenght.HasValue)
            {
                uteNewName.MaxLength = _nnNameMaxLenght.Value;
            }
        }

        private void uteNewName_KeyPress (object sender, KeyPressEventArgs e)
        {
            // Enter pressed
            if (e.KeyChar == 13)
            {
                onOk();
            }
        }
    }
}
