namespace UARegel
{
    partial class EditRuleSet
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
            this.EditRuleSet_Fill_Panel = new System.Windows.Forms.Panel();
            this.uteRSName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulEditBoxName = new Infragistics.Win.Misc.UltraLabel();
            this.ubCancel = new Infragistics.Win.Misc.UltraButton();
            this.ubOK = new Infragistics.Win.Misc.UltraButton();
            this.EditRuleSet_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteRSName)).BeginInit();
            this.SuspendLayout();
            // 
            // EditRuleSet_Fill_Panel
            // 
            this.EditRuleSet_Fill_Panel.Controls.Add(this.uteRSName);
            this.EditRuleSet_Fill_Panel.Controls.Add(this.ulEditBoxName);
            this.EditRuleSet_Fill_Panel.Controls.Add(this.ubCancel);
            this.EditRuleSet_Fill_Panel.Controls.Add(this.ubOK);
            this.EditRuleSet_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.EditRuleSet_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EditRuleSet_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.EditRuleSet_Fill_Panel.Name = "EditRuleSet_Fill_Panel";
            this.EditRuleSet_Fill_Panel.Size = new System.Drawing.Size(247, 98);
            this.EditRuleSet_Fill_Panel.TabIndex = 0;
            // 
            // uteRSName
            // 
            this.uteRSName.Location = new System.Drawing.Point(12, 27);
            this.uteRSName.Name = "uteRSName";
            this.uteRSName.Size = new System.Drawing.Size(223, 21);
            this.uteRSName.TabIndex = 0;
            this.uteRSName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.uteRSName_KeyPress);
            // 
            // ulEditBoxName
            // 
            this.ulEditBoxName.Location = new System.Drawing.Point(10, 10);
            this.ulEditBoxName.Name = "ulEditBoxName";
            this.ulEditBoxName.Size = new System.Drawing.Size(137, 15);
            this.ulEditBoxName.TabIndex = 2;
            this.ulEditBoxName.Text = "Regelsatz-Bezeichnung:";
            // 
            // ubCancel
            // 
            this.ubCancel.Location = new System.Drawing.Point(121, 63);
            this.ubCancel.Name = "ubCancel";
            this.ubCancel.Size = new System.Drawing.Size(80, 23);
            this.ubCancel.TabIndex = 2;
            this.ubCancel.Text = "Abbrechen";
            this.ubCancel.Click += new System.EventHandler(this.ubCancel_Click);
            // 
            // ubOK
            // 
            this.ubOK.Location = new System.Drawing.Point(35, 63);
            this.ubOK.Name = "ubOK";
            this.ubOK.Size = new System.Drawing.Size(80, 23);
            this.ubOK.TabIndex = 1;
            this.ubOK.Text = "OK";
            this.ubOK.Click += new System.EventHandler(this.ubOK_Click);
            // 
            // EditRuleSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(247, 98);
            this.Controls.Add(this.EditRuleSet_Fill_Panel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditRuleSet";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Regelsatz-Bezeichnung festlegen";
            this.Load += new System.EventHandler(this.EditRuleSet_Load);
            this.EditRuleSet_Fill_Panel.ResumeLayout(false);
            this.EditRuleSet_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteRSName)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel EditRuleSet_Fill_Panel;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteRSName;
        private Infragistics.Win.Misc.UltraLabel ulEditBoxName;
        private Infragistics.Win.Misc.UltraButton ubCancel;
        private Infragistics.Win.Misc.UltraButton ubOK;
    }
}
