// Own class of ImageViewerControl that the first commit lacks (WebChrome.cs creates it):
// the download handler of the Chromium view in which an XRechnung is shown. It reports each
// download to the control through two events and lets the user pick where to save it.
using System;
using CefSharp;

namespace ImageViewerControl
{
    public class XRechnungDownloadHandler : IDownloadHandler
    {
        public event EventHandler<DownloadItem> OnBeforeDownloadFired;
        public event EventHandler<DownloadItem> OnDownloadUpdatedFired;

        public void OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback)
        {
            OnBeforeDownloadFired?.Invoke(this, downloadItem);
            // Save under the suggested name; the browser's save dialog lets the user change it.
            callback?.Continue(downloadItem.SuggestedFileName, true);
        }

        public void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback)
        {
            OnDownloadUpdatedFired?.Invoke(this, downloadItem);
        }
    }
}
