/*
 * Lets a user design a page rule as highlight layers drawn over a document image: an anchor search
 * area, an anchor area inside it, and a pattern search area with a fitted pattern area joined to
 * the anchor by a link. Layers drawn by the user arrive through RuleDesigner_LayerCreated, which
 * stores the typed layer and runs the matching AfterCreate step. That step extracts OCR text or a
 * barcode, optionally lets the user edit it in a dialog, and shrinks the layer onto where that
 * text was found. SetRule rebuilds the layers from a RuleData held in page-relative coordinates.
 * GetRule converts the layers back, using the DistanceRatio factors for pixel-to-relative scaling.
 * BeginUpdateBounds and EndUpdateBounds bracket every resize, so the anchor area can be snapped
 * back if it would leave its search area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using UAManagement;
using UAManagement.Context;
using UAManagement.Interfaces;

using Dralalio;
using Dralalio.UAAnnotations;
using common_cs;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.Rules.SearchPattern;

namespace UARegel
{
    /// <summary>
    /// Holds the layer fields and text for the rule being edited; GetRule and SetRule move that
    /// state to and from a RuleData.
    /// </summary>
    public class RuleDesigner : LayerManager
    {
        #region Members
        #region Members für die Arbeitsschichten
        /// <summary>
        /// Each area field is null until its layer is created or restored; DeleteRule and the
        /// delete handlers set them back to null.
        /// </summary>
        private HighlightLayer _AnchorSearchArea;
        private HighlightLayer _AnchorArea;
        private HighlightLayer _PatternArea;
        private HighlightLayer _PatternSearchArea;
        /// <summary>
        /// Rebuilt by ConnectLayers only while both _AnchorArea and _PatternArea exist; any change
        /// that drops either one also drops the link.
        /// </summary>
        private LinkLayer _Link;
        private CBaseSystemContext _SysCtx;

        /// <summary>
        /// Texts chosen for the anchor and pattern; GetRule writes them into the rule's TextMuster
        /// fields.
        /// </summary>
        private string _TextAnchor;
        private string _TextPattern;
        #endregion


        #region Members für die Steuerdatei
        /// <summary>
        /// Only set by the size-only constructor; PageSize falls back to it when no viewer control
        /// is attached.
        /// </summary>
        private Size? _ImageSize;
        /// <summary>
        /// Built in SetNewDocByImageFile from the temp folder plus the image base name with ".txt",
        /// or passed straight in by SetNewDocByOCRFile.
        /// </summary>
        private string _OCRFileName;
        private string _ImageFileName;
        private string _PageUID;
        private RuleData _Rule = new RuleData();
        /// <summary>
        /// Pixel rectangles of the search areas as last restored by SetRule; GetRule compares
        /// against them to decide whether to recalculate the rule.
        /// </summary>
        private Rectangle _OldAnchorBound;
        private Rectangle _OldPatternBound;
        /// <summary>
        /// Set when the anchor area is double-clicked or dragged, and consumed on the next mouse-up
        /// to re-extract the anchor text.
        /// </summary>
        private bool _ModifiedAnchorArea;
        #endregion


        #region Feldarten
        /// <summary>
        /// Field-type codes compared with _Rule.FeldArt; the barcode code switches text extraction
        /// and fitting to barcode reading, the others turn on the pattern rewrite in
        /// CreatePatternArea.
        /// </summary>
        private const int FeldArtAlphaNum = 12;
        private const int FeldArtNumDgList = 21;
        private const int FeldArtBarcode = 22;
        private const int FeldArtAlpha = 23;
        private const int FeldArtCboxRef = 34;
        private const int FeldArtCboxArt = 34;
        #endregion


        #region private globale Members
        private RulePart _CurRulePartSelection;
        #endregion


        #region für die Behandlung der globalen Ankerschicht
        /// <summary>
        /// Snapshot taken by BeginUpdateBounds: index 0 holds the anchor search area rectangle,
        /// index 1 the anchor area, either null if that layer is missing. A non-null array means an
        /// update is pending.
        /// </summary>
        private Rectangle? [] boundsBeforeUpdate;
        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// Uses the live page size while a viewer control is attached, otherwise the size given to
        /// the size-only constructor; the conversions below read .Value, so one of the two must be
        /// available.
        /// </summary>
        public Size? PageSize
        {
            get 
            {
                if (Control != null)
                    return new Size(PageWidth, PageHeight);
                else
                    return _ImageSize;
            }
        }

        public string OCRFileName
        {
            get { return _OCRFileName; }
        }

        public string ImageFileName
        {
            get { return _ImageFileName; }
        }
        
        public string PageUID
        {
            get { return _PageUID; }
        }

        /// <summary>
        /// Factor from pixels to page-relative units; for a page 2000 pixels wide it is 0.0005, so
        /// 500 pixels becomes 0.25, and dividing by it goes back.
        /// </summary>
        public float DistanceRatioH
        {
            get { return 1.0f / (float)(this.PageSize.Value.Width); }
        }

        public float DistanceRatioV
        {
            get { return 1.0f / (float)(this.PageSize.Value.Height); }
        }

        /// <summary>
        /// Regel die im Layout-Bereich erstellt wurde.
        /// </summary>
        public RuleData Rule
        {
            // Reads with recalcIfBoundChangedOnly set, so the stored rule is only rebuilt when a
            // search area has moved since it was restored.
            get
            {
                return GetRule(true);
            }
            // Goes through SetRule, which first discards all current layers.
            set
            {
                SetRule(value, true);
            }
        }

        /// <summary>
        /// Raised by SelectRulePart when the user clicks a rule-part layer outside creation mode.
        /// </summary>
        public event SelectedRulePartChangedEventHandler SelectedRulePartChanged;
        /// <summary>
        /// Both text events carry the final text after the optional dialog; they are raised before
        /// the layer is fitted to that text.
        /// </summary>
        public event PatternTextCreatedEventHandler AchorTextCreated;
        public event PatternTextCreatedEventHandler PatternTextCreated;
        /// <summary>
        /// Raised after an anchor search area was created and kept; AnchorSearchAreaDeleted is
        /// raised on deletion unless the caller suppresses it.
        /// </summary>
        public event EventHandler<EventArgs> AnchorSearchAreaCreated;
        public event EventHandler<EventArgs> AnchorSearchAreaDeleted;

        /// <summary>
        /// Diese Property ist für die außen- stehenden Klassen
        /// </summary>
        public RulePart CurRulePartSelection
        {
            get { return _CurRulePartSelection; }
            set { _CurRulePartSelection = value; }
        }

        public CBaseSystemContext SysCtx
        {
            // Creates a context from two null strings on first access when none was supplied, so
            // callers always receive an instance.
            get
            {
                if(_SysCtx == null)
                    _SysCtx = new CBaseSystemContext((string)null, (string)null);
                return _SysCtx; }
            set
            {
                _SysCtx = value;
            }
        }
        #endregion

        public delegate void PatternTextCreatedEventHandler(object sender, string textPattern);
        public delegate void SelectedRulePartChangedEventHandler(object sender, RulePart selectedRulePart);

        /// <summary>
        /// Hooks LayerCreated before loading the document so that layers drawn later are dispatched
        /// to the after-create steps.
        /// </summary>
        public RuleDesigner(UAGdViewer ctrl, string fileName, string tempFileName, string pageUID, CBaseSystemContext sysCtx)
            : base(ctrl)
        {
            this.SysCtx = sysCtx;
            base.LayerCreated += new LayerManager.LayerCreatedEventHandler(RuleDesigner_LayerCreated);
            SetNewDocByImageFile(fileName, tempFileName, pageUID);
        }

        /// <summary>
        /// Works without a viewer: no LayerCreated hook is attached, and PageSize comes from
        /// imageSize, so only the programmatic SetRule, GetRule and conversion paths are usable.
        /// </summary>
        public RuleDesigner(Size imageSize, CBaseSystemContext sysCtx)
        {
            this.SysCtx = sysCtx;
            _ImageSize = imageSize;
        }

        /// <summary>
        /// Fails with a message box when the image is missing or no temp folder is given. Otherwise
        /// the current rule is captured before DeleteRule clears it and restored at the end, so the
        /// same rule is redrawn on the new page. For temp folder "tmp" and image "page1.tif" the
        /// OCR file is "tmp\page1.txt"; OCR only runs when that file does not exist yet.
        /// </summary>
        public bool SetNewDocByImageFile(string fileName, string tempFileName, string pageUID)
        {
            if (!File.Exists(fileName) || string.IsNullOrEmpty(tempFileName))
            {
                MessageBox.Show(string.Format("Die Bilddatei '{0}' konnte nicht gefunden werden!", fileName));
                return false;
            }

            RuleData oldRule = GetRule(true);
            DeleteRule();

            _ImageFileName = fileName;
            _OCRFileName = tempFileName + @"\" + Path.GetFileNameWithoutExtension(fileName) + @".txt";
            _PageUID = pageUID;

            if (!File.Exists(_OCRFileName))
                OCR.DoTheOcr(fileName, _OCRFileName, tempFileName);

            SetRule(oldRule, true);
            return true;
        }

        /// <summary>
        /// With an empty OCR file name nothing is changed and true is returned. A missing OCR file
        /// shows a message and returns false; otherwise the rule is captured, the file names are
        /// swapped and the rule is redrawn, as in SetNewDocByImageFile but without running OCR.
        /// </summary>
        public bool SetNewDocByOCRFile(string sImgFile, string ocrFileName, string pageUID)
        {
            //Bei Dummypdf keine OCR
            if (!string.IsNullOrEmpty(ocrFileName))
            {
                if (!File.Exists(ocrFileName))
                {
                    MessageBox.Show(string.Format("Die Volltextdatei '{0}' konnte nicht gefunden werden!", ocrFileName));
                    return false;
                }

                RuleData oldRule = GetRule(true);
                DeleteRule();

                _ImageFileName = sImgFile;
                _OCRFileName = ocrFileName;
                _PageUID = pageUID;

                SetRule(oldRule, true);
            }
            return true;
        }

        public RuleDesigner(UAGdViewer ctrl, CBaseSystemContext sysCtx)
            : base(ctrl)
        {
            this.SysCtx = sysCtx;
            base.LayerCreated += new LayerManager.LayerCreatedEventHandler(RuleDesigner_LayerCreated);
        }


        #region Kontextmenü
        /// <summary>
        /// The menu has only the delete entry, which is wired to _DeleteItem_Click.
        /// </summary>
        protected override void BuildContextMenue()
        {
            //Erzeugt das Context-Menue
            _ContextMenuStrip = new ContextMenuStrip();
            _ContextMenuStrip.Items.Add(_DeleteItem);

            _DeleteItem.Click += new EventHandler(this._DeleteItem_Click);
        }

        protected override void BuildProperty(Layer item)
        {
        }

        protected override void _DeleteItem_Click(object sender, EventArgs e)
        {
            // ToArray takes a copy first because the delete methods remove layers and change the
            // selection while the loop runs.
            DeleteRuleLayer(this.SelectedNotes.ToArray());
        }

        /// <summary>
        /// Maps each layer to its part-specific delete; layers that are not one of these three
        /// areas are ignored.
        /// </summary>
        public void DeleteRuleLayer(Layer[] layersToDelete)
        {
            foreach (Layer item in layersToDelete)
            {
                if (item == _AnchorArea)
                    Delete_AnchorArea();
                else if (item == _AnchorSearchArea)
                    DeleteAnchorSearchArea(true);
                else if (item == _PatternSearchArea)
                    DeletePatternSearchArea();
            }
        }
        #endregion
        #region Misc stuff
        /// <summary>
        /// Kommt aus dem Menü 
        /// </summary>
        private void Delete_AnchorArea()
        {
            // Removing the anchor area also drops the link and the anchor text. EditRulePart then
            // finds the field null and starts a new anchor-area layer.
            RemoveLayer(_AnchorArea);
            _AnchorArea = null;
            _TextAnchor = "";
            _Link = null;
            EditRulePart(RulePart.AnchorArea);
        }
        /// <summary>
        /// Kommt aus dem Menü, löscht auch evt. vorhandene Musterschicht
        /// </summary>
        private void DeletePatternSearchArea()
        {
            // Only the search-area layer is removed from the manager; the pattern area is simply
            // dropped, since it is drawn in Control_UAPaint rather than added as a layer.
            // EditRulePart then starts a new pattern search area.
            RemoveLayer(_PatternSearchArea);
            _Link = null;
            _PatternArea = null;
            _PatternSearchArea = null;
            EditRulePart(RulePart.PatternSearchArea);
        }

        /// <summary>
        /// Kommt aus dem Menü
        /// </summary>
        private void DeleteAnchorSearchArea(bool fireEvent)
        {
            // EditRulePart afterwards starts a new anchor search area; fireEvent is false when the
            // deletion comes from a failed validation rather than from the user.
            RemoveLayer(_AnchorSearchArea);
            _AnchorSearchArea = null;
            EditRulePart(RulePart.AnchorSearchArea);

            if (AnchorSearchAreaDeleted != null && fireEvent)
                AnchorSearchAreaDeleted(this, new EventArgs());
        }

        /// <summary>
        /// Ereignis wird ausgelöst wenn man auf die Schicht klickt.
        /// </summary>
        public void AnchorSearchArea_LayerSelected()
        {
            SelectRulePart(RulePart.AnchorSearchArea);
        }

        public void AnchorArea_LayerSelected()
        {
            SelectRulePart(RulePart.AnchorArea);
        }

        public void PatternSearchArea_LayerSelected()
        {
            SelectRulePart(RulePart.PatternSearchArea);
        }

        /// <summary>
        /// Cancels any pending new layer and clears the selection first. If the part already has a
        /// layer it is selected, otherwise CreateRulePartLayer adds a new one in creation mode.
        /// </summary>
        public void EditRulePart(RulePart part)
        {
            AbortEditMode();

            CurRulePartSelection = part;
            if (SelectedNotes.Count > 0)
                Unselect();
            Layer layerPart = GetLayerFromRulePartEnum(_CurRulePartSelection);
            if (layerPart == null)
                CreateRulePartLayer(part, true);
            else
                Select(layerPart);
        }

        /// <summary>
        /// Returns null for parts without a stored layer, including parts not listed in the switch.
        /// </summary>
        private Layer GetLayerFromRulePartEnum(RulePart part)
        {
            Layer ly = null;
            switch (part)
            {
                case RulePart.AnchorSearchArea:
                    ly = _AnchorSearchArea;
                    break;
                case RulePart.AnchorArea:
                    ly = _AnchorArea;
                    break;
                case RulePart.PatternSearchArea:
                    ly = _PatternSearchArea;
                    break;
            }
            return ly;
        }

        /// <summary>
        /// Ignored while a layer is being drawn, so clicks during creation do not change the
        /// current part or raise the event.
        /// </summary>
        private void SelectRulePart(RulePart part)
        {
            if (_LayerCreationMode)
                return;
            CurRulePartSelection = part;
            if (SelectedRulePartChanged != null)
                SelectedRulePartChanged(this, CurRulePartSelection);
        }

        /// <summary>
        /// The LayerID holds the RulePart value, which RuleDesigner_LayerCreated later casts back
        /// to route the new layer. Each part gets its own color and handlers: only the anchor area
        /// reacts to double-click and mouse-up, and only the pattern search area watches bounds and
        /// location changes. With createMode false the caller sets the bounds and adds the layer
        /// itself, as the SetRule helpers do.
        /// </summary>
        private Layer CreateRulePartLayer(RulePart rp, bool createMode)
        {
            HighlightLayer hl = new HighlightLayer();
            hl.VisibleAutor = false;
            hl.DesignMode = true;
            hl.LayerID = (int)rp;
            hl.LayerGUID = rp.ToString();
            hl.AnnoType = UAManagement.Interfaces.ANNENUM.ANNO_rulepart;
            
            switch (rp)
            {
                case RulePart.AnchorSearchArea:
                    hl.HighlightColor = Color.FromArgb(255, 223, 255, 223);
                    hl.LayerSelected += new Layer.LayerSelectedEventHandler(AnchorSearchArea_LayerSelected);
                    break;
                case RulePart.AnchorArea:
                    hl.HighlightColor = Color.FromArgb(255, 213, 213);
                    hl.LayerSelected += new Layer.LayerSelectedEventHandler(AnchorArea_LayerSelected);
                    hl.LayerMouseDoubleClick += new Layer.LayerMouseDoubleClickEventHandler(AnchorArea_LayerMouseDoubleClick);
                    hl.LayerMouseUp += new Layer.LayerMouseUpEventHandler(AnchorArea_LayerMouseUp);
                    break;
                case RulePart.PatternSearchArea:
                    hl.HighlightColor = Color.Yellow;
                    hl.LayerSelected += new Layer.LayerSelectedEventHandler(PatternSearchArea_LayerSelected);
                    hl.LayerMouseDoubleClick += new Layer.LayerMouseDoubleClickEventHandler(PatternSearchArea_LayerMouseDoubleClick);
                    hl.LayerBoundsChanged += new Layer.LayerBoundsChangedEventHandler(PatternSearchAreaBoundsChanged);
                    hl.LayerLocationLayerChanged += new Layer.LayerLocationLayerChangedEventHandler(PatternSearchAreaLocationLayerChanged);
                    break;
            }
            if (createMode)
                AddNewLayer(hl);
            return hl;
        }

        /// <summary>
        /// Re-extracts the anchor text with the dialog once per edit, after a double-click or drag
        /// set the flag.
        /// </summary>
        void AnchorArea_LayerMouseUp(object sender, MouseEventArgs e)
        {
            if (_ModifiedAnchorArea)
            {
                ExtractAnchorAreaText(true);
                _ModifiedAnchorArea = false;
            }
        }

        /// <summary>
        /// The pattern area and link were fitted to the old bounds, so they are discarded; a
        /// double-click on the search area rebuilds them.
        /// </summary>
        void PatternSearchAreaBoundsChanged(object sender, Rectangle rec)
        {
            _Link = null;
            _PatternArea = null;
        }

        void PatternSearchAreaLocationLayerChanged(object sender, System.Drawing.Point p)
        {
            _Link = null;
            _PatternArea = null;
        }

        /// <summary>
        /// Reads the text under the pattern search area with the dialog, then reconnects the anchor
        /// and the new pattern area.
        /// </summary>
        void PatternSearchArea_LayerMouseDoubleClick(object sender, MouseEventArgs e)
        {
            ExtractPatternSearchText(null, true);
            ConnectLayers();
        }

        /// <summary>
        /// A null ocrText reads the text from the OCR file inside the pattern search area. Empty
        /// text or no rule stops before any dialog. Cancelling the dialog returns with _TextPattern
        /// still holding the extracted text, but without raising the event or building the pattern
        /// area. Otherwise the event gets the final text and CreatePatternArea fits a new pattern
        /// area to it.
        /// </summary>
        public void ExtractPatternSearchText(string ocrText, bool showCustomizeDlg = true)
        {
            _TextPattern = ocrText;
            if (_TextPattern == null)
                _TextPattern = ImageTextRipper.GetTextFromLayer(_OCRFileName, null, _PatternSearchArea,
                    1024, PageSize.Value.Width, PageSize.Value.Height);

            if (string.IsNullOrEmpty(_TextPattern) || _Rule == null)
                return;
            SearchPatternDialog dlg;
            if (showCustomizeDlg)
            {
                dlg = new SearchPatternDialog(SearchPatternRulePart.PatternSearchArea, _TextPattern, _Rule.FeldArt);
                if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
                _TextPattern = dlg.SelectedText;
            }
            if (PatternTextCreated != null)
                PatternTextCreated(this, _TextPattern);
            CreatePatternArea();
        }
        #endregion


        /// <summary>
        /// Liefert false wenn Abbruch des Vorganges herbeigeführt wird
        /// </summary>
        /// <param name="layer">die sich anpassende Ebene</param>
        /// <param name="parentLayer">die sich umschließende Ebene</param>
        private bool FitLayerToText(Layer layer, Layer parentLayer, string text)
        {
            if (string.IsNullOrEmpty(text) || _Rule == null)
                return false;
            Rectangle rectParent;
            if (parentLayer != null)
                rectParent = new Rectangle(parentLayer.LocationLayer.X, parentLayer.LocationLayer.Y,
                    parentLayer.Bounds.Width, parentLayer.Bounds.Height);
            else
                rectParent = new Rectangle(0, 0, PageSize.Value.Width, PageSize.Value.Height);

            bool fFound = false;
            Rectangle rectFound = new Rectangle();
            if (_Rule.FeldArt == FeldArtBarcode)
            {
                var sPattern = string.Empty;
                NDCode xbc = ImageTextRipper.GetBarcodeFromLayer(_PageUID, SysCtx, ConvertFromAbsToRel(rectParent, PageSize.Value.Width,
                    PageSize.Value.Height), text, string.Empty, true);
                if (xbc != null && !string.IsNullOrEmpty(xbc.sValue))
                {
                    rectFound = ConvertFromRelToAbs(xbc.rfArea, PageSize.Value.Width, PageSize.Value.Height);
                    sPattern = xbc.sValue;
                }
                fFound = !string.IsNullOrEmpty(sPattern);
            }
            else
            {
                float xv1, yv1, xh1, yh1;
                if (CHelpers.GetRectangleFromText(text, _OCRFileName, (float)rectParent.X / PageSize.Value.Width, (float)rectParent.Y / PageSize.Value.Height,
                    (float)rectParent.Width / PageSize.Value.Width, (float)rectParent.Height / PageSize.Value.Height, 
                    out xv1, out yv1, out xh1, out yh1, 0) == 1)
                {// 1 ist falls gefunden wurde, 0 falls nichts gefunden
                    // The four outputs are page fractions and become x, y, width and height in
                    // pixels; with a page 2000 pixels wide, 0.1 gives 200.
                    rectFound = new Rectangle(ConvertToInt(xv1 * PageSize.Value.Width), ConvertToInt(yv1 * PageSize.Value.Height),
                        ConvertToInt(xh1 * PageSize.Value.Width), ConvertToInt(yh1 * PageSize.Value.Height));
                    fFound = true;
                }
            }

            if (!fFound || RectEnclosed(rectParent, rectFound) > 20)
            {
                //Hack: Wenn die Ermittelte Fläche (AnkerFlaeche) aus dem Suchbereich 
                //(Anker-SucheFlaeche) herausragt, wird angenommen 
                //dass die Erkennung fehlgeschlagen ist und es wird
                //die SuchFläche (Anker-SucheFlaeche) genommen.

                if (parentLayer == _AnchorSearchArea)
                {
                    RemoveLayer(_AnchorArea);
                    _AnchorArea = null;
                    _Link = null;
                    return false;
                }
                // For the pattern area the whole search area becomes the fitted rectangle, and
                // true is still returned.
                rectFound = rectParent;
            }
            SetLayerBound(layer, rectFound);
            return true;
        }

        /// <summary>
        /// Bounds and LocationLayer are both set because the layers here keep position in
        /// LocationLayer and use Bounds mainly for size.
        /// </summary>
        private static void SetLayerBound(Layer layer, Rectangle rectNew)
        {
            layer.Bounds = rectNew;
            layer.LocationLayer = new System.Drawing.Point(rectNew.X, rectNew.Y);
            layer.Invalidate();
        }

        /// <summary>
        /// Wird aufgerufen wenn die AnkerEbene in den Editiermodus geht.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AnchorArea_LayerMouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Marks the anchor as modified so the following mouse-up re-extracts its text, then
            // passes the event on to the layer.
            _ModifiedAnchorArea = true;
            _AnchorArea.ctrl_MouseUp(sender, e);
        }

        /// <summary>
        /// Does nothing without an anchor area or rule. Barcode rules read a barcode inside the
        /// anchor area and store its value as anchor text and its type in _TextPattern; other rules
        /// read the OCR text under the layer. Empty text ends here, and a cancelled dialog leaves
        /// the text as extracted without raising the event or fitting. Finally the anchor is fitted
        /// inside its search area, which can remove it.
        /// </summary>
        public void ExtractAnchorAreaText(bool showCustomizeDlg = true)
        {
            if (_AnchorArea == null || _Rule == null)
                return;

            NDCode xbc = null;

            //get the text
            if (_Rule.FeldArt == FeldArtBarcode)
            {
                Rectangle rectParent = new Rectangle(_AnchorArea.LocationLayer.X, _AnchorArea.LocationLayer.Y,
                    _AnchorArea.Bounds.Width, _AnchorArea.Bounds.Height);
                xbc = ImageTextRipper.GetBarcodeFromLayer(_PageUID, SysCtx, ConvertFromAbsToRel(rectParent, PageSize.Value.Width,
                    PageSize.Value.Height), null, null, false);
                if (xbc != null && !string.IsNullOrEmpty(xbc.sValue))
                {
                    _TextAnchor = xbc.sValue;
                    _TextPattern = xbc.sType; // hier bedeutet die Typbenennung den Barcode-Typ
                }
                else
                    _TextAnchor = null;
            }
            else
                _TextAnchor = ImageTextRipper.GetTextFromLayer(_OCRFileName, null, _AnchorArea, 1024, PageSize.Value.Width, PageSize.Value.Height);
            if (string.IsNullOrEmpty(_TextAnchor))
                return;

            if (showCustomizeDlg)
            {
                if (_Rule.FeldArt == FeldArtBarcode)
                {
                    SearchPatternDialog dlg = new SearchPatternDialog(xbc);
                    if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return;
                    _TextPattern = dlg.SelectedBarcodeType;
                    _TextAnchor = dlg.SelectedText;
                }
                else
                {
                    SearchPatternDialog dlg = new SearchPatternDialog(SearchPatternRulePart.Anchor, _TextAnchor, _Rule.FeldArt);
                    if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return;
                    _TextAnchor = dlg.SelectedText;
                }
            }
            if (AchorTextCreated != null)
                AchorTextCreated(this, _TextAnchor);
            FitLayerToText(_AnchorArea, _AnchorSearchArea, _TextAnchor);
        }

        /// <summary>
        /// Divides by the page size to give fractions; page 2000x3000 and rectangle (500, 600, 200,
        /// 300) give (0.25, 0.2, 0.1, 0.1).
        /// </summary>
        public static RectangleF ConvertFromAbsToRel(Rectangle rectAbs, int iWidth, int iHeight)
        {
            return new RectangleF((float)rectAbs.X / iWidth, (float)rectAbs.Y / iHeight, (float)rectAbs.Width / iWidth, (float)rectAbs.Height / iHeight);
        }

        /// <summary>
        /// Multiplies back and truncates, so (0.2555, ...) on a width of 2000 gives an x of 511.
        /// </summary>
        public static Rectangle ConvertFromRelToAbs(RectangleF rectRel, int iWidth, int iHeight)
        {
            return new Rectangle((int)(rectRel.X * iWidth), (int)(rectRel.Y * iHeight), (int)(rectRel.Width * iWidth), (int)(rectRel.Height * iHeight));
        }

        #region event handler
        /// <summary>
        /// Dieses Ereignis wird immer dann aufgerufen wenn eine neue Notiz in den vorhandenen LayerEbenen erzeugt wurde
        /// </summary>
        /// <param name="item"></param>
        private void RuleDesigner_LayerCreated(object sender, Layer item)
        {
            // Casts LayerID back to RulePart as set by CreateRulePartLayer; layers of other parts
            // are not handled here.
            switch ((RulePart)(item.LayerID))
            {
                case RulePart.AnchorSearchArea:
                    _AnchorSearchArea = (HighlightLayer)item;
                    AfterCreateAnchorSearchArea();
                    break;
                case RulePart.AnchorArea:
                    _AnchorArea = (HighlightLayer)item;
                    AfterCreateAnchorArea(true);
                    break;
                case RulePart.PatternSearchArea:
                    _PatternSearchArea = (HighlightLayer)item;
                    AfterCreatePatternSearchArea(true);
                    break;
            }
        }

        /// <summary>
        /// Runs when the user finishes drawing a pattern search area: the text is extracted and
        /// fitted, then linked to the anchor if one exists.
        /// </summary>
        public void AfterCreatePatternSearchArea(bool showCustomizeDlg = true)
        {
            ExtractPatternSearchText(null, showCustomizeDlg);
            ConnectLayers();
        }

        /// <summary>
        /// Returns without a pattern search area. The new pattern area starts with the search
        /// area's bounds and is never added through AddLayer; Control_UAPaint draws it instead.
        /// </summary>
        private void CreatePatternArea()
        {
            if (_PatternSearchArea == null)
                return;
            _PatternArea = new HighlightLayer();
            _PatternArea.Manager = this;
            _PatternArea.VisibleAutor = false;

            // und gleich optimal in die Bibliothek einpassen
            _PatternArea.Bounds = _PatternSearchArea.Bounds;
            _PatternArea.LocationLayer = _PatternSearchArea.LocationLayer;
            _PatternArea.HighlightColor = Color.FromArgb(202, 202, 255);

            string strOldText = _TextPattern; // eventuell Musterkorrektur, aber Schicht so lassen
            if (_Rule != null)
            {
                if (_Rule.FeldArt == FeldArtNumDgList || _Rule.FeldArt == FeldArtAlphaNum
                    || _Rule.FeldArt == FeldArtAlpha || _Rule.FeldArt == FeldArtCboxRef
                    || _Rule.FeldArt == FeldArtCboxArt)
                    //weil im Gegensatz zum alten Parser der wieder die Wortliste behandelt werden soll muss aus dem Muster die WL-Kennung
                    //wieder entfernt werden
                    strOldText = Regex.Replace(strOldText, @"[TJM]", "#");
            }
            FitLayerToText(_PatternArea, _PatternSearchArea, strOldText);
        }

        /// <summary>
        /// Checks that the new anchor lies inside its search area. If it does not, the layer is
        /// removed and the failing result is returned without extracting text; otherwise the text
        /// is extracted and the link rebuilt.
        /// </summary>
        public BoolResult AfterCreateAnchorArea(bool showCustomizeDlg = true)
        {
            BoolResult res = EndUpdateBounds();
            if (!res.Result)
            {
                RemoveLayer(_AnchorArea);
                _AnchorArea = null;

                return res;
            }
            ExtractAnchorAreaText(showCustomizeDlg);
            ConnectLayers();
            return res;
        }

        /// <summary>
        /// Shows the error text only when validation produced a message.
        /// </summary>
        public void AfterCreateAnchorSearchArea()
        {
            BoolResult res = AfterCreateAnchorSearchAreaSilent();
                
            if (!string.IsNullOrEmpty(res?.Error?.ErrorMsg))
            {
                MessageBox.Show(res.Error.ErrorMsg);
            }
        }

        /// <summary>
        /// Starts from success, because with no anchor area there is nothing to check. If an anchor
        /// exists and falls outside the new search area, the search area is deleted without raising
        /// the deleted event; otherwise the two layers are swapped. The created event only fires
        /// when a search area remains.
        /// </summary>
        public BoolResult AfterCreateAnchorSearchAreaSilent()
        {
            BoolResult res = new BoolResult(true, (string)null);
            if (_AnchorArea != null)
            {
                res = EndUpdateBounds();
                if (!res.Result)
                {
                    DeleteAnchorSearchArea(false);
                }
                else
                    SwapLayer(_AnchorSearchArea, _AnchorArea);
            }
            if (_AnchorSearchArea != null && AnchorSearchAreaCreated != null)
                AnchorSearchAreaCreated(this, new EventArgs());

            return res;
        }

        private void ConnectLayers()
        {
            if (_AnchorArea != null && _PatternArea != null)
            {
                _Link = new LinkLayer(this, _AnchorArea, _PatternArea);
                Invalidate();
            }
        }
        #endregion


        #region Mouse Events
        /// <summary>
        /// Ereignis, welches immer dann auftritt wenn die Schicht begonnen wird gezogen zu werden.
        /// e.X, e.Y dienen dazu die neue Notiz an der Stelle zu erzeugen wo sie gezeichnet werden soll.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void BeginLayerCreationMode(object sender, MouseEventArgs e)
        {
            if (_NewLayer.LayerID == 2 &&
                _AnchorSearchArea != null && !_AnchorSearchArea.Contains(e.Location))
            {
                MessageBox.Show("Der Anker darf nicht außerhalb seines Suchbereiches liegen!");
                return;
            }

            base.BeginLayerCreationMode(sender, e);
        }

        /// <summary>
        /// Refuses a second snapshot while one is pending; EndUpdateBounds clears it in every case,
        /// so each Begin call must be matched by one End call.
        /// </summary>
        public BoolResult BeginUpdateBounds()
        {
            if (boundsBeforeUpdate != null)
                return new BoolResult(false, "Ein Update-Vorgang steht noch aus!");

            boundsBeforeUpdate = new Rectangle?[2];
            boundsBeforeUpdate[0] = _AnchorSearchArea != null ? new Nullable<Rectangle>(
                                    new Rectangle(_AnchorSearchArea.LocationLayer, _AnchorSearchArea.Bounds.Size)) :
                                    null;
            boundsBeforeUpdate[1] = _AnchorArea != null ? new Nullable<Rectangle>(
                                    new Rectangle(_AnchorArea.LocationLayer, _AnchorArea.Bounds.Size)) :
                                    null;
            return new BoolResult(true, (string)null);
        }

        /// <summary>
        /// Succeeds when either layer is missing or the anchor lies fully inside its search area.
        /// When it sticks out, both layers are put back to the snapshot, but only if both were
        /// recorded, and a failing result is returned. The snapshot is cleared in the finally block
        /// on every path.
        /// </summary>
        public BoolResult EndUpdateBounds()
        {
            BoolResult bres = new BoolResult(true, (string)null);
            try
            {
                if (_AnchorSearchArea == null || _AnchorArea == null)
                    return new BoolResult(true, (string)null);

                if (LayerEnclosed(_AnchorSearchArea, _AnchorArea) != 0)
                {
                    if (boundsBeforeUpdate != null && boundsBeforeUpdate[0].HasValue && boundsBeforeUpdate[1].HasValue)
                    {
                        _AnchorSearchArea.LocationLayer = boundsBeforeUpdate[0].Value.Location;
                        // Bounds gets a zero origin because position is held in LocationLayer.
                        _AnchorSearchArea.Bounds = new Rectangle(0, 0, boundsBeforeUpdate[0].Value.Width, boundsBeforeUpdate[0].Value.Height);
                        _AnchorArea.LocationLayer = boundsBeforeUpdate[1].Value.Location;
                        _AnchorArea.Bounds = new Rectangle(0, 0, boundsBeforeUpdate[1].Value.Width, boundsBeforeUpdate[1].Value.Height);
                    }
                    return new BoolResult(false, "Der Anker darf nicht außerhalb seines Suchbereiches liegen!");
                }
                return bres;
            }
            finally
            {
                boundsBeforeUpdate = null;
            }
        }

        /// <summary>
        /// Ereigniss, welches sehr oft auftritt.
        /// Vor allem wenn die Maus über den Designer fährt.
        /// Mit diesem Event muss vor allem die Neuerstellte Ebene z.B.: ein neuer Bereich
        /// müssen auf ihre Größe angepasst werden.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Control_MouseMove(object sender, MouseEventArgs e)
        {
            Layer layerToCheck = _NewLayer;
            if(layerToCheck == null && SelectedNotes.Count == 1)
                layerToCheck = SelectedNotes[0];
            if(layerToCheck != null)
            {
                if (layerToCheck.Moving || ((DragHandleLayer)(object)layerToCheck).DraggingMode)
                {
                    //check only Enclose if _AnchorSearchArea bezieht sich auf _AnchorArea
                    if (layerToCheck.LayerID == 1 && _AnchorArea != null && !_LayerCreationMode && _AnchorSearchArea != null)
                    {
                        BeginUpdateBounds();
                        _AnchorSearchArea.ctrl_MouseMove(sender, e);
                        EndUpdateBounds();
                    }
                    else
                        if (layerToCheck.LayerID == 2 && _AnchorSearchArea != null)
                    {
                        // During creation the layer being drawn is checked; otherwise only a
                        // selected anchor area, which is also marked modified so mouse-up
                        // re-extracts its text.
                        Layer layerOfInterest = null;
                        if (_LayerCreationMode)
                            layerOfInterest = _NewLayer;
                        else
                            if (_AnchorArea != null && _AnchorArea.Selected)
                            {
                                layerOfInterest = _AnchorArea;
                                _ModifiedAnchorArea = true;
                            }
                        if (layerOfInterest != null)
                        {
                            // ein messy workaround s.d.s. das Umschliessen funktioniert und die Klickfläche
                            // nicht zu klein wird
                            Point oldLoc = layerOfInterest.LocationLayer;
                            Rectangle oldBounds = layerOfInterest.Bounds;
                            BeginUpdateBounds();
                            layerOfInterest.ctrl_MouseMove(sender, e);
                            // EndUpdateBounds only checks _AnchorArea, so a layer still being
                            // drawn is checked again here; when it sticks out, its old position
                            // and size are restored and the base handler is skipped.
                            if (EndUpdateBounds().Result && LayerEnclosed(_AnchorSearchArea, layerOfInterest) != 0)
                            {
                                layerOfInterest.LocationLayer = oldLoc;
                                layerOfInterest.Bounds = oldBounds;
                                return;
                            }
                        }
                    }
                }
            }
            base.Control_MouseMove(sender, e);
        }

        /// <summary>
        /// Builds both rectangles from LocationLayer plus the size from Bounds before comparing
        /// them.
        /// </summary>
        private int LayerEnclosed(Layer l1, Layer l2)
        {
            Rectangle rect1 = l1.Bounds;
            rect1.X = l1.LocationLayer.X;
            rect1.Y = l1.LocationLayer.Y;

            Rectangle rect2 = l2.Bounds;
            rect2.X = l2.LocationLayer.X;
            rect2.Y = l2.LocationLayer.Y;

            return RectEnclosed(rect1, rect2);
        }

        /// <summary>
        /// Adds up how far rect2 sticks out of rect1 on each side, so 0 means fully inside. For
        /// rect1 (0, 0, 100, 100) and rect2 (90, 10, 30, 20) only the right side overhangs, by 120
        /// - 100, giving 20.
        /// </summary>
        int RectEnclosed(Rectangle rect1, Rectangle rect2)
        {
            int inside = 0;
            int dist = rect1.Right - rect2.Right;
            if (dist < 0)
                inside += dist;
            dist = rect2.Left - rect1.Left;
            if (dist < 0)
                inside += dist;
            dist = rect2.Top - rect1.Top;
            if (dist < 0)
                inside += dist;
            dist = rect1.Bottom - rect2.Bottom;
            if (dist < 0)
                inside += dist;
            return Math.Abs(inside);
        }
        #endregion


        #region Paint Event           
        /// <summary>
        /// Nothing is drawn while the designer is hidden. The pattern area and link are painted
        /// after the base layers, since they are not drawn by the base class.
        /// </summary>
        protected override void Control_UAPaint(object sender, PaintEventArgs e)
        {
            //nach dem Zeichnen die Schichten hinzufügen.
            if (!this.Visible)
                return;

            base.Control_UAPaint(sender, e);

            if (_PatternArea != null)
            {
                _PatternArea.OnPaint(e);
            }
            if (_Link != null)
                _Link.OnPaint(e);
        }
        #endregion


        #region Business Rule
        #region Umrechnugnsmethoden
        /// <summary>
        /// 12.5 becomes 13 and 12.4 becomes 12.
        /// </summary>
        private int ConvertToInt(float fV)
        {
            // kaufmännisch runden (nur für positive Werte)
            return (int)(fV + 0.5);
        }

        /// <summary>
        /// "Zeichnet" die Schichten entsprechend der geladenen Regel in den Designer
        /// </summary>
        public void SetRule(RuleData rule, bool autoCompleteRule = true)
        {
            DeleteRule();
            _Rule = rule;

            if (rule == null || rule.IsBaseRuleEmpty())
                return;

            // 1ger Anker
            if (!rule.Anker.Bereich.IsEmpty)
                CreateAnchorSearchArea(rule.Anker.Bereich);

            if (!string.IsNullOrEmpty(rule.Anker.TextMuster) || autoCompleteRule)
            {
                RectangleF bereich;
                if (_AnchorSearchArea == null)
                    bereich = new RectangleF(0, 0, 1, 1);
                else
                    bereich = new RectangleF(
                        _AnchorSearchArea.LocationLayer.X * DistanceRatioH, _AnchorSearchArea.LocationLayer.Y * DistanceRatioV,
                        _AnchorSearchArea.Bounds.Width * DistanceRatioH, _AnchorSearchArea.Bounds.Height * DistanceRatioV);
                CreateAnchorArea(rule.Anker.TextMuster, bereich);
            }

            // Muster
            if (!rule.Muster.Bereich.IsEmpty)
            {
                PointF location;
                if (_AnchorArea != null)
                    location = new PointF(_AnchorArea.LocationLayer.X * DistanceRatioH + rule.Vector.X, _AnchorArea.LocationLayer.Y * DistanceRatioV + rule.Vector.Y);
                else
                    location = new PointF(rule.Muster.Bereich.X, rule.Muster.Bereich.Y);
                CreatePatternSearchArea(rule.Muster.TextMuster, location, rule.Muster.Bereich);
            }
        }

        /// <summary>
        /// offsetVector is an absolute relative position, not a delta; SetRule has already added
        /// the vector. Recording _OldPatternBound makes GetRule treat this area as unchanged until
        /// the user moves or resizes it.
        /// </summary>
        public void CreatePatternSearchArea(string musterText, PointF offsetVector, RectangleF bereich)
        {
            Point location = new Point(ConvertToInt(offsetVector.X / DistanceRatioH), ConvertToInt(offsetVector.Y / DistanceRatioV));
            _PatternSearchArea = (HighlightLayer)CreateRulePartLayer(RulePart.PatternSearchArea, false);
            _PatternSearchArea.Bounds = new Rectangle(0, 0, ConvertToInt(bereich.Width / DistanceRatioH), ConvertToInt(bereich.Height / DistanceRatioV));
            _PatternSearchArea.LocationLayer = location;
            _OldPatternBound = new Rectangle(_PatternSearchArea.LocationLayer.X, _PatternSearchArea.LocationLayer.Y, _PatternSearchArea.Bounds.Width, _PatternSearchArea.Bounds.Height);
            AddLayer(_PatternSearchArea);

            _TextPattern = musterText;
            CreatePatternArea();
            ConnectLayers();
        }

        /// <summary>
        /// Adds the layer at the given area, then fitting shrinks it onto the text inside the
        /// anchor search area or, when that fails, removes it again.
        /// </summary>
        public void CreateAnchorArea(string ankerText, RectangleF bereich)
        {
            Rectangle rect = new Rectangle(ConvertToInt(bereich.X / DistanceRatioH), ConvertToInt(bereich.Y / DistanceRatioV), ConvertToInt(bereich.Width / DistanceRatioH), ConvertToInt(bereich.Height / DistanceRatioV));
            _AnchorArea = (HighlightLayer)CreateRulePartLayer(RulePart.AnchorArea, false);
            _AnchorArea.Bounds = new Rectangle(0, 0, rect.Width, rect.Height);
            _AnchorArea.LocationLayer = new Point(rect.X, rect.Y);
            AddLayer(_AnchorArea);
            _TextAnchor = ankerText;

            // try and resize the layer
            FitLayerToText(_AnchorArea, _AnchorSearchArea, _TextAnchor);
        }

        /// <summary>
        /// _OldAnchorBound gets the same pixel rectangle, so GetRule sees no change until the area
        /// is edited.
        /// </summary>
        public void CreateAnchorSearchArea(RectangleF bereich)
        {
            _AnchorSearchArea = (HighlightLayer)CreateRulePartLayer(RulePart.AnchorSearchArea, false);
            Rectangle rect = new Rectangle(ConvertToInt(bereich.X / DistanceRatioH), ConvertToInt(bereich.Y / DistanceRatioV), ConvertToInt(bereich.Width / DistanceRatioH), ConvertToInt(bereich.Height / DistanceRatioV));
            _AnchorSearchArea.Bounds = new Rectangle(0, 0, rect.Width, rect.Height);
            _AnchorSearchArea.LocationLayer = new Point(rect.X, rect.Y);
            _OldAnchorBound = rect;
            AddLayer(_AnchorSearchArea);
        }
        #endregion 

        /// <summary>
        /// Returns null without a rule. Otherwise the rule is only rewritten when a search area
        /// differs from its restored bounds or when the flag is false; a missing layer counts as an
        /// empty rectangle, and after DeleteRule the stored bounds are empty too. Anker.Bereich
        /// holds the anchor search area, not the anchor area; the anchor position only enters
        /// through Vector, which is updated only while both the anchor and the pattern search area
        /// exist.
        /// </summary>
        public RuleData GetRule(bool recalcIfBoundChangedOnly = true)
        {
            if (_Rule != null)
            {
                RectangleF anchorRect = new RectangleF();
                RulePartData anker = new RulePartData();

                Rectangle anchorSearchArea = new Rectangle();
                Rectangle patternSearchArea = new Rectangle();
                if (_AnchorSearchArea != null)
                    anchorSearchArea = new Rectangle(_AnchorSearchArea.LocationLayer.X, _AnchorSearchArea.LocationLayer.Y, _AnchorSearchArea.Bounds.Width, _AnchorSearchArea.Bounds.Height);
                if (_PatternSearchArea != null)
                    patternSearchArea = new Rectangle(_PatternSearchArea.LocationLayer.X, _PatternSearchArea.LocationLayer.Y,
                        _PatternSearchArea.Bounds.Width, _PatternSearchArea.Bounds.Height);

                if (!patternSearchArea.Equals(_OldPatternBound) || !anchorSearchArea.Equals(_OldAnchorBound) || !recalcIfBoundChangedOnly)
                {
                    if (_AnchorSearchArea != null)
                        anchorRect = new RectangleF(
                            _AnchorSearchArea.LocationLayer.X * DistanceRatioH, _AnchorSearchArea.LocationLayer.Y * DistanceRatioV,
                            _AnchorSearchArea.Bounds.Width * DistanceRatioH, _AnchorSearchArea.Bounds.Height * DistanceRatioV);

                    anker.TextMuster = _TextAnchor;
                    anker.Bereich = anchorRect;

                    RulePartData patternSearchAreaData = new RulePartData();
                    if (_PatternSearchArea != null)
                    {
                        patternSearchAreaData.Bereich = new RectangleF(
                                            _PatternSearchArea.LocationLayer.X * DistanceRatioH, _PatternSearchArea.LocationLayer.Y * DistanceRatioV,
                                            _PatternSearchArea.Bounds.Width * DistanceRatioH, _PatternSearchArea.Bounds.Height * DistanceRatioV);
                    }

                    patternSearchAreaData.TextMuster = _TextPattern;

                    if (_AnchorArea != null && _PatternSearchArea != null)
                        _Rule.Vector = new PointF(
                            (_PatternSearchArea.LocationLayer.X - _AnchorArea.LocationLayer.X) * DistanceRatioH, (_PatternSearchArea.LocationLayer.Y - _AnchorArea.LocationLayer.Y) * DistanceRatioV);

                    _Rule.Anker = anker;
                    _Rule.Muster = patternSearchAreaData;
                }
            }
            return _Rule;
        }
        #endregion


        #region Layer Delete
        /// <summary>
        /// Clears all layers, texts, stored bounds and the rule itself; callers that want to keep
        /// the rule read it with GetRule first.
        /// </summary>
        public void DeleteRule()
        {
            _AnchorArea = null;
            _Link = null;
            _AnchorSearchArea = null;
            _PatternArea = null;
            _PatternSearchArea = null;
            _TextAnchor = "";
            _TextPattern = "";
            _OldAnchorBound = new Rectangle();
            _OldPatternBound = new Rectangle();
            _Rule = null;
            RemoveLayer(Notes);
        }

        /// <summary>
        /// Only the search area is removed; later fits of the anchor then use the whole page, and
        /// GetRule stores an empty anchor area.
        /// </summary>
        public void SetAnchorSearchAreaToGlobal()
        {
            if (_AnchorSearchArea != null)
            {
                RemoveLayer(_AnchorSearchArea);
                _AnchorSearchArea = null;
            }
        }

        /// <summary>
        /// Dropping _NewLayer cancels a layer that is still being drawn.
        /// </summary>
        public void AbortEditMode()
        {
            _NewLayer = null;
        }
        #endregion
    }
}
