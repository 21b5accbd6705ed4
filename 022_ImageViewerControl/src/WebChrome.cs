/*
 * Hosts an embedded CefSharp Chromium browser inside a WinForms user control. The constructor
 * picks a libs folder, from the Dirs context when its Initialize reports Ok and from the
 * application startup folder otherwise. On the control's Load event, when CEF support is on and
 * that folder exists, InitializeChromium sets up the Chromium runtime once per process and adds a
 * docked browser. LoadFile and UnloadFile then navigate that browser, cancelling the token handed
 * out by CancelToken so that work tied to the previous page can stop.
 */
using Dralalio.Context;
using CefSharp;
using CefSharp.WinForms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace ImageViewerControl
{
  
    public class WebChrome : UserControl
    {
      

        private bool _bIsInit;
        public ChromiumWebBrowser chromeBrowser;
        private Dirs dirContext;
        /// <summary>
        /// Cast from -1 as a starting value; the constructor replaces it with the result of
        /// Dirs.Initialize before anything reads it.
        /// </summary>
        private DirectoryContextStatus directoryContextStatus = (DirectoryContextStatus)(-1);
        private CancellationTokenSource _cancelSource = new CancellationTokenSource();
        private string sLibsDirectory = "";
        /// <summary>
        /// Static, so switching it affects every instance that has not yet run its Load handler.
        /// </summary>
        private static bool _EnableCEFSupport = true;

        private IContainer components;

        public static bool EnableCEFSupport
        {
            get
            {
                return _EnableCEFSupport;
            }
            set
            {
                _EnableCEFSupport = value;
            }
        }

        /// <summary>
        /// Needs InitializeChromium to have run, because chromeBrowser is only assigned there.
        /// </summary>
        public void LoadFile(string path)
        {
            // Cancels tokens already taken from CancelToken, then makes a fresh source so callers
            // asking after this point get an uncancelled token.
            if (_cancelSource != null) _cancelSource.Cancel();
            _cancelSource = new CancellationTokenSource();
            chromeBrowser.Load(path);
        }

        public CancellationToken CancelToken => _cancelSource.Token;

        public void UnloadFile()
        {
            // The source is not replaced here, so CancelToken returns an already cancelled token
            // until the next LoadFile.
            if (_cancelSource != null) _cancelSource.Cancel();
            chromeBrowser.Load("about:blank");
        }



        /// <summary>
        /// Packs the colour as ARGB; opaque red (A 255, R 255, G 0, B 0) gives 0xFFFF0000.
        /// </summary>
        public static uint ColorToUInt(Color color) => (uint)((int)color.A << 24 | (int)color.R << 16 | (int)color.G << 8) | (uint)color.B;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeChromium()
        {
            if (EnableCEFSupport)
            {
                // Cef can be initialized only once per process, so later instances skip straight
                // to creating their own browser.
                if (!Cef.IsInitialized)
                {
                    CefSettings cefSettings = new CefSettings();
                    // Custom paths are used only when the directory context is Ok; otherwise
                    // CefSettings keeps its defaults.
                    if (this.directoryContextStatus == DirectoryContextStatus.Ok)
                    {
                        cefSettings = new CefSettings()
                        {
                            CachePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CefSharp\\Cache"),
                            LogSeverity = LogSeverity.Disable,
                            BrowserSubprocessPath = Path.Combine(this.sLibsDirectory , "CefSharp.BrowserSubprocess.exe"),
                            LocalesDirPath = Path.Combine(this.sLibsDirectory , "locales"),
                            ResourcesDirPath = this.sLibsDirectory ,
                        };
                    }
                    cefSettings.CefCommandLineArgs.Add("disable-gpu-compositing");
                    cefSettings.EnablePrintPreview();
                    cefSettings.WindowlessRenderingEnabled = true;
                    // CefSharp will not shut Cef down on its own when the process exits.
                    CefSharpSettings.ShutdownOnExit = false;
                    // The false argument skips CefSharp's dependency check.
                    Cef.Initialize((CefSettingsBase)cefSettings, false);
                }
                XRechnungDownloadHandler downloadHandler = new XRechnungDownloadHandler();
                downloadHandler.OnBeforeDownloadFired += OnBeforeDownloadFired;
                downloadHandler.OnDownloadUpdatedFired += OnDownloadUpdatedFired;
                this.chromeBrowser = new ChromiumWebBrowser("about:blank", (IRequestContext)null)
                {
                    Dock = DockStyle.Fill,
                    BackColor = Color.White,
                    DownloadHandler = downloadHandler,
                    BrowserSettings = new BrowserSettings()
                    {
                        FileAccessFromFileUrls = CefState.Disabled,
                        UniversalAccessFromFileUrls = CefState.Disabled,
                        Javascript = CefState.Enabled
                    }
                };
                this.Controls.Add((Control)this.chromeBrowser);
            }
        }

        

        private void OnBeforeDownloadFired(object sender, DownloadItem e)
        {
            UpdateDownloadAction("OnBeforeDownload", e);
        }

        private void OnDownloadUpdatedFired(object sender, DownloadItem e)
        {
            UpdateDownloadAction("OnDownloadUpdated", e);
        }

        private void UpdateDownloadAction(string downloadAction, DownloadItem downloadItem)
        {
        }

        public WebChrome()
        {
            this.dirContext = new Dirs();
            this.directoryContextStatus = this.dirContext.Initialize();
            if (this.directoryContextStatus == DirectoryContextStatus.Ok)
                this.sLibsDirectory = Path.Combine(this.dirContext.DEF_BIN , "libs") ;
            else
                this.sLibsDirectory = Path.Combine(Application.StartupPath, "libs");
            this.InitializeComponent();
            this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void WebChrome_Load(object sender, EventArgs e)
        {
           
            if (((EnableCEFSupport==true) && Directory.Exists(this.sLibsDirectory)))
            {
                // Keeps libcef.dll loaded from the DEF_BIN libs folder while Chromium initializes,
                // and the handle is released afterwards.
                SafeHandle cefHandle = new CefLibraryHandle(Path.Combine(Path.Combine(this.dirContext.DEF_BIN , "libs"), "libcef.dll"));
                InitializeChromium();
                cefHandle.Dispose();
            }
           
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.MinimumSize = new Size(200, 200);
            this.Name = nameof(WebChrome);
            this.Size = new Size(1119, 699);
            this.Load += new EventHandler(this.WebChrome_Load);
            this.ResumeLayout(false);
        }
    }
}
