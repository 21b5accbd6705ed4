namespace Dralalio.Wawi.CSV2Order
{
    partial class CSV2OrderGrid_Add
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSV2OrderGrid_Add));
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton2 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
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
            this.btnResetAdd = new System.Windows.Forms.Button();
            this.btnAcceptAdd = new System.Windows.Forms.Button();
            this.lblSelectProfil = new System.Windows.Forms.Label();
            this.cbbSelectProfil = new System.Windows.Forms.ComboBox();
            this.txtIntLief = new System.Windows.Forms.TextBox();
            this.lblIntLief = new System.Windows.Forms.Label();
            this.txtExtLief = new System.Windows.Forms.TextBox();
            this.lblExtLief = new System.Windows.Forms.Label();
            this.uccSelectDate = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.cbbMWST = new System.Windows.Forms.ComboBox();
            this.cbbSelectMand = new System.Windows.Forms.ComboBox();
            this.btnSearchMand = new System.Windows.Forms.Button();
            this.ulMand = new Infragistics.Win.Misc.UltraLabel();
            this.uccWeDate = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.lblWeDate = new System.Windows.Forms.Label();
            this.txtGKonto = new System.Windows.Forms.TextBox();
            this.lblGKonto = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.uccSelectDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uccWeDate)).BeginInit();
            this.SuspendLayout();
            // 
            // txtBESTELLER
            // 
            this.txtBESTELLER.Enabled = false;
            this.txtBESTELLER.Location = new System.Drawing.Point(127, 277);
            this.txtBESTELLER.Name = "txtBESTELLER";
            this.txtBESTELLER.Size = new System.Drawing.Size(100, 20);
            this.txtBESTELLER.TabIndex = 24;
            // 
            // lblBESTELLER
            // 
            this.lblBESTELLER.AutoSize = true;
            this.lblBESTELLER.Location = new System.Drawing.Point(124, 262);
            this.lblBESTELLER.Name = "lblBESTELLER";
            this.lblBESTELLER.Size = new System.Drawing.Size(50, 13);
            this.lblBESTELLER.TabIndex = 23;
            this.lblBESTELLER.Text = "Besteller:";
            // 
            // lblBESTELL_DATUM
            // 
            this.lblBESTELL_DATUM.AutoSize = true;
            this.lblBESTELL_DATUM.Location = new System.Drawing.Point(12, 302);
            this.lblBESTELL_DATUM.Name = "lblBESTELL_DATUM";
            this.lblBESTELL_DATUM.Size = new System.Drawing.Size(70, 13);
            this.lblBESTELL_DATUM.TabIndex = 25;
            this.lblBESTELL_DATUM.Text = "Bestelldatum:";
            // 
            // txtEXT_ART_BEZ
            // 
            this.txtEXT_ART_BEZ.Enabled = false;
            this.txtEXT_ART_BEZ.Location = new System.Drawing.Point(127, 357);
            this.txtEXT_ART_BEZ.Name = "txtEXT_ART_BEZ";
            this.txtEXT_ART_BEZ.Size = new System.Drawing.Size(100, 20);
            this.txtEXT_ART_BEZ.TabIndex = 32;
            // 
            // lblEXT_ART_BEZ
            // 
            this.lblEXT_ART_BEZ.AutoSize = true;
            this.lblEXT_ART_BEZ.Location = new System.Drawing.Point(124, 342);
            this.lblEXT_ART_BEZ.Name = "lblEXT_ART_BEZ";
            this.lblEXT_ART_BEZ.Size = new System.Drawing.Size(88, 13);
            this.lblEXT_ART_BEZ.TabIndex = 31;
            this.lblEXT_ART_BEZ.Text = "externe Art.-Bez.:";
            // 
            // txtEXT_ART_NR
            // 
            this.txtEXT_ART_NR.Enabled = false;
            this.txtEXT_ART_NR.Location = new System.Drawing.Point(15, 357);
            this.txtEXT_ART_NR.Name = "txtEXT_ART_NR";
            this.txtEXT_ART_NR.Size = new System.Drawing.Size(100, 20);
            this.txtEXT_ART_NR.TabIndex = 30;
            // 
            // lblEXT_ART_NR
            // 
            this.lblEXT_ART_NR.AutoSize = true;
            this.lblEXT_ART_NR.Location = new System.Drawing.Point(12, 342);
            this.lblEXT_ART_NR.Name = "lblEXT_ART_NR";
            this.lblEXT_ART_NR.Size = new System.Drawing.Size(81, 13);
            this.lblEXT_ART_NR.TabIndex = 29;
            this.lblEXT_ART_NR.Text = "externe Art.-Nr.:";
            // 
            // txtPZN
            // 
            this.txtPZN.Enabled = false;
            this.txtPZN.Location = new System.Drawing.Point(15, 157);
            this.txtPZN.Name = "txtPZN";
            this.txtPZN.Size = new System.Drawing.Size(100, 20);
            this.txtPZN.TabIndex = 10;
            // 
            // lblPZN
            // 
            this.lblPZN.AutoSize = true;
            this.lblPZN.Location = new System.Drawing.Point(12, 142);
            this.lblPZN.Name = "lblPZN";
            this.lblPZN.Size = new System.Drawing.Size(32, 13);
            this.lblPZN.TabIndex = 9;
            this.lblPZN.Text = "PZN:";
            // 
            // txtEAN
            // 
            this.txtEAN.Enabled = false;
            this.txtEAN.Location = new System.Drawing.Point(127, 157);
            this.txtEAN.Name = "txtEAN";
            this.txtEAN.Size = new System.Drawing.Size(100, 20);
            this.txtEAN.TabIndex = 12;
            // 
            // lblEAN
            // 
            this.lblEAN.AutoSize = true;
            this.lblEAN.Location = new System.Drawing.Point(124, 142);
            this.lblEAN.Name = "lblEAN";
            this.lblEAN.Size = new System.Drawing.Size(32, 13);
            this.lblEAN.TabIndex = 11;
            this.lblEAN.Text = "EAN:";
            // 
            // txtNETTO_PREIS
            // 
            this.txtNETTO_PREIS.Enabled = false;
            this.txtNETTO_PREIS.Location = new System.Drawing.Point(15, 277);
            this.txtNETTO_PREIS.Name = "txtNETTO_PREIS";
            this.txtNETTO_PREIS.Size = new System.Drawing.Size(100, 20);
            this.txtNETTO_PREIS.TabIndex = 22;
            // 
            // lblNETTO
            // 
            this.lblNETTO.AutoSize = true;
            this.lblNETTO.Location = new System.Drawing.Point(12, 262);
            this.lblNETTO.Name = "lblNETTO";
            this.lblNETTO.Size = new System.Drawing.Size(68, 13);
            this.lblNETTO.TabIndex = 21;
            this.lblNETTO.Text = "Preis (Netto):";
            // 
            // lblMWST
            // 
            this.lblMWST.AutoSize = true;
            this.lblMWST.Location = new System.Drawing.Point(124, 222);
            this.lblMWST.Name = "lblMWST";
            this.lblMWST.Size = new System.Drawing.Size(68, 13);
            this.lblMWST.TabIndex = 19;
            this.lblMWST.Text = "MWST-Satz:";
            // 
            // txtBRUTTO
            // 
            this.txtBRUTTO.Enabled = false;
            this.txtBRUTTO.Location = new System.Drawing.Point(15, 237);
            this.txtBRUTTO.Name = "txtBRUTTO";
            this.txtBRUTTO.Size = new System.Drawing.Size(100, 20);
            this.txtBRUTTO.TabIndex = 18;
            // 
            // lblBRUTTO
            // 
            this.lblBRUTTO.AutoSize = true;
            this.lblBRUTTO.Location = new System.Drawing.Point(12, 222);
            this.lblBRUTTO.Name = "lblBRUTTO";
            this.lblBRUTTO.Size = new System.Drawing.Size(70, 13);
            this.lblBRUTTO.TabIndex = 17;
            this.lblBRUTTO.Text = "Preis (Brutto):";
            // 
            // txtMengeArt
            // 
            this.txtMengeArt.Enabled = false;
            this.txtMengeArt.Location = new System.Drawing.Point(127, 197);
            this.txtMengeArt.Name = "txtMengeArt";
            this.txtMengeArt.Size = new System.Drawing.Size(100, 20);
            this.txtMengeArt.TabIndex = 16;
            // 
            // lblMengeArt
            // 
            this.lblMengeArt.AutoSize = true;
            this.lblMengeArt.Location = new System.Drawing.Point(124, 182);
            this.lblMengeArt.Name = "lblMengeArt";
            this.lblMengeArt.Size = new System.Drawing.Size(42, 13);
            this.lblMengeArt.TabIndex = 15;
            this.lblMengeArt.Text = "Einheit:";
            // 
            // txtMenge
            // 
            this.txtMenge.Enabled = false;
            this.txtMenge.Location = new System.Drawing.Point(15, 197);
            this.txtMenge.Name = "txtMenge";
            this.txtMenge.Size = new System.Drawing.Size(100, 20);
            this.txtMenge.TabIndex = 14;
            // 
            // lblMenge
            // 
            this.lblMenge.AutoSize = true;
            this.lblMenge.Location = new System.Drawing.Point(12, 182);
            this.lblMenge.Name = "lblMenge";
            this.lblMenge.Size = new System.Drawing.Size(43, 13);
            this.lblMenge.TabIndex = 13;
            this.lblMenge.Text = "Menge:";
            // 
            // txtNameInt
            // 
            this.txtNameInt.Enabled = false;
            this.txtNameInt.Location = new System.Drawing.Point(127, 117);
            this.txtNameInt.Name = "txtNameInt";
            this.txtNameInt.Size = new System.Drawing.Size(100, 20);
            this.txtNameInt.TabIndex = 8;
            // 
            // lblNameInt
            // 
            this.lblNameInt.AutoSize = true;
            this.lblNameInt.Location = new System.Drawing.Point(124, 102);
            this.lblNameInt.Name = "lblNameInt";
            this.lblNameInt.Size = new System.Drawing.Size(85, 13);
            this.lblNameInt.TabIndex = 7;
            this.lblNameInt.Text = "interne Art.-Bez.:";
            // 
            // txtNumberInt
            // 
            this.txtNumberInt.Enabled = false;
            this.txtNumberInt.Location = new System.Drawing.Point(15, 117);
            this.txtNumberInt.Name = "txtNumberInt";
            this.txtNumberInt.Size = new System.Drawing.Size(100, 20);
            this.txtNumberInt.TabIndex = 6;
            // 
            // lblNumberInt
            // 
            this.lblNumberInt.AutoSize = true;
            this.lblNumberInt.Location = new System.Drawing.Point(12, 102);
            this.lblNumberInt.Name = "lblNumberInt";
            this.lblNumberInt.Size = new System.Drawing.Size(78, 13);
            this.lblNumberInt.TabIndex = 5;
            this.lblNumberInt.Text = "interne Art.-Nr.:";
            // 
            // btnResetAdd
            // 
            this.btnResetAdd.Enabled = false;
            this.btnResetAdd.Location = new System.Drawing.Point(127, 463);
            this.btnResetAdd.Name = "btnResetAdd";
            this.btnResetAdd.Size = new System.Drawing.Size(100, 23);
            this.btnResetAdd.TabIndex = 38;
            this.btnResetAdd.Text = "Abbrechen";
            this.btnResetAdd.UseVisualStyleBackColor = true;
            this.btnResetAdd.Click += new System.EventHandler(this.BtnResetAdd_Click);
            // 
            // btnAcceptAdd
            // 
            this.btnAcceptAdd.Enabled = false;
            this.btnAcceptAdd.Location = new System.Drawing.Point(15, 463);
            this.btnAcceptAdd.Name = "btnAcceptAdd";
            this.btnAcceptAdd.Size = new System.Drawing.Size(100, 23);
            this.btnAcceptAdd.TabIndex = 37;
            this.btnAcceptAdd.Text = "Übernehmen";
            this.btnAcceptAdd.UseVisualStyleBackColor = true;
            this.btnAcceptAdd.Click += new System.EventHandler(this.BtnAcceptAdd_Click);
            // 
            // lblSelectProfil
            // 
            this.lblSelectProfil.AutoSize = true;
            this.lblSelectProfil.Location = new System.Drawing.Point(12, 54);
            this.lblSelectProfil.Name = "lblSelectProfil";
            this.lblSelectProfil.Size = new System.Drawing.Size(55, 13);
            this.lblSelectProfil.TabIndex = 3;
            this.lblSelectProfil.Text = "Profilwahl:";
            // 
            // cbbSelectProfil
            // 
            this.cbbSelectProfil.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbSelectProfil.FormattingEnabled = true;
            this.cbbSelectProfil.Location = new System.Drawing.Point(15, 70);
            this.cbbSelectProfil.Name = "cbbSelectProfil";
            this.cbbSelectProfil.Size = new System.Drawing.Size(141, 21);
            this.cbbSelectProfil.TabIndex = 4;
            // 
            // txtIntLief
            // 
            this.txtIntLief.Enabled = false;
            this.txtIntLief.Location = new System.Drawing.Point(127, 395);
            this.txtIntLief.Name = "txtIntLief";
            this.txtIntLief.Size = new System.Drawing.Size(100, 20);
            this.txtIntLief.TabIndex = 36;
            // 
            // lblIntLief
            // 
            this.lblIntLief.AutoSize = true;
            this.lblIntLief.Location = new System.Drawing.Point(124, 380);
            this.lblIntLief.Name = "lblIntLief";
            this.lblIntLief.Size = new System.Drawing.Size(82, 13);
            this.lblIntLief.TabIndex = 35;
            this.lblIntLief.Text = "interne Lief.-Nr.:";
            // 
            // txtExtLief
            // 
            this.txtExtLief.Enabled = false;
            this.txtExtLief.Location = new System.Drawing.Point(15, 395);
            this.txtExtLief.Name = "txtExtLief";
            this.txtExtLief.Size = new System.Drawing.Size(100, 20);
            this.txtExtLief.TabIndex = 34;
            // 
            // lblExtLief
            // 
            this.lblExtLief.AutoSize = true;
            this.lblExtLief.Location = new System.Drawing.Point(12, 380);
            this.lblExtLief.Name = "lblExtLief";
            this.lblExtLief.Size = new System.Drawing.Size(85, 13);
            this.lblExtLief.TabIndex = 33;
            this.lblExtLief.Text = "externe Lief.-Nr.:";
            // 
            // uccSelectDate
            // 
            this.uccSelectDate.DateButtons.Add(dateButton1);
            this.uccSelectDate.Enabled = false;
            this.uccSelectDate.Location = new System.Drawing.Point(15, 316);
            this.uccSelectDate.Name = "uccSelectDate";
            this.uccSelectDate.NonAutoSizeHeight = 21;
            this.uccSelectDate.Size = new System.Drawing.Size(100, 21);
            this.uccSelectDate.TabIndex = 26;
            // 
            // cbbMWST
            // 
            this.cbbMWST.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbMWST.Enabled = false;
            this.cbbMWST.FormattingEnabled = true;
            this.cbbMWST.Items.AddRange(new object[] {
            "0,0",
            "7,0",
            "10,7",
            "16,0",
            "19,0",
            "30,0"});
            this.cbbMWST.Location = new System.Drawing.Point(127, 236);
            this.cbbMWST.Name = "cbbMWST";
            this.cbbMWST.Size = new System.Drawing.Size(100, 21);
            this.cbbMWST.TabIndex = 20;
            // 
            // cbbSelectMand
            // 
            this.cbbSelectMand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbSelectMand.FormattingEnabled = true;
            this.cbbSelectMand.Location = new System.Drawing.Point(15, 28);
            this.cbbSelectMand.Name = "cbbSelectMand";
            this.cbbSelectMand.Size = new System.Drawing.Size(156, 21);
            this.cbbSelectMand.TabIndex = 1;
            this.cbbSelectMand.SelectedIndexChanged += new System.EventHandler(this.cbbSelectMand_SelectedIndexChanged);
            // 
            // btnSearchMand
            // 
            this.btnSearchMand.Image = ((System.Drawing.Image)(resources.GetObject("btnSearchMand.Image")));
            this.btnSearchMand.Location = new System.Drawing.Point(173, 28);
            this.btnSearchMand.Name = "btnSearchMand";
            this.btnSearchMand.Size = new System.Drawing.Size(24, 21);
            this.btnSearchMand.TabIndex = 2;
            this.btnSearchMand.UseVisualStyleBackColor = true;
            this.btnSearchMand.Click += new System.EventHandler(this.btnSearchMand_Click);
            // 
            // ulMand
            // 
            this.ulMand.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ulMand.Location = new System.Drawing.Point(13, 12);
            this.ulMand.Name = "ulMand";
            this.ulMand.Size = new System.Drawing.Size(121, 20);
            this.ulMand.TabIndex = 0;
            this.ulMand.Text = "Mandant:";
            // 
            // uccWeDate
            // 
            this.uccWeDate.DateButtons.Add(dateButton2);
            this.uccWeDate.Enabled = false;
            this.uccWeDate.Location = new System.Drawing.Point(129, 316);
            this.uccWeDate.Name = "uccWeDate";
            this.uccWeDate.NonAutoSizeHeight = 21;
            this.uccWeDate.Size = new System.Drawing.Size(100, 21);
            this.uccWeDate.TabIndex = 28;
            // 
            // lblWeDate
            // 
            this.lblWeDate.AutoSize = true;
            this.lblWeDate.Location = new System.Drawing.Point(126, 302);
            this.lblWeDate.Name = "lblWeDate";
            this.lblWeDate.Size = new System.Drawing.Size(108, 13);
            this.lblWeDate.TabIndex = 27;
            this.lblWeDate.Text = "Wareneingagsdatum:";
            // 
            // txtGKonto
            // 
            this.txtGKonto.Enabled = false;
            this.txtGKonto.Location = new System.Drawing.Point(15, 433);
            this.txtGKonto.Name = "txtGKonto";
            this.txtGKonto.Size = new System.Drawing.Size(100, 20);
            this.txtGKonto.TabIndex = 40;
            // 
            // lblGKonto
            // 
            this.lblGKonto.AutoSize = true;
            this.lblGKonto.Location = new System.Drawing.Point(12, 418);
            this.lblGKonto.Name = "lblGKonto";
            this.lblGKonto.Size = new System.Drawing.Size(90, 13);
            this.lblGKonto.TabIndex = 39;
            this.lblGKonto.Text = "Kontenvorschlag:";
            // 
            // CSV2OrderGrid_Add
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(241, 499);
            this.Controls.Add(this.txtGKonto);
            this.Controls.Add(this.lblGKonto);
            this.Controls.Add(this.uccWeDate);
            this.Controls.Add(this.lblWeDate);
            this.Controls.Add(this.cbbSelectMand);
            this.Controls.Add(this.btnSearchMand);
            this.Controls.Add(this.ulMand);
            this.Controls.Add(this.cbbMWST);
            this.Controls.Add(this.uccSelectDate);
            this.Controls.Add(this.txtIntLief);
            this.Controls.Add(this.lblIntLief);
            this.Controls.Add(this.txtExtLief);
            this.Controls.Add(this.lblExtLief);
            this.Controls.Add(this.cbbSelectProfil);
            this.Controls.Add(this.lblSelectProfil);
            this.Controls.Add(this.btnResetAdd);
            this.Controls.Add(this.btnAcceptAdd);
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
            this.Name = "CSV2OrderGrid_Add";
            this.Text = "Datensatz hinzufügen";
            this.Load += new System.EventHandler(this.CSV2OrderGrid_Add_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uccSelectDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uccWeDate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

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
        private System.Windows.Forms.Button btnResetAdd;
        private System.Windows.Forms.Button btnAcceptAdd;
        private System.Windows.Forms.Label lblSelectProfil;
        private System.Windows.Forms.ComboBox cbbSelectProfil;
        private System.Windows.Forms.TextBox txtIntLief;
        private System.Windows.Forms.Label lblIntLief;
        private System.Windows.Forms.TextBox txtExtLief;
        private System.Windows.Forms.Label lblExtLief;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo uccSelectDate;
        private System.Windows.Forms.ComboBox cbbMWST;
        private System.Windows.Forms.ComboBox cbbSelectMand;
        private System.Windows.Forms.Button btnSearchMand;
        private Infragistics.Win.Misc.UltraLabel ulMand;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo uccWeDate;
        private System.Windows.Forms.Label lblWeDate;
        private System.Windows.Forms.TextBox txtGKonto;
        private System.Windows.Forms.Label lblGKonto;
    }
}
