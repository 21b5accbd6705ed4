/*
 * Shows a modal export-options dialog where the user picks an output format, ZIP compression,
 * structure keeping, burned-in annotations and, outside email mode, a target directory. The
 * constructor builds the format items. Load fills the controls from the last settings stored in
 * the user context's Data, using the EXPAS_MAIL_* set or the EXPAS_EXP_* set depending on
 * EMailModi. The OK handler validates the input, copies it into the fields behind the public
 * properties and writes it back to the same Data set. EMailModi must therefore be set before the
 * form is shown, and the properties are read after it closes with OK.
 */
namespace UACommonDlg
{
    #region Using Directives

    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinToolTip;
    using Infragistics.Shared;
    using System.IO;

    using Newtonsoft.Json;
    using System.Collections.Generic;
    using Dralalio.Context;
    #endregion // Using Directives

    /// <summary>
    /// Описание класса DlgExportAs
    /// </summary>
    public class DlgExportAs : System.Windows.Forms.Form
    {
        #region Константы

        /// <summary>
        /// Stored in the user context as its int value and cast back in Load. XLS has no item in
        /// the option set, so a stored 16 falls to the default case and shows as Original.
        /// </summary>
        public enum DLGPicExpTypes
        {
            FILE = 1,
            PDF = 4,
            RTF = 8,
            XLS = 16,
            HTML = 32
        };

        #endregion // Константы


        #region Поля

        /// <summary>
        /// Both the source of the initial control values in Load and the place the OK handler saves
        /// the accepted choices.
        /// </summary>
        private Dralalio.Context.CUserContext _UserContext;

        private System.Windows.Forms.Panel DlgExportAs_Fill_Panel;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet _uosTyps;
        private Infragistics.Win.Misc.UltraButton _btnCancel;
        private Infragistics.Win.Misc.UltraButton _btnOK;
        /// <summary>
        /// Replaced in Load from the stored type, so a value assigned through ExpType before
        /// showing does not survive.
        /// </summary>
        private DLGPicExpTypes _expType = DLGPicExpTypes.FILE;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor _ucbZiped;
        private Infragistics.Win.Misc.UltraButton _ubtnExportDir;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _uteExportDir;
        private Infragistics.Win.Misc.UltraLabel _ulExportDir;
        private System.Windows.Forms.GroupBox _gbExportTypes;
        private bool _bWithStruct = false;
        /// <summary>
        /// Chooses the EXPAS_MAIL_* settings, hides the directory and structure controls and limits
        /// formats to Original and PDF.
        /// </summary>
        private bool _bEMailModi = false;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor _ucbStructure;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgExportAs_UltraFormManager_Dock_Area_Left;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgExportAs_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgExportAs_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgExportAs_UltraFormManager_Dock_Area_Bottom;
        private string _strExportDir = "";
        private bool _bZiped = false;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor _ucbAnnoBranding;
        private bool _bAnnoBranding = false;
        /// <summary>
        /// When true and picture-page type selection is not allowed, Load forces Original and locks
        /// the format choice.
        /// </summary>
        private bool _bSelectionHasNonImageFiles = false;
        /// <summary>
        /// Built in the constructor with enum data values, so the option set's Value can be cast to
        /// DLGPicExpTypes. Load adds all four outside email mode and only Original and PDF in email
        /// mode.
        /// </summary>
        private ValueListItem _origItem = null;
        private ValueListItem _PdfItem = null;
        private ValueListItem _rtfItem = null;
        private ValueListItem _htmlItem = null;
        private bool _bAllowTypeSelection4PicPages = false;
        private bool _bIsInvoiceMode = false;
        private System.ComponentModel.IContainer components = null;


        #endregion // Поля


        #region Свойства

        /// <summary>
        /// Свойство, которое возвращает или задает WithStruct
        /// </summary>
        public bool WithStruct 
        {
            // In export mode Load sets this to true when the stored flag is set and otherwise
            // keeps the caller's value. OK always overwrites it from the checkbox.
            get
            {
                return _bWithStruct;
            }
            set
            {
                _bWithStruct = value;
            }
        }

        /// <summary>
        /// Свойство, которое возвращает или задает EMailModi
        /// </summary>
        public bool EMailModi
        {
            // Must be assigned before the form loads. Load and the OK handler both branch on it.
            get
            {
                return _bEMailModi;
            }
            set
            {
                _bEMailModi = value;
            }
        }

