/*
 * Implements a modal rename dialog. The caller supplies the title, label text, old name and an
 * optional maximum length, either through Init or through the properties, before the form loads.
 * The Load handler copies these values into the controls. The OK button and the Enter key both run
 * onOk, which validates the entered text. A changed name is stored in NewName and offered to any
 * CheckNameExistence handler, which can reject it; otherwise the dialog closes with
 * DialogResult.OK. The Cancel button closes the dialog through its own DialogResult.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

namespace UACommonDlg
{
    /// <summary>
    /// Dialogfenster für die Erfassung eines neuen Namen.
    /// </summary>
    public class DlgRename : Form
    {
        /// <summary>
        /// Linked to this form in InitializeComponent, and the four dock areas below use it as
        /// their FormManager.
        /// </summary>
        private common_cs.UAFormManager uaFormManager1;
        private System.Windows.Forms.Panel DlgRename2_Fill_Panel;
        /// <summary>
        /// The four dock areas are bound to uaFormManager1 at the left, right, top and bottom edges
        /// and frame the fill panel that holds the controls.
        /// </summary>
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgRename2_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgRename2_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgRename2_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgRename2_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteNewName;
        private Infragistics.Win.Misc.UltraButton ubtnCancel;
        private Infragistics.Win.Misc.UltraButton ubtnOk;
        private Infragistics.Win.Misc.UltraLabel ulName;

        /// <summary>
        /// Titel des Dialogfensters (Pflichtangabe).
        /// </summary>
        public string WindowTitle { get { return _windowTitle; } set { _windowTitle = value; } }

        /// <summary>
        /// Anzeigetext des Feldes für die Eingabe des Namens (Pflichtangabe).
        /// </summary>
        public string LabelText { get { return _labelText; } set { _labelText = value; } }

        /// <summary>
        /// Alter Name (Pflichtangabe).
        /// Wird im Textfenster angezeigt.
        /// </summary>
        public string OldName { get { return _oldName; } set { _oldName = value; } }

        /// <summary>
        /// Neuer Name.
        /// kann dieser weggelassen werden, wird kein Check der Namensexistenz vorgenommen
        /// </summary>
        public string NewName { get { return _newName; } set { _newName = value; } }

        /// <summary>
        /// Maximale Länge des Namens (optional).
        /// </summary>
        public Int32? NameMaxLenght { get { return _nnNameMaxLenght; } set { _nnNameMaxLenght = value; } }

        /// <summary>
        /// Titel des Dialogfensters (Pflichtangabe).
        /// </summary>
        private string _windowTitle = string.Empty;

        /// <summary>
        /// Anzeigetext des Feldes für die Eingabe des Namens (Pflichtangabe).
        /// </summary>
        private string _labelText = string.Empty;

        /// <summary>
        /// Alter Name (Pflichtangabe).
        /// Wird im Textfenster angezeigt.
        /// </summary>
        private string _oldName = string.Empty;

        /// <summary>
        /// Neuer Name.
        /// </summary>
        private string _newName = string.Empty;

        /// <summary>
        /// Maximale Länge des Namens (optional).
        /// </summary>
        private Int32? _nnNameMaxLenght = null;

        /// <summary>
        /// Prüfung, ob der neue Name bereits existiert.
        /// </summary>
        public event EventHandler<CancelEventArgs> CheckNameExistence;

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Konstruktor des DlgRename2 - Dialogfensters.
        /// </summary>
        public DlgRename()
        {
            InitializeComponent();
            // This runs after InitializeComponent, so it replaces the form font set by the
            // designer. Child controls without their own font inherit it.
            Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// Dialogfenster initialisieren.
        /// </summary>
        /// <param name="sWindowTitle">Titel des Dialogfensters (Pflichtangabe).</param>
        /// <param name="sLabelText">Anzeigetext des Feldes für die Eingabe des Namens (Pflichtangabe).</param>
        /// <param name="sOldName">Alter Name (Pflichtangabe).</param>
        /// <param name="nnNameMaxLenght">Maximale Länge des Namens (optional).</param>
        public void Init(string sWindowTitle, string sLabelText, string sOldName, Int32? nnNameMaxLenght)
        {
            // All four fields are stored before the length check, so they are already overwritten
            // when the exception below is thrown.
            _windowTitle = sWindowTitle;
            _labelText = sLabelText;
            _oldName = sOldName;
            _nnNameMaxLenght = nnNameMaxLenght;

            // For example, the old name "Projektplan" (11 characters) with a maximum of 8 throws.
            // A null old name or no maximum skips the check.
            if (sOldName != null && nnNameMaxLenght.HasValue && sOldName.Length > nnNameMaxLenght.Value)
            {
                throw new Exception("Alter Name ist länger als erlaubt.");
            }
        }

        /// <summary>
        /// Button Ok wurde angeklickt.
        /// </summary>
        /// <param name="sender">Auslöser des Ereignisses.</param>
        /// <param name="e">Ereignisdaten.</param>
        private void ubtnOk_Click(object sender, EventArgs e)
        {
            onOk();
        }

        /// <summary>
        /// Button Ok oder Taste ENTER wurde gedrückt.
        /// </summary>
        private void onOk()
        {
            if (!string.IsNullOrEmpty(uteNewName.Text))
            {
                // The old name is checked only after the text is known to be non-empty.
                if (_oldName == null)
                {
                    MessageBox.Show(this, string.Format("Alter Name darf nicht NULL sein.", ulName.Text), Text);
                    // Abort closes the modal dialog, so the caller has to handle a result other
                    // than OK or Cancel.
                    DialogResult = DialogResult.Abort;
                }
                else if (string.Equals(_oldName, uteNewName.Text) == false)
                {
                    if (CheckNameExistence != null)
                    {
                        // NewName is filled before the event is raised, so a handler can read the
                        // candidate through the sender.
                        _newName = uteNewName.Text;
                        // Cancel starts as false. A handler sets it to true to report that the
                        // name already exists.
                        System.ComponentModel.CancelEventArgs ceaParameter = new System.ComponentModel.CancelEventArgs(false);
                        CheckNameExistence(this, ceaParameter);
                        if (ceaParameter.Cancel == true)
                        {
                            // No DialogResult is set here, so the dialog stays open and the user
                            // can edit the name again.
                            MessageBox.Show(this, string.Format("{0} \"{1}\" existiert schon.", _labelText, uteNewName.Text), Text);
                        }
                        else
                        {
                            DialogResult = DialogResult.OK;
                        }
                    }
                    else
                    {
                        // Without a handler no existence check takes place, and any changed,
                        // non-empty name is accepted.
                        _newName = uteNewName.Text;
                        DialogResult = DialogResult.OK;
                    }
                }
                else if (string.Equals(_oldName, uteNewName.Text) == true)
                {
                    // An unchanged name leaves the dialog open with no result set.
                    MessageBox.Show(this, string.Format("{0} ist gleich geblieben.", ulName.Text), Text);
                }
            }
            else
            {
                // The message is built from the label text shown above the input field.
                MessageBox.Show(this, string.Format("{0} darf nicht leer sein.", ulName.Text), Text);
            }
        }

        /// <summary>
        /// DlgRename2 wurde geladen.
        /// </summary>
        /// <param name="sender">Auslöser des Ereignisses.</param>
        /// <param name="e">Ereignisdaten.</param>
        private void DlgRename_Load(object sender, EventArgs e)
        {
            // Load runs once before the form is first shown, so Init or the properties must be set
            // before ShowDialog. Changes made afterwards are not copied into the controls.
            Text = _windowTitle;
            ulName.Text = _labelText;
            uteNewName.Text = _oldName;
            // MaxLength stops longer input while typing. Init has already rejected an old name
            // over this limit.
            if (_nnNameMaxLenght.HasValue) uteNewName.MaxLength = _nnNameMaxLenght.Value;

            // The whole old name is selected, so typing replaces it.
            uteNewName.SelectAll();
            uteNewName.Focus();
        }

        /// <summary>
        /// Eine Taste wurde gedrückt.
        /// </summary>
        /// <param name="sender">Auslöser des Ereignisses.</param>
        /// <param name="e">Ereignisdaten.</param>
        private void uteNewName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // '\r' is the character produced by the Enter key, so pressing Enter runs the same
            // validation as the OK button.
            if (e.KeyChar == '\r')
            {
                onOk();
            }
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary> 
        /// Verwendete Ressourcen freigeben.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only components collected in the designer container are disposed here; the base
            // class disposes the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung - 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.uaFormManager1 = new common_cs.UAFormManager();
            this.DlgRename2_Fill_Panel = new System.Windows.Forms.Panel();
            this.uteNewName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ubtnCancel = new Infragistics.Win.Misc.UltraButton();
            this.ubtnOk = new Infragistics.Win.Misc.UltraButton();
            this.ulName = new Infragistics.Win.Misc.UltraLabel();
            this._DlgRename2_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgRename2_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgRename2_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgRename2_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.DlgRename2_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteNewName)).BeginInit();
            this.SuspendLayout();
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // DlgRename2_Fill_Panel
            // 
            this.DlgRename2_Fill_Panel.Controls.Add(this.uteNewName);
            this.DlgRename2_Fill_Panel.Controls.Add(this.ubtnCancel);
            this.DlgRename2_Fill_Panel.Controls.Add(this.ubtnOk);
            this.DlgRename2_Fill_Panel.Controls.Add(this.ulName);
            this.DlgRename2_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgRename2_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgRename2_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgRename2_Fill_Panel.Name = "DlgRename2_Fill_Panel";
            this.DlgRename2_Fill_Panel.Size = new System.Drawing.Size(191, 113);
            this.DlgRename2_Fill_Panel.TabIndex = 0;
            // 
            // uteNewName
            // 
            this.uteNewName.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.uteNewName.Location = new System.Drawing.Point(10, 31);
            this.uteNewName.Name = "uteNewName";
            this.uteNewName.Size = new System.Drawing.Size(168, 21);
            this.uteNewName.TabIndex = 5;
            this.uteNewName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.uteNewName_KeyPress);
            // 
            // ubtnCancel
            // 
            this.ubtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ubtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ubtnCancel.Location = new System.Drawing.Point(105, 78);
            this.ubtnCancel.Name = "ubtnCancel";
            this.ubtnCancel.Size = new System.Drawing.Size(75, 23);
            this.ubtnCancel.TabIndex = 7;
            this.ubtnCancel.Text = "Abbrechen";
            // 
            // ubtnOk
            // 
            this.ubtnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ubtnOk.Location = new System.Drawing.Point(10, 78);
            this.ubtnOk.Name = "ubtnOk";
            this.ubtnOk.Size = new System.Drawing.Size(75, 23);
            this.ubtnOk.TabIndex = 6;
            this.ubtnOk.Text = "OK";
            this.ubtnOk.Click += new System.EventHandler(this.ubtnOk_Click);
            // 
            // ulName
            // 
            this.ulName.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ulName.Location = new System.Drawing.Point(10, 11);
            this.ulName.Name = "ulName";
            this.ulName.Size = new System.Drawing.Size(168, 16);
            this.ulName.TabIndex = 4;
            this.ulName.Text = "Name";
            // 
            // _DlgRename2_UltraFormManager_Dock_Area_Left
            // 
            this._DlgRename2_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgRename2_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgRename2_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgRename2_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgRename2_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgRename2_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgRename2_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgRename2_UltraFormManager_Dock_Area_Left.Name = "_DlgRename2_UltraFormManager_Dock_Area_Left";
            this._DlgRename2_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 113);
            this._DlgRename2_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgRename2_UltraFormManager_Dock_Area_Right
            // 
            this._DlgRename2_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgRename2_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgRename2_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgRename2_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgRename2_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgRename2_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgRename2_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(199, 32);
            this._DlgRename2_UltraFormManager_Dock_Area_Right.Name = "_DlgRename2_UltraFormManager_Dock_Area_Right";
            this._DlgRename2_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 113);
            this._DlgRename2_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgRename2_UltraFormManager_Dock_Area_Top
            // 
            this._DlgRename2_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgRename2_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgRename2_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgRename2_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgRename2_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgRename2_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgRename2_UltraFormManager_Dock_Area_Top.Name = "_DlgRename2_UltraFormManager_Dock_Area_Top";
            this._DlgRename2_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(207, 32);
            this._DlgRename2_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgRename2_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgRename2_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgRename2_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgRename2_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgRename2_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgRename2_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgRename2_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgRename2_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 145);
            this._DlgRename2_UltraFormManager_Dock_Area_Bottom.Name = "_DlgRename2_UltraFormManager_Dock_Area_Bottom";
            this._DlgRename2_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(207, 8);
            this._DlgRename2_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgRename
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(207, 153);
            this.Controls.Add(this.DlgRename2_Fill_Panel);
            this.Controls.Add(this._DlgRename2_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgRename2_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgRename2_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgRename2_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgRename";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DlgRename2";
            this.Load += new System.EventHandler(this.DlgRename_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.DlgRename2_Fill_Panel.ResumeLayout(false);
            this.DlgRename2_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteNewName)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
