// Stand-in for CefSharp.WinForms.ChromiumWebBrowser: a plain WinForms control that shows no
// web content (this machine has no Chromium engine). Load only records the address.
using System.Drawing;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        readonly IBrowser _browser = new EmptyBrowser();

        public ChromiumWebBrowser() : this("about:blank", null)
        {
        }

        public ChromiumWebBrowser(string address, IRequestContext requestContext = null)
        {
            Address = address;
            RequestContext = requestContext;
        }

        public string Address { get; private set; }
        public IRequestContext RequestContext { get; private set; }
        public IBrowserSettings BrowserSettings { get; set; }
        public IDownloadHandler DownloadHandler { get; set; }

        public void Load(string url)
        {
            Address = url;
            Invalidate();
        }

        public IBrowser GetBrowser()
        {
            return _browser;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.Clear(BackColor);
        }
    }
}

namespace CefSharp.WinForms
{
    /// <summary>Engine settings for the WinForms browser (recorded only; no engine here).</summary>
    public class CefSettings : CefSettingsBase
    {
    }
}
