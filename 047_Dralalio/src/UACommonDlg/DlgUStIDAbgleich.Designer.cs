namespace UACommonDlg
{
    partial class DlgUStIDAbgleich
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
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
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            this.DlgUStIDAbgleich_Fill_Panel = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.ubCancel = new Infragistics.Win.Misc.UltraButton();
            this.ubOK = new Infragistics.Win.Misc.UltraButton();
            this.uosChoice = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.lText = new System.Windows.Forms.Label();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.DlgUStIDAbgleich_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uosChoice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // DlgUStIDAbgleich_Fill_Panel
            // 
            this.DlgUStIDAbgleich_Fill_Panel.Controls.Add(this.pictureBox1);
            this.DlgUStIDAbgleich_Fill_Panel.Controls.Add(this.ubCancel);
            this.DlgUStIDAbgleich_Fill_Panel.Controls.Add(this.ubOK);
            this.DlgUStIDAbgleich_Fill_Panel.Controls.Add(this.uosChoice);
            this.DlgUStIDAbgleich_Fill_Panel.Controls.Add(this.lText);
            this.DlgUStIDAbgleich_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgUStIDAbgleich_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgUStIDAbgleich_Fill_Panel.Location = new System.Drawing.Point(4, 27);
            this.DlgUStIDAbgleich_Fill_Panel.Name = "DlgUStIDAbgleich_Fill_Panel";
            this.DlgUStIDAbgleich_Fill_Panel.Size = new System.Drawing.Size(373, 180);
            this.DlgUStIDAbgleich_Fill_Panel.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(13, 7);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // ubCancel
            // 
            this.ubCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ubCancel.Location = new System.Drawing.Point(193, 145);
            this.ubCancel.Name = "ubCancel";
            this.ubCancel.Size = new System.Drawing.Size(105, 23);
            this.ubCancel.TabIndex = 3;
            this.ubCancel.Text = "Ignorieren";
            this.ubCancel.Click += new System.EventHandler(this.ubCancel_Click);
            // 
            // ubOK
            // 
            this.ubOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ubOK.Location = new System.Drawing.Point(82, 145);
            this.ubOK.Name = "ubOK";
            this.ubOK.Size = new System.Drawing.Size(105, 23);
            this.ubOK.TabIndex = 2;
            this.ubOK.Text = "OK";
            this.ubOK.Click += new System.EventHandler(this.ubOK_Click);
            // 
            // uosChoice
            // 
            this.uosChoice.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem1.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem1.DataValue = "apply";
            valueListItem1.DisplayText = "Die USt-ID aus dem Kreditorstamm übernehmen";
            valueListItem2.DataValue = "update";
            valueListItem2.DisplayText = "Die USt-ID im Kreditorstamm aktualisieren";
            this.uosChoice.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.uosChoice.ItemSpacingVertical = 15;
            this.uosChoice.Location = new System.Drawing.Point(67, 70);
            this.uosChoice.Name = "uosChoice";
            this.uosChoice.Size = new System.Drawing.Size(303, 77);
            this.uosChoice.TabIndex = 1;
            // 
            // lText
            // 
            this.lText.Location = new System.Drawing.Point(64, 9);
            this.lText.Name = "lText";
            this.lText.Size = new System.Drawing.Size(330, 52);
            this.lText.TabIndex = 0;
            this.lText.Text = "Die USt-ID der analysierten Rechnung stimmt nicht mit der hinterlegten USt-ID des" +
    " Kreditors überein. \r\n\r\nWie wollen Sie weiter fortfahren?\r\n\r\n";
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Enabled = false;
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.uaFormManager1.Visible = false;
            // 
            // _DlgUStIDAbgleich_UltraFormManager_Dock_Area_Left
            // 
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Left.Name = "_DlgUStIDAbgleich_UltraFormManager_Dock_Area_Left";
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 180);
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgUStIDAbgleich_UltraFormManager_Dock_Area_Right
            // 
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(377, 27);
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Right.Name = "_DlgUStIDAbgleich_UltraFormManager_Dock_Area_Right";
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 180);
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgUStIDAbgleich_UltraFormManager_Dock_Area_Top
            // 
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Top.Name = "_DlgUStIDAbgleich_UltraFormManager_Dock_Area_Top";
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(381, 27);
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgUStIDAbgleich_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 207);
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Bottom.Name = "_DlgUStIDAbgleich_UltraFormManager_Dock_Area_Bottom";
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(381, 4);
            this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgUStIDAbgleich
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(381, 211);
            this.Controls.Add(this.DlgUStIDAbgleich_Fill_Panel);
            this.Controls.Add(this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgUStIDAbgleich_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgUStIDAbgleich";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Inkonsistente USt-ID";
            this.DlgUStIDAbgleich_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uosChoice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel DlgUStIDAbgleich_Fill_Panel;
        private System.Windows.Forms.Label lText;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet uosChoice;
        private Infragistics.Win.Misc.UltraButton ubCancel;
        private Infragistics.Win.Misc.UltraButton ubOK;
        private System.Windows.Forms.PictureBox pictureBox1;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgUStIDAbgleich_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgUStIDAbgleich_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgUStIDAbgleich_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgUStIDAbgleich_UltraFormManager_Dock_Area_Bottom;
    }
}
