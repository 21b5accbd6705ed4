namespace Dralalio.UACommonDlg
{
    partial class DlgSpecialPathBuilder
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
            this.btnMandNr = new System.Windows.Forms.Button();
            this.btnCurrentDate = new System.Windows.Forms.Button();
            this.btnMandantname = new System.Windows.Forms.Button();
            this.btnWinUserDir = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnBenutzername = new System.Windows.Forms.Button();
            this.btnUserKuerzel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.lblResultPath = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtExpression = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            this.btnMandNr.Location = new System.Drawing.Point(13, 26);
            this.btnMandNr.Name = "btnMandNr";
            this.btnMandNr.Size = new System.Drawing.Size(138, 23);
            this.btnMandNr.TabIndex = 1;
            this.btnMandNr.Text = "Mandantennummer";
            this.btnMandNr.UseVisualStyleBackColor = true;
            this.btnMandNr.Click += new System.EventHandler(this.btnMandNr_Click);
            this.btnCurrentDate.Location = new System.Drawing.Point(157, 26);
            this.btnCurrentDate.Name = "btnCurrentDate";
            this.btnCurrentDate.Size = new System.Drawing.Size(138, 23);
            this.btnCurrentDate.TabIndex = 2;
            this.btnCurrentDate.Text = "Aktuelles Datum";
            this.btnCurrentDate.UseVisualStyleBackColor = true;
            this.btnCurrentDate.Click += new System.EventHandler(this.btnCurrentDate_Click);
            this.btnMandantname.Location = new System.Drawing.Point(301, 26);
            this.btnMandantname.Name = "btnMandantname";
            this.btnMandantname.Size = new System.Drawing.Size(138, 23);
            this.btnMandantname.TabIndex = 3;
            this.btnMandantname.Text = "Mandantname";
            this.btnMandantname.UseVisualStyleBackColor = true;
            this.btnMandantname.Click += new System.EventHandler(this.btnMandantname_Click);
            this.btnWinUserDir.Location = new System.Drawing.Point(157, 55);
            this.btnWinUserDir.Name = "btnWinUserDir";
            this.btnWinUserDir.Size = new System.Drawing.Size(138, 23);
            this.btnWinUserDir.TabIndex = 4;
            this.btnWinUserDir.Text = "Windows Benutzer Pfad";
            this.btnWinUserDir.UseVisualStyleBackColor = true;
            this.btnWinUserDir.Click += new System.EventHandler(this.btnWinUserDir_Click);
            this.btnBrowse.Location = new System.Drawing.Point(434, 119);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(32, 22);
            this.btnBrowse.TabIndex = 5;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            this.btnBenutzername.Location = new System.Drawing.Point(13, 55);
            this.btnBenutzername.Name = "btnBenutzername";
            this.btnBenutzername.Size = new System.Drawing.Size(138, 23);
            this.btnBenutzername.TabIndex = 6;
            this.btnBenutzername.Text = "Benutzername";
            this.btnBenutzername.UseVisualStyleBackColor = true;
            this.btnBenutzername.Click += new System.EventHandler(this.btnBenutzername_Click);
            this.btnUserKuerzel.Location = new System.Drawing.Point(301, 55);
            this.btnUserKuerzel.Name = "btnUserKuerzel";
            this.btnUserKuerzel.Size = new System.Drawing.Size(138, 23);
            this.btnUserKuerzel.TabIndex = 7;
            this.btnUserKuerzel.Text = "Benutzerkürzel";
            this.btnUserKuerzel.UseVisualStyleBackColor = true;
            this.btnUserKuerzel.Click += new System.EventHandler(this.btnUserKuerzel_Click);
            this.groupBox1.Controls.Add(this.btnMandNr);
            this.groupBox1.Controls.Add(this.btnUserKuerzel);
            this.groupBox1.Controls.Add(this.btnCurrentDate);
            this.groupBox1.Controls.Add(this.btnBenutzername);
            this.groupBox1.Controls.Add(this.btnMandantname);
            this.groupBox1.Controls.Add(this.btnWinUserDir);
            this.groupBox1.Location = new System.Drawing.Point(13, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(453, 92);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Ausdruck einfügen";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnCancel.Location = new System.Drawing.Point(144, 235);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(88, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "OK";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAbbrechen.Location = new System.Drawing.Point(264, 235);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(88, 23);
            this.btnAbbrechen.TabIndex = 9;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            this.lblResultPath.Location = new System.Drawing.Point(7, 23);
            this.lblResultPath.Name = "lblResultPath";
            this.lblResultPath.Size = new System.Drawing.Size(440, 38);
            this.lblResultPath.TabIndex = 11;
            this.groupBox2.Controls.Add(this.lblResultPath);
            this.groupBox2.Location = new System.Drawing.Point(13, 151);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(453, 69);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Vorschau des resultierenden Pfades (Beispieldaten)";
            this.txtExpression.Location = new System.Drawing.Point(26, 120);
            this.txtExpression.Name = "txtExpression";
            this.txtExpression.Size = new System.Drawing.Size(405, 20);
            this.txtExpression.TabIndex = 13;
            this.txtExpression.TextChanged += new System.EventHandler(this.txtExpression_TextChanged);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(496, 269);
            this.Controls.Add(this.txtExpression);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnAbbrechen);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnBrowse);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "DlgSpecialPathBuilder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DlgSpecialPathBuilder";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button btnMandNr;
        private System.Windows.Forms.Button btnCurrentDate;
        private System.Windows.Forms.Button btnMandantname;
        private System.Windows.Forms.Button btnWinUserDir;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button btnBenutzername;
        private System.Windows.Forms.Button btnUserKuerzel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnAbbrechen;
        private System.Windows.Forms.Label lblResultPath;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtExpression;
    }
}
