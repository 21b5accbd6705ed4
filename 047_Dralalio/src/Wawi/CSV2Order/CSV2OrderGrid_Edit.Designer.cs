namespace Dralalio.Wawi.CSV2Order
{
    partial class CSV2OrderGrid_Edit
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
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton1 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton2 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.txtBESTELLER = new System.Windows.Forms.TextBox();
            this.lblBESTELLER = new System.Windows.Forms.Label();
            this.lblBESTELL_DATUM = new System.Windows.Forms.Label();
            this.txtEXT_ART_BEZ = new System.Windows.Forms.TextBox();
            this.lblEXT_ART_BEZ = new System.Windows.Forms.Label();
            this.txtEXT_ART_NR = new System.Windows.Forms.TextBox();
            this.lblEXT_ART_NR = new System.Windows.Forms.Label();
            this.txtPZN = new System.Windows.Forms.TextBox();
            this.lblPZN = new System.Windows.Forms.Label();
            this.txtEAN = new System.Windows.Forms.TextBox();
            this.lblEAN = new System.Windows.Forms.Label();
            this.txtNETTO_PREIS = new System.Windows.Forms.TextBox();
            this.lblNETTO = new System.Windows.Forms.Label();
            this.lblMWST = new System.Windows.Forms.Label();
            this.txtBRUTTO = new System.Windows.Forms.TextBox();
            this.lblBRUTTO = new System.Windows.Forms.Label();
            this.txtMengeArt = new System.Windows.Forms.TextBox();
            this.lblMengeArt = new System.Windows.Forms.Label();
            this.txtMenge = new System.Windows.Forms.TextBox();
            this.lblMenge = new System.Windows.Forms.Label();
            this.txtNameInt = new System.Windows.Forms.TextBox();
            this.lblNameInt = new System.Windows.Forms.Label();
            this.txtNumberInt = new System.Windows.Forms.TextBox();
            this.lblNumberInt = new System.Windows.Forms.Label();
            this.txtIntLief = new System.Windows.Forms.TextBox();
            this.lblIntLief = new System.Windows.Forms.Label();
            this.txtExtLief = new System.Windows.Forms.TextBox();
            this.lblExtLief = new System.Windows.Forms.Label();
            this.uccSelectDate = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.cbbMWST = new System.Windows.Forms.ComboBox();
            this.uccWeDate = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.lblWeDate = new System.Windows.Forms.Label();
            this.txtGKonto = new System.Windows.Forms.TextBox();
            this.lblGKonto = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.uccSelectDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uccWeDate)).BeginInit();
            this.SuspendLayout();
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(127, 380);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(100, 23);
            this.btnReset.TabIndex = 33;
            this.btnReset.Text = "Abbrechen";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.BtnReset_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(15, 380);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(100, 23);
            this.btnAccept.TabIndex = 32;
            this.btnAccept.Text = "Übernehmen";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.BtnAccept_Click);
            // 
            // txtBESTELLER
            // 
            this.txtBESTELLER.Location = new System.Drawing.Point(127, 184);
            this.txtBESTELLER.Name = "txtBESTELLER";
            this.txtBESTELLER.Size = new System.Drawing.Size(100, 20);
            this.txtBESTELLER.TabIndex = 19;
            // 
            // lblBESTELLER
            // 
            this.lblBESTELLER.AutoSize = true;
            this.lblBESTELLER.Location = new System.Drawing.Point(124, 169);
            this.lblBESTELLER.Name = "lblBESTELLER";
            this.lblBESTELLER.Size = new System.Drawing.Size(50, 13);
            this.lblBESTELLER.TabIndex = 18;
            this.lblBESTELLER.Text = "Besteller:";
            // 
            // lblBESTELL_DATUM
            // 
            this.lblBESTELL_DATUM.AutoSize = true;
            this.lblBESTELL_DATUM.Location = new System.Drawing.Point(12, 209);
            this.lblBESTELL_DATUM.Name = "lblBESTELL_DATUM";
            this.lblBESTELL_DATUM.Size = new System.Drawing.Size(70, 13);
            this.lblBESTELL_DATUM.TabIndex = 20;
            this.lblBESTELL_DATUM.Text = "Bestelldatum:";
            // 
            // txtEXT_ART_BEZ
            // 
            this.txtEXT_ART_BEZ.Location = new System.Drawing.Point(127, 264);
            this.txtEXT_ART_BEZ.Name = "txtEXT_ART_BEZ";
            this.txtEXT_ART_BEZ.Size = new System.Drawing.Size(100, 20);
            this.txtEXT_ART_BEZ.TabIndex = 27;
            // 
            // lblEXT_ART_BEZ
            // 
            this.lblEXT_ART_BEZ.AutoSize = true;
            this.lblEXT_ART_BEZ.Location = new System.Drawing.Point(124, 249);
            this.lblEXT_ART_BEZ.Name = "lblEXT_ART_BEZ";
            this.lblEXT_ART_BEZ.Size = new System.Drawing.Size(88, 13);
            this.lblEXT_ART_BEZ.TabIndex = 26;
            this.lblEXT_ART_BEZ.Text = "externe Art.-Bez.:";
            // 
            // txtEXT_ART_NR
            // 
            this.txtEXT_ART_NR.Location = new System.Drawing.Point(15, 264);
            this.txtEXT_ART_NR.Name = "txtEXT_ART_NR";
            this.txtEXT_ART_NR.Size = new System.Drawing.Size(100, 20);
            this.txtEXT_ART_NR.TabIndex = 25;
            // 
            // lblEXT_ART_NR
            // 
            this.lblEXT_ART_NR.AutoSize = true;
            this.lblEXT_ART_NR.Location = new System.Drawing.Point(12, 249);
            this.lblEXT_ART_NR.Name = "lblEXT_ART_NR";
            this.lblEXT_ART_NR.Size = new System.Drawing.Size(81, 13);
            this.lblEXT_ART_NR.TabIndex = 24;
            this.lblEXT_ART_NR.Text = "externe Art.-Nr.:";
            // 
            // txtPZN
            // 
            this.txtPZN.Location = new System.Drawing.Point(15, 64);
            this.txtPZN.Name = "txtPZN";
            this.txtPZN.Size = new System.Drawing.Size(100, 20);
            this.txtPZN.TabIndex = 5;
            // 
            // lblPZN
            // 
            this.lblPZN.AutoSize = true;
            this.lblPZN.Location = new System.Drawing.Point(12, 50);
            this.lblPZN.Name = "lblPZN";
            this.lblPZN.Size = new System.Drawing.Size(32, 13);
            this.lblPZN.TabIndex = 4;
            this.lblPZN.Text = "PZN:";
            // 
            // txtEAN
            // 
            this.txtEAN.Location = new System.Drawing.Point(127, 64);
            this.txtEAN.Name = "txtEAN";
            this.txtEAN.Size = new System.Drawing.Size(100, 20);
            this.txtEAN.TabIndex = 7;
            // 
            // lblEAN
            // 
            this.lblEAN.AutoSize = true;
            this.lblEAN.Location = new System.Drawing.Point(124, 50);
            this.lblEAN.Name = "lblEAN";
            this.lblEAN.Size = new System.Drawing.Size(32, 13);
            this.lblEAN.TabIndex = 6;
            this.lblEAN.Text = "EAN:";
            // 
            // txtNETTO_PREIS
            // 
            this.txtNETTO_PREIS.Location = new System.Drawing.Point(15, 184);
            this.txtNETTO_PREIS.Name = "txtNETTO_PREIS";
            this.txtNETTO_PREIS.Size = new System.Drawing.Size(100, 20);
            this.txtNETTO_PREIS.TabIndex = 17;
            // 
            // lblNETTO
            // 
            this.lblNETTO.AutoSize = true;
            this.lblNETTO.Location = new System.Drawing.Point(12, 169);
            this.lblNETTO.Name = "lblNETTO";
            this.lblNETTO.Size = new System.Drawing.Size(68, 13);
            this.lblNETTO.TabIndex = 16;
            this.lblNETTO.Text = "Preis (Netto):";
            // 
            // lblMWST
            // 
            this.lblMWST.AutoSize = true;
            this.lblMWST.Location = new System.Drawing.Point(124, 129);
            this.lblMWST.Name = "lblMWST";
            this.lblMWST.Size = new System.Drawing.Size(68, 13);
            this.lblMWST.TabIndex = 14;
            this.lblMWST.Text = "MWST-Satz:";
            // 
            // txtBRUTTO
            // 
            this.txtBRUTTO.Location = new System.Drawing.Point(15, 144);
            this.txtBRUTTO.Name = "txtBRUTTO";
            this.txtBRUTTO.Size = new System.Drawing.Size(100, 20);
            this.txtBRUTTO.TabIndex = 13;
            // 
            // lblBRUTTO
            // 
            this.lblBRUTTO.AutoSize = true;
            this.lblBRUTTO.Location = new System.Drawing.Point(12, 129);
            this.lblBRUTTO.Name = "lblBRUTTO";
            this.lblBRUTTO.Size = new System.Drawing.Size(70, 13);
            this.lblBRUTTO.TabIndex = 12;
            this.lblBRUTTO.Text = "Preis (Brutto):";
            // 
            // txtMengeArt
            // 
            this.txtMengeArt.Location = new System.Drawing.Point(127, 104);
            this.txtMengeArt.Name = "txtMengeArt";
            this.txtMengeArt.Size = new System.Drawing.Size(100, 20);
            this.txtMengeArt.TabIndex = 11;
            // 
            // lblMengeArt
            // 
            this.lblMengeArt.AutoSize = true;
            this.lblMengeArt.Location = new System.Drawing.Point(124, 89);
            this.lblMengeArt.Name = "lblMengeArt";
            this.lblMengeArt.Size = new System.Drawing.Size(42, 13);
            this.lblMengeArt.TabIndex = 10;
            this.lblMengeArt.Text = "Einheit:";
            // 
            // txtMenge
            // 
            this.txtMenge.Location = new System.Drawing.Point(15, 104);
            this.txtMenge.Name = "txtMenge";
            this.txtMenge.Size = new System.Drawing.Size(100, 20);
            this.txtMenge.TabIndex = 9;
            // 
            // lblMenge
            // 
            this.lblMenge.AutoSize = true;
            this.lblMenge.Location = new System.Drawing.Point(12, 89);
            this.lblMenge.Name = "lblMenge";
            this.lblMenge.Size = new System.Drawing.Size(43, 13);
            this.lblMenge.TabIndex = 8;
            this.lblMenge.Text = "Menge:";
            // 
            // txtNameInt
            // 
            this.txtNameInt.Location = new System.Drawing.Point(127, 25);
            this.txtNameInt.Name = "txtNameInt";
            this.txtNameInt.Size = new System.Drawing.Size(100, 20);
            this.txtNameInt.TabIndex = 3;
            // 
            // lblNameInt
            // 
            this.lblNameInt.AutoSize = true;
            this.lblNameInt.Location = new System.Drawing.Point(124, 9);
            this.lblNameInt.Name = "lblNameInt";
            this.lblNameInt.Size = new System.Drawing.Size(85, 13);
            this.lblNameInt.TabIndex = 2;
            this.lblNameInt.Text = "interne Art.-Bez.:";
            // 
            // txtNumberInt
            // 
            this.txtNumberInt.Location = new System.Drawing.Point(15, 25);
            this.txtNumberInt.Name = "txtNumberInt";
            this.txtNumberInt.Size = new System.Drawing.Size(100, 20);
            this.txtNumberInt.TabIndex = 1;
            // 
            // lblNumberInt
            // 
            this.lblNumberInt.AutoSize = true;
            this.lblNumberInt.Location = new System.Drawing.Point(12, 9);
            this.lblNumberInt.Name = "lblNumberInt";
            this.lblNumberInt.Size = new System.Drawing.Size(78, 13);
            this.lblNumberInt.TabIndex = 0;
            this.lblNumberInt.Text = "interne Art.-Nr.:";
            // 
            // txtIntLief
            // 
            this.txtIntLief.Location = new System.Drawing.Point(127, 306);
            this.txtIntLief.Name = "txtIntLief";
            this.txtIntLief.Size = new System.Drawing.Size(100, 20);
            this.txtIntLief.TabIndex = 31;
            // 
            // lblIntLief
            // 
            this.lblIntLief.AutoSize = true;
            this.lblIntLief.Location = new System.Drawing.Point(124, 291);
            this.lblIntLief.Name = "lblIntLief";
            this.lblIntLief.Size = new System.Drawing.Size(82, 13);
            this.lblIntLief.TabIndex = 30;
            this.lblIntLief.Text = "interne Lief.-Nr.:";
            // 
            // txtExtLief
            // 
            this.txtExtLief.Location = new System.Drawing.Point(15, 306);
            this.txtExtLief.Name = "txtExtLief";
            this.txtExtLief.Size = new System.Drawing.Size(100, 20);
            this.txtExtLief.TabIndex = 29;
            // 
            // lblExtLief
            // 
            this.lblExtLief.AutoSize = true;
            this.lblExtLief.Location = new System.Drawing.Point(12, 291);
            this.lblExtLief.Name = "lblExtLief";
            this.lblExtLief.Size = new System.Drawing.Size(85, 13);
            this.lblExtLief.TabIndex = 28;
            this.lblExtLief.Text = "externe Lief.-Nr.:";
            // 
            // uccSelectDate
            // 
            this.uccSelectDate.DateButtons.Add(dateButton1);
            this.uccSelectDate.Location = new System.Drawing.Point(15, 223);
            this.uccSelectDate.Name = "uccSelectDate";
            this.uccSelectDate.NonAutoSizeHeight = 21;
            this.uccSelectDate.Size = new System.Drawing.Size(100, 21);
            this.uccSelectDate.TabIndex = 21;
            // 
            // cbbMWST
            // 
            this.cbbMWST.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbMWST.FormattingEnabled = true;
            this.cbbMWST.Items.AddRange(new object[] {
            "0,0",
            "7,0",
            "10,7",
            "16,0",
            "19,0",
            "30,0"});
            this.cbbMWST.Location = new System.Drawing.Point(127, 143);
            this.cbbMWST.Name = "cbbMWST";
            this.cbbMWST.Size = new System.Drawing.Size(100, 21);
            this.cbbMWST.TabIndex = 15;
            // 
            // uccWeDate
            // 
            this.uccWeDate.DateButtons.Add(dateButton2);
            this.uccWeDate.Location = new System.Drawing.Point(127, 223);
            this.uccWeDate.Name = "uccWeDate";
            this.uccWeDate.NonAutoSizeHeight = 21;
            this.uccWeDate.Size = new System.Drawing.Size(100, 21);
            this.uccWeDate.TabIndex = 23;
            // 
            // lblWeDate
            // 
            this.lblWeDate.AutoSize = true;
            this.lblWeDate.Location = new System.Drawing.Point(124, 209);
            this.lblWeDate.Name = "lblWeDate";
            this.lblWeDate.Size = new System.Drawing.Size(114, 13);
            this.lblWeDate.TabIndex = 22;
            this.lblWeDate.Text = "Wareneingangsdatum:";
            // 
            // txtGKonto
            // 
            this.txtGKonto.Location = new System.Drawing.Point(15, 347);
            this.txtGKonto.Name = "txtGKonto";
            this.txtGKonto.Size = new System.Drawing.Size(100, 20);
            this.txtGKonto.TabIndex = 35;
            // 
            // lblGKonto
            // 
            this.lblGKonto.AutoSize = true;
            this.lblGKonto.Location = new System.Drawing.Point(12, 332);
            this.lblGKonto.Name = "lblGKonto";
            this.lblGKonto.Size = new System.Drawing.Size(90, 13);
            this.lblGKonto.TabIndex = 34;
            this.lblGKonto.Text = "Kontenvorschlag:";
            // 
            // CSV2OrderGrid_Edit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(243, 415);
            this.Controls.Add(this.txtGKonto);
            this.Controls.Add(this.lblGKonto);
            this.Controls.Add(this.uccWeDate);
            this.Controls.Add(this.lblWeDate);
            this.Controls.Add(this.cbbMWST);
            this.Controls.Add(this.uccSelectDate);
            this.Controls.Add(this.txtIntLief);
            this.Controls.Add(this.lblIntLief);
            this.Controls.Add(this.txtExtLief);
            this.Controls.Add(this.lblExtLief);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.txtBESTELLER);
            this.Controls.Add(this.lblBESTELLER);
            this.Controls.Add(this.lblBESTELL_DATUM);
            this.Controls.Add(this.txtEXT_ART_BEZ);
            this.Controls.Add(this.lblEXT_ART_BEZ);
            this.Controls.Add(this.txtEXT_ART_NR);
            this.Controls.Add(this.lblEXT_ART_NR);
            this.Controls.Add(this.txtPZN);
            this.Controls.Add(this.lblPZN);
            this.Controls.Add(this.txtEAN);
            this.Controls.Add(this.lblEAN);
            this.Controls.Add(this.txtNETTO_PREIS);
            this.Controls.Add(this.lblNETTO);
            this.Controls.Add(this.lblMWST);
            this.Controls.Add(this.txtBRUTTO);
            this.Controls.Add(this.lblBRUTTO);
            this.Controls.Add(this.txtMengeArt);
            this.Controls.Add(this.lblMengeArt);
            this.Controls.Add(this.txtMenge);
            this.Controls.Add(this.lblMenge);
            this.Controls.Add(this.txtNameInt);
            this.Controls.Add(this.lblNameInt);
            this.Controls.Add(this.txtNumberInt);
            this.Controls.Add(this.lblNumberInt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CSV2OrderGrid_Edit";
            this.Text = "Datensatz ändern";
            ((System.ComponentModel.ISupportInitialize)(this.uccSelectDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uccWeDate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.TextBox txtBESTELLER;
        private System.Windows.Forms.Label lblBESTELLER;
        private System.Windows.Forms.Label lblBESTELL_DATUM;
        private System.Windows.Forms.TextBox txtEXT_ART_BEZ;
        private System.Windows.Forms.Label lblEXT_ART_BEZ;
        private System.Windows.Forms.TextBox txtEXT_ART_NR;
        private System.Windows.Forms.Label lblEXT_ART_NR;
        private System.Windows.Forms.TextBox txtPZN;
        private System.Windows.Forms.Label lblPZN;
        private System.Windows.Forms.TextBox txtEAN;
        private System.Windows.Forms.Label lblEAN;
        private System.Windows.Forms.TextBox txtNETTO_PREIS;
        private System.Windows.Forms.Label lblNETTO;
        private System.Windows.Forms.Label lblMWST;
        private System.Windows.Forms.TextBox txtBRUTTO;
        private System.Windows.Forms.Label lblBRUTTO;
        private System.Windows.Forms.TextBox txtMengeArt;
        private System.Windows.Forms.Label lblMengeArt;
        private System.Windows.Forms.TextBox txtMenge;
        private System.Windows.Forms.Label lblMenge;
        private System.Windows.Forms.TextBox txtNameInt;
        private System.Windows.Forms.Label lblNameInt;
        private System.Windows.Forms.TextBox txtNumberInt;
        private System.Windows.Forms.Label lblNumberInt;
        private System.Windows.Forms.TextBox txtIntLief;
        private System.Windows.Forms.Label lblIntLief;
        private System.Windows.Forms.TextBox txtExtLief;
        private System.Windows.Forms.Label lblExtLief;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo uccSelectDate;
        private System.Windows.Forms.ComboBox cbbMWST;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo uccWeDate;
        private System.Windows.Forms.Label lblWeDate;
        private System.Windows.Forms.TextBox txtGKonto;
        private System.Windows.Forms.Label lblGKonto;
    }
}
