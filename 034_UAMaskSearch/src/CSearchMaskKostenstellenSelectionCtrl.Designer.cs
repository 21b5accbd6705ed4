namespace UAMaskSearch
{
    partial class CSearchMaskKostenstellenSelectionCtrl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSearchMaskKostenstellenSelectionCtrl));
            this.uteKostStelle = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.butKostStelleAuswahl = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.uteKostStelle)).BeginInit();
            this.SuspendLayout();
            // 
            // uteKostStelle
            // 
            this.uteKostStelle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.uteKostStelle.AutoSize = false;
            this.uteKostStelle.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uteKostStelle.Location = new System.Drawing.Point(0, 0);
            this.uteKostStelle.Name = "uteKostStelle";
            this.uteKostStelle.Size = new System.Drawing.Size(218, 21);
            this.uteKostStelle.TabIndex = 0;
            // 
            // butKostStelleAuswahl
            // 
            this.butKostStelleAuswahl.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.butKostStelleAuswahl.Image = ((System.Drawing.Image)(resources.GetObject("butKostStelleAuswahl.Image")));
            this.butKostStelleAuswahl.Location = new System.Drawing.Point(220, -1);
            this.butKostStelleAuswahl.Name = "butKostStelleAuswahl";
            this.butKostStelleAuswahl.Size = new System.Drawing.Size(23, 23);
            this.butKostStelleAuswahl.TabIndex = 1;
            this.butKostStelleAuswahl.UseVisualStyleBackColor = true;
            this.butKostStelleAuswahl.Click += new System.EventHandler(this.butKostStelleAuswahl_Click);
            // 
            // CSearchMaskKostenstellenSelectionCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.butKostStelleAuswahl);
            this.Controls.Add(this.uteKostStelle);
            this.Name = "CSearchMaskKostenstellenSelectionCtrl";
            this.Size = new System.Drawing.Size(242, 21);
            ((System.ComponentModel.ISupportInitialize)(this.uteKostStelle)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public Infragistics.Win.UltraWinEditors.UltraTextEditor uteKostStelle;
        private System.Windows.Forms.Button butKostStelleAuswahl;
    }
}