        /// <summary>
        /// Свойство, которое возвращает или задает ExportDir
        /// </summary>
        public string ExportDir
        {
            // In export mode Load replaces this with the stored directory. In both modes OK
            // replaces it with the text box contents once the directory check passes.
            get
            {
                return _strExportDir;
            }
            set
            {
                _strExportDir = value;
            }
        }

        /// <summary>
        /// Свойство, которое возвращает или задает ExpType
        /// </summary>
        public DlgExportAs.DLGPicExpTypes ExpType 
        {
            get
            {
                return _expType;
            }
            set
            {
                _expType = value;
            }
        }

        /// <summary>
        /// Свойство, которое возвращает или задает Ziped
        /// </summary>
        public bool Ziped
        {
            // Load can only switch this on from the stored flag, never off.
            get
            {
                return _bZiped;
            }
            set
            {
                _bZiped = value;
            }
        }

        /// <summary>
        /// Свойство, которое возвращает или задает экспорт с вшитыми аннотациями
        /// </summary>
        public bool AnnoBranding
        {
            get
            {
                return _bAnnoBranding;
            }
            set
            {
                _bAnnoBranding = value;
            }
        }

        #endregion

        #region Конструкторы и деструкторы

        /// <summary>
        /// Конструктор класса DlgExportAs
        /// </summary>
        public DlgExportAs(Dralalio.Context.CUserContext userContext, bool bSelectionHasNonImageFiles = false, bool bAllowTypeSelection4PicPages = false, bool bIsInvoiceMode = false)
        {
            // Runs first so the designer-created controls exist before the fields below refer to
            // them.
            InitializeComponent();

            // Set after InitializeComponent so it overrides any font the designer applied.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

            _bSelectionHasNonImageFiles = bSelectionHasNonImageFiles;
            _UserContext = userContext;
            _bAllowTypeSelection4PicPages = bAllowTypeSelection4PicPages;
            _origItem = new ValueListItem(DlgExportAs.DLGPicExpTypes.FILE, "Original");
            // The label suffix is added only when the selection mixes in non-image files and
            // picture-page type selection is allowed. In that case PDF, RTF and HTML stay
            // selectable but the suffix marks them.
            _PdfItem = new ValueListItem(DlgExportAs.DLGPicExpTypes.PDF, DlgExportAs.DLGPicExpTypes.PDF.ToString() + (bSelectionHasNonImageFiles && bAllowTypeSelection4PicPages ? " (nur Bilder)" : ""));
            _rtfItem = new ValueListItem(DlgExportAs.DLGPicExpTypes.RTF, DlgExportAs.DLGPicExpTypes.RTF.ToString() + (bSelectionHasNonImageFiles && bAllowTypeSelection4PicPages ? " (nur Bilder)" : ""));
            _htmlItem = new ValueListItem(DlgExportAs.DLGPicExpTypes.HTML, DlgExportAs.DLGPicExpTypes.HTML.ToString() + (bSelectionHasNonImageFiles && bAllowTypeSelection4PicPages ? " (nur Bilder)" : ""));

            _bIsInvoiceMode = bIsInvoiceMode;
        }
        #endregion // Конструкторы и деструкторы


        #region Обработчики событий


