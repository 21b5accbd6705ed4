// Stand-in for CefSharp's browser interfaces (IWebBrowser, IBrowser, IFrame, download handler).
// Without a Chromium engine there is never a loaded page: a browser reports that it is not
// loading and has no frames, so script evaluation is never reached.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CefSharp
{
    public interface IWebBrowser : IDisposable
    {
        void Load(string url);
        IDownloadHandler DownloadHandler { get; set; }
    }

    public interface IBrowser
    {
        bool IsLoading { get; }
        List<long> GetFrameIdentifiers();
        IFrame GetFrame(long identifier);
    }

    public interface IFrame
    {
        Task<JavascriptResponse> EvaluateScriptAsync(string script, string scriptUrl = "about:blank", int startLine = 1, TimeSpan? timeout = null, bool useImmediatelyInvokedFuncExpression = false);
    }

    public class JavascriptResponse
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public object Result { get; set; }
    }

    public class DownloadItem
    {
        public int Id { get; set; }
        public string Url { get; set; }
        public string SuggestedFileName { get; set; }
        public string FullPath { get; set; }
        public bool IsComplete { get; set; }
        public bool IsCancelled { get; set; }
    }

    public interface IBeforeDownloadCallback
    {
        void Continue(string downloadPath, bool showDialog);
    }

    public interface IDownloadItemCallback
    {
        void Cancel();
    }

    public interface IDownloadHandler
    {
        void OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback);
        void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback);
    }

    /// <summary>The browser of a stand-in control: no page, no frames.</summary>
    internal class EmptyBrowser : IBrowser
    {
        public bool IsLoading => false;
        public List<long> GetFrameIdentifiers() => new List<long>();
        public IFrame GetFrame(long identifier) => null;
    }
}

namespace CefSharp.DevTools.FedCm
{
    // Placeholder so that `using CefSharp.DevTools.FedCm;` in 031 resolves; no type of it is used.
    public enum LoginState { SignIn, SignUp }
}
