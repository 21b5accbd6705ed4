namespace UAMaskSearch
{
    partial class DlgUASearchMaskManager
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.DlgSachkonten_Fill_Panel = new System.Windows.Forms.Panel();
            this.lbMasks = new System.Windows.Forms.ListBox();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.btnExport = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.txtFilter1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnApply = new Infragistics.Win.Misc.UltraButton();
            this.btnHelp = new Infragistics.Win.Misc.UltraButton();
            this.btnPublish = new Infragistics.Win.Misc.UltraButton();
            this.btnCopy = new Infragistics.Win.Misc.UltraButton();
            this.btnImport = new Infragistics.Win.Misc.UltraButton();
            this.btnDelete = new Infragistics.Win.Misc.UltraButton();
            this.btnEdit = new Infragistics.Win.Misc.UltraButton();
            this.btnAdd = new Infragistics.Win.Misc.UltraButton();
            this._DlgSachkonten_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgSachkonten_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSachkonten_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.DlgSachkonten_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilter1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // DlgSachkonten_Fill_Panel
            // 
            this.DlgSachkonten_Fill_Panel.Controls.Add(this.lbMasks);
            this.DlgSachkonten_Fill_Panel.Controls.Add(this.ultraLabel1);
            this.DlgSachkonten_Fill_Panel.Controls.Add(this.btnExport);
            this.DlgSachkonten_Fill_Panel.Controls.Add(this.btnCancel);
            this.DlgSachkonten_Fill_Panel.Controls.Add(this.txtFilter1);
            this.DlgSachkonten_Fill_Panel.Controls.Add(this.btnApply);
            this.DlgSachkonten_Fill_Panel.Controls.Add(this.btnHelp);
            this.DlgSachkonten_Fill_Panel.Controls.Add(this.btnPublish);
            this.DlgSachkonten_Fill_Panel.Controls.Add(this.btnCopy);
            this.DlgSachkonten_Fill_Panel.Controls.Add(this.btnImport);
            this.DlgSachkonten_Fill_Panel.Controls.Add(this.btnDelete);
            this.DlgSachkonten_Fill_Panel.Controls.Add(this.btnEdit);
            this.DlgSachkonten_Fill_Panel.Controls.Add(this.btnAdd);
            this.DlgSachkonten_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgSachkonten_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgSachkonten_Fill_Panel.Location = new System.Drawing.Point(4, 27);
            this.DlgSachkonten_Fill_Panel.Name = "DlgSachkonten_Fill_Panel";
            this.DlgSachkonten_Fill_Panel.Size = new System.Drawing.Size(345, 405);
            this.DlgSachkonten_Fill_Panel.TabIndex = 0;
            // 
            // lbMasks
            // 
            this.lbMasks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbMasks.FormattingEnabled = true;
            this.lbMasks.Location = new System.Drawing.Point(8, 27);
            this.lbMasks.Name = "lbMasks";
            this.lbMasks.Size = new System.Drawing.Size(228, 368);
            this.lbMasks.TabIndex = 1;
            this.lbMasks.SelectedIndexChanged += new System.EventHandler(this.lbMasks_SelectedIndexChanged);
            this.lbMasks.DoubleClick += new System.EventHandler(this.lbMasks_DoubleClick);
            this.lbMasks.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbMasks_KeyDown);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraLabel1.Location = new System.Drawing.Point(245, 12);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(68, 12);
            this.ultraLabel1.TabIndex = 11;
            this.ultraLabel1.Text = "Filtern";
            // 
            // btnExport
            // 
            this.btnExport.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnExport.Location = new System.Drawing.Point(245, 250);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(91, 23);
            this.btnExport.TabIndex = 7;
            this.btnExport.Text = "Exportieren";
            this.btnExport.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(245, 372);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Beenden";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtFilter1
            // 
            this.txtFilter1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilter1.Location = new System.Drawing.Point(245, 27);
            this.txtFilter1.Name = "txtFilter1";
            this.txtFilter1.Size = new System.Drawing.Size(91, 21);
            this.txtFilter1.TabIndex = 0;
            this.txtFilter1.ValueChanged += new System.EventHandler(this.txtFilter1_ValueChanged);
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnApply.Location = new System.Drawing.Point(245, 343);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(91, 23);
            this.btnApply.TabIndex = 9;
            this.btnApply.Text = "Übernehmen";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(245, 314);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(91, 23);
            this.btnHelp.TabIndex = 8;
            this.btnHelp.Text = "Hilfe";
            this.btnHelp.Visible = false;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnPublish
            // 
            this.btnPublish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPublish.Location = new System.Drawing.Point(245, 170);
            this.btnPublish.Name = "btnPublish";
            this.btnPublish.Size = new System.Drawing.Size(91, 23);
            this.btnPublish.TabIndex = 5;
            this.btnPublish.Text = "Veröffentlichen";
            this.btnPublish.Click += new System.EventHandler(this.btnPublish_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCopy.Location = new System.Drawing.Point(245, 141);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(91, 23);
            this.btnCopy.TabIndex = 5;
            this.btnCopy.Text = "Kopieren";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnImport
            // 
            this.btnImport.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnImport.Location = new System.Drawing.Point(245, 221);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(91, 23);
            this.btnImport.TabIndex = 6;
            this.btnImport.Text = "Importieren";
            this.btnImport.Visible = false;
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.Location = new System.Drawing.Point(245, 112);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(91, 23);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "Löschen";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEdit.Location = new System.Drawing.Point(245, 83);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(91, 23);
            this.btnEdit.TabIndex = 3;
            this.btnEdit.Text = "Ändern";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(245, 54);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(91, 23);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "Hinzufügen";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // _DlgSachkonten_UltraFormManager_Dock_Area_Left
            // 
            this._DlgSachkonten_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSachkonten_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSachkonten_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgSachkonten_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSachkonten_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgSachkonten_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._DlgSachkonten_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
            this._DlgSachkonten_UltraFormManager_Dock_Area_Left.Name = "_DlgSachkonten_UltraFormManager_Dock_Area_Left";
            this._DlgSachkonten_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 405);
            this._DlgSachkonten_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Enabled = false;
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.uaFormManager1.Visible = false;
            // 
            // _DlgSachkonten_UltraFormManager_Dock_Area_Right
            // 
            this._DlgSachkonten_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSachkonten_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSachkonten_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgSachkonten_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSachkonten_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgSachkonten_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._DlgSachkonten_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(349, 27);
            this._DlgSachkonten_UltraFormManager_Dock_Area_Right.Name = "_DlgSachkonten_UltraFormManager_Dock_Area_Right";
            this._DlgSachkonten_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 405);
            this._DlgSachkonten_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgSachkonten_UltraFormManager_Dock_Area_Top
            // 
            this._DlgSachkonten_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSachkonten_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSachkonten_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgSachkonten_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSachkonten_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgSachkonten_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgSachkonten_UltraFormManager_Dock_Area_Top.Name = "_DlgSachkonten_UltraFormManager_Dock_Area_Top";
            this._DlgSachkonten_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(353, 27);
            this._DlgSachkonten_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgSachkonten_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 432);
            this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.Name = "_DlgSachkonten_UltraFormManager_Dock_Area_Bottom";
            this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(353, 4);
            this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgUASearchMaskManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(353, 436);
            this.Controls.Add(this.DlgSachkonten_Fill_Panel);
            this.Controls.Add(this._DlgSachkonten_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgSachkonten_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgSachkonten_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgSachkonten_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgUASearchMaskManager";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Suchmasken bearbeiten";
            this.Load += new System.EventHandler(this.DlgUASearchMaskManager_Load);
            this.DlgSachkonten_Fill_Panel.ResumeLayout(false);
            this.DlgSachkonten_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilter1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel DlgSachkonten_Fill_Panel;
        private Infragistics.Win.Misc.UltraButton btnApply;
        private Infragistics.Win.Misc.UltraButton btnHelp;
        private Infragistics.Win.Misc.UltraButton btnImport;
        private Infragistics.Win.Misc.UltraButton btnDelete;
        private Infragistics.Win.Misc.UltraButton btnEdit;
        private Infragistics.Win.Misc.UltraButton btnAdd;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilter1;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSachkonten_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSachkonten_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSachkonten_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSachkonten_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.Misc.UltraButton btnExport;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraButton btnCopy;
        private Infragistics.Win.Misc.UltraButton btnPublish;
        private System.Windows.Forms.ListBox lbMasks;
    }
}
