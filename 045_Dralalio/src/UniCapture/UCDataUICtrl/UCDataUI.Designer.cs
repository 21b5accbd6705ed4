namespace Dralalio.UniCapture.UCDataUICtrl
{
    partial class UCDataUI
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
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.inputMaskTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.regelnTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ucRegel1 = new Dralalio.Bririvan.UDDataUICtrl.UCRegel();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.management1 = new Dralalio.Bririvan.UDDataUICtrl.ManagementCtrl.Management();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabControl1.AllowTabClosing = false;
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.label1 = new System.Windows.Forms.Label();
            this.regelnTabPage.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // inputMaskTabPage
            // 
            this.inputMaskTabPage.Location = new System.Drawing.Point(-10000, -10000);
            this.inputMaskTabPage.Name = "inputMaskTabPage";
            this.inputMaskTabPage.Size = new System.Drawing.Size(291, 651);
            this.inputMaskTabPage.Paint += new System.Windows.Forms.PaintEventHandler(this.inputMaskTabPage_Paint);
            // 
            // regelnTabPage
            // 
            this.regelnTabPage.Controls.Add(this.ucRegel1);
            this.regelnTabPage.Location = new System.Drawing.Point(-10000, -10000);
            this.regelnTabPage.Name = "regelnTabPage";
            this.regelnTabPage.Size = new System.Drawing.Size(291, 651);
            // 
            // ucRegel1
            // 
            this.ucRegel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucRegel1.ExternFibu = null;
            this.ucRegel1.Location = new System.Drawing.Point(0, 0);
            this.ucRegel1.Modul = common_cs.UniarchModul.UDDataUICtrl;
            this.ucRegel1.Name = "ucRegel1";
            this.ucRegel1.Size = new System.Drawing.Size(291, 651);
            this.ucRegel1.StapelManager = null;
            this.ucRegel1.TabIndex = 0;
            this.ucRegel1.TabIsActive = false;
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.management1);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(291, 651);
            // 
            // management1
            // 
            this.management1.AutoScroll = true;
            this.management1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.management1.DocUID = null;
            this.management1.ExternFibu = null;
            this.management1.Location = new System.Drawing.Point(0, 0);
            this.management1.MandantInfo = null;
            this.management1.Modul = common_cs.UniarchModul.UDDataUICtrl;
            this.management1.Name = "management1";
            this.management1.OdbcConn = null;
            this.management1.PageUID = null;
            this.management1.Size = new System.Drawing.Size(291, 651);
            this.management1.StapelManager = null;
            this.management1.TabIndex = 0;
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.inputMaskTabPage);
            this.ultraTabControl1.Controls.Add(this.regelnTabPage);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(295, 677);
            this.ultraTabControl1.TabIndex = 0;
            ultraTab1.Key = "Erfassung";
            ultraTab1.TabPage = this.inputMaskTabPage;
            ultraTab1.Text = "Erfassung";
            ultraTab1.Visible = false;
            ultraTab2.Key = "Regeln";
            ultraTab2.TabPage = this.regelnTabPage;
            ultraTab2.Text = "Regeln";
            ultraTab3.Key = "Verwaltung";
            ultraTab3.TabPage = this.ultraTabPageControl1;
            ultraTab3.Text = "Verwaltung";
            ultraTab3.Visible = false;
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3});
            this.ultraTabControl1.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.ultraTabControl1.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.ultraTabControl1_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(2, 24);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(291, 651);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Image = Dralalio.Bririvan.UDDataUICtrl.Properties.Resources.hilfe3;
            this.label1.Location = new System.Drawing.Point(270, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(12, 12);
            this.label1.TabIndex = 1;
            this.label1.Click += new System.EventHandler(this.lblHelp_Click);
            this.label1.BackColor = System.Drawing.Color.Transparent;
            // 
            // UCDataUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ultraTabControl1);
            this.MinimumSize = new System.Drawing.Size(295, 0);
            this.Name = "UCDataUI";
            this.Size = new System.Drawing.Size(295, 677);
            this.regelnTabPage.ResumeLayout(false);
            this.ultraTabPageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl inputMaskTabPage;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl regelnTabPage;
        private System.Windows.Forms.Label label1;
        private Dralalio.Bririvan.UDDataUICtrl.UCRegel ucRegel1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Dralalio.Bririvan.UDDataUICtrl.ManagementCtrl.Management management1;
    }
}