        private void DlgExportAs_Load(object sender, System.EventArgs e)
        {
            // Removes the designer's items, whose data values are strings. Unboxing a string to
            // DLGPicExpTypes in the OK and ValueChanged handlers would throw, so only the
            // constructor's enum-valued items may remain.
            _uosTyps.Items.Clear();

            if (_bEMailModi)
            {
                _expType = (DlgExportAs.DLGPicExpTypes)this._UserContext.Data.EXPAS_MAIL_TYPE;

                if (this._UserContext.Data.EXPAS_MAIL_ZIPED)
                    _bZiped = true;
            }
            else
            {
                _expType = (DlgExportAs.DLGPicExpTypes)this._UserContext.Data.EXPAS_EXP_TYPE;
                if (this._UserContext.Data.EXPAS_EXP_ZIPED)
                    _bZiped = true;

                if (this._UserContext.Data.EXPAS_EXP_STRUCT)
                    _bWithStruct = true;

                _strExportDir = this._UserContext.Data.EXPAS_EXP_DIR;
            }

            if (_bEMailModi)
            {
                this._ulExportDir.Visible = false;
                this._ubtnExportDir.Visible = false;
                this._uteExportDir.Visible = false;

                this._ucbStructure.Visible = false;

                // Shrinks the form by the directory row's extent, 25 + 23 = 48 pixels at the
                // designed layout. The remaining controls are anchored to the bottom, so they move
                // up into the space freed by the hidden directory controls.
                this.Size = new Size(this.Size.Width, this.Size.Height - _ubtnExportDir.Location.Y - _ubtnExportDir.Size.Height);
                
                this._uosTyps.Items.AddRange(new ValueListItem[] { _origItem, _PdfItem });

                this._ucbAnnoBranding.Checked = this._UserContext.Data.EXPAS_MAIL_ANNO_BRANDING;
            }
            else
            {
                this._uteExportDir.Text = _strExportDir;
                this._ucbStructure.Checked = _bWithStruct;
                this._ucbAnnoBranding.Checked = this._UserContext.Data.EXPAS_EXP_ANNO_BRANDING;

                this._uosTyps.Items.AddRange(new ValueListItem[] { _origItem, _PdfItem, _rtfItem, _htmlItem });
            }
            // Overrides the stored type. The option set is disabled, because Enabled becomes false
            // inside this branch, so the user cannot leave Original.
            if (_bSelectionHasNonImageFiles && !_bAllowTypeSelection4PicPages)
            {
                _expType = DlgExportAs.DLGPicExpTypes.FILE;
                this._uosTyps.Enabled = !_bSelectionHasNonImageFiles;
            }
            this._ucbZiped.Checked = _bZiped;
            // RTF and HTML are not offered in email mode. A stored RTF or HTML mail type therefore
            // leaves no item checked, and OK then reports that no type was chosen.
            switch (_expType)
            {
                case DlgExportAs.DLGPicExpTypes.FILE:
                    this._uosTyps.CheckedItem = _origItem;
                    break;
                case DlgExportAs.DLGPicExpTypes.PDF:
                    this._uosTyps.CheckedItem = _PdfItem;
                    break;
                case DlgExportAs.DLGPicExpTypes.RTF:
                    if(!_bEMailModi)
                    {
                        this._uosTyps.CheckedItem = _rtfItem;
                        // Mirrors what _uosTyps_ValueChanged does for RTF and HTML: structure is
                        // hidden and unchecked, and burned-in annotations are cleared and
                        // disabled.
                        this._ucbStructure.Visible = false;
                        this._ucbStructure.Checked = false;
                        this._ucbAnnoBranding.Checked = false;
                        this._ucbAnnoBranding.Enabled = false;
                    }
                    break;
                case DlgExportAs.DLGPicExpTypes.HTML:
                    if (!_bEMailModi)
                    {
                        this._uosTyps.CheckedItem = _htmlItem;
                        this._ucbStructure.Visible = false;
                        this._ucbStructure.Checked = false;
                        this._ucbAnnoBranding.Checked = false;
                        this._ucbAnnoBranding.Enabled = false;
                    }
                    break;
                default:
                    this._uosTyps.CheckedItem = _origItem;
                    break;
            }

            // Invoice mode pins the format to Original and disables the whole format group and
            // annotation branding. The ZIP and structure checkboxes stay usable.
            if (_bIsInvoiceMode)
            {
                this._ucbAnnoBranding.Enabled = false;

                foreach (ValueListItem li in this._uosTyps.Items)
                {
                    // Matches on display text because only the Original item has an unsuffixed,
                    // fixed label.
                    if (li.DisplayText == "Original")
                    {
                        this._uosTyps.CheckedItem = li;
                    }
                }
                // If selecting Original raises ValueChanged, that handler's else branch re-enables
                // the box. Repeating these settings after the loop leaves it unchecked and
                // disabled.
                this._ucbAnnoBranding.Checked = false;
                this._ucbAnnoBranding.Enabled = false;
                this._gbExportTypes.Enabled = false;
            }
        }

