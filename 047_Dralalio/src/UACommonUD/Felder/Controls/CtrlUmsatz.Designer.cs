namespace Dralalio.UACommonUD.Felder.Controls
{
    partial class CtrlUmsatz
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
            Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton ceUmsatzFromEmbeddedCalculator1 = new Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton(15);
            this.label = new System.Windows.Forms.Label();
            this.edSH = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lSH = new System.Windows.Forms.Label();
            this.ceUmsatz = new CCalcEditor();
            ((System.ComponentModel.ISupportInitialize)(this.edSH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceUmsatz)).BeginInit();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label.Location = new System.Drawing.Point(0, 0);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(145, 13);
            this.label.TabIndex = 0;
            this.label.Text = "label";
            // 
            // edSH
            // 
            this.edSH.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.edSH.AutoSize = false;
            this.edSH.Location = new System.Drawing.Point(149, 14);
            this.edSH.Name = "edSH";
            this.edSH.NullText = "H";
            this.edSH.Size = new System.Drawing.Size(23, 21);
            this.edSH.TabIndex = 2;
            this.edSH.TabStop = false;
            // 
            // lSH
            // 
            this.lSH.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lSH.Location = new System.Drawing.Point(147, 0);
            this.lSH.Name = "lSH";
            this.lSH.Size = new System.Drawing.Size(27, 13);
            this.lSH.TabIndex = 3;
            this.lSH.Text = "S/H";
            // 
            // ceUmsatz
            // 
            this.ceUmsatz.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ceUmsatz.AutoSize = false;
            ceUmsatzFromEmbeddedCalculator1.Key = ".";
            ceUmsatzFromEmbeddedCalculator1.KeyCodeAlternateValue = ((short)(190));
            ceUmsatzFromEmbeddedCalculator1.KeyCodeValue = ((short)(110));
            ceUmsatzFromEmbeddedCalculator1.Text = ",";
            this.ceUmsatz.Buttons.AddRange(new Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton[] {
            ceUmsatzFromEmbeddedCalculator1});
            this.ceUmsatz.Location = new System.Drawing.Point(0, 14);
            this.ceUmsatz.Name = "ceUmsatz";
            this.ceUmsatz.Size = new System.Drawing.Size(145, 21);
            this.ceUmsatz.TabIndex = 1;
            // 
            // CtrlUmsatz
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lSH);
            this.Controls.Add(this.edSH);
            this.Controls.Add(this.label);
            this.Controls.Add(this.ceUmsatz);
            this.MaximumSize = new System.Drawing.Size(300, 35);
            this.MinimumSize = new System.Drawing.Size(66, 35);
            this.Name = "CtrlUmsatz";
            this.Size = new System.Drawing.Size(173, 35);
            ((System.ComponentModel.ISupportInitialize)(this.edSH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceUmsatz)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Label label;
        public CCalcEditor ceUmsatz;
        public System.Windows.Forms.Label lSH;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor edSH;

    }
}
