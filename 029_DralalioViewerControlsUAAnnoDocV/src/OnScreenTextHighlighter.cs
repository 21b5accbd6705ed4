/*
 * Draws text and area highlights over a document page, either in an embedded Chromium browser
 * through injected JavaScript or on a raster image through DocumentControl. UaAnnoTextHighlighter
 * is the front end: it sends each request to _CurPageHighlighter, the highlighter of the page now
 * shown in _cpage. A highlight for a page that is not yet shown is stored as a HighlightContext,
 * and RedrawAllHighlights replays the stored list later. The Chromium highlighter runs its script
 * work on a background task, waits at most five seconds for it, and ignores the task's outcome.
 * The raster highlighter looks up text positions in a full-text file, which SetFulltextFile must
 * set first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using common_cs;
using DocumentViewer;
using UAManagement.Context;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.OCRView;
using ImageViewerControl;

namespace Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl
{
    public class ChromiumTextHighlighter : IDocTextHighlighter, IDisposable
    {
        private WebChrome _OnScreenBrowser;
        private CBaseSystemContext _baseSystemCtx = new();
        private string _LoadedDocUID = "";
        /// <summary>
        /// Makes HighlightArea, DeleteHighlightedText and SetPage run one at a time on this
        /// instance, so two script runs never overlap on the browser.
        /// </summary>
        private object _LockBrowserAccess = new object();


        public ChromiumTextHighlighter(WebChrome onScreenBrowser = null)
        {
            _OnScreenBrowser = onScreenBrowser;
        }


        public void Dispose()
        {
        }

        /// <summary>
        /// The coordinates and page UID are not used; only tag, selectionColor and zoomIn reach the
        /// page script. The call blocks for at most five seconds while holding the lock. The task's
        /// true/false result is thrown away, and a timeout, cancellation or exception just returns.
        /// </summary>
        public void HighlightArea(string docUID, string sHighlightPageUID, string tag, int x, int y, int w, int h, bool selectionColor, bool zoomIn)
        {
            lock (_LockBrowserAccess)
            {
                try
                {
                    Task.Run((async () =>
                    {
                        if (_OnScreenBrowser.CancelToken.IsCancellationRequested)
                        {
                            return false;
                        }

                        // Allows 10 polls of 100 ms. If the page is still loading after that, the
                        // code goes on anyway instead of giving up.
                        int tryCount = 10;//Max for 1000 ms

                        while (_OnScreenBrowser.chromeBrowser.GetBrowser().IsLoading && tryCount-- > 0 && !_OnScreenBrowser.CancelToken.IsCancellationRequested)
                        {
                            // Passes the token, so a cancel during the delay throws. The throw
                            // surfaces from Wait and is caught by the bare catch below.
                            await Task.Delay(100, _OnScreenBrowser.CancelToken);
                        }

                        if (_OnScreenBrowser.CancelToken.IsCancellationRequested)
                        {
                            return false;
                        }

                        var ids = _OnScreenBrowser.chromeBrowser.GetBrowser().GetFrameIdentifiers();
                        // Scripts run only when the browser has exactly one frame; with none or
                        // with several, nothing is highlighted.
                        if (ids.Count != 1)
                        {
                            return false;
                        }

                        string injectScript = "";
                        string script = @$"
                            var isScriptInjected=window.highlightTerm!==undefined;
                            isScriptInjected;  
                        ";

                        if (_OnScreenBrowser.CancelToken.IsCancellationRequested)
                        {
                            return false;
                        }

                        var result = await _OnScreenBrowser.chromeBrowser.GetBrowser().GetFrame(ids[0]).EvaluateScriptAsync(script, "about:blank", 1);

                        if (_OnScreenBrowser.CancelToken.IsCancellationRequested)
                        {
                            return false;
                        }

                        // The highlight library is sent again only when the probe says
                        // highlightTerm is missing. A failed probe leaves injectScript empty, and
                        // the next call then relies on highlightTerm already being there.
                        if (result.Success && (bool)result.Result == false)
                        {
                            injectScript = Properties.Resources.e_rech_viewer_javascript;
                        }

                        var sSelectionColor = selectionColor ? "cyan" : "yellow";
                        var sZoomIn = zoomIn ? "true" : "false";

                        String sTag = "[]";
                        if (!String.IsNullOrEmpty(tag))
                        {
                            // Backslashes are escaped before quotes so the backslashes added for
                            // quotes are not doubled. For example, a'b\c becomes ['a\'b\\c'], a
                            // valid one-element JS string array. An empty or null tag gives the
                            // empty array [].
                            sTag = "['" + tag.Replace("\\", "\\\\").Replace("'", "\\'") + "']";
                        }

                        // Prepends the library source when needed, calls highlightTerm with an
                        // empty term and false as the last argument, and ends with an expression
                        // that tells whether any highlights now exist.
                        script = @$"
                        {injectScript}
                        highlightTerm('', {sTag}, {sZoomIn}, '{sSelectionColor}', false);
                        var bHighlightsExists=window.highlights?.length>0;
                        bHighlightsExists;
                    ";

                        if (_OnScreenBrowser.CancelToken.IsCancellationRequested)
                        {
                            return false;
                        }

                        result = await _OnScreenBrowser.chromeBrowser.GetBrowser().GetFrame(ids[0]).EvaluateScriptAsync(script, "about:blank", 1);

                        if (_OnScreenBrowser.CancelToken.IsCancellationRequested)
                        {
                            return false;
                        }

                        if (result.Success && ((bool)result.Result == false))
                        {
                            return false;
                        }

                        return true;

                    }), _OnScreenBrowser.CancelToken).Wait(TimeSpan.FromSeconds(5));
                    return;
                }
                catch
                {
                    return;
                }
            }//lock (_LockBrowserAccess)
        }//public void HighlightArea 

        public void ResetZoom()
        {
            //Nothing to do here yet.
        }

        /// <summary>
        /// Clears highlights in the browser under the same lock and five-second wait as
        /// HighlightArea. Unlike HighlightArea, it first checks for a missing or disposed browser.
        /// </summary>
        public void DeleteHighlightedText()
        {
            lock (_LockBrowserAccess)
            {
                try
                {
                    Task.Run(async () =>
                    {
                        if (_OnScreenBrowser?.chromeBrowser == null || _OnScreenBrowser.chromeBrowser.IsDisposed)
                        {
                            return false;
                        }
                        if (_OnScreenBrowser?.chromeBrowser?.GetBrowser() == null)
                        {
                            return false;
                        }

                        if (_OnScreenBrowser.CancelToken.IsCancellationRequested)
                        {
                            return false;
                        }

                        int tryCount = 10;//Max for 1000 ms
                        while (_OnScreenBrowser.chromeBrowser.GetBrowser().IsLoading && tryCount-- > 0 && !_OnScreenBrowser.CancelToken.IsCancellationRequested)
                        {
                            // Uses no cancel token here, so a cancel is only noticed between the
                            // 100 ms steps.
                            await Task.Delay(100);
                        }

                        if (_OnScreenBrowser.CancelToken.IsCancellationRequested)
                        {
                            return false;
                        }

                        // The guard makes this a no-op on pages where the library was never
                        // injected, so clearing never injects it. The last argument is true here,
                        // while HighlightArea passes false.
                        var script = @$"
                            if (window.highlightTerm)
                                highlightTerm('', [], false, 'yellow', true);
                            var bHighlightsExists=window.highlights?.length>0;
                            bHighlightsExists;
                        ";

                        var ids = _OnScreenBrowser.chromeBrowser.GetBrowser().GetFrameIdentifiers();
                        if (ids.Count != 1)
                        {
                            return true;
                        }

                        if (_OnScreenBrowser.CancelToken.IsCancellationRequested)
                        {
                            return false;
                        }

                        var result = await _OnScreenBrowser.chromeBrowser.GetBrowser().GetFrame(ids[0]).EvaluateScriptAsync(script, "about:blank", 1);

                        if (_OnScreenBrowser.CancelToken.IsCancellationRequested)
                        {
                            return false;
                        }

                        if (result.Success && (bool)result.Result == true)
                        {
                            return false;
                        }

                        return true;
                    }).Wait(TimeSpan.FromSeconds(5));
                    return;
                }
                catch (Exception)
                {
                    return;
                }
            }//lock (_LockBrowserAccess)
        }

        public void SetPage(CPage page)
        {
            lock (_LockBrowserAccess)
            {
                // A new page only resets the loaded document UID; the highlights in the browser
                // are left alone.
                _LoadedDocUID = "";
            }
        }

    }//public class ChromiumTextHighlighter 

    public class RasterImageTextHighlighter : IDocTextHighlighter, IDisposable
    {
        /// <summary>
        /// Path of the full-text file. Every highlight call does nothing while this path does not
        /// point to an existing file.
        /// </summary>
        private string _fullTextFile;
        /// <summary>
        /// The area last drawn in selection colour, so it can be repainted yellow when the
        /// selection moves. It is Empty until the first selection and after DeleteHighlightedText.
        /// </summary>
        private Rectangle _lastSelection;
        private DocumentControl _documentControl;

        public RasterImageTextHighlighter(DocumentControl documentControl)
        {
            _documentControl = documentControl;
        }

        public void SetFulltextFile(string fulltextfile)
        {
            _fullTextFile = fulltextfile;
        }

        public void HighlightArea(string docUID, string sHighlightPageUID, string tag, int x, int y, int w, int h, bool selectionColor, bool zoomIn)
        {
            if (!File.Exists(_fullTextFile))
                return;

            Color colorH;
            if (selectionColor)
                colorH = Color.Cyan;
            else
                colorH = Color.Yellow;

            _documentControl.HighlightArea(x, y, w, h, colorH, true);
            // Only one area stays cyan. If area A is selected and then area B, A is drawn cyan,
            // then B is drawn cyan and A is redrawn yellow. Selecting A again does not repaint it,
            // because it equals _lastSelection.
            if (selectionColor)
            {
                Rectangle r = new Rectangle(x, y, w, h);
                if (!_lastSelection.IsEmpty && _lastSelection != r)
                    _documentControl.HighlightArea(_lastSelection.X, _lastSelection.Y, _lastSelection.Width, _lastSelection.Height, Color.Yellow, true);
                _lastSelection = r;
            }

            if (zoomIn)
                _documentControl.ZoomToRectangle(x, y, w, h, 0.3);
        }

        /// <summary>
        /// Removes all current highlights, then marks up to 100 matches of the trimmed text in
        /// yellow. Text shorter than two characters after trimming only clears.
        /// </summary>
        public void HighlightText(string text)
        {
            if (!File.Exists(_fullTextFile))
                return;

            DeleteHighlightedText();

            text = text.Trim();
            if (text.Length < 2)
                return;

            int x = 0, y, w = 0, h = 0;
            int type = -1;

            MatchCollection dates = CHelpers.ParseDates(text, true);
            // When the text holds exactly one date, it is rewritten as year-month-day with a
            // four-digit year and searched with type 6 instead of -1. Zero or several dates leave
            // the text as it is.
            if (dates.Count == 1)
            {
                string syear = dates[0].Groups["year"].ToString();
                if (syear.Length == 2)
                {
                    syear = CHelpers.NormalizeYear(Convert.ToInt32(syear)).ToString();
                }
                text = string.Format("{0}-{1}-{2}", syear, dates[0].Groups["month"], dates[0].Groups["day"]);
                type = 6; // Special
            }

            int pagenr = 0, ipos = 0, iendpos = 0;
            for (int i = 0; i < 100; i++)
            {
                // Each call looks for the next match from ipos and returns 1 when one is found.
                // Moving ipos to iendpos below makes the next pass start after this match. Any
                // other return value ends the loop.
                if (CHelpers.GetIndexFieldRectFromDocExt(text, type, _fullTextFile, out pagenr, out y, out w, out x, ref ipos, ref iendpos) != 1)
                    break;
                // The out values are left, top, right, bottom (whatever their names say);
                // HighlightArea takes left, top, width, height.
                _documentControl.HighlightArea(pagenr, y, w - pagenr, x - y, Color.Yellow, true);
                ipos = iendpos;
            }
        }

        public void DeleteHighlightedText()
        {
            // Reset before deleting the areas, so the next selection does not repaint an area that
            // is already gone.
            _lastSelection = Rectangle.Empty;
            _documentControl.DeleteHighlightAreas();
        }

        public void ResetZoom()
        {
            // Assigns the property its own current value; any reset of the zoom comes from that
            // property's setter.
            _documentControl.ViewFilter.StandardViewFilter = _documentControl.ViewFilter.StandardViewFilter;
        }

        public void Dispose()
        {
        }

        public void SetPage(CPage page)
        {
        }
    }

    public partial class UaAnnoTextHighlighter : IDocTextHighlighter, IDisposable
    {
        #region Attributes

        public string HighlightPageUID
        {
            get { return _sHighlightPageUID; }
        }

        public bool EnableHighlight { get; set; }

        private CBaseSystemContext _baseContext;
        /// <summary>
        /// Highlights requested for a page that was not shown at the time, waiting for
        /// RedrawAllHighlights. HighlightArea clears the list when it draws on the current page,
        /// and Clear empties it too.
        /// </summary>
        List<HighlightContext> _HighlightContextList = new List<HighlightContext>();
        private string _sHighlightPageUID = System.String.Empty;
        private CPage _cpage = null;
        private RasterImageTextHighlighter _rasterImageTextHighlighter;
        private ChromiumTextHighlighter _chromiumTextHighlighter;
        /// <summary>
        /// The highlighter for the page now shown. Other methods check it by reference or by type
        /// to decide which back end gets a request.
        /// </summary>
        IDocTextHighlighter _CurPageHighlighter = null;

        #endregion Attributes

        #region Ctor

        public UaAnnoTextHighlighter(DocumentControl documentControl)
        {
            _baseContext = new CBaseSystemContext();
            _rasterImageTextHighlighter = new RasterImageTextHighlighter(documentControl);
            _chromiumTextHighlighter = new ChromiumTextHighlighter(documentControl.ChromiumWebBrowser);
        }

        #endregion Ctor

        public void SetFulltextFile(string fulltextfile)
        {
            _rasterImageTextHighlighter.SetFulltextFile(fulltextfile);
        }

        /// <summary>
        /// Works only when highlighting is on and the current page is a raster page; on browser
        /// pages text search does nothing.
        /// </summary>
        public void HighlightText(string text)
        {
            if (!EnableHighlight)
            {
                return;
            }
            if (_CurPageHighlighter is RasterImageTextHighlighter)
            {
                _rasterImageTextHighlighter?.HighlightText(text);
            }
        }

        public void HighlightArea(string docUID, string sHighlightPageUID, string tag, int x, int y, int w, int h, bool selectionColor, bool zoomIn)
        {
            // Draws at once only when the requested page UID matches the shown page; this needs
            // _CurPageHighlighter to be set for that page. Drawing at once also drops every stored
            // highlight and sets the stored page UID to null, not to Empty as Clear does.
            if (_cpage != null && _cpage.Data.SYS_ID == sHighlightPageUID)
            {
                // Ok, aktuelle Seite -> Highlight
                _CurPageHighlighter.HighlightArea(docUID, sHighlightPageUID, tag, x, y, w, h, selectionColor, zoomIn);
                _sHighlightPageUID = null;
                _HighlightContextList.Clear();
            }
            else
            {
                // Seite -> Highlight shon abspeichern
                _sHighlightPageUID = sHighlightPageUID;
                // Keeps the area, colour choice, zoom flag and tag so RedrawAllHighlights can
                // replay them. The docUID is not stored; the replay uses the shown page's HEFT_ID
                // instead.
                HighlightContext _highlightContext = new HighlightContext();
                _highlightContext.HighlightArea = new Rectangle(x, y, w, h);
                _highlightContext.HighlightSelectionColor = selectionColor;
                _highlightContext.HighlightZoomIn = zoomIn;
                _highlightContext.Tag = tag;
                _HighlightContextList.Add(_highlightContext);
                return;
            }
        }

        /// <summary>
        /// Highlight Marker zur√ºck auf initialisierungsZustand setzen
        /// </summary>
        public void Clear()
        {
            _sHighlightPageUID = String.Empty;
            _HighlightContextList.Clear();
        }

        public void DeleteHighlightedText()
        {
            // The raster highlighter is always cleared, whichever page is shown. The browser is
            // cleared only when it is the current page's highlighter, so it never gets a script
            // for a page it is not showing.
            _rasterImageTextHighlighter?.DeleteHighlightedText();
            if (_chromiumTextHighlighter == _CurPageHighlighter)
            {
                _CurPageHighlighter?.DeleteHighlightedText();
            }
        }

        public void Dispose()
        {
            _rasterImageTextHighlighter.Dispose();
            _chromiumTextHighlighter.Dispose();
        }

        /// <summary>
        /// Replays every stored highlight on the current page in list order, with the shown page's
        /// IDs as document and page UID. The list is not cleared afterwards. _cpage must be set
        /// whenever the list is not empty.
        /// </summary>
        public void RedrawAllHighlights()
        {
            //Anzeigen ds Highlight
            foreach (HighlightContext hc in _HighlightContextList)
            {
                _CurPageHighlighter?.HighlightArea(_cpage.Data.HEFT_ID, _cpage.Data.SYS_ID, hc.Tag, hc.HighlightArea.X, hc.HighlightArea.Y, hc.HighlightArea.Width,
                                   hc.HighlightArea.Height, hc.HighlightSelectionColor, hc.HighlightZoomIn);
            }
        }

        public void ResetZoom()
        {
            // Does nothing when no page highlighter has been chosen yet.
            _CurPageHighlighter?.ResetZoom();
        }
    }
}