        /// <summary>
        /// The button's DialogResult of Cancel closes the form. Nothing is written to the user
        /// context on this path.
        /// </summary>
        private void _btnCancel_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// The button's DialogResult of OK would close the form. Each failed check resets
        /// DialogResult to None so the dialog stays open for correction. Settings reach the user
        /// context only after every check passes.
        /// </summary>
        private void _btnOK_Click(object sender, System.EventArgs e)
        {
            // Only export mode needs a directory. An empty text or a path that does not exist is
            // rejected before any field changes.
            if (!_bEMailModi && (string.IsNullOrEmpty( this._uteExportDir.Text) || !Directory.Exists(this._uteExportDir.Text)))
            {
                MessageBox.Show(this, "Der Exportordner existiert nicht!");
                DialogResult = System.Windows.Forms.DialogResult.None;
            }
            else
            {
                // Assigned before the type check even in email mode, where the hidden text box
                // supplies whatever it holds.
                _strExportDir = this._uteExportDir.Text;

                if (_uosTyps.Value == null)
                {
                    MessageBox.Show(this, "Der Exporttyp nicht ausgewählt!");
                    DialogResult = System.Windows.Forms.DialogResult.None;
                }
                else
                {
                    // The fields are updated before the length check. A rejected OK therefore
                    // leaves the properties holding the new choices while the stored settings are
                    // unchanged.
                    _expType = (DlgExportAs.DLGPicExpTypes)_uosTyps.Value;
                    _bZiped = _ucbZiped.Checked;
                    _bWithStruct = _ucbStructure.Checked;
                    _bAnnoBranding = _ucbAnnoBranding.Checked;

                    // With structure kept, the directory may be at most 32 characters. For
                    // example, "C:\Export" (9 characters) passes, while a 40-character path shows
                    // the message and keeps the dialog open.
                    if (!_bEMailModi && _bWithStruct && _strExportDir.Length > 32)
                    {
                        MessageBox.Show(this, "Bei ausgewählter Option 'Struktur erhalten' darf der Exportverzeichnispfad nicht länger als 32 Zeichen sein.");
                        DialogResult = System.Windows.Forms.DialogResult.None;
                    }
                    else
                    {
                        if (_bEMailModi)
                        {
                            // Email mode stores no directory. It saves its own type, ZIP,
                            // structure and branding flags separately from the export ones.
                            this._UserContext.Data.EXPAS_MAIL_TYPE = (int)_expType;
                            this._UserContext.Data.EXPAS_MAIL_ZIPED = _bZiped;
                            this._UserContext.Data.EXPAS_MAIL_STRUCT = _bWithStruct;

                            this._UserContext.Data.EXPAS_MAIL_ANNO_BRANDING = _bAnnoBranding;
                        }
                        else
                        {
                            // Export mode stores the directory along with its type, branding, ZIP
                            // and structure flags, and Load reads these back the next time.
                            this._UserContext.Data.EXPAS_EXP_DIR = _strExportDir;
                            this._UserContext.Data.EXPAS_EXP_TYPE = (int)_expType;
                            this._UserContext.Data.EXPAS_EXP_ANNO_BRANDING = _bAnnoBranding;

                            this._UserContext.Data.EXPAS_EXP_ZIPED = _bZiped;
                            this._UserContext.Data.EXPAS_EXP_STRUCT = _bWithStruct;
                        }
                    }
                }
            }
        }


        private void _ubtnExportDir_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();

