namespace UAMaskSearch
{
    partial class CSearchMaskSachKontoSelectionCtrl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSearchMaskSachKontoSelectionCtrl));
            this.uteSachKontoNr = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.butSachKontoAuswahl = new System.Windows.Forms.Button ();
            ((System.ComponentModel.ISupportInitialize)(this.uteSachKontoNr)).BeginInit();
            this.SuspendLayout();
            // 
            // uteSachKontoNr
            // 
            this.uteSachKontoNr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.uteSachKontoNr.AutoSize = false;
            this.uteSachKontoNr.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uteSachKontoNr.Location = new System.Drawing.Point(0, 0);
            this.uteSachKontoNr.Name = "uteSachKontoNr";
            this.uteSachKontoNr.Size = new System.Drawing.Size(218, 21);
            this.uteSachKontoNr.TabIndex = 0;
            // 
            // butSachKontoAuswahl
            // 
            this.butSachKontoAuswahl.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.butSachKontoAuswahl.Image = ((System.Drawing.Image)(resources.GetObject("butSachKontoAuswahl.Image")));
            this.butSachKontoAuswahl.Location = new System.Drawing.Point(220, -1);
            this.butSachKontoAuswahl.Name = "butSachKontoAuswahl";
            this.butSachKontoAuswahl.Size = new System.Drawing.Size(23, 23);
            this.butSachKontoAuswahl.TabIndex = 1;
            this.butSachKontoAuswahl.UseVisualStyleBackColor = true;
            this.butSachKontoAuswahl.Click += new System.EventHandler(this.butSachKontoAuswahl_Click);
            // 
            // CSearchMaskSachKontoSelectionCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.butSachKontoAuswahl);
            this.Controls.Add(this.uteSachKontoNr);
            this.Name = "CSearchMaskSachKontoSelectionCtrl";
            this.Size = new System.Drawing.Size(242, 21);
            ((System.ComponentModel.ISupportInitialize)(this.uteSachKontoNr)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public Infragistics.Win.UltraWinEditors.UltraTextEditor uteSachKontoNr;
        private System.Windows.Forms.Button butSachKontoAuswahl;
    }
}
