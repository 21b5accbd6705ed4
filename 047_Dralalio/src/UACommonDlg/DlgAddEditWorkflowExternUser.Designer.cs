namespace Dralalio.UACommonDlg
{
    partial class DlgAddEditWorkflowExternUser
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uaFormManager1 = new common_cs.UAFormManager();
            this.DlgAddEditWorkflowExternUser_Fill_Panel = new System.Windows.Forms.Panel();
            this.cbxMandantenuebergreifend = new System.Windows.Forms.CheckBox();
            this.cbxBenutzerunabhaengig = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtEMail = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtExternUsername = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.DlgAddEditWorkflowExternUser_Fill_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // DlgAddEditWorkflowExternUser_Fill_Panel
            // 
            this.DlgAddEditWorkflowExternUser_Fill_Panel.Controls.Add(this.cbxMandantenuebergreifend);
            this.DlgAddEditWorkflowExternUser_Fill_Panel.Controls.Add(this.cbxBenutzerunabhaengig);
            this.DlgAddEditWorkflowExternUser_Fill_Panel.Controls.Add(this.label3);
            this.DlgAddEditWorkflowExternUser_Fill_Panel.Controls.Add(this.btnCancel);
            this.DlgAddEditWorkflowExternUser_Fill_Panel.Controls.Add(this.btnOK);
            this.DlgAddEditWorkflowExternUser_Fill_Panel.Controls.Add(this.txtEMail);
            this.DlgAddEditWorkflowExternUser_Fill_Panel.Controls.Add(this.label2);
            this.DlgAddEditWorkflowExternUser_Fill_Panel.Controls.Add(this.txtExternUsername);
            this.DlgAddEditWorkflowExternUser_Fill_Panel.Controls.Add(this.label1);
            this.DlgAddEditWorkflowExternUser_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgAddEditWorkflowExternUser_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgAddEditWorkflowExternUser_Fill_Panel.Location = new System.Drawing.Point(4, 28);
            this.DlgAddEditWorkflowExternUser_Fill_Panel.Name = "DlgAddEditWorkflowExternUser_Fill_Panel";
            this.DlgAddEditWorkflowExternUser_Fill_Panel.Size = new System.Drawing.Size(265, 240);
            this.DlgAddEditWorkflowExternUser_Fill_Panel.TabIndex = 0;
            // 
            // cbxMandantenuebergreifend
            // 
            this.cbxMandantenuebergreifend.AutoSize = true;
            this.cbxMandantenuebergreifend.Location = new System.Drawing.Point(18, 141);
            this.cbxMandantenuebergreifend.Name = "cbxMandantenuebergreifend";
            this.cbxMandantenuebergreifend.Size = new System.Drawing.Size(127, 17);
            this.cbxMandantenuebergreifend.TabIndex = 10;
            this.cbxMandantenuebergreifend.Text = "Mandantübergreifend";
            this.cbxMandantenuebergreifend.UseVisualStyleBackColor = true;
            // 
            // cbxBenutzerunabhaengig
            // 
            this.cbxBenutzerunabhaengig.AutoSize = true;
            this.cbxBenutzerunabhaengig.Location = new System.Drawing.Point(18, 118);
            this.cbxBenutzerunabhaengig.Name = "cbxBenutzerunabhaengig";
            this.cbxBenutzerunabhaengig.Size = new System.Drawing.Size(124, 17);
            this.cbxBenutzerunabhaengig.TabIndex = 8;
            this.cbxBenutzerunabhaengig.Text = "Benutzerunabhängig";
            this.cbxBenutzerunabhaengig.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 95);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Speichertyp :";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(146, 196);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(56, 196);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "Speichern";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtEMail
            // 
            this.txtEMail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEMail.Location = new System.Drawing.Point(11, 66);
            this.txtEMail.Name = "txtEMail";
            this.txtEMail.Size = new System.Drawing.Size(242, 20);
            this.txtEMail.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "E-Mail :";
            // 
            // txtExternUsername
            // 
            this.txtExternUsername.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtExternUsername.Location = new System.Drawing.Point(10, 24);
            this.txtExternUsername.Name = "txtExternUsername";
            this.txtExternUsername.Size = new System.Drawing.Size(243, 20);
            this.txtExternUsername.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(123, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Externer Benutzername :";
            // 
            // _DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left
            // 
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left.Name = "_DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left";
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 240);
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right
            // 
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(269, 28);
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right.Name = "_DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right";
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 240);
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top
            // 
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top.Name = "_DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top";
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(273, 28);
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 268);
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom.Name = "_DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom";
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(273, 4);
            this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgAddEditWorkflowExternUser
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(273, 272);
            this.Controls.Add(this.DlgAddEditWorkflowExternUser_Fill_Panel);
            this.Controls.Add(this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAddEditWorkflowExternUser";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Externen Benutzer hinzufügen";
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.DlgAddEditWorkflowExternUser_Fill_Panel.ResumeLayout(false);
            this.DlgAddEditWorkflowExternUser_Fill_Panel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private common_cs.UAFormManager uaFormManager1;
        private System.Windows.Forms.Panel DlgAddEditWorkflowExternUser_Fill_Panel;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TextBox txtEMail;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtExternUsername;
        private System.Windows.Forms.Label label1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddEditWorkflowExternUser_UltraFormManager_Dock_Area_Bottom;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cbxMandantenuebergreifend;
        private System.Windows.Forms.CheckBox cbxBenutzerunabhaengig;
    }
}
