// Added for the build: ERP_HTML, the "Kosit" page of the data panel (UDDataUI), whose file is not in
// the snapshot. UDDataUI shows the page only for e-invoice (ERechnung/HTML) documents and passes it
// the selected document; the page shows that document's KoSIT check report, the HTML the
// validation stored in SYS_KOSIT_VALIDATION_INDEX (KoSITValidationIndex.GetKoSITReport), in a
// WebBrowser. ExternFibu and StapelManager are taken like on the other pages of the panel.
using System.Data.Odbc;
using System.Windows.Forms;
using common_cs;
using Dralalio.UACommon;
using Dralalio.UACommonUD;
using UAManagement;

namespace Dralalio.Bririvan.UDDataUICtrl
{
    public class ERP_HTML : UVComponent, IDataUITab, IUpdatable, IExternFibuProperty, IStackManagerProperty
    {
        private readonly WebBrowser _browser;

        public ERP_HTML()
        {
            _browser = new WebBrowser();
            _browser.Dock = DockStyle.Fill;
            _browser.AllowWebBrowserDrop = false;
            _browser.IsWebBrowserContextMenuEnabled = false;
            Controls.Add(_browser);
        }

        public IExternFibu ExternFibu { get; set; }

        public CStackManager StapelManager { get; set; }

        public void OnDocumentSelected(object sender, DocumentSelectedEventArgs args)
        {
            string html = "";
            if (!string.IsNullOrEmpty(args.SelectedDocUID))
            {
                using (OdbcConnection con = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    StringResult report = KoSITValidationIndex.GetKoSITReport(args.SelectedDocUID, con);
                    html = report.Error != null && !string.IsNullOrEmpty(report.Error.ErrorMsg)
                        ? System.Net.WebUtility.HtmlEncode(report.Error.ErrorMsg)
                        : report.Result;
                }
            }
            _browser.DocumentText = html ?? "";
        }
    }
}
