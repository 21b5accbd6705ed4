namespace Dralalio.UACommonUD.Felder.Controls
{
    partial class CtrlSkontoProzent
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblRestbetrag = new System.Windows.Forms.Label();
            this.ctrlUmsatz1 = new CtrlUmsatz();
            this.label = new System.Windows.Forms.Label();
            this.textBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblStaticRest = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBox)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblStaticRest);
            this.groupBox1.Controls.Add(this.lblRestbetrag);
            this.groupBox1.Controls.Add(this.ctrlUmsatz1);
            this.groupBox1.Controls.Add(this.label);
            this.groupBox1.Controls.Add(this.textBox);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(231, 61);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "groupBox1";
            // 
            // lblRestbetrag
            // 
            this.lblRestbetrag.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblRestbetrag.Location = new System.Drawing.Point(159, 37);
            this.lblRestbetrag.Name = "lblRestbetrag";
            this.lblRestbetrag.Size = new System.Drawing.Size(65, 14);
            this.lblRestbetrag.TabIndex = 8;
            // 
            // ctrlUmsatz1
            // 
            this.ctrlUmsatz1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ctrlUmsatz1.LabelText = "Skontobetrag";
            this.ctrlUmsatz1.Location = new System.Drawing.Point(49, 16);
            this.ctrlUmsatz1.MaximumSize = new System.Drawing.Size(300, 35);
            this.ctrlUmsatz1.MinimumSize = new System.Drawing.Size(66, 35);
            this.ctrlUmsatz1.Name = "ctrlUmsatz1";
            this.ctrlUmsatz1.Size = new System.Drawing.Size(101, 35);
            this.ctrlUmsatz1.TabIndex = 7;
            this.ctrlUmsatz1.Value = "";
            // 
            // label
            // 
            this.label.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label.Location = new System.Drawing.Point(3, 16);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(42, 12);
            this.label.TabIndex = 5;
            this.label.Text = "Skonto";
            // 
            // textBox
            // 
            this.textBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.textBox.AutoSize = false;
            this.textBox.Location = new System.Drawing.Point(6, 30);
            this.textBox.MaxLength = 255;
            this.textBox.MinimumSize = new System.Drawing.Size(35, 20);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(35, 21);
            this.textBox.TabIndex = 6;
            // 
            // lblStaticRest
            // 
            this.lblStaticRest.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblStaticRest.Location = new System.Drawing.Point(159, 16);
            this.lblStaticRest.Name = "lblStaticRest";
            this.lblStaticRest.Size = new System.Drawing.Size(61, 17);
            this.lblStaticRest.TabIndex = 9;
            this.lblStaticRest.Text = "Restbetrag";
            // 
            // CtrlSkontoProzent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.MaximumSize = new System.Drawing.Size(235, 66);
            this.MinimumSize = new System.Drawing.Size(235, 66);
            this.Name = "CtrlSkontoProzent";
            this.Size = new System.Drawing.Size(235, 66);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textBox)).EndInit();
            this.ResumeLayout(false);
        }

        public CtrlUmsatz ctrlUmsatz1;
        public System.Windows.Forms.Label label;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor textBox;
        public System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.Label lblRestbetrag;
        public System.Windows.Forms.Label lblStaticRest;
    }
}
