namespace ErfassungControlUltra
{
    partial class CDlgSchlagwort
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

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            btOK = new Infragistics.Win.Misc.UltraButton();
            btCancel = new Infragistics.Win.Misc.UltraButton();
            btDelete = new Infragistics.Win.Misc.UltraButton();
            btEdit = new Infragistics.Win.Misc.UltraButton();
            btAdd = new Infragistics.Win.Misc.UltraButton();
            listBox1 = new System.Windows.Forms.ListBox();
            uaFormManager1 = new common_cs.UAFormManager();
            CDlgSchlagwort_Fill_Panel = new System.Windows.Forms.Panel();
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)uaFormManager1).BeginInit();
            CDlgSchlagwort_Fill_Panel.SuspendLayout();
            SuspendLayout();
            // 
            // btOK
            // 
            btOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            btOK.Location = new System.Drawing.Point(312, 215);
            btOK.Name = "btOK";
            btOK.Size = new System.Drawing.Size(74, 23);
            btOK.TabIndex = 0;
            btOK.Text = "OK";
            btOK.Click += new System.EventHandler(btOK_Click);
            // 
            // btCancel
            // 
            btCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btCancel.Location = new System.Drawing.Point(312, 186);
            btCancel.Name = "btCancel";
            btCancel.Size = new System.Drawing.Size(73, 23);
            btCancel.TabIndex = 10;
            btCancel.Text = "Abbrechen";
            // 
            // btDelete
            // 
            btDelete.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            btDelete.Location = new System.Drawing.Point(312, 70);
            btDelete.Name = "btDelete";
            btDelete.Size = new System.Drawing.Size(74, 23);
            btDelete.TabIndex = 9;
            btDelete.Text = "Löschen";
            btDelete.Click += new System.EventHandler(btDelete_Click);
            // 
            // btEdit
            // 
            btEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            btEdit.Location = new System.Drawing.Point(312, 41);
            btEdit.Name = "btEdit";
            btEdit.Size = new System.Drawing.Size(75, 23);
            btEdit.TabIndex = 8;
            btEdit.Text = "Bearbeiten";
            btEdit.Click += new System.EventHandler(btEdit_Click);
            // 
            // btAdd
            // 
            btAdd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            btAdd.Location = new System.Drawing.Point(312, 12);
            btAdd.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            btAdd.Name = "btAdd";
            btAdd.Size = new System.Drawing.Size(75, 23);
            btAdd.TabIndex = 7;
            btAdd.Text = "Hinzufügen";
            btAdd.Click += new System.EventHandler(btAdd_Click);
            // 
            // listBox1
            // 
            listBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            listBox1.FormattingEnabled = true;
            listBox1.Location = new System.Drawing.Point(4, 14);
            listBox1.Name = "listBox1";
            listBox1.Size = new System.Drawing.Size(297, 225);
            listBox1.Sorted = true;
            listBox1.TabIndex = 6;
            // 
            // CDlgSchlagwort_Fill_Panel
            // 
            CDlgSchlagwort_Fill_Panel.Controls.Add(btOK);
            CDlgSchlagwort_Fill_Panel.Controls.Add(btCancel);
            CDlgSchlagwort_Fill_Panel.Controls.Add(btDelete);
            CDlgSchlagwort_Fill_Panel.Controls.Add(btEdit);
            CDlgSchlagwort_Fill_Panel.Controls.Add(btAdd);
            CDlgSchlagwort_Fill_Panel.Controls.Add(listBox1);
            CDlgSchlagwort_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            CDlgSchlagwort_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            CDlgSchlagwort_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            CDlgSchlagwort_Fill_Panel.Name = "CDlgSchlagwort_Fill_Panel";
            CDlgSchlagwort_Fill_Panel.Size = new System.Drawing.Size(397, 247);
            CDlgSchlagwort_Fill_Panel.TabIndex = 0;
            // 
            // _CDlgSchlagwort_UltraFormManager_Dock_Area_Left
            // 
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Left.FormManager = uaFormManager1;
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Left.Name = "_CDlgSchlagwort_UltraFormManager_Dock_Area_Left";
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(0, 247);
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // uaFormManager1
            // 
            uaFormManager1.Enabled = false;
            uaFormManager1.Form = this;
            uaFormManager1.UseAppStyling = false;
            uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            uaFormManager1.Visible = false;
            // 
            // _CDlgSchlagwort_UltraFormManager_Dock_Area_Right
            // 
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Right.FormManager = uaFormManager1;
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(397, 0);
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Right.Name = "_CDlgSchlagwort_UltraFormManager_Dock_Area_Right";
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(0, 247);
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _CDlgSchlagwort_UltraFormManager_Dock_Area_Top
            // 
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Top.FormManager = uaFormManager1;
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Top.Name = "_CDlgSchlagwort_UltraFormManager_Dock_Area_Top";
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(397, 0);
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom
            // 
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom.FormManager = uaFormManager1;
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 247);
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom.Name = "_CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom";
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(397, 0);
            _CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // CDlgSchlagwort
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(397, 247);
            Controls.Add(CDlgSchlagwort_Fill_Panel);
            Controls.Add(_CDlgSchlagwort_UltraFormManager_Dock_Area_Left);
            Controls.Add(_CDlgSchlagwort_UltraFormManager_Dock_Area_Right);
            Controls.Add(_CDlgSchlagwort_UltraFormManager_Dock_Area_Top);
            Controls.Add(_CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximumSize = new System.Drawing.Size(413, 285);
            MinimumSize = new System.Drawing.Size(413, 285);
            Name = "CDlgSchlagwort";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Schlagwörter für ";
            Load += new System.EventHandler(onLoad);
            ((System.ComponentModel.ISupportInitialize)uaFormManager1).EndInit();
            CDlgSchlagwort_Fill_Panel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private Infragistics.Win.Misc.UltraButton btOK;
        private Infragistics.Win.Misc.UltraButton btCancel;
        private Infragistics.Win.Misc.UltraButton btDelete;
        private Infragistics.Win.Misc.UltraButton btEdit;
        private Infragistics.Win.Misc.UltraButton btAdd;
        private System.Windows.Forms.ListBox listBox1;
        private common_cs.UAFormManager uaFormManager1;
        private System.Windows.Forms.Panel CDlgSchlagwort_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgSchlagwort_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgSchlagwort_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgSchlagwort_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom;


    }
}
