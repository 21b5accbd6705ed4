/*
 * Shows the embedded RDLC report in a report viewer that fills the form. The constructor that
 * takes arguments passes four values to the report as parameters, and the Load handler then
 * renders the report.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dralalio.DB.DSReports;
using Microsoft.Reporting.WinForms;

namespace Dralalio.UACommonUD.Reports
{
    public partial class CReportPruef : Form
    {
        public CReportPruef()
        {
            InitializeComponent();
            this.Font = new Font("Microsoft Sans Serif", 8.25F,
                System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// Parameters are set only after InitializeComponent, because that call creates the viewer
        /// and its local report. The number is converted to text because report parameter values
        /// are passed as strings.
        /// </summary>
        public CReportPruef(string sMandName, int nMandNr, string sZeitraum, string sBearbeiter)
        {
            InitializeComponent();

            this.Font = new Font("Microsoft Sans Serif", 8.25F,
                System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));

           reportViewer1.LocalReport.SetParameters(new ReportParameter("Par_MandName", sMandName));
           reportViewer1.LocalReport.SetParameters(new ReportParameter("Par_MandNr", nMandNr.ToString()));
           reportViewer1.LocalReport.SetParameters(new ReportParameter("Par_Zeitraum", sZeitraum));
           reportViewer1.LocalReport.SetParameters(new ReportParameter("Par_Bearbeiter", sBearbeiter));
        }

       private void CReportPruef_Load(object sender, EventArgs e)
        {
          this.reportViewer1.RefreshReport();
        }
    }
}
