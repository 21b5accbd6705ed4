/*
 * A modal dialog that asks for the name under which a search is saved, plus a
 * show-only-the-search-mask flag, and hands both back through QueryName and OnlyMask with
 * DialogResult OK or Cancel. The caller sets UserMacPath, and optionally QueryName, before showing
 * it. On Load the .MAC file names in that folder are collected so that OK can ask before reusing a
 * name. Picking the second option in the option set swaps the name text box for a combo listing
 * those names. Two event-argument classes follow, carrying a clicked index field value and the
 * parameters of a created search.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using common_cs;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;

namespace Dralalio.Viewer.Controls.SearchDialogCtrl
{
    public class DlgSaveSearch : Form
    {

        #region Membervariables

        /// <summary>
        /// Folder scanned on Load; while it stays empty no names are collected and the option group
        /// is never shown.
        /// </summary>
        private string m_strUserMacPath = "";
        private string m_strQueryName = "";
        private bool m_bOnlyMask;
        /// <summary>
        /// Keys are upper-cased file names without extension, values are the names as found on
        /// disk; stays null unless Load ran with a non-empty path, which is why OK tests for null.
        /// </summary>
        private Dictionary<string, string> m_dictQrys;

        #endregion

        #region Designer variables

        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditor1;
        private common_cs.UAFormManager uaFormManager1;
        private System.Windows.Forms.Panel DlgSaveSearch2_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSaveSearch2_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSaveSearch2_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSaveSearch2_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSaveSearch2_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet ultraOptionSet1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucheOnliMask;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteQueryName;
        private Infragistics.Win.Misc.UltraButton ubtnCancel;
        private Infragistics.Win.Misc.UltraButton ubtnOK;

        #endregion

        public DlgSaveSearch()
        {
            InitializeComponent();

            // Runs after InitializeComponent, so this font replaces whatever the designer code
            // applied.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
                       System.Drawing.FontStyle.Regular,
                       System.Drawing.GraphicsUnit.Point,
                       ((byte)(0)));
        }

        private void ubtnOK_Click(object sender, EventArgs e)
        {
            bool bNew;
           
            // Unboxing a null or non-bool Value throws, and the catch then treats the choice as a
            // new query; the designer items carry DataValue true and false.
            try{bNew = (bool)ultraOptionSet1.Value;}
            catch{bNew = true;}

            if(bNew == true)
            {
                // With an empty name nothing happens and the dialog stays open.
                if (!string.IsNullOrEmpty(uteQueryName.Text))
                {
                    // The lookup upper-cases the typed name, so "Suche" matches a file
                    // "SUCHE.mac"; answering No returns and keeps the dialog open.
                    if (m_dictQrys != null && m_dictQrys.ContainsKey(uteQueryName.Text.ToUpper()) == true)
                    {
                        if (MessageBox.Show(this, "Diese Abfrage ist schon vorhanden!\n\nSoll die bestehende überschrieben werden?",
                                            "Abfrage anlegen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return;
                    }

                    m_bOnlyMask = ucheOnliMask.Checked;
                    m_strQueryName = uteQueryName.Text;
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            else
            {
                // The placeholder text means nothing was chosen, so OK does nothing.
                if (String.Equals(ultraComboEditor1.Text, "Abfrage wählen ..."))
                    return;
                else
                {
                    // Whatever the combo shows is taken as the name, including typed text, with no
                    // lookup in m_dictQrys.
                    string strQry = ultraComboEditor1.Text;

                    m_bOnlyMask = ucheOnliMask.Checked;
                    m_strQueryName = strQry;
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        /// <summary>
        /// QueryName and OnlyMask keep the values they had before the dialog was shown.
        /// </summary>
        private void ubtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Read only once, in Load, so it has to be set before the form is shown.
        /// </summary>
        public string UserMacPath
        {
            set{m_strUserMacPath = value;}
        }

        public bool OnlyMask
        {
            set{m_bOnlyMask = value;}
            get{return m_bOnlyMask;}
        }

        /// <summary>
        /// A value set before showing prefills the text box, but only when UserMacPath is set.
        /// </summary>
        public string QueryName
        {
            get{return m_strQueryName;}
            set{m_strQueryName = value;}
        }

        private void DlgSaveSearch_Load(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(m_strUserMacPath))
            {
                DirectoryInfo dirInfo = new DirectoryInfo(m_strUserMacPath);

                m_dictQrys = new Dictionary<string, string>();
                if (dirInfo.Exists == true)
                {
                    foreach (FileInfo fi in dirInfo.GetFiles())
                    {
                        // Comparing the upper-cased extension accepts ".mac", ".Mac" and ".MAC"
                        // alike.
                        if (String.Equals(fi.Extension.ToUpper(), ".MAC"))
                        {
                            string strFileNameHidden = Path.GetFileNameWithoutExtension(fi.Name);

                            m_dictQrys.Add(strFileNameHidden.ToUpper(),
                                           strFileNameHidden);
                        }
                    }
                }

                ultraGroupBox1.Visible = false;
                // Both branches shrink the window by the group box height, 45 pixels with the
                // designer values. The bottom-anchored controls move up with the lower edge and
                // close the gap.
                this.Size = new Size(this.Size.Width, this.Size.Height - ultraGroupBox1.Size.Height);

                uteQueryName.Text = m_strQueryName;
                // Selecting the prefilled name lets the first keystroke replace it.
                uteQueryName.SelectAll();

                this.Update();
            }
            else 
            {
                this.Size = new Size(this.Size.Width, this.Size.Height - ultraGroupBox1.Size.Height);
                this.Update();
            }
        }

        /// <summary>
        /// Choosing the second option builds a combo at (12, 70) on the form itself, over the
        /// hidden text box. It fills the combo with the stored display names in dictionary order,
        /// as items with DisplayText only.
        /// </summary>
        private void ultraOptionSet1_ValueChanged(object sender, EventArgs e)
        {
            this.SuspendLayout();

            bool bNew;
            try{bNew = (bool)ultraOptionSet1.Value;}
            catch{bNew = true;}

            if (bNew)
            {
                uteQueryName.Visible = true;
            }
            else
            {
               // This inner SuspendLayout is matched by the ResumeLayout below; the outer pair
               // encloses both branches.
               this.SuspendLayout();

                this.ultraComboEditor1 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();

                this.ultraComboEditor1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
                this.ultraComboEditor1.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
                this.ultraComboEditor1.Location = new System.Drawing.Point(12, 70);
                this.ultraComboEditor1.Name = "ultraComboEditor1";
                this.ultraComboEditor1.Size = new System.Drawing.Size(211, 21);
                this.ultraComboEditor1.SyncWithCurrencyManager = false;
                this.ultraComboEditor1.TabIndex = 4;
                this.ultraComboEditor1.TabStop = false;
                // This placeholder is the exact text ubtnOK_Click checks to tell that nothing was
                // selected.
                this.ultraComboEditor1.Text = "Abfrage wählen ...";
                this.ultraComboEditor1.Visible = true;

                this.Controls.Add(this.ultraComboEditor1);

                ValueListItem vliTemp = new ValueListItem();
                List<ValueListItem> vlColl = new List<ValueListItem>();

                foreach (KeyValuePair<string, string> kvp in m_dictQrys)
                {
                    vliTemp = new ValueListItem();
                    vliTemp.DisplayText = kvp.Value;
                    vlColl.Add(vliTemp);
                }

                ultraComboEditor1.Items.AddRange(vlColl.ToArray());

                uteQueryName.Visible = false;
                // Clearing means that switching back to a new query starts with an empty name.
                uteQueryName.Text = "";

                this.ResumeLayout();
            }

            this.ResumeLayout(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The option set's first item (DataValue true, new) is checked by default; the second
        /// (false) switches to choosing an existing name.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this.DlgSaveSearch2_Fill_Panel = new System.Windows.Forms.Panel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraOptionSet1 = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ucheOnliMask = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uteQueryName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ubtnCancel = new Infragistics.Win.Misc.UltraButton();
            this.ubtnOK = new Infragistics.Win.Misc.UltraButton();
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.DlgSaveSearch2_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucheOnliMask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteQueryName)).BeginInit();
            this.SuspendLayout();
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // DlgSaveSearch2_Fill_Panel
            // 
            this.DlgSaveSearch2_Fill_Panel.Controls.Add(this.ultraGroupBox1);
            this.DlgSaveSearch2_Fill_Panel.Controls.Add(this.ultraLabel1);
            this.DlgSaveSearch2_Fill_Panel.Controls.Add(this.ucheOnliMask);
            this.DlgSaveSearch2_Fill_Panel.Controls.Add(this.uteQueryName);
            this.DlgSaveSearch2_Fill_Panel.Controls.Add(this.ubtnCancel);
            this.DlgSaveSearch2_Fill_Panel.Controls.Add(this.ubtnOK);
            this.DlgSaveSearch2_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgSaveSearch2_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgSaveSearch2_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgSaveSearch2_Fill_Panel.Name = "DlgSaveSearch2_Fill_Panel";
            this.DlgSaveSearch2_Fill_Panel.Size = new System.Drawing.Size(226, 165);
            this.DlgSaveSearch2_Fill_Panel.TabIndex = 0;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox1.Controls.Add(this.ultraOptionSet1);
            this.ultraGroupBox1.Location = new System.Drawing.Point(12, 9);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(210, 45);
            this.ultraGroupBox1.TabIndex = 11;
            this.ultraGroupBox1.Text = "Abfrage";
            this.ultraGroupBox1.Visible = false;
            // 
            // ultraOptionSet1
            // 
            this.ultraOptionSet1.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraOptionSet1.CheckedIndex = 0;
            valueListItem1.DataValue = true;
            valueListItem1.DisplayText = "Spechern";
            valueListItem2.DataValue = false;
            valueListItem2.DisplayText = "Überschreiben";
            this.ultraOptionSet1.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.ultraOptionSet1.ItemSpacingHorizontal = 20;
            this.ultraOptionSet1.ItemSpacingVertical = 5;
            this.ultraOptionSet1.Location = new System.Drawing.Point(6, 17);
            this.ultraOptionSet1.Name = "ultraOptionSet1";
            this.ultraOptionSet1.Size = new System.Drawing.Size(196, 21);
            this.ultraOptionSet1.TabIndex = 0;
            this.ultraOptionSet1.Text = "Spechern";
            this.ultraOptionSet1.ValueChanged += new System.EventHandler(this.ultraOptionSet1_ValueChanged);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraLabel1.Location = new System.Drawing.Point(5, 52);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(100, 13);
            this.ultraLabel1.TabIndex = 7;
            this.ultraLabel1.Text = "Name";
            // 
            // ucheOnliMask
            // 
            this.ucheOnliMask.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ucheOnliMask.Location = new System.Drawing.Point(5, 103);
            this.ucheOnliMask.Name = "ucheOnliMask";
            this.ucheOnliMask.Size = new System.Drawing.Size(147, 20);
            this.ucheOnliMask.TabIndex = 9;
            this.ucheOnliMask.Text = "Nur Suchmaske zeigen";
            // 
            // uteQueryName
            // 
            this.uteQueryName.AlwaysInEditMode = true;
            this.uteQueryName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uteQueryName.Location = new System.Drawing.Point(5, 69);
            this.uteQueryName.Name = "uteQueryName";
            this.uteQueryName.Size = new System.Drawing.Size(212, 21);
            this.uteQueryName.TabIndex = 8;
            // 
            // ubtnCancel
            // 
            this.ubtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnCancel.Location = new System.Drawing.Point(118, 133);
            this.ubtnCancel.Name = "ubtnCancel";
            this.ubtnCancel.Size = new System.Drawing.Size(75, 23);
            this.ubtnCancel.TabIndex = 12;
            this.ubtnCancel.Text = "Abbrechen";
            this.ubtnCancel.Click += new System.EventHandler(this.ubtnCancel_Click);
            // 
            // ubtnOK
            // 
            this.ubtnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnOK.Location = new System.Drawing.Point(37, 133);
            this.ubtnOK.Name = "ubtnOK";
            this.ubtnOK.Size = new System.Drawing.Size(75, 23);
            this.ubtnOK.TabIndex = 10;
            this.ubtnOK.Text = "OK";
            this.ubtnOK.Click += new System.EventHandler(this.ubtnOK_Click);
            // 
            // _DlgSaveSearch2_UltraFormManager_Dock_Area_Left
            // 
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Left.Name = "_DlgSaveSearch2_UltraFormManager_Dock_Area_Left";
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 165);
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgSaveSearch2_UltraFormManager_Dock_Area_Right
            // 
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(234, 32);
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Right.Name = "_DlgSaveSearch2_UltraFormManager_Dock_Area_Right";
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 165);
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgSaveSearch2_UltraFormManager_Dock_Area_Top
            // 
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Top.Name = "_DlgSaveSearch2_UltraFormManager_Dock_Area_Top";
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(242, 32);
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgSaveSearch2_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 197);
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Bottom.Name = "_DlgSaveSearch2_UltraFormManager_Dock_Area_Bottom";
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(242, 8);
            this._DlgSaveSearch2_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgSaveSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(242, 205);
            this.Controls.Add(this.DlgSaveSearch2_Fill_Panel);
            this.Controls.Add(this._DlgSaveSearch2_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgSaveSearch2_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgSaveSearch2_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgSaveSearch2_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSaveSearch2";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Letzte Suche speichern";
            this.Load += new System.EventHandler(this.DlgSaveSearch_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.DlgSaveSearch2_Fill_Panel.ResumeLayout(false);
            this.DlgSaveSearch2_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucheOnliMask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteQueryName)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }

    public class IdxFieldClickedEventArgs : EventArgs
    {
        /// <summary>
        /// The clicked field's text, passed as given to the constructor.
        /// </summary>
        public string value;

        public IdxFieldClickedEventArgs(string value)
        {
            this.value = value;
        }
    }


    public class SearchCreatedEventArgs : EventArgs
    {

        public List<string> searchedFolderNamesIntern;
        public List<string> indexFieldNames;
        public List<string> indexFieldValues;
        /// <summary>
        /// The constructor leaves this null; a sender that wants it set assigns it after
        /// construction.
        /// </summary>
        public bool? searchLastRevisionDocs;

        public SearchCreatedEventArgs(List<string> searchedFolderNamesIntern, List<string> indexFieldNames, List<string> indexFieldValues)
        {
            this.searchedFolderNamesIntern = searchedFolderNamesIntern;
            this.indexFieldNames = indexFieldNames;
            this.indexFieldValues = indexFieldValues;
        }
    }
}
