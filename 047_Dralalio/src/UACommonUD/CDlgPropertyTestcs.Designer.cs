using common_cs.AppSettings;

namespace Dralalio.UACommonUD
{
    partial class CDlgPropertyTestcs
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
            this.prop1 = new common_cs.AppSettings.AppSettingsCtrl();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
            this.SuspendLayout();
            // 
            // prop1
            // 
            this.prop1.Location = new System.Drawing.Point(238, 12);
            this.prop1.Name = "prop1";
            this.prop1.Size = new System.Drawing.Size(144, 348);
            this.prop1.TabIndex = 0;
            // 
            // ultraButton1
            // 
            this.ultraButton1.Location = new System.Drawing.Point(157, 328);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new System.Drawing.Size(75, 22);
            this.ultraButton1.TabIndex = 1;
            this.ultraButton1.Text = "ultraButton1";
            this.ultraButton1.Click += new System.EventHandler(this.ultraButton1_Click);
            // 
            // ultraButton2
            // 
            this.ultraButton2.Location = new System.Drawing.Point(42, 328);
            this.ultraButton2.Name = "ultraButton2";
            this.ultraButton2.Size = new System.Drawing.Size(75, 22);
            this.ultraButton2.TabIndex = 1;
            this.ultraButton2.Text = "ultraButton1";
            this.ultraButton2.Click += new System.EventHandler(this.ultraButton2_Click);
            // 
            // CDlgPropertyTestcs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(385, 372);
            this.Controls.Add(this.ultraButton2);
            this.Controls.Add(this.ultraButton1);
            this.Controls.Add(this.prop1);
            this.Name = "CDlgPropertyTestcs";
            this.Text = "CDlgPropertyTestcs";
            this.ResumeLayout(false);

        }
        #endregion

        private AppSettingsCtrl prop1;
        private Infragistics.Win.Misc.UltraButton ultraButton1;
        private Infragistics.Win.Misc.UltraButton ultraButton2;
    }
}
