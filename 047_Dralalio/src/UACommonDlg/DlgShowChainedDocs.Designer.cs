using Infragistics.Win.Misc;

namespace Dralalio.UACommonDlg
{
    partial class DlgShowChainedDocs
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinTree.Override ultraTree1_Override = new Infragistics.Win.UltraWinTree.Override();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgShowChainedDocs));
            this.DlgShowFromArc_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this.ultraTree1 = new Infragistics.Win.UltraWinTree.UltraTree();
            this.ubtnShowInArc = new Infragistics.Win.Misc.UltraButton();
            this.ubtnProperties = new Infragistics.Win.Misc.UltraButton();
            this.ubtnAddStd = new Infragistics.Win.Misc.UltraButton();
            this.ubtnAddLink = new Infragistics.Win.Misc.UltraButton();
            this.ubtnAddArcDoc = new Infragistics.Win.Misc.UltraButton();
            this.ubtnDelAktiv = new Infragistics.Win.Misc.UltraButton();
            this.ubtnAccept = new Infragistics.Win.Misc.UltraButton();
            this.ubtnCancel = new Infragistics.Win.Misc.UltraButton();
            this.ubtnOk = new Infragistics.Win.Misc.UltraButton();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.DlgShowFromArc_Fill_Panel.ClientArea.SuspendLayout();
            this.DlgShowFromArc_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTree1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // DlgShowFromArc_Fill_Panel
            // 
            // 
            // DlgShowFromArc_Fill_Panel.ClientArea
            // 
            this.DlgShowFromArc_Fill_Panel.ClientArea.Controls.Add(this.ultraTree1);
            this.DlgShowFromArc_Fill_Panel.ClientArea.Controls.Add(this.ubtnShowInArc);
            this.DlgShowFromArc_Fill_Panel.ClientArea.Controls.Add(this.ubtnProperties);
            this.DlgShowFromArc_Fill_Panel.ClientArea.Controls.Add(this.ubtnAddStd);
            this.DlgShowFromArc_Fill_Panel.ClientArea.Controls.Add(this.ubtnAddLink);
            this.DlgShowFromArc_Fill_Panel.ClientArea.Controls.Add(this.ubtnAddArcDoc);
            this.DlgShowFromArc_Fill_Panel.ClientArea.Controls.Add(this.ubtnDelAktiv);
            this.DlgShowFromArc_Fill_Panel.ClientArea.Controls.Add(this.ubtnAccept);
            this.DlgShowFromArc_Fill_Panel.ClientArea.Controls.Add(this.ubtnCancel);
            this.DlgShowFromArc_Fill_Panel.ClientArea.Controls.Add(this.ubtnOk);
            this.DlgShowFromArc_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgShowFromArc_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgShowFromArc_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgShowFromArc_Fill_Panel.Name = "DlgShowFromArc_Fill_Panel";
            this.DlgShowFromArc_Fill_Panel.Size = new System.Drawing.Size(367, 291);
            this.DlgShowFromArc_Fill_Panel.TabIndex = 0;
            // 
            // ultraTree1
            // 
            this.ultraTree1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraTree1.ColumnSettings.AutoFitColumns = Infragistics.Win.UltraWinTree.AutoFitColumns.ResizeAllColumns;
            this.ultraTree1.Location = new System.Drawing.Point(6, 9);
            this.ultraTree1.Name = "ultraTree1";
            ultraTree1_Override.SelectionType = Infragistics.Win.UltraWinTree.SelectType.Extended;
            this.ultraTree1.Override = ultraTree1_Override;
            this.ultraTree1.Size = new System.Drawing.Size(263, 274);
            this.ultraTree1.TabIndex = 0;
            this.ultraTree1.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.UltraTree1_AfterSelect);
            this.ultraTree1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.UltraTree1_MouseDoubleClick);
            // 
            // ubtnShowInArc
            // 
            this.ubtnShowInArc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnShowInArc.Location = new System.Drawing.Point(275, 8);
            this.ubtnShowInArc.Name = "ubtnShowInArc";
            this.ubtnShowInArc.Size = new System.Drawing.Size(86, 23);
            this.ubtnShowInArc.TabIndex = 1;
            this.ubtnShowInArc.Text = "Anzeigen";
            this.ubtnShowInArc.Click += new System.EventHandler(this.UbtnShowInArc_Click);
            // 
            // ubtnProperties
            // 
            this.ubtnProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnProperties.Location = new System.Drawing.Point(275, 37);
            this.ubtnProperties.Name = "ubtnProperties";
            this.ubtnProperties.Size = new System.Drawing.Size(86, 23);
            this.ubtnProperties.TabIndex = 2;
            this.ubtnProperties.Text = "Eigenschaften";
            this.ubtnProperties.Click += new System.EventHandler(this.UbtnProperties_Click);
            // 
            // ubtnAddStd
            // 
            this.ubtnAddStd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnAddStd.Location = new System.Drawing.Point(275, 66);
            this.ubtnAddStd.Name = "ubtnAddStd";
            this.ubtnAddStd.Size = new System.Drawing.Size(86, 39);
            this.ubtnAddStd.TabIndex = 3;
            this.ubtnAddStd.Text = "Standard-Link hinzufügen";
            this.ubtnAddStd.Visible = false;
            this.ubtnAddStd.Click += new System.EventHandler(this.ubtnAddStd_Click);
            // 
            // ubtnAddLink
            // 
            this.ubtnAddLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnAddLink.Location = new System.Drawing.Point(275, 111);
            this.ubtnAddLink.Name = "ubtnAddLink";
            this.ubtnAddLink.Size = new System.Drawing.Size(86, 39);
            this.ubtnAddLink.TabIndex = 4;
            this.ubtnAddLink.Text = "Archiv-Link hinzufügen";
            this.ubtnAddLink.Visible = false;
            this.ubtnAddLink.Click += new System.EventHandler(this.UbtnAddLink_Click);
            // 
            // ubtnAddArcDoc
            // 
            this.ubtnAddArcDoc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnAddArcDoc.Location = new System.Drawing.Point(275, 156);
            this.ubtnAddArcDoc.Name = "ubtnAddArcDoc";
            this.ubtnAddArcDoc.Size = new System.Drawing.Size(86, 39);
            this.ubtnAddArcDoc.TabIndex = 5;
            this.ubtnAddArcDoc.Text = "Heftung hinzufügen";
            this.ubtnAddArcDoc.Visible = false;
            this.ubtnAddArcDoc.Click += new System.EventHandler(this.UbtnAddArcDoc_Click);
            // 
            // ubtnDelAktiv
            // 
            this.ubtnDelAktiv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnDelAktiv.Location = new System.Drawing.Point(275, 201);
            this.ubtnDelAktiv.Name = "ubtnDelAktiv";
            this.ubtnDelAktiv.Size = new System.Drawing.Size(86, 24);
            this.ubtnDelAktiv.TabIndex = 6;
            this.ubtnDelAktiv.Text = "Löschen";
            this.ubtnDelAktiv.Visible = false;
            this.ubtnDelAktiv.Click += new System.EventHandler(this.UbtnDelAktiv_Click);
            // 
            // ubtnAccept
            // 
            this.ubtnAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ubtnAccept.Location = new System.Drawing.Point(275, 231);
            this.ubtnAccept.Name = "ubtnAccept";
            this.ubtnAccept.Size = new System.Drawing.Size(86, 23);
            this.ubtnAccept.TabIndex = 7;
            this.ubtnAccept.Text = "Übernehmen";
            this.ubtnAccept.Visible = false;
            this.ubtnAccept.Click += new System.EventHandler(this.UbtnAccept_Click);
            // 
            // ubtnCancel
            // 
            this.ubtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnCancel.Location = new System.Drawing.Point(275, 260);
            this.ubtnCancel.Name = "ubtnCancel";
            this.ubtnCancel.Size = new System.Drawing.Size(86, 23);
            this.ubtnCancel.TabIndex = 8;
            this.ubtnCancel.Text = "Abbrechen";
            this.ubtnCancel.Visible = false;
            this.ubtnCancel.Click += new System.EventHandler(this.UbtnCancel_Click);
            // 
            // ubtnOk
            // 
            this.ubtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnOk.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.ubtnOk.Location = new System.Drawing.Point(275, 260);
            this.ubtnOk.Name = "ubtnOk";
            this.ubtnOk.Size = new System.Drawing.Size(86, 23);
            this.ubtnOk.TabIndex = 9;
            this.ubtnOk.Text = "OK";
            this.ubtnOk.Visible = false;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _DlgShowFromArc_UltraFormManager_Dock_Area_Left
            // 
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Left.Name = "_DlgShowFromArc_UltraFormManager_Dock_Area_Left";
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 291);
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgShowFromArc_UltraFormManager_Dock_Area_Right
            // 
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(375, 32);
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Right.Name = "_DlgShowFromArc_UltraFormManager_Dock_Area_Right";
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 291);
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgShowFromArc_UltraFormManager_Dock_Area_Top
            // 
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Top.Name = "_DlgShowFromArc_UltraFormManager_Dock_Area_Top";
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(383, 32);
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgShowFromArc_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 323);
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom.Name = "_DlgShowFromArc_UltraFormManager_Dock_Area_Bottom";
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(383, 8);
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgShowChainedDocs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(383, 331);
            this.Controls.Add(this.DlgShowFromArc_Fill_Panel);
            this.Controls.Add(this._DlgShowFromArc_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgShowFromArc_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgShowFromArc_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgShowChainedDocs";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Verlinkungen";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgShowChainedDocs_FormClosing);
            this.Load += new System.EventHandler(this.DlgShowChainedDocs_Load);
            this.DlgShowFromArc_Fill_Panel.ClientArea.ResumeLayout(false);
            this.DlgShowFromArc_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTree1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private UltraPanel DlgShowFromArc_Fill_Panel;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgShowFromArc_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgShowFromArc_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgShowFromArc_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgShowFromArc_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.Misc.UltraButton ubtnAddLink;
        private Infragistics.Win.Misc.UltraButton ubtnOk;
        private Infragistics.Win.Misc.UltraButton ubtnAccept;
        private Infragistics.Win.Misc.UltraButton ubtnDelAktiv;
        private Infragistics.Win.Misc.UltraButton ubtnCancel;
        private Infragistics.Win.UltraWinTree.UltraTree ultraTree1;
        private Infragistics.Win.Misc.UltraButton ubtnShowInArc;
        private Infragistics.Win.Misc.UltraButton ubtnAddArcDoc;
        private Infragistics.Win.Misc.UltraButton ubtnProperties;
        private Infragistics.Win.Misc.UltraButton ubtnAddStd;
    }
}
