namespace UAMaskSearch
    {
    partial class CSearchMaskFloatNumCtrl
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.edFloatNumVon = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edFloatNumBis = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lvon = new System.Windows.Forms.Label();
            this.lFieldName = new System.Windows.Forms.Label();
            this.lBis = new System.Windows.Forms.Label();
            this.btnClearVon = new System.Windows.Forms.Button();
            this.btnClearBis = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edFloatNumVon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFloatNumBis)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 8;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.Controls.Add(this.edFloatNumVon, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.edFloatNumBis, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.lvon, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lFieldName, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lBis, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnClearVon, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnClearBis, 7, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(312, 48);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // edFloatNumVon
            // 
            this.edFloatNumVon.AutoSize = false;
            this.tableLayoutPanel1.SetColumnSpan(this.edFloatNumVon, 3);
            this.edFloatNumVon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edFloatNumVon.Location = new System.Drawing.Point(0, 26);
            this.edFloatNumVon.Margin = new System.Windows.Forms.Padding(0, 3, 2, 3);
            this.edFloatNumVon.Name = "edFloatNumVon";
            this.edFloatNumVon.Size = new System.Drawing.Size(130, 21);
            this.edFloatNumVon.TabIndex = 4;
            this.edFloatNumVon.Tag = "Datum";
            this.edFloatNumVon.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edFloatNumVon_KeyDown);
            this.edFloatNumVon.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edFloatNumVon_KeyPress);
            this.edFloatNumVon.Leave += new System.EventHandler(this.edFloatNumVon_Leave);
            // 
            // edFloatNumBis
            // 
            this.edFloatNumBis.AutoSize = false;
            this.tableLayoutPanel1.SetColumnSpan(this.edFloatNumBis, 3);
            this.edFloatNumBis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edFloatNumBis.Location = new System.Drawing.Point(160, 26);
            this.edFloatNumBis.Margin = new System.Windows.Forms.Padding(4, 3, 2, 3);
            this.edFloatNumBis.Name = "edFloatNumBis";
            this.edFloatNumBis.Size = new System.Drawing.Size(126, 21);
            this.edFloatNumBis.TabIndex = 6;
            this.edFloatNumBis.Tag = "Datum";
            this.edFloatNumBis.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edFloatNumBis_KeyDown);
            this.edFloatNumBis.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edFloatNumBis_KeyPress);
            this.edFloatNumBis.Leave += new System.EventHandler(this.edFloatNumBis_Leave);
            // 
            // lvon
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.lvon, 2);
            this.lvon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvon.Location = new System.Drawing.Point(3, 3);
            this.lvon.Margin = new System.Windows.Forms.Padding(3);
            this.lvon.Name = "lvon";
            this.lvon.Padding = new System.Windows.Forms.Padding(2, 3, 0, 0);
            this.lvon.Size = new System.Drawing.Size(70, 18);
            this.lvon.TabIndex = 1;
            this.lvon.Text = "von";
            this.lvon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lFieldName
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.lFieldName, 4);
            this.lFieldName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lFieldName.Location = new System.Drawing.Point(79, 3);
            this.lFieldName.Margin = new System.Windows.Forms.Padding(3);
            this.lFieldName.Name = "lFieldName";
            this.lFieldName.Padding = new System.Windows.Forms.Padding(2, 3, 0, 0);
            this.lFieldName.Size = new System.Drawing.Size(150, 18);
            this.lFieldName.TabIndex = 2;
            this.lFieldName.Text = "label1";
            this.lFieldName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lFieldName.UseMnemonic = false;
            // 
            // lBis
            // 
            this.lBis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lBis.Location = new System.Drawing.Point(235, 3);
            this.lBis.Margin = new System.Windows.Forms.Padding(3);
            this.lBis.Name = "lBis";
            this.lBis.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lBis.Size = new System.Drawing.Size(50, 18);
            this.lBis.TabIndex = 3;
            this.lBis.Text = "bis";
            this.lBis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnClearVon
            // 
            this.btnClearVon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnClearVon.Image = global::UAMaskSearch.Properties.Resources.Delete16x32bit;
            this.btnClearVon.Location = new System.Drawing.Point(132, 26);
            this.btnClearVon.Margin = new System.Windows.Forms.Padding(0, 2, 1, 2);
            this.btnClearVon.Name = "btnClearVon";
            this.btnClearVon.Size = new System.Drawing.Size(22, 20);
            this.btnClearVon.TabIndex = 5;
            this.btnClearVon.UseVisualStyleBackColor = true;
            this.btnClearVon.Click += new System.EventHandler(this.btnClearVon_Click);
            // 
            // btnClearBis
            // 
            this.btnClearBis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnClearBis.Image = global::UAMaskSearch.Properties.Resources.Delete16x32bit;
            this.btnClearBis.Location = new System.Drawing.Point(288, 26);
            this.btnClearBis.Margin = new System.Windows.Forms.Padding(0, 2, 1, 2);
            this.btnClearBis.Name = "btnClearBis";
            this.btnClearBis.Size = new System.Drawing.Size(22, 20);
            this.btnClearBis.TabIndex = 7;
            this.btnClearBis.UseVisualStyleBackColor = true;
            this.btnClearBis.Click += new System.EventHandler(this.btnClearBis_Click);
            // 
            // CSearchMaskFloatNumCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CSearchMaskFloatNumCtrl";
            this.Size = new System.Drawing.Size(312, 48);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edFloatNumVon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFloatNumBis)).EndInit();
            this.ResumeLayout(false);

            }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lvon;
        private System.Windows.Forms.Label lFieldName;
        private System.Windows.Forms.Label lBis;
        private System.Windows.Forms.Button btnClearVon;
        private System.Windows.Forms.Button btnClearBis;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edFloatNumVon;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edFloatNumBis;
        }
    }
