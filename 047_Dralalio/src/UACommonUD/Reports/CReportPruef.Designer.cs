namespace Dralalio.UACommonUD.Reports
{
    partial class CReportPruef
    {
        private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CReportPruef_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CReportPruef_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CReportPruef_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CReportPruef_UltraFormManager_Dock_Area_Bottom;
        public Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        public System.Windows.Forms.BindingSource PruefberichtDataTableBindingSource;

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
            this.components = new System.ComponentModel.Container();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CReportPruef));
            this.PruefberichtDataTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.ultraFormManager1 = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this._CReportPruef_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CReportPruef_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CReportPruef_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CReportPruef_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.PruefberichtDataTableBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // PruefberichtDataTableBindingSource
            // 
            this.PruefberichtDataTableBindingSource.DataSource = typeof(Dralalio.DB.DSReports.PruefberichtDataTable);
            // 
            // reportViewer1
            // 
            this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            reportDataSource1.Name = "DataSet1";
            reportDataSource1.Value = this.PruefberichtDataTableBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "Dralalio.UACommonUD.Reports.ReportPruef.rdlc";
            this.reportViewer1.Location = new System.Drawing.Point(8, 31);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new System.Drawing.Size(756, 482);
            this.reportViewer1.TabIndex = 0;
            // 
            // ultraFormManager1
            // 
            this.ultraFormManager1.Form = this;
            this.ultraFormManager1.UseAppStyling = false;
            this.ultraFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _CReportPruef_UltraFormManager_Dock_Area_Left
            // 
            this._CReportPruef_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CReportPruef_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._CReportPruef_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._CReportPruef_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CReportPruef_UltraFormManager_Dock_Area_Left.FormManager = this.ultraFormManager1;
            this._CReportPruef_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._CReportPruef_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 31);
            this._CReportPruef_UltraFormManager_Dock_Area_Left.Name = "_CReportPruef_UltraFormManager_Dock_Area_Left";
            this._CReportPruef_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 482);
            this._CReportPruef_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _CReportPruef_UltraFormManager_Dock_Area_Right
            // 
            this._CReportPruef_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CReportPruef_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._CReportPruef_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._CReportPruef_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CReportPruef_UltraFormManager_Dock_Area_Right.FormManager = this.ultraFormManager1;
            this._CReportPruef_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._CReportPruef_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(764, 31);
            this._CReportPruef_UltraFormManager_Dock_Area_Right.Name = "_CReportPruef_UltraFormManager_Dock_Area_Right";
            this._CReportPruef_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 482);
            this._CReportPruef_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _CReportPruef_UltraFormManager_Dock_Area_Top
            // 
            this._CReportPruef_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CReportPruef_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._CReportPruef_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._CReportPruef_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CReportPruef_UltraFormManager_Dock_Area_Top.FormManager = this.ultraFormManager1;
            this._CReportPruef_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._CReportPruef_UltraFormManager_Dock_Area_Top.Name = "_CReportPruef_UltraFormManager_Dock_Area_Top";
            this._CReportPruef_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(772, 31);
            this._CReportPruef_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _CReportPruef_UltraFormManager_Dock_Area_Bottom
            // 
            this._CReportPruef_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CReportPruef_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._CReportPruef_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._CReportPruef_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CReportPruef_UltraFormManager_Dock_Area_Bottom.FormManager = this.ultraFormManager1;
            this._CReportPruef_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._CReportPruef_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 513);
            this._CReportPruef_UltraFormManager_Dock_Area_Bottom.Name = "_CReportPruef_UltraFormManager_Dock_Area_Bottom";
            this._CReportPruef_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(772, 8);
            this._CReportPruef_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // CReportPruef
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(772, 521);
            this.Controls.Add(this.reportViewer1);
            this.Controls.Add(this._CReportPruef_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._CReportPruef_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._CReportPruef_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._CReportPruef_UltraFormManager_Dock_Area_Bottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CReportPruef";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Prüfbericht";
            this.Load += new System.EventHandler(this.CReportPruef_Load);
            ((System.ComponentModel.ISupportInitialize)(this.PruefberichtDataTableBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
