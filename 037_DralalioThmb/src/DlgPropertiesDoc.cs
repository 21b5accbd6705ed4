/*
 * Shows a document's properties dialog. The caller creates it with a user context, sets the Prop*
 * values and OriginId, then shows it. On Load, those values are copied once into value labels.
 * Empty annotation and text UIDs show as "Keine", and the Original button is enabled only when an
 * origin id is present and the user context allows viewing origins. Ctrl+C or the copy button
 * copies the page UID, and holding Shift copies every label/value line. A CSysOrigin helper is
 * created in the constructor, used by the Original button, and disposed in FormClosing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Runtime.InteropServices;

using Dralalio;
using Dralalio.Context;
using Dralalio.SQL;
using Dralalio.DB;
using Dralalio.UACommonUD;

namespace Dralalio.Thmb
{
    public class DlgPropertiesDoc : System.Windows.Forms.Form
    {
        /// <summary>
        /// The copy button's Click event carries no modifier keys, so ultraButton1_Click calls this
        /// Win32 function to read the Shift state directly.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern short GetAsyncKeyState(int keyCode);

        /// <summary>
        /// Read only by DlgProperties_Load (to enable btnOrigin) and by btnOrigin_Click (as the id
        /// passed to ShowOrigin).
        /// </summary>
        public string OriginId
        {
            get
            {
                return _sOriginId;
            }
            set
            {
                _sOriginId = value;
            }
        }

        private System.Windows.Forms.Panel DlgProperties_Fill_Panel;
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraLabel ulAuthor;
        private Infragistics.Win.Misc.UltraLabel ulSize;
        private Infragistics.Win.Misc.UltraLabel ulType;
        private Infragistics.Win.Misc.UltraLabel ulName;
        private Infragistics.Win.Misc.UltraLabel ulNameValue;
        private Infragistics.Win.Misc.UltraButton utbOk;
        private string m_strUId;
        private string m_strName;
        private string m_strTyp;
        private string m_strSize;
        private string m_strAuthor;
        private string m_strDate;
        private Infragistics.Win.Misc.UltraLabel ulAuthorValue;
        private Infragistics.Win.Misc.UltraLabel ulSizeValue;
        private Infragistics.Win.Misc.UltraLabel ulTypeValue;
        private Infragistics.Win.Misc.UltraLabel ulDatumValue;
        private Infragistics.Win.Misc.UltraLabel ulDatum;
        private Infragistics.Win.Misc.UltraLabel ulUIdValue;
        private Infragistics.Win.Misc.UltraLabel ulUId;
        private string m_strTxtUId;
        private string m_strAnnoUId;
        private Infragistics.Win.Misc.UltraLabel ulAnnoUIDValue;
        private Infragistics.Win.Misc.UltraLabel ulOCRUIDValue;
        private Infragistics.Win.Misc.UltraLabel ulAnnoUID;
        private Infragistics.Win.Misc.UltraLabel ulOCRUID;
        private Infragistics.Win.Misc.UltraButton ultraButton1;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        private string m_strPageUId;
        private Infragistics.Win.Misc.UltraLabel ulPageUIdValue;
        private Infragistics.Win.Misc.UltraLabel ulPageUId;
        private Dralalio.Context.CUserContext _userContext;
        private Dralalio.UACommonUD.CSysOrigin _sysOrigins;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPropertiesDoc_UltraFormManager_Dock_Area_Left;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPropertiesDoc_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPropertiesDoc_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPropertiesDoc_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.Misc.UltraButton btnOrigin;
        /// <summary>
        /// Defaults to String.Empty, so btnOrigin stays disabled unless the caller sets OriginId
        /// before the dialog loads.
        /// </summary>
        private string _sOriginId = String.Empty;

        /// <summary>
        /// Like the other Prop* properties, this only stores a field. The labels are filled once in
        /// DlgProperties_Load, so values set after the dialog has loaded are not shown.
        /// </summary>
        public string PropPageUId
        {
            get
            {
                return m_strPageUId;
            }
            set
            {
                m_strPageUId = value;
            }

        }

        public string PropAnnoUId
        {
            get
            {
                return m_strAnnoUId;
            }
            set
            {
                m_strAnnoUId = value;
            }

        }
        public string PropTxtUId
        {
            get
            {
                return m_strTxtUId;
            }
            set
            {
                m_strTxtUId = value;
            }
        }

        public string PropUId
        {
            get
            {
                return m_strUId;
            }
            set
            {
                m_strUId = value;
            }
        }
        public string PropName
        {
            get
            {
                return m_strName;
            }
            set
            {
                m_strName = value;
            }
        }
        public string PropTyp
        {
            get
            {
                return m_strTyp;
            }
            set
            {
                m_strTyp = value;
            }
        }
        public string PropSize
        {
            get
            {
                return m_strSize;
            }
            set
            {
                m_strSize = value;

            }
        }
        public string PropAuthor
        {
            get
            {
                return m_strAuthor;

            }
            set
            {
                m_strAuthor = value;
            }
        }
        public string PropDateTime
        {
            get
            {
                return m_strDate;
            }
            set
            {
                m_strDate = value;
            }
        }

        /// <summary>
        /// InitializeComponent must run first so the controls exist before the font is applied.
        /// userContext must be non-null, because its Data.DEF_TMP is read here to build the origins
        /// folder.
        /// </summary>
        public DlgPropertiesDoc(Dralalio.Context.CUserContext userContext)
        {
            InitializeComponent();

            // Assigned after InitializeComponent, so it replaces whatever font the designer code
            // set and child controls that inherit the font pick it up.
            this.Font = new Font(
                "Microsoft Sans Serif",
                8.25F,
                System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

            // Closing through OK or the title bar both raise FormClosing, so _sysOrigins is
            // disposed on every close path.
            FormClosing += new FormClosingEventHandler(DlgPropertiesDoc_FormClosing);

            _userContext = userContext;

            // Yields DEF_TMP\Orginale\UD, e.g. C:\tmp\Orginale\UD when DEF_TMP is C:\tmp.
            string sOriginsFolder = System.IO.Path.Combine(_userContext.Data.DEF_TMP, "Orginale", "UD");

            _sysOrigins = new CSysOrigin(sOriginsFolder);

        }

        /// <summary>
        /// Dispose(bool) does not touch _sysOrigins, so this handler is the only place it is
        /// released.
        /// </summary>
        private void DlgPropertiesDoc_FormClosing(object sender, FormClosingEventArgs e)
        {
            _sysOrigins.Dispose();
        }

        private void DlgProperties_Load(object sender, System.EventArgs e)
        {
            // A null field simply leaves its label empty.
            ulPageUIdValue.Text = m_strPageUId;
            ulUIdValue.Text = m_strUId;
            ulNameValue.Text = m_strName;
            ulDatumValue.Text = m_strDate;
            ulAuthorValue.Text = m_strAuthor;
            ulTypeValue.Text = m_strTyp;
            ulSizeValue.Text = m_strSize;

            // The substituted "Keine" becomes the label text, so the full clipboard copy also
            // contains "Keine" rather than an empty value.
            if (String.IsNullOrEmpty(m_strAnnoUId))
            {
                ulAnnoUIDValue.Text = "Keine";
            }
            else
            {
                ulAnnoUIDValue.Text = m_strAnnoUId;
            }
            if (String.IsNullOrEmpty(m_strTxtUId))
            {
                ulOCRUIDValue.Text = "Keine";
            }
            else
            {
                ulOCRUIDValue.Text = m_strTxtUId;
            }

            // Both checks are needed: an id to show, and permission from the user context.
            if (!String.IsNullOrEmpty(_sOriginId) && CSysOrigin.CanViewOrigins(_userContext))
            {
                btnOrigin.Enabled = true;
            }
            else
            {
                btnOrigin.Enabled = false;
            }

            // At a factor of 1 the designer's copy image is kept; any other DPI factor swaps in a
            // scaled copy icon.
            float scale = CDPI_AwareHelper.GetDPIFactor(this);
            if(scale != 1)
            {
                CDPI_AwareHelper.SetIcon(scale, ultraButton1, CDPI_AwareHelper.IconKey.Copy, null);
            }
        }




        /// <summary>
        /// Builds the text from the labels, not the fields, one "Label Value" line per pair, e.g.
        /// "PageUID: 4711". The nine lines follow this code's order, which puts AnnoUID before
        /// TextUID even though TextUID is above AnnoUID on screen.
        /// </summary>
        private void CopyToClipboard()
        {
            var sb = new StringBuilder();
            sb.AppendLine(String.Format("{0} {1}", ulPageUId.Text, ulPageUIdValue.Text));
            sb.AppendLine(String.Format("{0} {1}", ulUId.Text, ulUIdValue.Text));
            sb.AppendLine(String.Format("{0} {1}", ulName.Text, ulNameValue.Text));
            sb.AppendLine(String.Format("{0} {1}", ulDatum.Text, ulDatumValue.Text));
            sb.AppendLine(String.Format("{0} {1}", ulAuthor.Text, ulAuthorValue.Text));
            sb.AppendLine(String.Format("{0} {1}", ulType.Text, ulTypeValue.Text));
            sb.AppendLine(String.Format("{0} {1}", ulSize.Text, ulSizeValue.Text));

            sb.AppendLine(String.Format("{0} {1}", ulAnnoUID.Text, ulAnnoUIDValue.Text));
            sb.AppendLine(String.Format("{0} {1}", ulOCRUID.Text, ulOCRUIDValue.Text));

            Clipboard.SetText(sb.ToString());


        }

        /// <summary>
        /// Clipboard.SetText throws on null or empty text, so the page UID must be set before this
        /// is reached.
        /// </summary>
        private void CopyToClipboard(string strUId)
        {
            Clipboard.SetText(strUId);
        }

        /// <summary>
        /// KeyPreview is set, so the form sees keys before the focused control. Ctrl+Shift+C also
        /// satisfies the first test: the page UID is copied first and then replaced by the full
        /// text from the second branch.
        /// </summary>
        private void DlgPropertiesDoc_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.C) && (e.Control == true))
            {
                CopyToClipboard(m_strPageUId);
            }

            if ((e.KeyCode == Keys.C) && (e.Control == true) && (e.Shift == true))
            {
                CopyToClipboard();
            }

        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip manager; when disposing is false only base cleanup runs.
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Vom the Designer generated code
        /// <summary>
        /// utbOk also has DialogResult OK; Close raises FormClosing, which disposes _sysOrigins.
        /// </summary>
        private void utbOk_Click(object sender, System.EventArgs e)
        {
            this.Close();

        }



        /// <summary>
        /// Besides layout, this wires Load, KeyDown (with KeyPreview) and the button Click handlers
        /// that the rest of the class relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPropertiesDoc));
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("In Zwischenablage kopieren", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            this.DlgProperties_Fill_Panel = new System.Windows.Forms.Panel();
            this.btnOrigin = new Infragistics.Win.Misc.UltraButton();
            this.ulPageUIdValue = new Infragistics.Win.Misc.UltraLabel();
            this.ulPageUId = new Infragistics.Win.Misc.UltraLabel();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            this.ulUIdValue = new Infragistics.Win.Misc.UltraLabel();
            this.ulUId = new Infragistics.Win.Misc.UltraLabel();
            this.ulDatumValue = new Infragistics.Win.Misc.UltraLabel();
            this.ulAuthorValue = new Infragistics.Win.Misc.UltraLabel();
            this.ulAnnoUIDValue = new Infragistics.Win.Misc.UltraLabel();
            this.ulOCRUIDValue = new Infragistics.Win.Misc.UltraLabel();
            this.ulSizeValue = new Infragistics.Win.Misc.UltraLabel();
            this.ulTypeValue = new Infragistics.Win.Misc.UltraLabel();
            this.ulNameValue = new Infragistics.Win.Misc.UltraLabel();
            this.utbOk = new Infragistics.Win.Misc.UltraButton();
            this.ulAnnoUID = new Infragistics.Win.Misc.UltraLabel();
            this.ulDatum = new Infragistics.Win.Misc.UltraLabel();
            this.ulOCRUID = new Infragistics.Win.Misc.UltraLabel();
            this.ulAuthor = new Infragistics.Win.Misc.UltraLabel();
            this.ulSize = new Infragistics.Win.Misc.UltraLabel();
            this.ulType = new Infragistics.Win.Misc.UltraLabel();
            this.ulName = new Infragistics.Win.Misc.UltraLabel();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.DlgProperties_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // DlgProperties_Fill_Panel
            // 
            this.DlgProperties_Fill_Panel.Controls.Add(this.btnOrigin);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulPageUIdValue);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulPageUId);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ultraButton1);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulUIdValue);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulUId);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulDatumValue);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulAuthorValue);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulAnnoUIDValue);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulOCRUIDValue);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulSizeValue);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulTypeValue);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulNameValue);
            this.DlgProperties_Fill_Panel.Controls.Add(this.utbOk);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulAnnoUID);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulDatum);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulOCRUID);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulAuthor);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulSize);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulType);
            this.DlgProperties_Fill_Panel.Controls.Add(this.ulName);
            this.DlgProperties_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgProperties_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgProperties_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgProperties_Fill_Panel.Name = "DlgProperties_Fill_Panel";
            this.DlgProperties_Fill_Panel.Size = new System.Drawing.Size(308, 348);
            this.DlgProperties_Fill_Panel.TabIndex = 0;
            // 
            // btnOrigin
            // 
            this.btnOrigin.Location = new System.Drawing.Point(8, 266);
            this.btnOrigin.Name = "btnOrigin";
            this.btnOrigin.Size = new System.Drawing.Size(84, 23);
            this.btnOrigin.TabIndex = 8;
            this.btnOrigin.Text = "Original";
            this.btnOrigin.Click += new System.EventHandler(this.btnOrigin_Click);
            // 
            // ulPageUIdValue
            // 
            this.ulPageUIdValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ulPageUIdValue.Location = new System.Drawing.Point(74, 7);
            this.ulPageUIdValue.Name = "ulPageUIdValue";
            this.ulPageUIdValue.Size = new System.Drawing.Size(219, 26);
            this.ulPageUIdValue.TabIndex = 7;
            this.ulPageUIdValue.Text = "value";
            // 
            // ulPageUId
            // 
            this.ulPageUId.Location = new System.Drawing.Point(7, 7);
            this.ulPageUId.Name = "ulPageUId";
            this.ulPageUId.Size = new System.Drawing.Size(54, 26);
            this.ulPageUId.TabIndex = 6;
            this.ulPageUId.Text = "PageUID:";
            // 
            // ultraButton1
            // 
            this.ultraButton1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
            this.ultraButton1.Appearance = appearance1;
            this.ultraButton1.Location = new System.Drawing.Point(197, 311);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new System.Drawing.Size(26, 26);
            this.ultraButton1.TabIndex = 5;
            this.ultraButton1.Text = "";
            ultraToolTipInfo1.ToolTipText = "In Zwischenablage kopieren";
            this.ultraToolTipManager1.SetUltraToolTip(this.ultraButton1, ultraToolTipInfo1);
            this.ultraButton1.Click += new System.EventHandler(this.ultraButton1_Click);
            // 
            // ulUIdValue
            // 
            this.ulUIdValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ulUIdValue.Location = new System.Drawing.Point(75, 32);
            this.ulUIdValue.Name = "ulUIdValue";
            this.ulUIdValue.Size = new System.Drawing.Size(219, 26);
            this.ulUIdValue.TabIndex = 4;
            this.ulUIdValue.Text = "value";
            // 
            // ulUId
            // 
            this.ulUId.Location = new System.Drawing.Point(8, 32);
            this.ulUId.Name = "ulUId";
            this.ulUId.Size = new System.Drawing.Size(54, 26);
            this.ulUId.TabIndex = 3;
            this.ulUId.Text = "ImgUID:";
            // 
            // ulDatumValue
            // 
            this.ulDatumValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ulDatumValue.Location = new System.Drawing.Point(75, 88);
            this.ulDatumValue.Name = "ulDatumValue";
            this.ulDatumValue.Size = new System.Drawing.Size(219, 26);
            this.ulDatumValue.TabIndex = 2;
            this.ulDatumValue.Text = "value";
            // 
            // ulAuthorValue
            // 
            this.ulAuthorValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ulAuthorValue.Location = new System.Drawing.Point(75, 117);
            this.ulAuthorValue.Name = "ulAuthorValue";
            this.ulAuthorValue.Size = new System.Drawing.Size(219, 26);
            this.ulAuthorValue.TabIndex = 2;
            this.ulAuthorValue.Text = "value";
            // 
            // ulAnnoUIDValue
            // 
            this.ulAnnoUIDValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ulAnnoUIDValue.Location = new System.Drawing.Point(75, 233);
            this.ulAnnoUIDValue.Name = "ulAnnoUIDValue";
            this.ulAnnoUIDValue.Size = new System.Drawing.Size(219, 26);
            this.ulAnnoUIDValue.TabIndex = 2;
            this.ulAnnoUIDValue.Text = "value";
            // 
            // ulOCRUIDValue
            // 
            this.ulOCRUIDValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ulOCRUIDValue.Location = new System.Drawing.Point(75, 204);
            this.ulOCRUIDValue.Name = "ulOCRUIDValue";
            this.ulOCRUIDValue.Size = new System.Drawing.Size(219, 26);
            this.ulOCRUIDValue.TabIndex = 2;
            this.ulOCRUIDValue.Text = "value";
            // 
            // ulSizeValue
            // 
            this.ulSizeValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ulSizeValue.Location = new System.Drawing.Point(75, 175);
            this.ulSizeValue.Name = "ulSizeValue";
            this.ulSizeValue.Size = new System.Drawing.Size(219, 26);
            this.ulSizeValue.TabIndex = 2;
            this.ulSizeValue.Text = "value";
            // 
            // ulTypeValue
            // 
            this.ulTypeValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ulTypeValue.Location = new System.Drawing.Point(75, 146);
            this.ulTypeValue.Name = "ulTypeValue";
            this.ulTypeValue.Size = new System.Drawing.Size(219, 26);
            this.ulTypeValue.TabIndex = 2;
            this.ulTypeValue.Text = "value";
            // 
            // ulNameValue
            // 
            this.ulNameValue.UseMnemonic = false;
            this.ulNameValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ulNameValue.Location = new System.Drawing.Point(75, 59);
            this.ulNameValue.Name = "ulNameValue";
            this.ulNameValue.Size = new System.Drawing.Size(219, 26);
            this.ulNameValue.TabIndex = 2;
            this.ulNameValue.Text = "value";
            // 
            // utbOk
            // 
            this.utbOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.utbOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.utbOk.Location = new System.Drawing.Point(112, 311);
            this.utbOk.Name = "utbOk";
            this.utbOk.Size = new System.Drawing.Size(75, 26);
            this.utbOk.TabIndex = 1;
            this.utbOk.Text = "OK";
            this.utbOk.Click += new System.EventHandler(this.utbOk_Click);
            // 
            // ulAnnoUID
            // 
            this.ulAnnoUID.Location = new System.Drawing.Point(8, 233);
            this.ulAnnoUID.Name = "ulAnnoUID";
            this.ulAnnoUID.Size = new System.Drawing.Size(55, 26);
            this.ulAnnoUID.TabIndex = 0;
            this.ulAnnoUID.Text = "AnnoUID:";
            // 
            // ulDatum
            // 
            this.ulDatum.Location = new System.Drawing.Point(8, 88);
            this.ulDatum.Name = "ulDatum";
            this.ulDatum.Size = new System.Drawing.Size(54, 26);
            this.ulDatum.TabIndex = 0;
            this.ulDatum.Text = "Datum:";
            // 
            // ulOCRUID
            // 
            this.ulOCRUID.Location = new System.Drawing.Point(8, 204);
            this.ulOCRUID.Name = "ulOCRUID";
            this.ulOCRUID.Size = new System.Drawing.Size(54, 26);
            this.ulOCRUID.TabIndex = 0;
            this.ulOCRUID.Text = "TextUID:";
            // 
            // ulAuthor
            // 
            this.ulAuthor.Location = new System.Drawing.Point(8, 117);
            this.ulAuthor.Name = "ulAuthor";
            this.ulAuthor.Size = new System.Drawing.Size(54, 26);
            this.ulAuthor.TabIndex = 0;
            this.ulAuthor.Text = "Ersteller:";
            // 
            // ulSize
            // 
            this.ulSize.Location = new System.Drawing.Point(8, 175);
            this.ulSize.Name = "ulSize";
            this.ulSize.Size = new System.Drawing.Size(54, 26);
            this.ulSize.TabIndex = 0;
            this.ulSize.Text = "Größe:";
            // 
            // ulType
            // 
            this.ulType.Location = new System.Drawing.Point(8, 146);
            this.ulType.Name = "ulType";
            this.ulType.Size = new System.Drawing.Size(54, 26);
            this.ulType.TabIndex = 0;
            this.ulType.Text = "Typ:";
            // 
            // ulName
            // 
            this.ulName.Location = new System.Drawing.Point(8, 59);
            this.ulName.Name = "ulName";
            this.ulName.Size = new System.Drawing.Size(54, 26);
            this.ulName.TabIndex = 0;
            this.ulName.Text = "Name:";
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Enabled = false;
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.uaFormManager1.Visible = false;
            // 
            // _DlgPropertiesDoc_UltraFormManager_Dock_Area_Left
            // 
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Left.Name = "_DlgPropertiesDoc_UltraFormManager_Dock_Area_Left";
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 348);
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgPropertiesDoc_UltraFormManager_Dock_Area_Right
            // 
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(316, 32);
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Right.Name = "_DlgPropertiesDoc_UltraFormManager_Dock_Area_Right";
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 348);
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgPropertiesDoc_UltraFormManager_Dock_Area_Top
            // 
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Top.Name = "_DlgPropertiesDoc_UltraFormManager_Dock_Area_Top";
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(324, 32);
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgPropertiesDoc_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 380);
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Bottom.Name = "_DlgPropertiesDoc_UltraFormManager_Dock_Area_Bottom";
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(324, 8);
            this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgPropertiesDoc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(324, 388);
            this.Controls.Add(this.DlgProperties_Fill_Panel);
            this.Controls.Add(this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgPropertiesDoc_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgPropertiesDoc";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dokumenteigenschaften";
            this.Load += new System.EventHandler(this.DlgProperties_Load);
            this.KeyPreview = true;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgPropertiesDoc_KeyDown);
            this.DlgProperties_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The high bit 0x8000 is set when Shift is down at the moment of the call. With Shift
        /// held, all lines are copied; otherwise only the page UID is copied.
        /// </summary>
        private void ultraButton1_Click(object sender, EventArgs e)
        {

            if ((GetAsyncKeyState((int)Keys.ShiftKey) & 0x8000) != 0)
            {
                CopyToClipboard();
            }
            else
            {
                CopyToClipboard(m_strPageUId);
            }

        }


        #endregion

        /// <summary>
        /// The button is disabled while ShowOrigin runs so it cannot be clicked again meanwhile; an
        /// exception from ShowOrigin leaves it disabled.
        /// </summary>
        private void btnOrigin_Click(object sender, EventArgs e)
        {
            btnOrigin.Enabled = false;
            _sysOrigins.ShowOrigin(_sOriginId);
            btnOrigin.Enabled = true;

        }
    }
}
