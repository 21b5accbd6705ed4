namespace UAMaskSearch
{
    partial class CSearchMaskKontoSelectionCtrl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSearchMaskKontoSelectionCtrl));
            this.uteKontoNr = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.butKontoAuswahl = new System.Windows.Forms.Button ();
            ((System.ComponentModel.ISupportInitialize)(this.uteKontoNr)).BeginInit();
            this.SuspendLayout();
            // 
            // uteKontoNr
            // 
            this.uteKontoNr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.uteKontoNr.AutoSize = false;
            this.uteKontoNr.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uteKontoNr.Location = new System.Drawing.Point(0, 0);
            this.uteKontoNr.Name = "uteKontoNr";
            this.uteKontoNr.Size = new System.Drawing.Size(218, 21);
            this.uteKontoNr.TabIndex = 0;
            // 
            // butKontoAuswahl
            // 
            this.butKontoAuswahl.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.butKontoAuswahl.Image = ((System.Drawing.Image)(resources.GetObject("butKontoAuswahl.Image")));
            this.butKontoAuswahl.Location = new System.Drawing.Point(220, -1);
            this.butKontoAuswahl.Name = "butKontoAuswahl";
            this.butKontoAuswahl.Size = new System.Drawing.Size(23, 23);
            this.butKontoAuswahl.TabIndex = 1;
            this.butKontoAuswahl.UseVisualStyleBackColor = true;
            this.butKontoAuswahl.Click += new System.EventHandler(this.butKontoAuswahl_Click);
            // 
            // CSearchMaskKontoSelectionCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.butKontoAuswahl);
            this.Controls.Add(this.uteKontoNr);
            this.Name = "CSearchMaskKontoSelectionCtrl";
            this.Size = new System.Drawing.Size(242, 21);
            ((System.ComponentModel.ISupportInitialize)(this.uteKontoNr)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public Infragistics.Win.UltraWinEditors.UltraTextEditor uteKontoNr;
        private System.Windows.Forms.Button butKontoAuswahl;
    }
}
