/*
 * Connects this UD instance to the stack manager and its display components, and handles switching
 * the Mandant and importing accounts. OnStart subscribes the instance to the stack manager's
 * events and registers each optional component that is present. The handlers then pass each stack,
 * document, page and state change on to the document manager, input mask, journals, viewers, job
 * view and Vorgang view, each behind a null check. OCR text for amount and date fields is
 * normalised here before the base class receives it. SetMandant runs the base switch first, then
 * the Fibu import settings, the booking period, the account import and the Mandant import. Dispose
 * and UnregisterAll remove these links again.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;
using Dralalio.Common; // UniEnum
using Dralalio.ContextExt;
using Dralalio.Context;
using Dralalio.UACommonDlg;
using Dralalio.UACommonDlg.Wawi;
using Dralalio.DB;
using UAManagement;
using CAbgleich = UAManagement.CAbgleich;
using Dralalio.ObjMan;
using Dralalio.AddIn;
using Dralalio.Viewer;
using Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl;
using Dralalio.Viewer.Controls.DocViewerCtrl;
using Dralalio.Device;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.Doc;
using Dralalio.UACommonUD.Konten;
using Dralalio.UACommonUD.FibuSettingsCtrl;
using Dralalio.Bririvan.UDDataUICtrl;
using Dralalio.Bririvan.UDInputMaskCtrl;
using Dralalio.Bririvan.UDInputMaskCtrl.Datev;
using System.Linq;
using System.Data.Odbc;
using common_cs;
using System.Diagnostics;
using System.ComponentModel;
using Dralalio.UARegel;

namespace Dralalio
{
    public partial class UDInstance
        :
        CapInstance
    {
        #region Properties
        /// <summary>
        /// Starts as true; nothing in this file reads or changes it.
        /// </summary>
        private bool _AutoKontenUpdate = true;
        /// <summary>
        /// Starts as true. If SYSPARA has no UD_MandantImport row, LoadAutoMandantImportSetting
        /// writes this value as the default. OnStart then overwrites it with the stored setting.
        /// </summary>
        private bool _bAutoMandantImport = true;
        #endregion Properties

        #region Standard-Eingabemaske
        /// <summary>
        /// Installs the general input mask as InputMask. Each OCR transmitter it exposes is
        /// registered with this instance, and zoom handlers are hooked to its control collections.
        /// Returns true on every path that does not throw.
        /// </summary>
        private bool LoadStdUDInputMask()
        {
            IUDInputMaskTab iMaskTab = null;

            UDGeneralInputMask iMask = new UDGeneralInputMask();
            iMaskTab = iMask;

            InputMask = iMask;

            // The mask's transmitters are added so that OCR text read while one of its fields is
            // active reaches this instance.
            foreach (Dralalio.Common.IOcrTransmitter iTrans in iMask.GetTransmitters())
            {
                this.AddOcrTransmitter(iTrans);
            }

            foreach (Control.ControlCollection cc in iMask.GetControllCollections4Zoom())
            {
                RegisterZoomOutIdxFields(cc);
            }
            return true;
        }
        #endregion

        #region Automatisches Zoomen in der Off Control
        /// <summary>
        /// Only the direct children of the collection are checked; nested containers are not
        /// walked. A control qualifies only when its Tag text is exactly "Konto", "Gegenkonto" or
        /// "BU", compared case-sensitively.
        /// </summary>
        private void RegisterZoomOutIdxFields(Control.ControlCollection cc)
        {
            foreach (Control ctl in cc)
            {
                if (ctl.Tag != null)
                {
                    string tag = ctl.Tag.ToString();
                    if (tag == "Konto" || tag == "Gegenkonto" || tag == "BU")
                    {
                        // The handler is added with +=, so registering the same collection twice
                        // makes it run twice for each Enter.
                        ctl.Enter += new EventHandler(OnZoomOutControlEnter);
                    }
                }
            }
        }
        /// <summary>
        /// Runs only in correction mode, when the user enters an account or BU field.
        /// </summary>
        private void OnZoomOutControlEnter(object sender, EventArgs e)
        {
            if(_UserContext.Data.UD_CORRECTION_MODE)
            {
                // Assigning the filter to itself runs the StandardViewFilter setter again with an
                // unchanged value. Any work in that setter is repeated without the filter being
                // changed.
                _UAAnnDocViewer.ViewerFilter.StandardViewFilter = _UAAnnDocViewer.ViewerFilter.StandardViewFilter;
            }
        }
        #endregion

        #region Registrierung der Anzeige-Komponenten + Aktionen beim Wechsel unterhalb des Stapels
        /// <summary>
        /// zum SetXMLExportVersion aus annodaten.dll uebernommen
        /// </summary>
        public void SetXMLExportVersion(int nXMLExportVersion)
        {
            if (nXMLExportVersion < 1 && nXMLExportVersion > 4)
                throw new Exception(string.Format("Unzulässiger Parameter in SetXMLExportVersion '{0}'.", nXMLExportVersion.ToString()));

            // The stored export version is one less than the argument, so a caller passing 3
            // leaves 2 in XMLExportVersion.
            _SystemContext.Data.XMLExportVersion = nXMLExportVersion - 1;
        }

        #endregion

        #region Konstruktor/Destruktor
        public UDInstance()
        {
            InitInstance();
        }

        public UDInstance(CSystemContext SystemContext, CUserContext UserContext) : base(SystemContext,UserContext)
        {
            InitInstance();
        }
        /// <summary>
        /// Both constructors end here, so the Java daemon is started for every instance, whichever
        /// constructor is used.
        /// </summary>
        private void InitInstance()
        {
            this.StartJavaDaemon();
        }
         
         
        /// <summary>
        /// Order matters: base.OnStart runs first, and the stack manager events below are
        /// subscribed without a null check. _StapelManager must therefore exist once the base has
        /// started. Each call subscribes the handlers again with +=.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            // A standard external Fibu is created only when none exists yet, so the Fibu
            // registration below normally has an object to register.
            if (this._ExternFibu == null)
            {
                this.CreateStdExternFibu();
            }

            //############################################## StapelManager Events #######################################################
            this._StapelManager.ActiveObjectChanged += new EventHandler<ActiveObjectChangedArgs>(this._StapelManager_ActiveObject);
            this._StapelManager.DocSelected += new EventHandler<DocumentSelectedEventArgs>(this._StapelManager_DocumentSelected);
            this._StapelManager.PageSelected += new PageSelectedEventHandler(this._StapelManager_PageSelected);
            this._StapelManager.StackModified += new EventHandler<StackChangedEventArgs>(_StapelManager_StackModified);
            this._StapelManager.StackCreated += new EventHandler<StackChangedEventArgs>(_StapelManager_StackCreated);
            this._StapelManager.StackDeleted += new EventHandler<StackChangedEventArgs>(_StapelManager_StackDeleted);
            this._StapelManager.DocStateChanged += new EventHandler<DocStateChangedEventArgs>(_StapelManager_DocStateChanged);
            this._StapelManager.DMSProcessCreated += new EventHandler<DmsProcessCreatedEventArgs>(_StapelManager_DMSProcessCreated);
            this._StapelManager.SetNextVisibleDoc += new EventHandler<CancelEventArgs>(_StapelManager_SetNextVisibleDoc);
            this._StapelManager.SetNextVisibleUnlockedDoc += new EventHandler<CancelEventArgs>(_StapelManager_SetNextVisibleUnlockedDoc);

            //############################################## External Fibu Events #######################################################
            if (this._ExternFibu != null)
            {
                // Each Register call below runs only when its component exists. A component set up
                // later is not hooked up by this method.
                RegisterExternFibu();
            }

            //############################################## DocManager #######################################################
            if (this._UADocManager != null)
            {
                RegisterDocManager();
            }
            if (this._UAAnnDocViewer != null)
            {
                RegisterDocViewer();
            }
            if (this._UADataUI != null)
            {
                RegisterDataUI();
            }
            if (this._InputMask != null)
            {
                RegisterInputMask();
            }

            if (this._UDJournal != null)
            {
                RegisterUDJournal();
            }

            if (this._UAVorgang != null)
                RegisterUDVorgang();

            if (this._UADocViewer != null)
                RegisterHeftungsViewer();

            if (this._UAJob != null)
                RegisterUDJob();


            if (this._SceyeCtrl != null)
                RegisterScyeCtrl();

            if (this.BuWkViewer != null)
                RegisterBuWkViewer();

            // Reads the setting from the SYSPARA table, and inserts it there if it is missing,
            // before any Mandant switch can look at AutoMandantImport.
            this._bAutoMandantImport = LoadAutoMandantImportSetting();

            // 18-07-2022 #CS_ARCHPDF
            this._bArchiveAsPdfFlag = this._UserContext.Data.ARCHIV_PDF_UD;
            // The PDF archive flag comes from the user context and is copied to the stack manager
            // so that both use the same value.
            this._StapelManager.ArchiveAsPdfFlag = this._bArchiveAsPdfFlag;
        }
        /// <summary>
        /// Loads the whole SYSPARA table over the UD connection and looks for the row named
        /// UD_MandantImport. The setting is on only when INT_WERT equals 1; a stored 0 or 2 both
        /// give false. When no row exists, a new one is written with the current field value (1 for
        /// the default true), and that value is returned.
        /// </summary>
        private bool LoadAutoMandantImportSetting()
        {
            DsPgmIni.SYSPARA_DataTable syspara = new DsPgmIni.SYSPARA_DataTable();
            DsPgmIniTableAdapters.SYSPARA_TableAdapter syspara_ta = new DsPgmIniTableAdapters.SYSPARA_TableAdapter();
            OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            syspara_ta.Connection = con;
            syspara_ta.Fill(syspara);

            DsPgmIni.SYSPARA_Row[] rows = syspara.Select("Name='UD_MandantImport'") as DsPgmIni.SYSPARA_Row[];
            if (rows.Length > 0)
                return rows[0].INT_WERT.Equals(1);
            else
            {
                DsPgmIni.SYSPARA_Row row = syspara.NewSYSPARA_Row();
                row.NAME = "UD_MandantImport";
                row.INT_WERT = this._bAutoMandantImport ? 1 : 0;
                syspara.AddSYSPARA_Row(row);
                // Update writes the added row back to the database, so later starts find it and do
                // not insert it again.
                syspara_ta.Update(syspara);
                return this._bAutoMandantImport;
            }
        }
        /// <summary>
        /// Both "next visible" requests are forwarded only when a document manager exists;
        /// otherwise they have no effect.
        /// </summary>
        void _StapelManager_SetNextVisibleUnlockedDoc(object sender, CancelEventArgs e)
        {
            if (_UADocManager != null) _UADocManager.SetNextVisibleUnlockedDoc();
        }
        void _StapelManager_SetNextVisibleDoc(object sender, CancelEventArgs e)
        {
            if (_UADocManager != null) _UADocManager.SetNextVisibleDoc();
        }
        /// <summary>
        /// Converts the masks to the V4 format once. The flag is set only after ConvertMask2V4
        /// returns, so a conversion that throws leaves MaskV4 false and the conversion is tried
        /// again on the next call.
        /// </summary>
        private void UpdateMasks()
        {
            if (!_SystemContext.Data.MaskV4)
            {
                ConvertMask2V4();
                _SystemContext.Data.MaskV4 = true;
            }
        }
        #endregion
        private void Konten_SachkontoDeleted(object sender, SachkontoChangedEventArgs e)
        {
        }

        private void Konten_SachkontoAdded(object sender, SachkontoChangedEventArgs e)
        {
        }

        private void Konten_PersonenkontoDeleted(object sender, PersonenkontoChangedEventArgs e)
        {
        }

        private void Konten_PersonenkontoAdded(object sender, PersonenkontoChangedEventArgs e)
        {
        }
        
        /// <summary>
        /// For amount and date fields the OCR text is rewritten in place in args before
        /// base.OnOcrTextReceived sees it. Other field types, or an empty FieldTypeTag, pass
        /// through unchanged. The tag is upper-cased first, so "netto" matches too.
        /// </summary>
        protected override void OnOcrTextReceived(object sender, Dralalio.Common.OcrTextReceivedEventArgs args)
        {
            string fieldTxt = args.Text;
            if (!String.IsNullOrEmpty(_OCRViewController.Context.CurSearchContext.FieldTypeTag))
            {
                switch (_OCRViewController.Context.CurSearchContext.FieldTypeTag.ToUpper())
                {
                    case ("UMSATZ"):
                    case ("NETTO"):
                    case ("BRUTTO"):
                        {
                            double nNetto = 0.0;
                            // Splitting on both '\r' and '\n' turns a "\r\n" break into an empty
                            // entry. That entry fails TryParse and is skipped, as is any line that
                            // will not parse after NormUmsatz.
                            string[] lines = args.MultiLineText.Split(new char[] { '\r', '\n' });
                            for (int i = 0; i < lines.Length; i++)
                            {
                                fieldTxt = lines[i].Trim();
                                fieldTxt = CHelpers.NormUmsatz(fieldTxt);
                                double dblVal = 0.0;
                                // Lines are summed. Two lines parsing to 10.5 and 4.5 give 15,
                                // which the format below writes with two decimals under the
                                // current culture before it is normalised again.
                                if (double.TryParse(fieldTxt, out dblVal))
                                    nNetto += dblVal;
                            }
                            fieldTxt = string.Format("{0:0.00}", nNetto);
                            fieldTxt = CHelpers.NormUmsatz(fieldTxt);
                            args.Text = fieldTxt;
                            // Text and MultiLineText both receive the single total, so the
                            // multi-line form no longer holds the separate lines.
                            args.MultiLineText = fieldTxt;
                        }
                                break;
                    case ("DATUM"):
                    case ("FÄLLIGKEIT"):
                        {
                            DateTime dt;

                            // If no date can be extracted, fieldTxt keeps the original args.Text.
                            // MultiLineText is still replaced by that single-line text.
                            if (SystemContext.Data.TryExtractDate(args.MultiLineText, out dt))
                            {
                                // A found date is always written as day.month.four-digit year, for
                                // example 07.03.2024.
                                fieldTxt = dt.ToString("dd.MM.yyyy");
                            }
                            args.Text = fieldTxt;
                            args.MultiLineText = fieldTxt;
                        }
                        break;
                }
            }
            
            // Runs for every field type, after any rewrite above.
            base.OnOcrTextReceived(sender, args);
        }

        #region StapelManager Registrationen
        #region External Fibu
        /// <summary>
        /// After a DMS process is created, the document manager refreshes the current stack before
        /// the Vorgang view reloads its entries.
        /// </summary>
        private void _StapelManager_DMSProcessCreated(object sender, DmsProcessCreatedEventArgs e)
        {
            if (this._UADocManager != null)
                this._UADocManager.UpdateCurrentStapel();

            if (this._UAVorgang != null)
                this._UAVorgang.RefreshEntrys();
        }
        #endregion
        #region DocManager
        /// <summary>
        /// The state change goes to each component that exists. The two journals receive it only if
        /// they implement IUDBuAnsicht.
        /// </summary>
        private void _StapelManager_DocStateChanged(object sender, DocStateChangedEventArgs e)
        {
            if (this._UADocManager != null)
                this._UADocManager.OnDocStateChanged(sender, e);
            if (this._InputMask != null)
                this._InputMask.OnDocStateChanged(sender, e);
            if (this._UDJournal != null)
                if(this._UDJournal is IUDBuAnsicht)
                    (this._UDJournal as IUDBuAnsicht).OnDocStateChanged(sender, e);
            if (this._UDSepaJournal != null)
                if (this._UDSepaJournal is IUDBuAnsicht)
                    (this._UDSepaJournal as IUDBuAnsicht).OnDocStateChanged(sender, e);

            if (this._UAAnnDocViewer != null)
                this._UAAnnDocViewer.OnDocStateChanged(sender, e);
        }
        private void _StapelManager_StackDeleted(object sender, StackChangedEventArgs e)
        {
        }
        /// <summary>
        /// Only the document manager is told about a new stack, using the new stack's UID.
        /// </summary>
        private void _StapelManager_StackCreated(object sender, StackChangedEventArgs e)
        {
            if (this._UADocManager != null)
                this._UADocManager.OnStackCreated(e.UID);
        }
        /// <summary>
        /// _bActiveChanging stays true for the whole dispatch, so other code can tell it is running
        /// inside an active-object change. The finally block clears it and syncs the OCR view even
        /// when a handler throws.
        /// </summary>
        private void _StapelManager_ActiveObject(object sender, ActiveObjectChangedArgs e)
        {
            _bActiveChanging = true;
            try
            {
                this.OnActiveObjectChanged(sender, e);
            }
            finally
            {
                _bActiveChanging = false;

                // The OCR view is given the active page, document, Heft ID and text provider after
                // all components have seen the change. The single-document OCR view is redrawn
                // only when its search context is marked dirty.
                this._OCRViewController.SetCurViewState(this._StapelManager?.ActivePageUid, this._StapelManager?.ActiveDocumentUid, this._UAAnnDocViewer?.StrHeftId, this.GetDocTextAccessProvider());
                if (this._OCRViewController?.Context?.CurSearchContext != null && this._OCRViewController.Context.CurSearchContext.ViewIsDirty == true)
                    this.OnUpdateOCRViewSingleDocView(this._OCRViewController.Context.CurSearchContext, this._OCRViewController.DocTextProvider.Highlighter);
            }
        }
        /// <summary>
        /// A dynamic input mask switches first to the mask of the current stack, so the components
        /// notified later see the matching mask. Then the viewers are chosen, and the change is
        /// forwarded to the document manager, journals, job view and Vorgang view in that order.
        /// </summary>
        private void OnActiveObjectChanged(object sender, ActiveObjectChangedArgs e)
        {
            if(this._InputMask != null && this._InputMask is IUDDynamicInputMask)
            {
                CStack curStapel = _StapelManager.GetCurrentStack();
                if(curStapel != null)
                    (this._InputMask as IUDDynamicInputMask).SetNewMask(curStapel.MaskId);
            }

            if (!string.IsNullOrEmpty(e.DocUID))
            {
                // A document that the stack manager does not know but that is an archive ID is
                // shown in the Heftungs viewer. This swap happens only if the annotation viewer
                // also exists, because its filter is copied over first.
                if (this._UADocViewer != null && this.StapelManager.GetDocumentFromID(e.DocUID) == null && this.IsArchivID(e.DocUID))
                {
                    if (this._UAAnnDocViewer != null)
                    {
                        StandardView viewFilter = this._UAAnnDocViewer.StandardViewFilter;
                        if (this._UADocViewer != null)
                        {
                            this._UADocViewer.StandardViewFilter = viewFilter;
                            this._UADocViewer.Visible = true;
                        }
                        this._UAAnnDocViewer.Visible = false;
                    }
                }
                else if (this._UAAnnDocViewer != null)
                {
                    if (this._UADocViewer != null)
                    {
                        this._UADocViewer.Visible = false;
                    }
                    this._UAAnnDocViewer.Visible = true;
                }
            }
            else
            {
                if (this._buWkController != null)
                {
                    // With no document UID, the Buchungs controller is reset with 1900-01-01 for
                    // both dates and the values -1 and 0.
                    this._buWkController.SetNewDocument(null, new DateTime(1900, 1, 1), new DateTime(1900, 1, 1), -1, 0);
                }
            }

            if (this._UADocManager != null)
            {
                this._UADocManager.OnActiveObjectChangedArgs(e);
            }

            if (this._UDJournal != null)
                if(this._UDJournal is IUDBuAnsicht)
                    (this._UDJournal as IUDBuAnsicht).OnActiveChanged(sender, e);
            if (this._UDSepaJournal != null)
                if (this._UDSepaJournal is IUDBuAnsicht)
                    (this._UDSepaJournal as IUDBuAnsicht).OnActiveChanged(sender, e);

            if (this._UAJob != null)
                this._UAJob.OnActiveChanged(sender, e);

            if (this._UAVorgang != null)
                this._UAVorgang.OnActiveChanged(sender, e);
        }
        /// <summary>
        /// Components are updated in a fixed order: document manager, then journals, then the input
        /// mask. The index highlight refresh at the end runs for every stack change, whatever its
        /// action and whether or not a mask exists.
        /// </summary>
        private void _StapelManager_StackModified(object sender, StackChangedEventArgs e)
        {
            if (this._UADocManager != null)
            {   
                this._UADocManager.UpdateManager(e);
            }
            if (this._UDJournal != null)
                if(this._UDJournal is IUDBuAnsicht)
                    (this._UDJournal as IUDBuAnsicht).OnStackModified(sender, e);
            if (this._UDSepaJournal != null)
                if (this._UDSepaJournal is IUDBuAnsicht)
                    (this._UDSepaJournal as IUDBuAnsicht).OnStackModified(sender, e);
            if (this._InputMask != null)
            {
                // The input mask is told about individual documents only when the stack's content
                // changed. Stack-level creates or deletes do not reach it here.
                if (e.Action == CONTAINER_ACTION.CONTENT_CHANGED)
                {
                    if (e.ChangedFolders != null)
                    {
                        foreach (FolderChangedEventArgs fo in e.ChangedFolders)
                        {
                            if (fo == null)
                                continue;

                            if (fo.Action == CONTAINER_ACTION.CONTENT_CHANGED)
                            {
                                if (fo.ChangedDocs != null)
                                {
                                    // Changes are gathered per document UID, so the mask receives
                                    // one call per document even when a folder lists the same UID
                                    // several times.
                                    Dictionary<string, DocChangedEventArgs> argsCollec = new Dictionary<string, DocChangedEventArgs>();
                                    foreach (DocChangedEventArgs doc in fo.ChangedDocs)
                                    {
                                        // For a duplicate UID only the pages are merged. Its
                                        // action is dropped, so a later DELETED for a UID first
                                        // seen as CREATED is not dispatched here.
                                        if (!argsCollec.ContainsKey(doc.UID))
                                            argsCollec.Add(doc.UID, doc);
                                        else
                                        {
                                            if (doc.ChangedPages != null && doc.ChangedPages.Length > 0)
                                            {
                                                if (argsCollec[doc.UID].ChangedPages == null)
                                                {
                                                    // An empty array stands in for null, so ToList below
                                                    // always has a sequence to copy.
                                                    argsCollec[doc.UID].ChangedPages = new PageChangedEventArgs[0];
                                                }
                                                List<PageChangedEventArgs> pgcArgs = argsCollec[doc.UID].ChangedPages.ToList();
                                                pgcArgs.AddRange(doc.ChangedPages);
                                                // The merged pages are written into the args object
                                                // kept first, so that object is changed in place.
                                                argsCollec[doc.UID].ChangedPages = pgcArgs.ToArray();
                                            }
                                        }
                                    }
                                    foreach (KeyValuePair<string, DocChangedEventArgs> kvt in argsCollec)
                                    {
                                        DocChangedEventArgs doc = kvt.Value;
                                        // The kept action picks the mask callback. Any action not
                                        // listed in this switch reaches the mask through no
                                        // callback.
                                        switch (doc.Action)
                                        {
                                            case CONTAINER_ACTION.CREATED:
                                                _InputMask.OnDocCreated(this, doc);
                                                break;
                                            case CONTAINER_ACTION.DELETED:
                                                _InputMask.OnDocDeleted(this, doc);
                                                break;
                                            case CONTAINER_ACTION.CONTENT_CHANGED:
                                                _InputMask.OnDocModified(this, doc);
                                                break;

                                            // A document returned to its original stack (RETRANSFER)
                                            // is handled the same way as an edit.
                                            case CONTAINER_ACTION.RETRANSFER:
                                                _InputMask.OnDocModified(this, doc);
                                                break;

                                            default:
                                                break;
                                        }
                                        if (doc.ChangedPages != null)
                                        {
                                            foreach (PageChangedEventArgs pg in doc.ChangedPages)
                                            {
                                                if (pg == null)
                                                    continue;

                                                // Only pages matching the active page are checked.
                                                // If OCR was requested for such a page, or it was
                                                // indexed, de-indexed, voided or un-voided,
                                                // ActivePageUid is assigned to itself so that its
                                                // setter runs again for that page.
                                                if (pg.PageUID.Equals(_StapelManager.ActivePageUid))
                                                {
                                                    if (pg.Doc_Action == PAGE_ACTION.OCR_REQ || pg.Doc_Action == PAGE_ACTION.INDEXIERT
                                                        || pg.Doc_Action == PAGE_ACTION.URMAKULIEREN || pg.Doc_Action == PAGE_ACTION.DEINDEXIEREN
                                                        || pg.Doc_Action == PAGE_ACTION.MAKULIEREN)
                                                        _StapelManager.ActivePageUid = _StapelManager.ActivePageUid;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (fo.Action == CONTAINER_ACTION.DELETED)
                            {
                                // When a whole folder is deleted, only documents whose own action
                                // is DELETED are passed on. Other actions in that folder are
                                // skipped.
                                if (fo.ChangedDocs != null)
                                {
                                    foreach (DocChangedEventArgs doc in fo.ChangedDocs)
                                    {
                                        if (doc.Action == CONTAINER_ACTION.DELETED)
                                            _InputMask.OnDocDeleted(this, doc);
                                    }
                                }
                            }

                        }
                    }
                }
            }
            _DocIndexHighlight.UpdateIndexValues(true);
        }

        /// <summary>
        /// The WE check state is updated before the required-field check, and the result is the
        /// stack manager's return value unchanged.
        /// </summary>
        public int PruefePflichtfelderCurrentStack()
        {
            if (_buWkController != null)
                _buWkController.UpdateWECheckStateEnable();

            return this._StapelManager.PruefePflichtfelderCurrentStack();
        }
        void _StapelManager_DocModified(object sender, DocChangedEventArgs args)
        {
            // Writes the number of changed pages to the console. This needs ChangedPages to be
            // non-null.
            Console.WriteLine(String.Format("StackManager\n--------------\n\tAnzahl übergebener Argumente : {0}", args.ChangedPages.Length.ToString()));
        }
        void _StapelManager_DocDeleted(object sender, DocChangedEventArgs args)
        {
            // Shows the UID of the deleted Heftung in a message box.
            MessageBox.Show(String.Format("HeftungsID : {0}", args.UID), "Heftung Deleted");
        }
        void _StapelManager_DocCreated(object sender, DocChangedEventArgs args)
        {
            // Shows the UID of the created Heftung in a message box.
            MessageBox.Show(String.Format("HeftungsID : {0}", args.UID), "Heftung Created");
        }

        /// <summary>
        /// Does nothing without a Buchungs controller; otherwise that controller is switched to the
        /// given document.
        /// </summary>
        public void UpdateWEControllerByDocUID(string sDocUID)
        {
            if (_buWkController == null)
                return;

            _buWkController.SetNewDocument(sDocUID);
        }
        /// <summary>
        /// The selection is bracketed by Begin and End so that EndDocumentSelection runs even when
        /// a receiver throws.
        /// </summary>
        private void _StapelManager_DocumentSelected(object sender, DocumentSelectedEventArgs args)
        {
            try
            {
                BeginDocumentSelection(sender);
                this.OnDocumentSelectedChanged(sender, args);
            }
            finally
            {
                EndDocumentSelection(sender);
            }
        }
        private void OnDocumentSelectedChanged(object sender, DocumentSelectedEventArgs args)
        {
            // A new args object is built from the selected UID alone. Each receiver gets this
            // instance, not the one the stack manager raised.
            DocumentSelectedEventArgs newargs = new DocumentSelectedEventArgs(args.SelectedDocUID);

            if (this._UADataUI != null)
            {
                this._UADataUI.OnDocumentSelected(sender, newargs);
            }

            if (this._InputMask != null)
            {
                this._InputMask.OnDocumentSelected(sender, newargs);
            }


            if (this._UDJournal != null)
            {
                this._UDJournal.OnDocumentSelected(sender, newargs);
            }

            // The Buchungs controller follows the selection after the data UI, input mask and
            // journal have been told, and the index highlight is refreshed last.
            UpdateWEControllerByDocUID(args.SelectedDocUID);

            _DocIndexHighlight.UpdateIndexValues(true);
        }
        /// <summary>
        /// Without an annotation viewer nothing happens, and the Buchungs controller is not moved
        /// to the new page either.
        /// </summary>
        private void _StapelManager_PageSelected(object sender, PageSelectedEventArgs args)
        {
            if (this._UAAnnDocViewer == null)
                return;

            this._UAAnnDocViewer.ShowPage(args.DocUID, args.PageUID);

            if (this._buWkController != null)
                this._buWkController.SetNewPage(args.PageUID);
        }
        private void _StapelManager_MaxProgressValueChanged(object sender, ProgressEventArgs args)
        {
        }
        private void _StapelManager_CurrentProgressValueChanged(object sender, ProgressEventArgs args)
        {
        }
        #endregion
        /// <summary>
        /// The data UI gets the displayed page first. The highlight handler is then called directly
        /// with null sender and args, so it must not depend on them.
        /// </summary>
        private void UAAnnDocViewer_PageDisplayed(object sender, PageDisplayedEventArgs args)
        {
            if (this._UADataUI == null)
                return;
            this._UADataUI.UpdatePageUID(args.PageUID);
            this._DocIndexHighlight_DataChanged(null, null);
        }
        /// <summary>
        /// A page change in the annotation viewer makes the document manager reload the current
        /// stack, if a document manager exists.
        /// </summary>
        private void _UAAnnDocViewer_PageChanged(string strPageID)
        {
            if (this._UADocManager == null)
                return;
            this._UADocManager.UpdateCurrentStapel();
        }
        #endregion
        /// <summary>
        /// Only the Mandant number is passed on, through the one-argument SetMandant, which calls
        /// the four-argument overload with 0, 0 and -1.
        /// </summary>
        public void SetNewMandant(int mandantNr, int kanzleiNr, string bezeichnung)
        {
            SetMandant(mandantNr);
        }
        /// <summary>
        /// zu aktualisierende Konten aus der Datenbank
        /// </summary>
        public void UpdateDB()
        {
            // UpdateDBSilent does the work and returns the errors through out. Message boxes
            // appear only when it returns false.
            UDInstance.ErrorInfo[] errors;
            bool result = this.UpdateDBSilent(out errors);
            if (!result)
               HandleUpdateDBErrors(errors);
        }

        /// <summary>
        /// Shows each error in its own dialog, one after another. An error with no details gets a
        /// plain error box; one with details gets a resizable information box titled for the
        /// DATEVconnect account import that shows those details.
        /// </summary>
        private static void HandleUpdateDBErrors(UDInstance.ErrorInfo[] errors)
        {
            foreach (var error in errors)
            {
                if (String.IsNullOrEmpty(error.DETAILS))
                {
                    MessageBox.Show(error.MESSAGE, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    common_cs.GUIControls.DetailMessageBox.ShowSizable(error.MESSAGE,
                        "DATEVconnect automatischer Kontenimport",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information,
                        true, error.DETAILS);
                }
            }
        }

        /// <summary>
        /// Hands the automatic import flags for Sachkonten, Debitoren and Kreditoren to the
        /// external Fibu's settings provider. Nothing is set when there is no Fibu or no provider.
        /// </summary>
        private void SetKontenImportSettings()
        {
            bool bDebitoren = AutoDebitorenImport;
            bool bKreditoren = AutoKreditorenImport;
            bool bSachkontoen = AutoSachkontenImport;
            if (ExternFibu != null && ExternFibu.SettingsProvider != null)
            {
                if (this._SystemContext.Data.Fibu == FIBU.SELECT_FIBU_DATEV_ASCII)
                {
                    // In DATEV ASCII mode the provider is expected to be a
                    // CDatevSettingsViewBuilder. It receives the user's direct-import setting and
                    // the three flags by reference, and a DATEV Pro builder also receives the
                    // internal DATEV Mandant number.
                    CDatevSettingsViewBuilder builder = this.ExternFibu.SettingsProvider as CDatevSettingsViewBuilder;
                    builder.DirektImport = UserContext.Data.DirektImport;
                    builder.SetImportFlags(ref bSachkontoen, ref bDebitoren, ref bKreditoren);

                    if (this.ExternFibu.SettingsProvider is CDatevProSettingsViewBuilder)
                    {
                        (this.ExternFibu.SettingsProvider as CDatevProSettingsViewBuilder).DTV_InternalDatevMandNr = _MandantenContext.Data.DATEV_INTERN_MANDNR;
                    }
                }

                // The provider's three flags are set from the Auto...Import properties themselves,
                // read again here.
                ExternFibu.SettingsProvider.Sachkonten = this.AutoSachkontenImport;
                ExternFibu.SettingsProvider.Debitoren = this.AutoDebitorenImport;
                ExternFibu.SettingsProvider.Kreditoren = this.AutoKreditorenImport;
            }
        }

        /// <summary>
        /// Runs the base Mandant switch first; any non-zero result from it is returned at once and
        /// skips everything below. After a successful switch the import settings are applied, and
        /// the booking period of the current stack is set in the external Fibu. Accounts are
        /// imported only if that period could be set. Then the Fibu is told of the new Mandant,
        /// Datenorm Pro Konzern loads its Betriebe, and the Mandant import runs if it is on.
        /// Otherwise this method returns 0.
        /// </summary>
        protected override int SetMandant(int nMandantNr, int nKanzlei, int nBetriebNr, string sBeschr, bool mandSync = true, int maxKontoLenght = -1 )            
        {
            UDInstance.ErrorInfo[] errors;

            var ret = base.SetMandant(nMandantNr, nKanzlei, nBetriebNr, sBeschr, mandSync, maxKontoLenght);
            if (ret != 0)
                return ret;

            SetKontenImportSettings();

            if (this._ExternFibu != null)
            {
                CStack curStack = this._StapelManager.GetCurrentStack();
                if (curStack != null && ExternFibu.SetBuPeriode(nMandantNr, curStack.StrBuPeriode))
                {
                    // With DATEV ASCII and DATEVconnect active, accounts are imported through
                    // UpdateDBSilent while a busy indicator is shown. Every other case starts
                    // StartKontoabgleich instead.
                    if (_SystemContext.Data.Fibu == FIBU.SELECT_FIBU_DATEV_ASCII
                        && _SystemContext.Data.DATEV_CONNECT_ISACTIVE)
                    {
                        //2021-10-06 Busy-Indicator wird mit Abgleich-Kontodaten überlagert!
                        errors = null;
                        // errors must be assigned before the lambda, because an out assignment
                        // inside the lambda does not count as definite assignment at the check
                        // below.
                        BusyIndicator.ShowDlgFuzzyWait(() => { UpdateDBSilent(out errors); }, "Automatischer Kontenimport...");

                        if (errors != null && errors.Length > 0)
                            HandleUpdateDBErrors(errors);
                    }
                    else
                    {
                        StartKontoabgleich();
                    }
                }
                
                // Called whenever an external Fibu exists, even if no current stack exists or the
                // booking period could not be set.
                _ExternFibu.OnMandantChanged();
            }

            if (_SystemContext.Data.Fibu == FIBU.SELECT_FIBU_DATENORM_PRO_KONZERN)
            {
                _MandantenContext.Data.GetAdataBetriebe();
            }

            // The Mandant import runs after the account import, only when AutoMandantImport is on,
            // and does nothing without an external Fibu.
            if (this.AutoMandantImport)
                this.StartMandantenAbgleich();

            return 0;
        }

        private void StartMandantenAbgleich()
        {
            if (this._ExternFibu != null)
            {
                this._ExternFibu.ImportMandant();
            }
        }
        public void SetMandant(int nMandantNr)
        {
            this.SetMandant(nMandantNr, 0, 0, -1);            
        }

        #region Funktionen zum Abgleichen VS-OL - 02.05.2019
        /// <summary>
        /// Logs in, opens, sets the flag and closes. If login or open fails the flag is not set and
        /// 0 is returned. Close is called only after a successful login, whether or not Open
        /// succeeded.
        /// </summary>
        public int SetProblemLieferantFlag(int nMandNr, int nKanzleiNr, int nNr, CAbgleich.KontoTyp typ, bool bProblemMandant )
        {
            int nErrCode = 0;
            CKontenAbgleich abgleich = new CKontenAbgleich();
            bool bOK = abgleich.Login("KONTENABGLEICH_LOGIN_PLACEHOLDER");
            if (bOK)
            {
                bOK = abgleich.Open();
                if (bOK)
                {
                    // 1. hier das Flag auf ein OL-Konto setzen
                    nErrCode = abgleich.SetProblemLieferantFlag(nMandNr, nKanzleiNr, nNr, typ, bProblemMandant);
                }
                abgleich.Close();
            }
            return nErrCode;
        }
        /// <summary>
        /// Reads the key values from the Personenkonto's Data. MANDNR and KANZLEI must be boxed as
        /// int and NR as long, or the unboxing casts throw.
        /// </summary>
        public int SetProblemLieferantFlag(CAbgleich.CKAPersonenkonto k, bool bFlag)
        {
            int nErrCode = 0;
            CKontenAbgleich abgleich = new CKontenAbgleich();
            bool bOK = abgleich.Login("KONTENABGLEICH_LOGIN_PLACEHOLDER");
            if (bOK)
            {
                bOK = abgleich.Open();
                if (bOK)
                {
                    // 1. hier das Flag auf ein OL-Konto setzen
                    nErrCode = abgleich.SetProblemLieferantFlagVALLERA((int)k.Data["MANDNR"], (int)k.Data["KANZLEI"],
                                                                    (long)k.Data["NR"], (CAbgleich.KontoTyp)k.Data["SA"],bFlag);
                }
                abgleich.Close();
            }
            return nErrCode;
        }
        /// <summary>
        /// Returns false both when the account is not flagged and when login or open fails, so a
        /// caller cannot tell the two cases apart.
        /// </summary>
        public bool GetProblemLieferantFlag(int nMandNr, int nKanzleiNr, int nNr, CAbgleich.KontoTyp typ)
        {
            bool bProblem = false;
            CKontenAbgleich abgleich = new CKontenAbgleich();
            bool bOK = abgleich.Login("KONTENABGLEICH_LOGIN_PLACEHOLDER");
            if (bOK)
            {
                bOK = abgleich.Open();
                if (bOK)
                {
                    bProblem = abgleich.GetProblemLieferantFlag( nMandNr, nKanzleiNr, nNr, typ);
                }
                abgleich.Close();
            }
            return bProblem;
        }
        /// <summary>
        /// Same key reading as the Personenkonto setter, passed to the VALLERA read of the flag. A
        /// failed login or open also gives false.
        /// </summary>
        public bool GetProblemLieferantFlag(CAbgleich.CKAPersonenkonto k)
        {
            bool bProblem = false;
            CKontenAbgleich abgleich = new CKontenAbgleich();
            bool bOK = abgleich.Login("KONTENABGLEICH_LOGIN_PLACEHOLDER");
            if (bOK)
            {
                bOK = abgleich.Open();
                if (bOK)
                {
                    bProblem = abgleich.GetProblemLieferantFlagVALLERA((int)k.Data["MANDNR"], (int)k.Data["KANZLEI"],
                                                                    (long)k.Data["NR"], (CAbgleich.KontoTyp)k.Data["SA"]);
                }
                abgleich.Close();
            }
            return bProblem;
        }
        #endregion Funktionen zum Abgleichen VS-OL

        /// <summary>
        /// On an explicit dispose, links are removed first, then an open progress form is closed,
        /// then the base is disposed, and then the garbage collector is run and waited for.
        /// disposed is set even when called from a finalizer path with disposing false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    UnregisterAll();


                    // The progress info is closed only when it is a Form; other kinds are left as
                    // they are.
                    if (_SystemContext.Resources != null && _SystemContext.Resources.ProgressInfo != null && _SystemContext.Resources.ProgressInfo is Form)
                    {
                        (_SystemContext.Resources.ProgressInfo as Form).Close();
                    }

                    base.Dispose(true);

                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.WaitForFullGCComplete();
                    GC.Collect();
                }
            }
            disposed = true;
        }

        #region Registrationen   
        /// <summary>
        /// The external Fibu is closed and released first. The data UI, input mask, journal,
        /// Vorgang view, job view and Sceye control are then unregistered in that order.
        /// </summary>
        internal override void UnregisterAll()
        {
            if (this.ExternFibu != null)
            {
                this.ExternFibu.Close();
                this.ExternFibu = null;
            }

            #region DataUI            
            UnregisterDataUI();            
            #endregion
            #region InputMask
            UnregisterInputMask();            
            #endregion
            #region Journal
            UnregisterUDJournal();
            #endregion
            
            UnregisterUDVorgang();
            UnregisterUDJob();
            UnregisterScyeCtrl();

            // The account-matching thread is handled only while it is running; in any other state
            // the reference is kept.
            if(this.oThreadKontoAbgleich != null)
            {
                if (this.oThreadKontoAbgleich.ThreadState == System.Threading.ThreadState.Running)
                {
                    this.oThreadKontoAbgleich.Abort();
                    this.oThreadKontoAbgleich = null;
                }
            }

            if (this._ExternFibu != null)
                this._ExternFibu.Konten = null;
            
            if (this._ActiveOcrTransmitter != null)
                this._ActiveOcrTransmitter = null;
        }
        #endregion
        /// <summary>
        /// Sends the selected documents as a job. Unlike the event handlers above it has no null
        /// check, so _UADocManager must be set before this is called.
        /// </summary>
        public void JobStarten()
        {
            this._UADocManager.SelectedDocsAsJobSenden();
        }
    }
}