            // Only a confirmed selection replaces the text box contents. Whether the folder exists
            // is checked later in the OK handler.
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this._uteExportDir.Text = dlg.SelectedPath;
            }
        }

        private void DlgExportAs_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {

        }

        /// <summary>
        /// Fires on every format change, including changes made from code. RTF and HTML exports
        /// offer neither structure keeping nor burned-in annotations, so those boxes are cleared
        /// and locked.
        /// </summary>
        private void _uosTyps_ValueChanged(object sender, System.EventArgs e)
        {
            // Compares enum names as strings. The effect is the same as testing for HTML or RTF,
            // and a null Value skips to the else branch.
            if (this._uosTyps.Value != null && 
                (String.Equals(((DlgExportAs.DLGPicExpTypes)_uosTyps.Value).ToString(),
                DlgExportAs.DLGPicExpTypes.HTML.ToString()) || String.Equals(((DlgExportAs.DLGPicExpTypes)_uosTyps.Value).ToString(),
                DlgExportAs.DLGPicExpTypes.RTF.ToString())))
            {
                this._ucbStructure.Visible = false;
                this._ucbStructure.Checked = false;
                this._ucbAnnoBranding.Checked = false;
                this._ucbAnnoBranding.Enabled = false;

            }
            else
            {
                // Structure becomes visible again only outside email mode, because email mode
                // never shows it.
                this._ucbStructure.Visible = !_bEMailModi;
                this._ucbAnnoBranding.Enabled = true;
            }
        }


        #region Dispose

        /// <summary>
        /// Освобождает все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">Значение равно true, если управляемый ресурс должен быть удален; в противном случае — false.</param>
        protected override void Dispose(bool disposing)
        {
            // components contains the tooltip manager created with it as container. The child
            // controls are disposed by the base form through its Controls collection.
            if(disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion // Dispose

        #endregion // Обработчики событий


        #region Методы

        #region Windows Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            this.DlgExportAs_Fill_Panel = new System.Windows.Forms.Panel();
            this._ucbAnnoBranding = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this._ubtnExportDir = new Infragistics.Win.Misc.UltraButton();
            this._uteExportDir = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._ulExportDir = new Infragistics.Win.Misc.UltraLabel();
            this._gbExportTypes = new System.Windows.Forms.GroupBox();
            this._uosTyps = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this._ucbStructure = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this._ucbZiped = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this._btnCancel = new Infragistics.Win.Misc.UltraButton();
            this._btnOK = new Infragistics.Win.Misc.UltraButton();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgExportAs_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgExportAs_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgExportAs_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgExportAs_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.DlgExportAs_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ucbAnnoBranding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._uteExportDir)).BeginInit();
            this._gbExportTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._uosTyps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ucbStructure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ucbZiped)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // DlgExportAs_Fill_Panel
            // 
            this.DlgExportAs_Fill_Panel.Controls.Add(this._ucbAnnoBranding);
            this.DlgExportAs_Fill_Panel.Controls.Add(this._ubtnExportDir);
            this.DlgExportAs_Fill_Panel.Controls.Add(this._uteExportDir);
            this.DlgExportAs_Fill_Panel.Controls.Add(this._ulExportDir);
            this.DlgExportAs_Fill_Panel.Controls.Add(this._gbExportTypes);
            this.DlgExportAs_Fill_Panel.Controls.Add(this._ucbStructure);
            this.DlgExportAs_Fill_Panel.Controls.Add(this._ucbZiped);
            this.DlgExportAs_Fill_Panel.Controls.Add(this._btnCancel);
            this.DlgExportAs_Fill_Panel.Controls.Add(this._btnOK);
            this.DlgExportAs_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgExportAs_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgExportAs_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgExportAs_Fill_Panel.Name = "DlgExportAs_Fill_Panel";
            this.DlgExportAs_Fill_Panel.Size = new System.Drawing.Size(276, 360);
            this.DlgExportAs_Fill_Panel.TabIndex = 0;
            // 
            // _ucbAnnoBranding
            // 
            this._ucbAnnoBranding.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._ucbAnnoBranding.Location = new System.Drawing.Point(26, 232);
            this._ucbAnnoBranding.Name = "_ucbAnnoBranding";
            this._ucbAnnoBranding.Size = new System.Drawing.Size(211, 20);
            this._ucbAnnoBranding.TabIndex = 15;
            this._ucbAnnoBranding.Text = "Eingebrannte Anmerkung";
            // 
            // _ubtnExportDir
            // 
            this._ubtnExportDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._ubtnExportDir.Location = new System.Drawing.Point(229, 25);
            this._ubtnExportDir.Name = "_ubtnExportDir";
            this._ubtnExportDir.Size = new System.Drawing.Size(25, 23);
            this._ubtnExportDir.TabIndex = 14;
            this._ubtnExportDir.Text = "...";
            this._ubtnExportDir.Click += new System.EventHandler(this._ubtnExportDir_Click);
            // 
            // _uteExportDir
            // 
            this._uteExportDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._uteExportDir.Location = new System.Drawing.Point(23, 25);
            this._uteExportDir.Name = "_uteExportDir";
            this._uteExportDir.Size = new System.Drawing.Size(199, 21);
            this._uteExportDir.TabIndex = 1;
            // 
            // _ulExportDir
            // 
            this._ulExportDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._ulExportDir.Location = new System.Drawing.Point(22, 10);
            this._ulExportDir.Name = "_ulExportDir";
            this._ulExportDir.Size = new System.Drawing.Size(100, 23);
            this._ulExportDir.TabIndex = 13;
            this._ulExportDir.Text = "Exportverzeichnis";
            // 
            // _gbExportTypes
            // 
            this._gbExportTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._gbExportTypes.Controls.Add(this._uosTyps);
            this._gbExportTypes.Location = new System.Drawing.Point(23, 60);
            this._gbExportTypes.Name = "_gbExportTypes";
            this._gbExportTypes.Size = new System.Drawing.Size(233, 166);
            this._gbExportTypes.TabIndex = 11;
            this._gbExportTypes.TabStop = false;
            this._gbExportTypes.Text = "Format";
            // 
            // _uosTyps
            // 
            this._uosTyps.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._uosTyps.Dock = System.Windows.Forms.DockStyle.Fill;
            valueListItem1.DataValue = "Original";
            valueListItem1.DisplayText = "Original";
            valueListItem2.DataValue = "PDF";
            valueListItem2.DisplayText = "PDF";
            valueListItem3.DataValue = "RTF";
            valueListItem3.DisplayText = "RTF";
            valueListItem4.DataValue = "HTML";
            valueListItem4.DisplayText = "HTML";
            valueListItem5.DataValue = "ValueListItem4";
            valueListItem5.DisplayText = "XLS";
            this._uosTyps.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4,
            valueListItem5});
            this._uosTyps.ItemSpacingVertical = 12;
            this._uosTyps.Location = new System.Drawing.Point(3, 16);
            this._uosTyps.Name = "_uosTyps";
            this._uosTyps.Size = new System.Drawing.Size(227, 147);
            this._uosTyps.TabIndex = 2;
            this._uosTyps.ValueChanged += new System.EventHandler(this._uosTyps_ValueChanged);
            // 
            // _ucbStructure
            // 
            this._ucbStructure.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._ucbStructure.Location = new System.Drawing.Point(26, 284);
            this._ucbStructure.Name = "_ucbStructure";
            this._ucbStructure.Size = new System.Drawing.Size(120, 20);
            this._ucbStructure.TabIndex = 4;
            this._ucbStructure.Text = "Struktur erhalten";
            // 
            // _ucbZiped
            // 
            this._ucbZiped.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._ucbZiped.Location = new System.Drawing.Point(26, 258);
            this._ucbZiped.Name = "_ucbZiped";
            this._ucbZiped.Size = new System.Drawing.Size(120, 20);
            this._ucbZiped.TabIndex = 3;
            this._ucbZiped.Text = "ZIP-komprimiert";
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(155, 319);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 26);
            this._btnCancel.TabIndex = 6;
            this._btnCancel.Text = "Abbrechen";
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(47, 319);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 26);
            this._btnOK.TabIndex = 5;
            this._btnOK.Text = "OK";
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _DlgExportAs_UltraFormManager_Dock_Area_Left
            // 
            this._DlgExportAs_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgExportAs_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgExportAs_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgExportAs_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgExportAs_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgExportAs_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgExportAs_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgExportAs_UltraFormManager_Dock_Area_Left.Name = "_DlgExportAs_UltraFormManager_Dock_Area_Left";
            this._DlgExportAs_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 360);
            this._DlgExportAs_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgExportAs_UltraFormManager_Dock_Area_Right
            // 
            this._DlgExportAs_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgExportAs_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgExportAs_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgExportAs_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgExportAs_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgExportAs_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgExportAs_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(284, 32);
            this._DlgExportAs_UltraFormManager_Dock_Area_Right.Name = "_DlgExportAs_UltraFormManager_Dock_Area_Right";
            this._DlgExportAs_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 360);
            this._DlgExportAs_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgExportAs_UltraFormManager_Dock_Area_Top
            // 
            this._DlgExportAs_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgExportAs_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgExportAs_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgExportAs_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgExportAs_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgExportAs_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgExportAs_UltraFormManager_Dock_Area_Top.Name = "_DlgExportAs_UltraFormManager_Dock_Area_Top";
            this._DlgExportAs_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(292, 32);
            this._DlgExportAs_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgExportAs_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgExportAs_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgExportAs_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgExportAs_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgExportAs_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgExportAs_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgExportAs_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgExportAs_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 392);
            this._DlgExportAs_UltraFormManager_Dock_Area_Bottom.Name = "_DlgExportAs_UltraFormManager_Dock_Area_Bottom";
            this._DlgExportAs_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(292, 8);
            this._DlgExportAs_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgExportAs
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(292, 400);
            this.Controls.Add(this.DlgExportAs_Fill_Panel);
            this.Controls.Add(this._DlgExportAs_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgExportAs_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgExportAs_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgExportAs_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "DlgExportAs";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgExportAs_FormClosing);
            this.Load += new System.EventHandler(this.DlgExportAs_Load);
            this.DlgExportAs_Fill_Panel.ResumeLayout(false);
            this.DlgExportAs_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ucbAnnoBranding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._uteExportDir)).EndInit();
            this._gbExportTypes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._uosTyps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ucbStructure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ucbZiped)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion // Методы
    }
}
