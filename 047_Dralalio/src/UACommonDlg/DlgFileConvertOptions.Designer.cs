namespace Dralalio.UACommonDlg
{
    partial class DlgFileConvertOptions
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
            this.DlgFileConvertOptions_Fill_Panel = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txt_TIF2PDF = new System.Windows.Forms.TextBox();
            this.lblTIF2PDFMin = new System.Windows.Forms.Label();
            this.lblTimeoutTIF2PDF = new System.Windows.Forms.Label();
            this.rbToPDF_Version_2 = new System.Windows.Forms.RadioButton();
            this.rbToPDF_Version_1 = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txt_PDF2TIF = new System.Windows.Forms.TextBox();
            this.lblPDF2TIFMin = new System.Windows.Forms.Label();
            this.lblTimeoutPDF2TIF = new System.Windows.Forms.Label();
            this.rbFromPDFMultitiff_Version_2 = new System.Windows.Forms.RadioButton();
            this.rbFromPDFMultitiff_Version_1 = new System.Windows.Forms.RadioButton();
            this.DlgFileConvertOptions_Fill_Panel.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // DlgFileConvertOptions_Fill_Panel
            // 
            this.DlgFileConvertOptions_Fill_Panel.Controls.Add(this.btnOK);
            this.DlgFileConvertOptions_Fill_Panel.Controls.Add(this.btnCancel);
            this.DlgFileConvertOptions_Fill_Panel.Controls.Add(this.groupBox2);
            this.DlgFileConvertOptions_Fill_Panel.Controls.Add(this.groupBox1);
            this.DlgFileConvertOptions_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgFileConvertOptions_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgFileConvertOptions_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.DlgFileConvertOptions_Fill_Panel.Name = "DlgFileConvertOptions_Fill_Panel";
            this.DlgFileConvertOptions_Fill_Panel.Size = new System.Drawing.Size(289, 276);
            this.DlgFileConvertOptions_Fill_Panel.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(66, 241);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(147, 241);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txt_TIF2PDF);
            this.groupBox2.Controls.Add(this.lblTIF2PDFMin);
            this.groupBox2.Controls.Add(this.lblTimeoutTIF2PDF);
            this.groupBox2.Controls.Add(this.rbToPDF_Version_2);
            this.groupBox2.Controls.Add(this.rbToPDF_Version_1);
            this.groupBox2.Location = new System.Drawing.Point(9, 133);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(269, 100);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Dateikonvertierung von TIF  nach PDF";
            // 
            // txt_TIF2PDF
            // 
            this.txt_TIF2PDF.Location = new System.Drawing.Point(112, 67);
            this.txt_TIF2PDF.Name = "txt_TIF2PDF";
            this.txt_TIF2PDF.Size = new System.Drawing.Size(79, 20);
            this.txt_TIF2PDF.TabIndex = 9;
            // 
            // lblTIF2PDFMin
            // 
            this.lblTIF2PDFMin.AutoSize = true;
            this.lblTIF2PDFMin.Location = new System.Drawing.Point(197, 70);
            this.lblTIF2PDFMin.Name = "lblTIF2PDFMin";
            this.lblTIF2PDFMin.Size = new System.Drawing.Size(58, 13);
            this.lblTIF2PDFMin.TabIndex = 8;
            this.lblTIF2PDFMin.Text = "Sek./Seite";
            // 
            // lblTimeoutTIF2PDF
            // 
            this.lblTimeoutTIF2PDF.AutoSize = true;
            this.lblTimeoutTIF2PDF.Location = new System.Drawing.Point(55, 70);
            this.lblTimeoutTIF2PDF.Name = "lblTimeoutTIF2PDF";
            this.lblTimeoutTIF2PDF.Size = new System.Drawing.Size(51, 13);
            this.lblTimeoutTIF2PDF.TabIndex = 8;
            this.lblTimeoutTIF2PDF.Text = "Timeout :";
            // 
            // rbToPDF_Version_2
            // 
            this.rbToPDF_Version_2.AutoSize = true;
            this.rbToPDF_Version_2.Location = new System.Drawing.Point(20, 49);
            this.rbToPDF_Version_2.Name = "rbToPDF_Version_2";
            this.rbToPDF_Version_2.Size = new System.Drawing.Size(69, 17);
            this.rbToPDF_Version_2.TabIndex = 3;
            this.rbToPDF_Version_2.TabStop = true;
            this.rbToPDF_Version_2.Text = "Version 2";
            this.rbToPDF_Version_2.UseVisualStyleBackColor = true;
            this.rbToPDF_Version_2.CheckedChanged += new System.EventHandler(this.rbToPDF_Version_2_CheckedChanged);
            // 
            // rbToPDF_Version_1
            // 
            this.rbToPDF_Version_1.AutoSize = true;
            this.rbToPDF_Version_1.Location = new System.Drawing.Point(20, 26);
            this.rbToPDF_Version_1.Name = "rbToPDF_Version_1";
            this.rbToPDF_Version_1.Size = new System.Drawing.Size(69, 17);
            this.rbToPDF_Version_1.TabIndex = 2;
            this.rbToPDF_Version_1.TabStop = true;
            this.rbToPDF_Version_1.Text = "Version 1";
            this.rbToPDF_Version_1.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txt_PDF2TIF);
            this.groupBox1.Controls.Add(this.lblPDF2TIFMin);
            this.groupBox1.Controls.Add(this.lblTimeoutPDF2TIF);
            this.groupBox1.Controls.Add(this.rbFromPDFMultitiff_Version_2);
            this.groupBox1.Controls.Add(this.rbFromPDFMultitiff_Version_1);
            this.groupBox1.Location = new System.Drawing.Point(9, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(269, 102);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Dateikonvertierung von PDF/Multitiff nach TIF";
            // 
            // txt_PDF2TIF
            // 
            this.txt_PDF2TIF.Location = new System.Drawing.Point(112, 65);
            this.txt_PDF2TIF.Name = "txt_PDF2TIF";
            this.txt_PDF2TIF.Size = new System.Drawing.Size(79, 20);
            this.txt_PDF2TIF.TabIndex = 8;
            // 
            // lblPDF2TIFMin
            // 
            this.lblPDF2TIFMin.AutoSize = true;
            this.lblPDF2TIFMin.Location = new System.Drawing.Point(197, 68);
            this.lblPDF2TIFMin.Name = "lblPDF2TIFMin";
            this.lblPDF2TIFMin.Size = new System.Drawing.Size(27, 13);
            this.lblPDF2TIFMin.TabIndex = 7;
            this.lblPDF2TIFMin.Text = "Min.";
            // 
            // lblTimeoutPDF2TIF
            // 
            this.lblTimeoutPDF2TIF.AutoSize = true;
            this.lblTimeoutPDF2TIF.Location = new System.Drawing.Point(55, 68);
            this.lblTimeoutPDF2TIF.Name = "lblTimeoutPDF2TIF";
            this.lblTimeoutPDF2TIF.Size = new System.Drawing.Size(51, 13);
            this.lblTimeoutPDF2TIF.TabIndex = 6;
            this.lblTimeoutPDF2TIF.Text = "Timeout :";
            // 
            // rbFromPDFMultitiff_Version_2
            // 
            this.rbFromPDFMultitiff_Version_2.AutoSize = true;
            this.rbFromPDFMultitiff_Version_2.Location = new System.Drawing.Point(20, 48);
            this.rbFromPDFMultitiff_Version_2.Name = "rbFromPDFMultitiff_Version_2";
            this.rbFromPDFMultitiff_Version_2.Size = new System.Drawing.Size(69, 17);
            this.rbFromPDFMultitiff_Version_2.TabIndex = 1;
            this.rbFromPDFMultitiff_Version_2.TabStop = true;
            this.rbFromPDFMultitiff_Version_2.Text = "Version 2";
            this.rbFromPDFMultitiff_Version_2.UseVisualStyleBackColor = true;
            this.rbFromPDFMultitiff_Version_2.CheckedChanged += new System.EventHandler(this.rbFromPDFMultitiff_Version_2_CheckedChanged);
            // 
            // rbFromPDFMultitiff_Version_1
            // 
            this.rbFromPDFMultitiff_Version_1.AutoSize = true;
            this.rbFromPDFMultitiff_Version_1.Location = new System.Drawing.Point(20, 25);
            this.rbFromPDFMultitiff_Version_1.Name = "rbFromPDFMultitiff_Version_1";
            this.rbFromPDFMultitiff_Version_1.Size = new System.Drawing.Size(69, 17);
            this.rbFromPDFMultitiff_Version_1.TabIndex = 0;
            this.rbFromPDFMultitiff_Version_1.TabStop = true;
            this.rbFromPDFMultitiff_Version_1.Text = "Version 1";
            this.rbFromPDFMultitiff_Version_1.UseVisualStyleBackColor = true;
            // 
            // DlgFileConvertOptions
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(289, 276);
            this.Controls.Add(this.DlgFileConvertOptions_Fill_Panel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgFileConvertOptions";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dateikonvertierungs-Einstellungen";
            this.DlgFileConvertOptions_Fill_Panel.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel DlgFileConvertOptions_Fill_Panel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rbToPDF_Version_2;
        private System.Windows.Forms.RadioButton rbToPDF_Version_1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbFromPDFMultitiff_Version_2;
        private System.Windows.Forms.RadioButton rbFromPDFMultitiff_Version_1;
        private System.Windows.Forms.Label lblTimeoutPDF2TIF;
        private System.Windows.Forms.Label lblTimeoutTIF2PDF;
        private System.Windows.Forms.Label lblTIF2PDFMin;
        private System.Windows.Forms.TextBox txt_TIF2PDF;
        private System.Windows.Forms.TextBox txt_PDF2TIF;
        private System.Windows.Forms.Label lblPDF2TIFMin;
    }
}
