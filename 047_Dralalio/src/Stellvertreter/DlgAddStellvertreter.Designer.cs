namespace Dralalio.Stellvertreter
{
    partial class DlgAddStellvertreter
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
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.cbDescription = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.cbeStellvertreter = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.cbeTyp = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.timeLineCtrl1 = new TimeLineCtrl();
            ((System.ComponentModel.ISupportInitialize)(this.cbDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeStellvertreter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeTyp)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(290, 212);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(189, 212);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "Speichern";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // cbDescription
            // 
            this.cbDescription.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
            valueListItem1.DataValue = 0;
            valueListItem1.DisplayText = "Urlaub";
            valueListItem2.DataValue = 1;
            valueListItem2.DisplayText = "Krankheit";
            valueListItem3.DataValue = 3;
            valueListItem3.DisplayText = "Besprechung";
            this.cbDescription.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
            this.cbDescription.Location = new System.Drawing.Point(148, 21);
            this.cbDescription.Name = "cbDescription";
            this.cbDescription.ShowOverflowIndicator = true;
            this.cbDescription.Size = new System.Drawing.Size(314, 21);
            this.cbDescription.TabIndex = 1;
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.Location = new System.Drawing.Point(12, 21);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(100, 21);
            this.ultraLabel5.TabIndex = 34;
            this.ultraLabel5.Text = "Beschreibung : ";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(12, 88);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(89, 21);
            this.ultraLabel2.TabIndex = 33;
            this.ultraLabel2.Text = "Stellvertretung :";
            // 
            // cbeStellvertreter
            // 
            this.cbeStellvertreter.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cbeStellvertreter.Location = new System.Drawing.Point(148, 85);
            this.cbeStellvertreter.Name = "cbeStellvertreter";
            this.cbeStellvertreter.Size = new System.Drawing.Size(177, 21);
            this.cbeStellvertreter.TabIndex = 3;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(12, 59);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(130, 21);
            this.ultraLabel1.TabIndex = 30;
            this.ultraLabel1.Text = "Typ der Stellvertretung :";
            // 
            // cbeTyp
            // 
            this.cbeTyp.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem4.DataValue = 0;
            valueListItem4.DisplayText = "Benutzer";
            valueListItem4.Tag = 0;
            valueListItem5.DataValue = 2;
            valueListItem5.DisplayText = "Gruppe";
            valueListItem5.Tag = 2;
            this.cbeTyp.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem4,
            valueListItem5});
            this.cbeTyp.Location = new System.Drawing.Point(148, 58);
            this.cbeTyp.Name = "cbeTyp";
            this.cbeTyp.Size = new System.Drawing.Size(111, 21);
            this.cbeTyp.TabIndex = 2;
            this.cbeTyp.ValueChanged += new System.EventHandler(this.cbeTyp_ValueChanged);
            // 
            // timeLineCtrl1
            // 
            this.timeLineCtrl1.BeginLabel = "Beginnt : ";
            this.timeLineCtrl1.EndLabel = "Endet : ";
            this.timeLineCtrl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.timeLineCtrl1.Location = new System.Drawing.Point(5, 115);
            this.timeLineCtrl1.Name = "timeLineCtrl1";
            this.timeLineCtrl1.Size = new System.Drawing.Size(547, 73);
            this.timeLineCtrl1.TabIndex = 32;
            // 
            // DlgAddStellvertreter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(554, 247);
            this.Controls.Add(this.cbDescription);
            this.Controls.Add(this.timeLineCtrl1);
            this.Controls.Add(this.ultraLabel5);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.cbeStellvertreter);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.cbeTyp);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAddStellvertreter";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Stellvertreter anlegen";
            ((System.ComponentModel.ISupportInitialize)(this.cbDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeStellvertreter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeTyp)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.Misc.UltraButton btnSave;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cbDescription;
        private TimeLineCtrl timeLineCtrl1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cbeStellvertreter;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cbeTyp;
    }
}
