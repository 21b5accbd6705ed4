/*
 * Shows a modal dialog for choosing one archive folder from the folders the user may access, and
 * for choosing whether documents that already have a folder may be reassigned. The constructor
 * keeps the context. On load, the folder dictionary is read from that context into the combo box,
 * with each key as the item value and each dictionary value as its display text. The "..." button
 * opens an AROFilter dialog over the same dictionary and selects the matching combo item. OK
 * stores the chosen key and the override flag. Callers set AllowOverride before showing the dialog
 * and read SelectedAro and AllowOverride after it returns OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using UAManagement;
using Dralalio.Common.Dlg;

namespace Dralalio.UACommonDlg
{
    public class DlgSetArchiv : System.Windows.Forms.Form
    {


        #region Konstruktoren

        public DlgSetArchiv(common_cs.CapContext uaContext)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // This runs after InitializeComponent, so it replaces the Segoe UI font set by the
            // designer code.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,
                                                System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            _uaContext = uaContext;

        }

        #endregion

        #region Properties

        /// <summary>
        /// This is read on load to preset the checkbox, and it is written back only when OK
        /// succeeds.
        /// </summary>
        public bool AllowOverride
        {
            get { return _bAllowOverride; }
            set
            {
                _bAllowOverride = value;
            }
        }

        /// <summary>
        /// This is the dictionary key of the chosen folder, not its display text. It stays
        /// String.Empty until OK succeeds.
        /// </summary>
        public String SelectedAro
        {
            get { return _sSelAro; }
            set { _sSelAro = value; }
        }

        #endregion

        #region Methodes

        private bool initFolderFullNames()
        {

            // This keeps a reference to the context's dictionary, and the filter dialog later uses
            // that same dictionary. If it is null, the method returns false and the combo box
            // stays empty.
            m_dictFoderFullNames = _uaContext.UserContext.Data.UserAccessibleCapAROs;
            return m_dictFoderFullNames != null;
        }

        #endregion

        #region Privates

        private common_cs.CapContext _uaContext = null;

        private Dictionary<String, String> m_dictFoderFullNames = null;

        private bool _bAllowOverride = false;
        private String _sSelAro = String.Empty;

        #endregion

        #region Designers

        private System.Windows.Forms.Panel DlgSetArchiv_Fill_Panel;
        private Infragistics.Win.Misc.UltraButton ubtnSelectAro;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ucmbeFolders;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ucheOnlyArchivLess;
        private Infragistics.Win.Misc.UltraButton ubtnOk;
        private Infragistics.Win.Misc.UltraButton ubtnCancel;
        private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSetArchiv_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSetArchiv_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSetArchiv_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSetArchiv_UltraFormManager_Dock_Area_Bottom;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        #endregion
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ubtnSelectAro = new Infragistics.Win.Misc.UltraButton();
            this.ucmbeFolders = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ucheOnlyArchivLess = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ubtnOk = new Infragistics.Win.Misc.UltraButton();
            this.ubtnCancel = new Infragistics.Win.Misc.UltraButton();
            this.DlgSetArchiv_Fill_Panel = new System.Windows.Forms.Panel();
            this.ultraFormManager1 = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.ucmbeFolders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucheOnlyArchivLess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).BeginInit();
            this.DlgSetArchiv_Fill_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ubtnSelectAro
            // 
            this.ubtnSelectAro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnSelectAro.Location = new System.Drawing.Point(333, 28);
            this.ubtnSelectAro.Name = "ubtnSelectAro";
            this.ubtnSelectAro.Size = new System.Drawing.Size(24, 24);
            this.ubtnSelectAro.TabIndex = 10;
            this.ubtnSelectAro.Text = "...";
            this.ubtnSelectAro.Click += new System.EventHandler(this.ubtnSelectAro_Click);
            // 
            // ucmbeFolders
            // 
            this.ucmbeFolders.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ucmbeFolders.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            this.ucmbeFolders.Location = new System.Drawing.Point(12, 28);
            this.ucmbeFolders.Name = "ucmbeFolders";
            this.ucmbeFolders.ShowOverflowIndicator = true;
            this.ucmbeFolders.Size = new System.Drawing.Size(318, 24);
            this.ucmbeFolders.TabIndex = 9;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(12, 12);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(100, 13);
            this.ultraLabel2.TabIndex = 8;
            this.ultraLabel2.Text = "Archivordner";
            this.ultraLabel2.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDIPlus;
            // 
            // ucheOnlyArchivLess
            // 
            this.ucheOnlyArchivLess.Location = new System.Drawing.Point(12, 71);
            this.ucheOnlyArchivLess.Name = "ucheOnlyArchivLess";
            this.ucheOnlyArchivLess.Size = new System.Drawing.Size(341, 20);
            this.ucheOnlyArchivLess.TabIndex = 11;
            this.ucheOnlyArchivLess.Text = "Nur Dokumenten zuweisen, die noch keine Zuordnung haben .";
            // 
            // ubtnOk
            // 
            this.ubtnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ubtnOk.Location = new System.Drawing.Point(109, 109);
            this.ubtnOk.Name = "ubtnOk";
            this.ubtnOk.Size = new System.Drawing.Size(75, 23);
            this.ubtnOk.TabIndex = 12;
            this.ubtnOk.Text = "OK";
            this.ubtnOk.Click += new System.EventHandler(this.ubtnOk_Click);
            // 
            // ubtnCancel
            // 
            this.ubtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ubtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ubtnCancel.Location = new System.Drawing.Point(190, 109);
            this.ubtnCancel.Name = "ubtnCancel";
            this.ubtnCancel.Size = new System.Drawing.Size(75, 23);
            this.ubtnCancel.TabIndex = 13;
            this.ubtnCancel.Text = "Abbrechen";
            // 
            // DlgSetArchiv_Fill_Panel
            // 
            this.DlgSetArchiv_Fill_Panel.Controls.Add(this.ubtnCancel);
            this.DlgSetArchiv_Fill_Panel.Controls.Add(this.ubtnOk);
            this.DlgSetArchiv_Fill_Panel.Controls.Add(this.ucheOnlyArchivLess);
            this.DlgSetArchiv_Fill_Panel.Controls.Add(this.ubtnSelectAro);
            this.DlgSetArchiv_Fill_Panel.Controls.Add(this.ucmbeFolders);
            this.DlgSetArchiv_Fill_Panel.Controls.Add(this.ultraLabel2);
            this.DlgSetArchiv_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgSetArchiv_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgSetArchiv_Fill_Panel.Location = new System.Drawing.Point(4, 28);
            this.DlgSetArchiv_Fill_Panel.Name = "DlgSetArchiv_Fill_Panel";
            this.DlgSetArchiv_Fill_Panel.Size = new System.Drawing.Size(369, 147);
            this.DlgSetArchiv_Fill_Panel.TabIndex = 0;
            // 
            // ultraFormManager1
            // 
            this.ultraFormManager1.Form = this;
            this.ultraFormManager1.UseAppStyling = false;
            this.ultraFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _DlgSetArchiv_UltraFormManager_Dock_Area_Left
            // 
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Left.FormManager = this.ultraFormManager1;
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Left.Name = "_DlgSetArchiv_UltraFormManager_Dock_Area_Left";
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 147);
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgSetArchiv_UltraFormManager_Dock_Area_Right
            // 
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Right.FormManager = this.ultraFormManager1;
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(373, 28);
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Right.Name = "_DlgSetArchiv_UltraFormManager_Dock_Area_Right";
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 147);
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgSetArchiv_UltraFormManager_Dock_Area_Top
            // 
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Top.FormManager = this.ultraFormManager1;
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Top.Name = "_DlgSetArchiv_UltraFormManager_Dock_Area_Top";
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(377, 28);
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgSetArchiv_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Bottom.FormManager = this.ultraFormManager1;
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 175);
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Bottom.Name = "_DlgSetArchiv_UltraFormManager_Dock_Area_Bottom";
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(377, 4);
            this._DlgSetArchiv_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgSetArchiv
            // 
            this.AcceptButton = this.ubtnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.ubtnCancel;
            this.ClientSize = new System.Drawing.Size(377, 179);
            this.Controls.Add(this.DlgSetArchiv_Fill_Panel);
            this.Controls.Add(this._DlgSetArchiv_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgSetArchiv_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgSetArchiv_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgSetArchiv_UltraFormManager_Dock_Area_Bottom);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSetArchiv";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Archivordner zuweisen";
            this.Load += new System.EventHandler(this.DlgSetArchiv_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ucmbeFolders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucheOnlyArchivLess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).EndInit();
            this.DlgSetArchiv_Fill_Panel.ResumeLayout(false);
            this.DlgSetArchiv_Fill_Panel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Ereignissbehandlungsroutinen

        private void DlgSetArchiv_Load(object sender, System.EventArgs e)
        {
            ucmbeFolders.NullText = AROFilter.ARO_NULL_STRING;
            ucmbeFolders.Text = AROFilter.ARO_NULL_STRING;

            // A checked box means only documents without a folder are assigned, which is the
            // inverse of AllowOverride.
            ucheOnlyArchivLess.Checked = !_bAllowOverride;

            //lade die möglichen Archivordner
            if (initFolderFullNames())
            {
                // Batching the item inserts between BeginUpdate and EndUpdate makes the combo box
                // redraw only once.
                ucmbeFolders.BeginUpdate();
                List<Infragistics.Win.ValueListItem> valueListNames = new List<Infragistics.Win.ValueListItem>();

                foreach (KeyValuePair<String, String> kvp in m_dictFoderFullNames)
                {
                    Infragistics.Win.ValueListItem item = new Infragistics.Win.ValueListItem(kvp.Key, kvp.Value);
                    valueListNames.Add(item);
                }

                ucmbeFolders.Items.AddRange(valueListNames.ToArray());
                ucmbeFolders.EndUpdate();
            }


        }
        #endregion

        private void ubtnSelectAro_Click(object sender, System.EventArgs e)
        {
            AROFilter dlgAroFilter = new AROFilter();
            dlgAroFilter.DictFoderFullNames = m_dictFoderFullNames;

            DialogResult dr = dlgAroFilter.ShowDialog();

            if (dr == DialogResult.OK)
            {
                //suche nach der aro
                int selIdx = 0;
                String selAro = dlgAroFilter.SelectedAro;

                // The loop does not break, so the last item with a matching key wins. If no key
                // matches, selIdx stays 0 and the first item is selected.
                for (int i = 0; i < ucmbeFolders.Items.Count; i++)
                {
                    if (Object.Equals(ucmbeFolders.Items[i].DataValue, selAro))
                        selIdx = i;
                }

                // This fails only when the combo box has no items, which keeps SelectedIndex out
                // of range.
                if (selIdx > -1 && selIdx < ucmbeFolders.Items.Count)
                {
                    this.ucmbeFolders.BeginUpdate();
                    ucmbeFolders.SelectedIndex = selIdx;
                    this.ucmbeFolders.EndUpdate();
                }
            }
        }

        private void ubtnOk_Click(object sender, System.EventArgs e)
        {
            // If no item is selected, or the selected item's key is null, empty or not a string,
            // OK does nothing and the dialog stays open.
            if (this.ucmbeFolders.SelectedItem != null)
            {
                if (String.IsNullOrEmpty(ucmbeFolders.SelectedItem.DataValue as String) == false)
                {
                    _sSelAro = ucmbeFolders.SelectedItem.DataValue as String;
                    // Setting DialogResult closes the modal dialog. The override flag is still
                    // stored before the caller can read it.
                    this.DialogResult = DialogResult.OK;
                    _bAllowOverride = !ucheOnlyArchivLess.Checked;
                }
            }
        }


    }
}
