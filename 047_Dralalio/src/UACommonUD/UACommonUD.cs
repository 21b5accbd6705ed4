/*
 * Holds the data types for folder change events, ledger and supplier accounts, contacts, detected
 * barcodes and queued jobs, plus an OCR selection helper built on the viewer's layer manager. In
 * ImageTextRipper, SelectArea registers a highlight layer with the base layer manager. The base
 * class then drives BeginLayerCreationMode and EndLayerCreationMode. The end handler reads the
 * text under the finished layer through CHelpers, removes the layer and raises AreaSelected with
 * the first line and the full text. The static helpers find words, rows and barcodes by working in
 * coordinates expressed as fractions of the page.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;

using Dralalio;
using Dralalio.Common;
using Dralalio.UAServiceLib;
using UAManagement;
using UAManagement.Context;
using UAManagement.Fibu;


using common_cs;


using common_cs.WFItemManager;

using Dralalio;
using Dralalio.UAAnnotations;




namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Extends the container change arguments with a folder UID and optional per-document changes,
    /// so handlers can tell which folder changed and which documents within it.
    /// </summary>
    public class FolderChangedEventArgs : ContainerChangedEventArgs
    {
        string _UID;
        public string UID
        {
            get { return _UID; }
            set { _UID = value; }
        }

        /// <summary>
        /// ChangedDocs stays null with this constructor, so consumers must check for null before
        /// iterating.
        /// </summary>
        public FolderChangedEventArgs(Dralalio.Common.CONTAINER_ACTION action, string uid) : base(action)
        {
            _UID = uid;
        }

        public FolderChangedEventArgs(Dralalio.Common.CONTAINER_ACTION action, string uid, Dralalio.Common.DocChangedEventArgs[] changedDocs)
            : base(action)
        {
            _UID = uid;
            _ChangedDocs = changedDocs;
        }

        /// <summary>
        /// Wraps the single document change in a one-element array, so consumers read ChangedDocs
        /// the same way as with the array constructor.
        /// </summary>
        public FolderChangedEventArgs(Dralalio.Common.CONTAINER_ACTION action, string uid, Dralalio.Common.DocChangedEventArgs changedDoc)
            : base(action)
        {
            _UID = uid;
            _ChangedDocs = new Dralalio.Common.DocChangedEventArgs[1];
            _ChangedDocs[0] = changedDoc;
        }

        Dralalio.Common.DocChangedEventArgs[] _ChangedDocs;
        public Dralalio.Common.DocChangedEventArgs[] ChangedDocs
        {
            get { return _ChangedDocs; }
            set { _ChangedDocs = value; }
        }
    }
    /// <summary>
    /// Fills the inherited UKNR and BEZEICHNUNG members straight from the constructor arguments.
    /// </summary>
    public class CExtUnterkonto : UKNRInfo
    {
        public CExtUnterkonto(int nUnterkontoNummer, string sUnterkontoBeschreibung)
        {
            UKNR = nUnterkontoNummer;
            BEZEICHNUNG = sUnterkontoBeschreibung;
        }
    }
    public class CExtSachkonto : Dralalio.UACommonUD.Konten.CSachkonto
    {
        /// <summary>
        /// The sub-account array is stored as given, so an account built without sub-accounts has
        /// Unterkonten null rather than an empty array.
        /// </summary>
        public CExtSachkonto(long nSachkontoNummer, string sBeschreibung, CExtUnterkonto[] unterkonten = null)
        {
            Nr = nSachkontoNummer;
            StrBeschreibung = sBeschreibung;
            Unterkonten = unterkonten;
        }
    }

    /// <summary>
    /// Each string field starts as an empty string, except the postal code backing field, which
    /// starts null.
    /// </summary>
    public class Kontakt
    {
        public string Vorname
        {
            set { _strVorname = value; }
            get { return _strVorname; }
        }
        public string Nachname
        {
            set { _strNachname = value; }
            get { return _strNachname; }
        }
        public string Strasse
        {
            set { _strStrasse = value; }
            get { return _strStrasse; }
        }
        private string _sPLZ_AN;
        public string PLZ_AN
        {
            set { _sPLZ_AN = value; }
            get { return _sPLZ_AN; }
        }
        /// <summary>
        /// Integer view over the alphanumeric postal code. The getter yields 0 when the string is
        /// null, empty or not a plain integer, so "A-1010" gives 0 and "01234" gives 1234. The
        /// setter overwrites the string, so setting 1234 stores "1234" and any leading zero is
        /// gone.
        /// </summary>
        public int PLZ
        {
            get
            {
                int nPLZ = 0;
                int.TryParse(_sPLZ_AN, out nPLZ);
                return nPLZ;
            }
            set { _sPLZ_AN = value.ToString(); }
        }
        public string Ort
        {
            set { _strOrt = value; }
            get { return _strOrt; }
        }
        public string Land
        {
            set { _strLand = value; }
            get { return _strLand; }
        }
        public string Tel1
        {
            set { _strTel1 = value; }
            get { return _strTel1; }
        }
        public string Tel2
        {
            set { _strTel2 = value; }
            get { return _strTel2; }
        }
        public string Fax
        {
            set { _strFax = value; }
            get { return _strFax; }
        }
        public string EMail
        {
            set { _strEMail = value; }
            get { return _strEMail; }
        }
        public string Postfach
        {
            set { _strPostfach = value; }
            get { return _strPostfach; }
        }

        #region Private Member
        string _strVorname = string.Empty;
        string _strNachname = string.Empty;
        string _strStrasse = string.Empty;
        string _strOrt = string.Empty;
        string _strLand = string.Empty;
        string _strTel1 = string.Empty;
        string _strTel2 = string.Empty;
        string _strFax = string.Empty;
        string _strEMail = string.Empty;
        string _strPostfach = string.Empty;
        #endregion
    }

    /// <summary>
    /// Pairs a ledger account number with its description; the description defaults to an empty
    /// string.
    /// </summary>
    public class CFibuKonto
    {
        public long Nr;
        public string sDescription = string.Empty;
    }

    /// <summary>
    /// Supplier account assignment. Numeric fields default to -1 to mark them as unset,
    /// MINUS_GUTSCHRIFT defaults to 0, and the strings start null except the description.
    /// </summary>
    public class CLiefKonto
    {
        /// <summary>
        /// True only when both cost fields and Text are null or empty and BU, Nr and UKNR are zero
        /// or negative. A fresh instance therefore counts as empty. MandNr, Kanzlei, Fibu,
        /// BetriebsNr, Lieferant, STEUERSATZ, KTR and MINUS_GUTSCHRIFT are not checked, so a record
        /// with only those set is still empty.
        /// </summary>
        public bool IsEmpty()
        {
            return String.IsNullOrEmpty(Kost_1) && String.IsNullOrEmpty(Kost_2) && BU <= 0 && Nr <= 0 && UKNR <= 0 && String.IsNullOrEmpty(Text);
        }

        public int MandNr
        {
            get { return _nMandNr; }
            set { _nMandNr = value; }
        }
        public int Kanzlei
        {
            get { return _nKanzlei; }
            set { _nKanzlei = value; }
        }
        public int Fibu
        {
            get { return _nFibu; }
            set { _nFibu = value; }
        }
        public int BetriebsNr
        {
            get { return _nBetriebsNr; }
            set { _nBetriebsNr = value; }
        }
        public long Lieferant
        {
            get { return _nLieferant; }
            set { _nLieferant = value; }
        }

        public long Nr
        {
            get { return _nNr; }
            set { _nNr = value; }
        }
        public int BU
        {
            get { return _nBU; }
            set { _nBU = value; }
        }
        public int STEUERSATZ
        {
            get { return _nSTEUERSATZ; }
            set { _nSTEUERSATZ = value; }
        }
        /// <summary>
        /// Only code in the same assembly can change the description; other callers only read it.
        /// </summary>
        public string StrBeschreibung
        {
            get { return _strBeschreibung; }
            internal set { _strBeschreibung = value; }
        }
        private string _nKost_1;
        public string Kost_1
        {
            get { return _nKost_1; }
            set { _nKost_1 = value; }
        }

        private string _Text;
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        private string _nKost_2;
        public string Kost_2
        {
            get { return _nKost_2; }
            set { _nKost_2 = value; }
        }

        public int KTR
        {
            get { return _nKTR; }
            set { _nKTR = value; }
        }
        public int MINUS_GUTSCHRIFT
        {
            get { return m_MINUS_GUTSCHRIFT; }
            set { m_MINUS_GUTSCHRIFT = value; }
        }

        private int _nMandNr = -1;
        private int _nKanzlei = -1;
        private int _nFibu = -1;
        private int _nBetriebsNr = -1;
        private long _nLieferant = -1;
        private long _nNr = -1;
        private int _nBU = -1;
        private int _nSTEUERSATZ = -1;
        private string _strBeschreibung = string.Empty;
        private int _nKTR = -1;
        int m_MINUS_GUTSCHRIFT = 0;

        public int UKNR
        {
            get { return m_UKNR; }
            set { m_UKNR = value; }
        }
        private int m_UKNR = -1;
    }

    /// <summary>
    /// Holds a client number and an account number in public fields set by the constructor.
    /// </summary>
    public class CKontoSelection
    {
        private CKontoSelection(int nMandNr, int nKontoNr)
        {
            _nMandNr = nMandNr;
            _nKontoNr = nKontoNr;
        }

        public int _nMandNr;
        public int _nKontoNr;
    }

    /// <summary>
    /// One code found on a page: its decoded value, its type name, its area on the page and its
    /// dimension. FindBarcode filters on all four.
    /// </summary>
    public class NDCode
    {
        public string sValue;
        public string sType;
        public RectangleF rfArea;
        public NDCodeType codeDimension;
    }

	/// <summary>
	/// Lets the user drag a rectangle over the displayed page and reports the text recognised
	/// inside it through AreaSelected.
	/// </summary>
	public class ImageTextRipper : LayerManager
    {
        /// <summary>
        /// Created by SelectArea and handed to the base manager; EndLayerCreationMode reads its
        /// bounds for OCR and then removes it.
        /// </summary>
        private HighlightLayer _Selection;
        private bool _ShowSelection;
        public delegate void TextReceivedEventHandler(object sender, TextAreaSelectedEventArgs args);

        public event TextReceivedEventHandler AreaSelected;

        private string _FilePath;
        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }

        private string _TempPath;
        public string TempPath
        {
            get { return _TempPath; }
            set { _TempPath = value; }
        }

        private string _Text;
        public string Text
        {
            get { return _Text; }
        }

        public bool ShowSelection
        {
            get { return _ShowSelection; }
            set { _ShowSelection = value; }
        }

        /// <summary>
        /// Mirrors the base manager's creation flag, which is true while a selection rectangle is
        /// being drawn.
        /// </summary>
        public bool SelectionMode
        {
            get { return _LayerCreationMode; }
        }

        /// <summary>
        /// Stores the image path and a temp directory that are passed to the OCR helpers;
        /// OriginalBackgroundMode is switched off for both constructors.
        /// </summary>
        public ImageTextRipper(UAGdViewer ctrl, bool showSelection, string ImageFilePath, string TempDirPath)
            : base(ctrl)
        {
            _FilePath = ImageFilePath;
            _TempPath = TempDirPath;
            _ShowSelection = showSelection;
            OriginalBackgroundMode = false;
        }

        /// <summary>
        /// When true, GetTextFromLayerEx measures layer coordinates against a reduced page area
        /// instead of the full page.
        /// </summary>
        bool _bAusschnittsOcr = false;
 
        /// <summary>
        /// TempPath is set to null here, so the OCR helpers receive a null temp file for rippers
        /// built this way.
        /// </summary>
        public ImageTextRipper(UAGdViewer ctrl, bool showSelection, string VTFilePath, bool bAusschnittsOcr = false)
            : base(ctrl)
        {
            _ShowSelection = showSelection;
            _FilePath = VTFilePath;
            _TempPath = null;
            _bAusschnittsOcr = bAusschnittsOcr;
            OriginalBackgroundMode = false;
        }

        /// <summary>
        /// The base call creates _NewLayer, so it must run before the custom cursor flag is set on
        /// that layer.
        /// </summary>
        protected override void BeginLayerCreationMode(object sender, MouseEventArgs e)
        {
            base.BeginLayerCreationMode(sender, e);
            
            _NewLayer.CustomCurserMode = true;
            CtrlCursor = Cursors.Cross;
        }

        /// <summary>
        /// Order matters here. The base finishes the layer first, then the text under it is read
        /// (at most 1024 chars, multi-line) before the layer is removed. Only then is AreaSelected
        /// raised, so handlers see the selection already gone.
        /// </summary>
        protected override void EndLayerCreationMode(object sender, MouseEventArgs e)
        {
            base.EndLayerCreationMode(sender, e);

            CtrlCursor = Cursors.Default;

            _Text = ImageTextRipper.GetTextFromLayerEx(FilePath, _TempPath, _Selection, 1024, true, _bAusschnittsOcr);
			
			RemoveLayer(_Selection);

            // Because '.' does not match a line feed, the lazy match stops at the first \r or \n
            // and keeps that character. For example, "Invoice 42\r\nTotal" yields "Invoice 42\r",
            // and text with no line break is returned whole.
            string text = System.Text.RegularExpressions.Regex.Match(_Text, ".*?(\r|\n|$)").Value; // get substring containing first linefeed

            TextAreaSelectedEventArgs args = new TextAreaSelectedEventArgs(text, _Text);

            if (AreaSelected != null)
                AreaSelected(this, args);
        }

        /// <summary>
        /// Converts the layer's position and size into fractions of the page before asking CHelpers
        /// for the text. For example, a layer at X=200 on a page 1000 wide passes 0.2. Explicit
        /// page sizes override the layer's own. The result is trimmed, and the builder capacity
        /// bounds the text length.
        /// </summary>
        public static string GetTextFromLayer(string fileName, string tempFile, Layer layer, int maxTextLengh, int? pageWidth = null, int? pageHeight = null)
        {
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder(maxTextLengh);

			if (!pageWidth.HasValue)
				pageWidth = layer.PageWidth;

			if (!pageHeight.HasValue)
				pageHeight = layer.PageHeight;

            CHelpers.GetTextFromRectangle(fileName, tempFile,
                (float)(layer.LocationLayer.X / (float)pageWidth.Value),
                (float)((float)layer.LocationLayer.Y / (float)pageHeight.Value),
                (float)((float)layer.Bounds.Width / (float)pageWidth.Value),
                (float)((float)layer.Bounds.Height / (float)pageHeight.Value),
                strBuilder, maxTextLengh);

            return strBuilder.ToString().Trim();
        }

        /// <summary>
        /// Point is in page fractions. The first search covers a 0.2 by 0.2 square centred on it,
        /// so point (0.5, 0.3) searches X 0.4 to 0.6 and Y 0.2 to 0.4. If nothing contains the
        /// point, centerText is empty and the bound is an empty rectangle.
        /// </summary>
        public static void GetTextFromPoint(string fileName, string tempFile, PointF point, out string centerText, out RectangleF centerTextBound)
        {
            float dPointBoundSize = 0.2f;
            RectangleF centerPointBound = new RectangleF(point.X - dPointBoundSize / 2, point.Y - dPointBoundSize / 2, dPointBoundSize, dPointBoundSize);

            GetTextFromPoint(fileName, tempFile, point, centerPointBound, out centerText, out centerTextBound);

            if (!String.IsNullOrEmpty(centerText))
            {
                bool bIsBoundaryTextArea = false;

                // if textBounds calculation reached the search area boundaries ...

                if (Math.Abs(centerTextBound.Left - centerPointBound.Left) < 0.01 || Math.Abs(centerTextBound.Right - centerPointBound.Right) < 0.01)
                {
                    bIsBoundaryTextArea = true;
                }

                // A word whose left or right edge lies within 0.01 of the search square's edge may
                // have been cut off by the square. The search is therefore repeated across the
                // whole page width, keeping the found word's vertical band.
                if (bIsBoundaryTextArea)
                {
                    // if found text got boundary area, it can consists more than text in search rectangle -> enlarge search area

                    RectangleF boundaryTextBound = centerTextBound;

                    boundaryTextBound.X = 0f;
                    boundaryTextBound.Width = 1f;

                    GetTextFromPoint(fileName, tempFile, point, boundaryTextBound, out centerText, out centerTextBound);
                }
            }
        }

        /// <summary>
        /// Reads all text in the search area, splits it into words on spaces and CRLF, and locates
        /// each word's first occurrence inside the area. The last word whose box contains the point
        /// wins. A repeated word always reports the box of its first occurrence, which may not be
        /// the one under the point.
        /// </summary>
        private static void GetTextFromPoint(string fileName, string tempFile, PointF point, RectangleF textSearchArea, out string centerText, out RectangleF centerTextBound)
        {
            int nMaxTextLength = 2048;

            StringBuilder strBuilder = new StringBuilder(nMaxTextLength);
            CHelpers.GetTextFromRectangleEx(fileName, tempFile, 1 /* multiple lines */, (float)textSearchArea.X, (float)textSearchArea.Y, (float)textSearchArea.Width, (float)textSearchArea.Height, strBuilder, nMaxTextLength);

            string foundTexts = strBuilder.ToString().Trim();
            string[] foundLines = foundTexts.Split(new string[] { " ", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            centerText = String.Empty;
            centerTextBound = new RectangleF();

            foreach (string s in foundLines)
            {
                strBuilder.Clear();

                float x, y, width, height;

                CHelpers.GetRectangleFromText(s, fileName, (float)textSearchArea.X, (float)textSearchArea.Y, (float)textSearchArea.Width, (float)textSearchArea.Height, out x, out y, out width, out height, 0 /* firstOccurance */);

                RectangleF rect = new RectangleF(x, y, width, height);

                if (rect.Contains(point))
                {
                    centerText = s;
                    centerTextBound = rect;
                }
            }
        }

        /// <summary>
        /// Searches a full-width band 0.2 high around the point's Y. Word boxes that strictly
        /// straddle point.Y are merged vertically. The word whose left edge is nearest the point in
        /// X is kept as leftTextBound.
        /// </summary>
        public static void GetRowFromPoint(string fileName, string tempFile, PointF point, out RectangleF centerTextBound)
        {
            float dRowBoundSize = 0.2f;
            RectangleF rowSearchArea = new RectangleF(0f, point.Y - dRowBoundSize / 2, 1f /* whole width */, dRowBoundSize);

            int nMaxTextLength = 2048;

            StringBuilder strBuilder = new StringBuilder(nMaxTextLength);
            CHelpers.GetTextFromRectangleEx(fileName, tempFile, 1 /* multiple lines */, (float)rowSearchArea.X, (float)rowSearchArea.Y, (float)rowSearchArea.Width, (float)rowSearchArea.Height, strBuilder, nMaxTextLength);

            string foundTexts = strBuilder.ToString().Trim();
            string[] foundLines = foundTexts.Split(new string[] { " ", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            // get text union of all rows containing point

            float yTopPos = float.MaxValue;
            float yBottomPos = float.MinValue;

            float heightMean = 0;
            RectangleF leftTextBound = new RectangleF();

            float dLeastXDist = float.MaxValue;

            for (int i = 0; i < foundLines.Length; i++)
            {
                string s = foundLines[i];

                strBuilder.Clear();

                float x, y, width, height;

                CHelpers.GetRectangleFromText(s, fileName, (float)rowSearchArea.X, (float)rowSearchArea.Y, (float)rowSearchArea.Width, (float)rowSearchArea.Height, out x, out y, out width, out height, 0 /* firstOccurance */);

                RectangleF rect = new RectangleF(x, y, width, height);

                if (rect.Top < point.Y && rect.Bottom > point.Y)
                {
                    if (rect.Top < yTopPos)
                        yTopPos = rect.Top;

                    if (rect.Bottom > yBottomPos)
                        yBottomPos = rect.Bottom;

                    if (Math.Abs(rect.X - point.X) < dLeastXDist)
                    {
                        dLeastXDist = Math.Abs(rect.X - point.X);

                        leftTextBound = rect;
                    }

                    heightMean = (heightMean * i + height) / (i + 1);
                }
            }

            // If no word straddles the point, both sentinels remain and the result is an empty
            // rectangle.
            if (yTopPos != float.MaxValue && yBottomPos != float.MinValue)
            {
                // A merged height below twice the nearest word's height is treated as one row. For
                // example, boxes spanning 0.30 to 0.34 with a 0.03 word height give 0.04 < 0.06,
                // so the row is Y 0.30 with height 0.04.
                if ((yBottomPos - yTopPos) < leftTextBound.Height * 2)
                {
                    centerTextBound = new RectangleF(0f, yTopPos, 1f, yBottomPos - yTopPos);
                }
                else
                {
                    // Otherwise the nearest word's own band is used if the point lies within one
                    // word height below its top. If not, a thin band 0.02 high centred on the
                    // point is returned.
                    if ((point.Y - leftTextBound.Top) < leftTextBound.Height)
                        centerTextBound = new RectangleF(0f, leftTextBound.Y, 1f, leftTextBound.Height);
                    else
                        centerTextBound = new RectangleF(0f, point.Y - 0.01f, 1f, 0.02f);
                }
            }
            else
            {
                centerTextBound = new RectangleF();
            }
        }

        /// <summary>
        /// Like GetTextFromLayer, but it always uses the layer's page size and passes the
        /// multi-line flag as 1 or 0. With bAusschnittsOcr the divisors are 44% of the page width
        /// and 40% of the page height. For example, X=220 on a page 1000 wide becomes 220/440 =
        /// 0.5, and layers beyond that area give fractions above 1.
        /// </summary>
        public static string GetTextFromLayerEx(string fileName, string tempFile, Layer layer, int maxTextLengh, bool bMultiLine, bool bAusschnittsOcr = false)
        {
            float pageWidth, pageHeight;

            if (bAusschnittsOcr)
            {
                // every layer is treed as partial OCR and the given size is the OCR area's size

                pageWidth = (float)((float)layer.PageWidth * 0.44f);
                pageHeight = (float)((float)layer.PageHeight * 0.40f);
            }
            else
            {
                pageWidth = layer.PageWidth;
                pageHeight = layer.PageHeight;
            }

            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder(maxTextLengh);

            CHelpers.GetTextFromRectangleEx(fileName, tempFile,
                bMultiLine ? 1 : 0,
                (float)((float)layer.LocationLayer.X / pageWidth),
                (float)((float)layer.LocationLayer.Y / pageHeight),
                (float)((float)layer.Bounds.Width / pageWidth),
                (float)((float)layer.Bounds.Height / pageHeight),
                strBuilder, maxTextLengh);

            return strBuilder.ToString().Trim();
        }

        /// <summary>
        /// Returns whatever CPage.ExtractNDCodes puts into its output array for the page;
        /// FindBarcode accepts a null result.
        /// </summary>
        public static NDCode[] GetBarcodesFromLayer(string pageUID, CBaseSystemContext context)
        {
            NDCode[] barCodes;

            CPage.ExtractNDCodes(pageUID, context, out barCodes);

            return barCodes;
        }

        /// <summary>
        /// Returns the first code that passes the filters, or a new NDCode with null value and type
        /// when none does, so the result is never null. An empty rectIn disables the area filter.
        /// With an empty pattern every code passes regardless of sBarcodeType. A "QR-Code" pattern
        /// accepts any 2D QR code without checking type or value.
        /// </summary>
        public static NDCode FindBarcode(NDCode[] barcodes, RectangleF rectIn, string sPattern, string sBarcodeType, bool bReceiveBCBound)
        {
            NDCode barCode = new NDCode();

            if (barcodes != null)
            {
                for (int i = 0; i < barcodes.Length; i++)
                {
                    // A code is skipped when its area sticks out of rectIn by more than 0.015 in
                    // total, as measured by RectEnclosed.
                    if (!rectIn.IsEmpty /* empty rect indicates the need of ignoring rect */ && (RectEnclosed(rectIn, barcodes[i].rfArea) > 0.015))
                        continue;

                    if (!string.IsNullOrEmpty(sPattern) && !(barcodes[i].codeDimension == NDCodeType.QRCODE_2D && sPattern == "QR-Code")
                        && ((!string.IsNullOrEmpty(sBarcodeType) && sBarcodeType != barcodes[i].sType)
                            || !RuleProcessingOCR.MatchTextToUAPattern(barcodes[i].sValue, sPattern)))
                        continue;

                    barCode = barcodes[i];
                    break;
                }
            }

            return barCode;
        }

        /// <summary>
        /// Extracts the page's codes anew on every call and then applies the same filters as
        /// FindBarcode.
        /// </summary>
        public static NDCode GetBarcodeFromLayer(string pageUID, CBaseSystemContext context, RectangleF rectIn, string sPattern, string sBarcodeType, bool bReceiveBCBound)
        {
            NDCode[] barcodes = ImageTextRipper.GetBarcodesFromLayer(pageUID, context);

            return FindBarcode(barcodes, rectIn, sPattern, sBarcodeType, bReceiveBCBound);
        }

        /// <summary>
        /// Sums how far rect2 extends beyond rect1 on each side, giving 0 when rect2 lies fully
        /// inside. For example, rect1 (0,0,0.5,0.5) and rect2 (0.4,0.1,0.2,0.1) overhang only on
        /// the right by 0.1, so the result is 0.1, in the same units as the inputs.
        /// </summary>
        public static float RectEnclosed(RectangleF rect1, RectangleF rect2)
        {
            float dRetPerc = 0;
            
            float dRightDiff = rect1.Right-rect2.Right;
            if (dRightDiff < 0) dRetPerc += dRightDiff;

            float dLeftDiff = rect2.Left-rect1.Left;
            if (dLeftDiff < 0) dRetPerc += dLeftDiff;

            float dTopDiff = rect2.Top-rect1.Top;
            if (dTopDiff < 0) dRetPerc += dTopDiff;

            float dBottomDiff = rect1.Bottom-rect2.Bottom;
            if (dBottomDiff < 0) dRetPerc += dBottomDiff;

            return Math.Abs(dRetPerc);
        }

        /// <summary>
        /// Does nothing without a file path. Otherwise it creates the selection layer, either cyan
        /// without author label and drag handle or fully hidden, and registers it with the base
        /// manager. EndLayerCreationMode later reads and removes it.
        /// </summary>
        public void SelectArea()
        {
            if (String.IsNullOrEmpty(_FilePath))
                return;

            _Selection = new HighlightLayer();
            if (_ShowSelection)
            {
                _Selection.VisibleAutor = false;
                _Selection.VisibleDragHandle = false;
                _Selection.HighlightColor = Color.Cyan;
            }
            else
            {
                _Selection.Visible = false;
            }
            AddNewLayer(_Selection);
        }

        /// <summary>
        /// Resets the cursor and drops the pending layer and creation flag without raising
        /// AreaSelected; _Selection itself is left as it is.
        /// </summary>
        public void AbortSelection()
        {
            CtrlCursor = Cursors.Default;
            _NewLayer = null;
            _LayerCreationMode = false;
        }
    }

	/// <summary>
	/// Each constructor obtains its JobData from JobManager with null for the description and the
	/// context; the file list is stored as given.
	/// </summary>
	public class JobInstanceData
	{
		private string[] _files;
		public string[] Files
		{
			get { return _files; }
			set { _files = value; }
		}

		private Dralalio.UAServiceLib.JobData _Data;
		public Dralalio.UAServiceLib.JobData Data
		{
			get { return _Data; }
			set { _Data = value; }
		}

		public JobInstanceData(int nMandNr, string sAbsender, UA_Adressat adrEmpfaenger, string sBeschreibung, string[] files, UniarchModul modul)
		{
			_Data = JobManager.GetJobDataObject(nMandNr, sAbsender, adrEmpfaenger, null /* VTDesc */ , sBeschreibung, null /* context */, modul);
			_files = files;
		}

		public JobInstanceData(int nMandNr, int nKanzlei, string sAbsender, UA_Adressat adrEmpfaenger, string sBeschreibung, string[] files, UniarchModul modul)
		{
			_Data = JobManager.GetJobDataObject(nMandNr, nKanzlei, sAbsender, adrEmpfaenger, null /* VTDesc */ , sBeschreibung, null /* context */, modul);
			_files = files;
		}

        public JobInstanceData(int nMandNr, int nKanzlei, int nBetriebNr, string sAbsender, UA_Adressat adrEmpfaenger, string sBeschreibung, string[] files, UniarchModul modul)
        {
            // This overload also passes a fresh GUID in "N" format, which is 32 hex digits without
            // hyphens.
            _Data = JobManager.GetJobDataObject(nMandNr, nKanzlei, nBetriebNr, sAbsender, adrEmpfaenger, Guid.NewGuid().ToString("N"), null /* VTDesc */, sBeschreibung, null /* context */, modul);
            _files = files;
        }
    }

	/// <summary>
	/// Pairs a workflow item with the job data and files it belongs to.
	/// </summary>
	public class JobInstance
	{
		private WFItem _wfItem;
		public WFItem WfItem
		{
			get { return _wfItem; }
			set { _wfItem = value; }
		}

		private JobInstanceData _InstanceData;
		public JobInstanceData InstanceData
		{
			get { return _InstanceData; }
			set { _InstanceData = value; }
		}

		public JobInstance(WFItem wfItem, JobInstanceData instanceData)
		{
			_wfItem = wfItem;
			_InstanceData = instanceData;
		}
	}
}
