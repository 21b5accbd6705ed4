namespace UAMaskSearch
{
    partial class DlgSearchValueARO
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private common_cs.UAFormManager uaFormManager1;
        private System.Windows.Forms.Panel DlgSearchValueARO_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSearchValueARO_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSearchValueARO_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSearchValueARO_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button2;
        private UASearchAroComboCtrl uaSearchAroComboCtrl21;
        private System.Windows.Forms.Button btnDeleteValue;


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
            this.uaFormManager1 = new common_cs.UAFormManager();
            this.DlgSearchValueARO_Fill_Panel = new System.Windows.Forms.Panel();
            this.uaSearchAroComboCtrl21 = new UASearchAroComboCtrl();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.btnDeleteValue = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.DlgSearchValueARO_Fill_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // DlgSearchValueARO_Fill_Panel
            // 
            this.DlgSearchValueARO_Fill_Panel.Controls.Add(this.btnDeleteValue);
            this.DlgSearchValueARO_Fill_Panel.Controls.Add(this.uaSearchAroComboCtrl21);
            this.DlgSearchValueARO_Fill_Panel.Controls.Add(this.button3);
            this.DlgSearchValueARO_Fill_Panel.Controls.Add(this.button2);
            this.DlgSearchValueARO_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgSearchValueARO_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgSearchValueARO_Fill_Panel.Location = new System.Drawing.Point(4, 27);
            this.DlgSearchValueARO_Fill_Panel.Name = "DlgSearchValueARO_Fill_Panel";
            this.DlgSearchValueARO_Fill_Panel.Size = new System.Drawing.Size(330, 87);
            this.DlgSearchValueARO_Fill_Panel.TabIndex = 0;
            // 
            // uaSearchAroComboCtrl21
            // 
            this.uaSearchAroComboCtrl21.Location = new System.Drawing.Point(6, 17);
            this.uaSearchAroComboCtrl21.Name = "uaSearchAroComboCtrl21";
            this.uaSearchAroComboCtrl21.Size = new System.Drawing.Size(292, 21);
            this.uaSearchAroComboCtrl21.TabIndex = 4;
            // 
            // button3
            // 
            this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button3.Location = new System.Drawing.Point(178, 49);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 3;
            this.button3.Text = "Abbrechen";
            this.button3.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(78, 49);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "OK";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // _DlgSearchValueARO_UltraFormManager_Dock_Area_Left
            // 
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.Name = "_DlgSearchValueARO_UltraFormManager_Dock_Area_Left";
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 87);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgSearchValueARO_UltraFormManager_Dock_Area_Right
            // 
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(334, 27);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.Name = "_DlgSearchValueARO_UltraFormManager_Dock_Area_Right";
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 87);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgSearchValueARO_UltraFormManager_Dock_Area_Top
            // 
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.Name = "_DlgSearchValueARO_UltraFormManager_Dock_Area_Top";
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(338, 27);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 114);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.Name = "_DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom";
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(338, 4);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // btnDeleteValue
            // 
            this.btnDeleteValue.Image = global::UAMaskSearch.Properties.Resources.Delete16x32bit;
            this.btnDeleteValue.Location = new System.Drawing.Point(300, 16);
            this.btnDeleteValue.Name = "btnDeleteValue";
            this.btnDeleteValue.Size = new System.Drawing.Size(24, 23);
            this.btnDeleteValue.TabIndex = 5;
            this.btnDeleteValue.UseVisualStyleBackColor = true;
            this.btnDeleteValue.Click += new System.EventHandler(this.btnDeleteValue_Click);
            // 
            // DlgSearchValueARO
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(338, 118);
            this.Controls.Add(this.DlgSearchValueARO_Fill_Panel);
            this.Controls.Add(this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSearchValueARO";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Archivordnerauswahl";
            this.Load += new System.EventHandler(this.DlgSearchValueARO_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.DlgSearchValueARO_Fill_Panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion


    }
}
