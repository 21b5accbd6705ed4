/*
 * Uploads documents as PDF files to the GetMyInvoices portal and records each upload in the
 * database. ExpDocument drives the flow: on its first call it runs Open, which decrypts the
 * tenant's API key, tests the portal connection and creates a private temp directory. It then
 * renders the document's pages into one PDF, uploads it, and pushes accounting index data
 * (amounts, dates, document number, company) to the new portal document. It also writes an upload
 * log row and stores the portal id on the document record. Failures inside ExpDocument's main
 * block are caught and collected through AddToLastErr. Close removes the temp directory and stops
 * the progress display, and ExpDocument calls it itself after each document unless the export runs
 * as a folder entry.
 */
namespace Dralalio.UACommonUD
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Odbc;
    using System.Data.SqlTypes;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Dralalio;
    using Dralalio.Context;
    using Dralalio.UACommon;
    using Dralalio.UACommon.ExtendedDocIndex;
    using Dralalio.UACommonUD;
    using Dralalio.UACommonUD.Konten;
    using UAManagement;
    using UAManagement.Fibu;
    using UAManagement.Helpers;
    using UAManagement.Logging;

    /// <summary>
    /// Export target for GetMyInvoices that relies on the inherited open, abort and folder-entry
    /// flags and the export counter to drive one export run.
    /// </summary>
    public class CExportGetMyInvoice : CExport
    {
        /// <summary>
        /// Classification of a booking by account side and by the sign of the gross amount, set in
        /// ExpDocument next to the sign multiplier for the portal's gross amount.
        /// </summary>
        private enum RechnungsTyp
        {
            EINGANGSRECHNUNG,
            EINGANGSGUTSCHRIFT,
            AUSGANGSRECHNUNG,
            AUSGANGSGUTSCHRIFT,
            KASSE,
            UNDEFINIERT
        }

        /// <summary>
        /// Prefix for every log entry this class writes, so its lines can be found in the shared
        /// indexer log.
        /// </summary>
        private string sMsgKlassenName = "CExportGetMyInvoice";

        /// <summary>
        /// Contexts for system-wide settings (logging, database connection, API version, bin
        /// directory), the tenant (API key, tenant numbers) and the current user (abbreviation for
        /// log rows and PDF creator).
        /// </summary>
        private Dralalio.Context.CSystemContext _SystemContext;
        private Dralalio.Context.CMandantContext _MandantenContext;
        private Dralalio.Context.CUserContext _UserContext;
        /// <summary>
        /// Accounting backend used to look up the personal account whose type decides document type
        /// and amount signs; the constructor logs its runtime type, so it must not be null when
        /// export logging is on.
        /// </summary>
        private IExternFibu _externFibu;

        private bool _bFilesOnly;
        /// <summary>
        /// When true, ExpDocument collects pages as PAGE_UNION and burns annotations into the PDF;
        /// when false it extracts each page's file and combines the files into a searchable PDF.
        /// </summary>
        private bool _bWithAnnoBranding;
        /// <summary>
        /// When true, documents already marked as DMS-exported are skipped, and successful uploads
        /// mark the document as exported and locked.
        /// </summary>
        private bool _bSetDocState;
        /// <summary>
        /// Portal client created in Open for the configured API version; the upload and update
        /// calls in ExpDocument depend on Open having succeeded.
        /// </summary>
        private UA.GMI2.IGMI_API _gmiClient;
        /// <summary>
        /// Per-run temp root that holds one subfolder per document GUID; Open creates it and Close
        /// deletes it recursively.
        /// </summary>
        private DirectoryInfo _diTmp;

        protected StreamWriter _swLogExportDetails4UsrStreamWriter = null;
        /// <summary>
        /// Only stores the contexts and flags; no connection is made until ExpDocument triggers
        /// Open.
        /// </summary>
        public CExportGetMyInvoice(Dralalio.Context.CMandantContext mandantenContext, IExternFibu externFibu, bool bSetDocState)
        {
            _SystemContext = mandantenContext.Data.SystemContext;
            _MandantenContext = mandantenContext;
            _UserContext = mandantenContext.Data.UserContext;
            _externFibu = externFibu;
            _bSetDocState = bSetDocState;

            // Writes the effective export settings once per instance so a log reader can see how
            // the run was configured.
            if (_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool.Get(ProductName.UAIndexer).WriteLogEntry(
                    LogEntryType.DEBUG,
                    string.Format("{0} Constructor {1}\t" +
                        "ExternFibu: {2}\n\t" +
                        "SetDocState: {3}\n\t" +
                        "ExportWithOrigins: {4}\n\t" +
                        "ExportWithAnnoBranding: {5}\n\t" +
                        "ExtDmsUDOutFileFormat: {6}", sMsgKlassenName, Environment.NewLine, _externFibu.GetType().ToString(),
                        bSetDocState,
                        _SystemContext.Data.ExtDMSExportWithOrigins,
                        _SystemContext.Data.ExtDmsExportWithAnnoBranding,
                        _SystemContext.Data.ExtDmsUDOutFileFormat));
        }

        /// <summary>
        /// Lets callers read the accumulated error text after a failed Open, Close or ExpDocument.
        /// </summary>
        public string GetLastErrorMsg()
        {
            return LastErrorMessage;
        }

        /// <summary>
        /// Appends a message to the error text, one message per line, and ignores null or empty
        /// messages. Example: "A" followed by "B" gives "A", a newline, then "B", with no leading
        /// newline before the first entry.
        /// </summary>
        private void AddToLastErr(string sMsg)
        {
            if (!string.IsNullOrEmpty(sMsg))
            {
                string sEnder = sMsg;
                if (!string.IsNullOrEmpty(_sLastErrorMessage))
                {
                    sEnder = Environment.NewLine + sMsg;
                }

                _sLastErrorMessage += sEnder;
            }
        }

        /// <summary>
        /// Starts a run by clearing the error text, decrypting the stored API key, building the
        /// client, testing the connection and creating the temp root. Returns false if the key is
        /// missing, the connection test fails or the temp directory cannot be created.
        /// </summary>
        protected override bool Open()
        {
            // Each run starts with an empty error text, so messages from an earlier run do not
            // carry over.
            _sLastErrorMessage = "";
            string encApiKey = _MandantenContext.Data.GMI_API_KEY;
            // The stored key is encrypted, and Blowfish with the built-in key turns it back into
            // the plain API key.
            UAManagement.Helpers.Blowfish bf = 
                new UAManagement.Helpers.Blowfish("BLOWFISH_KEY_PLACEHOLDER");

            string apikey = "";
            // A blank stored key is not decrypted; apikey then stays empty and Open fails below.
            if (!string.IsNullOrWhiteSpace(encApiKey))
                apikey = bf.Decrypt(encApiKey);

            if (!string.IsNullOrEmpty(apikey))
            {
                // The creator selects the client implementation that matches the configured API
                // version.
                _gmiClient = UA.GMI2.GMI_Instance_Creator.Get_Instance(_SystemContext.Data.GMI_API_Version, apikey);
                // Connection test before anything is written to disk, so a bad key or an
                // unreachable portal stops the run early.
                var r1 = _gmiClient.ConnectTest();
                if (r1.Success)
                {
                    _diTmp = null;
                    // Erstellen des Temp-Ordner in welchem die Dokument-Paketdateien gespeichert werden.
                    try
                    {
                        // A unique subfolder under the system temp path keeps this run's files
                        // apart from those of other runs.
                        _diTmp = new DirectoryInfo(common_cs.CHelpers.CreateUniquePath(Path.GetTempPath()));
                    }
                    catch (System.Exception innerEx)
                    {
                        string strErrorMsg = "In " + Path.GetTempPath() + " konnte das Temp-Vezeichnis nicht erstellt werden."
                            + Environment.NewLine + innerEx.ToString();
                        if (_SystemContext.Data.LOG_ARC_EXPORT)
                            LogPool.Get(ProductName.UAIndexer).WriteLogEntry(
                                LogEntryType.ERROR, 
                                sMsgKlassenName + " Open() " + Environment.NewLine 
                                + strErrorMsg);

                        AddToLastErr(strErrorMsg);
                        return false; // Weitermachen macht keinen Sinn, da ohne Temp-Vezeichnis nichts geht.
                    }

                    // The progress display is optional, and every use of it in this class checks
                    // it for null first.
                    if (_MandantenContext.Data.SystemContext.Resources.ExportDocCancelableInfo != null)
                    {
                        _MandantenContext.Data.SystemContext.Resources.ExportDocCancelableInfo.StartDocument(0, nToExpotedDocCounter);
                    }
                    return true;
                }
                else
                {
                    // Joins each portal error as "code: detail" on its own line.
                    string errors = string.Empty;
                    foreach (var item in r1.errors)
                    {
                        errors += (item.code.ToString() + ": " + item.detail + Environment.NewLine);
                    }

                    // The error text is recorded here only when export logging is enabled;
                    // otherwise Open returns false without a message.
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                    {
                        AddToLastErr(errors);
                        LogPool.Get(ProductName.UAIndexer).WriteLogEntry(
                            LogEntryType.DEBUG, 
                            sMsgKlassenName + " Open " + Environment.NewLine
                            + " " + errors);
                    }
                    return false;
                }
            }
            else
            {
                // A missing key follows the same rule: the message goes into the error text only
                // when logging is on.
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                {
                    string Err = "Kein API - KEY vorhanden.";
                    AddToLastErr(Err);
                    LogPool.Get(ProductName.UAIndexer).WriteLogEntry(
                        LogEntryType.DEBUG, sMsgKlassenName + " Open " + Environment.NewLine
                        + " " + Err);
                }
                return false;
            }

        }

        /// <summary>
        /// Ends a run: deletes the temp root with all document subfolders and PDFs, stops the
        /// progress display and logs the end of the export.
        /// </summary>
        protected override bool Close()
        {
            if (_diTmp != null && _diTmp.Exists)
            {
                try
                {
                    _diTmp.Delete(true);
                }
                catch (System.Exception ex)
                {
                    string Err = "Das Temp-Vezeichnis " + _diTmp.FullName + " konnte nicht gelöscht werden."
                        + Environment.NewLine + ex.ToString();
                    AddToLastErr(Err);
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.UAIndexer).WriteLogEntry(
                            LogEntryType.DEBUG, 
                            sMsgKlassenName + " Close() " + Environment.NewLine + "\t" 
                            + Err);
                    // After a failed delete the method returns before the progress display is
                    // stopped.
                    return false;
                }
            }
            if (_MandantenContext.Data.SystemContext.Resources.ExportDocCancelableInfo != null)
            {
                _MandantenContext.Data.SystemContext.Resources.ExportDocCancelableInfo.Stop();
            }
            if (_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool.Get(ProductName.UAIndexer).WriteLogEntry(
                    LogEntryType.DEBUG, 
                    sMsgKlassenName + " Close() " + Environment.NewLine + "---Export Ende---");
            return true;
        }

        /// <summary>
        /// Exports one document. It opens the run if needed, honours a user cancel, and skips
        /// documents already exported or already in the portal. Otherwise it renders the pages into
        /// one PDF, uploads it, updates the portal's index data, logs the upload and stores the
        /// portal id on the document. If requested, it also marks the document as exported. Any
        /// exception in these steps is recorded in the error text and yields false.
        /// </summary>
        public override
            bool
            ExpDocument(CCapUDDocument doc)
        {
            // Lazy open: the first document of a run opens the connection, and later documents
            // reuse it while bIsOpen stays set.
            if (!bIsOpen)
            {
                if (!Open())
                {
                    return false;
                }
            }

            if (_SystemContext.Data.LOG_ARC_EXPORT)
                LogPool.Get(ProductName.UAIndexer).WriteLogEntry(
                    LogEntryType.DEBUG, 
                    sMsgKlassenName + " ExpDocument() " + Environment.NewLine 
                    + "  (HeftId: " + doc.Guid + ")");

            // Cancel is checked only while the progress display is running; a cancel sets
            // bIsAborted and returns before any file work.
            if (_MandantenContext.Data.SystemContext.Resources.ExportDocCancelableInfo != null
                && _MandantenContext.Data.SystemContext.Resources.ExportDocCancelableInfo.IsRunning)
            {
                if (_MandantenContext.Data.SystemContext.Resources.ExportDocCancelableInfo.GetUserCancelledFlag())
                {
                    string Err = "GetMyInvoices-Export: Abbruch durch Benutzer.";
                    if (_SystemContext.Data.LOG_ARC_EXPORT)
                        LogPool.Get(ProductName.UAIndexer).WriteLogEntry(
                            LogEntryType.DEBUG, 
                            sMsgKlassenName + " ExpDocument() " + Environment.NewLine
                            + "  (HeftId: " + doc.Guid + ") " + Err);
                    AddToLastErr(Err);
                    bIsAborted = true;
                    return false;
                }
                // Shows the current document id in the progress display.
                _MandantenContext.Data.SystemContext.Resources.ExportDocCancelableInfo.SetInfoText(
                    string.Format("DokumentID: {0}", doc.Guid));
            }
            try
            {
                // With state tracking on, a document already DMS-exported is treated as a success
                // without stepping the progress.
                if (_bSetDocState && (doc.ExportStatus == ExportingState.DMS_EXPORTED || doc.ExportStatus == ExportingState.DMS_FIBU_EXPORTED))
                    return true;
                // A positive GMI_UID is the portal id written back after an earlier upload, so the
                // document is not uploaded again.
                if ((doc.DocumentState.ExportingState != ExportingState.DMS_EXPORTED || doc.DocumentState.ExportingState != ExportingState.DMS_FIBU_EXPORTED)
                    && doc.GMI_UID > 0)
                {
                    // Falls ein Heftung schon mal erfolgreich exportiert (und hochgeladen) wurde, wird das Flag _bSetDocState_ zurückgesetzt.
                    // und der Vorgang landet hier.
                    string Err = string.Format("Dokument (UID: {0}; Name: {1}) existiert schon im Portal unter GMI_ID:{2}{3}", doc.Guid, doc.Name, doc.GMI_UID, Environment.NewLine);
                    AddToLastErr(Err);
                    if (_MandantenContext.Data.SystemContext.Resources.ExportDocCancelableInfo != null
                        && _MandantenContext.Data.SystemContext.Resources.ExportDocCancelableInfo.IsRunning)
                    {
                        // Counts the skipped document as processed so the progress total still
                        // adds up.
                        _MandantenContext.Data.SystemContext.Resources.ExportDocCancelableInfo.StepDocument();
                    }
                    return true; // true damit es im INDEXER_REMOTE nicht zum Abbruch des Export aller in der Indexzeile markierten
                }

                // Export-Dok-temp-Verzeichnis erstellen
                string tmpDocFolderPath = Path.Combine(_diTmp.FullName, doc.Guid);
                DirectoryInfo diDocFolder = null;
                try
                {
                    // One subfolder per document GUID keeps page files and PDFs of different
                    // documents from colliding.
                    diDocFolder = new DirectoryInfo(tmpDocFolderPath);
                    if (!diDocFolder.Exists)
                    {
                        diDocFolder.Create();
                    }
                }
                catch (System.Exception ex)
                {
                    // Rethrown with context so the outer catch records which temp root was
                    // affected.
                    throw new System.Exception("In " + _diTmp.FullName + " konnte das dokumentbezogene Temp-Vezeichnis nicht erstellt werden."
                        + Environment.NewLine + ex.ToString());
                }

                // Dokumentenname erstellen
                string strNewFileName = CHelpFunctions.ReplaceInvalidFileNameChars(doc.Name, '_');
                // UT 81565 21.06.2021 Heften über Export nach getmyinvoices
                string strNewFilePath = Path.Combine(diDocFolder.FullName, strNewFileName + "_" + doc.Guid);

                // Alle urprünliche Dokumente in temp-Verzeichnis exportieren (Tiffs)
                List<string> tifffilePathes = new List<string>();
                // Pages for the annotation path, filled only when _bWithAnnoBranding is set;
                // otherwise tifffilePathes receives the extracted page files.
                List<common_cs.PAGE_UNION> rangeInputPages = new List<common_cs.PAGE_UNION>();
                foreach (CPage item in doc.ItemCollection)
                {
                    if (_bWithAnnoBranding)
                    {
                        // Die Anmerkungen brennen wir später ein
                        rangeInputPages.Add(item.GetAs_PAGE_UNION());
                    }
                    else
                    {
                        // Extracts the page's file into the document folder; a null result aborts
                        // the export of this document.
                        FileInfo fileItem = item.DocFile.GetFile(diDocFolder.FullName);
                        if (fileItem == null)
                            throw new System.Exception("CPage.DocFile.GetFile() liefert null.");
                        tifffilePathes.Add(fileItem.FullName);
                        // Von _alle_ Seiten wird ein TIF-file erstellt. Es wird aber nicht abgefragt, ob das auch Anmerkungsseiten sind - egal
                        // TIFF-Dateien löschen wir nicht (_alle_ Seiten sonst würde zumindest bei PDF "Fehlende Datei" auftreten.
                    }
                }
                if (_MandantenContext.Data.SystemContext.Resources.ExportDocCancelableInfo != null)
                    _MandantenContext.Data.SystemContext.Resources.ExportDocCancelableInfo.SetDocAction("Für das Dokument wird eine PDF-Datei generiert.");

                // Path of the single PDF that is uploaded; both branches below set it.
                string convertedFilePath = "";

                // Nur Dokument - ohne Anmerkung
                if (!_bWithAnnoBranding)
                {
                    convertedFilePath = strNewFilePath + ".pdf";
                    // Rejects full paths over 255 characters, because the name combines the
                    // document name with its GUID and can grow long.
                    if (convertedFilePath.Length > 255)
                    {
                        throw new System.Exception(
                            string.Format("Die erlaubte Pfadlänge '{0}' ist überschritten.", convertedFilePath));
                    }
                    // Resource folder under the program's bin directory, passed to the
                    // searchable-PDF helper together with the language code "deu".
                    string resDataFolderPath = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_BIN, "Res", "Data");
                    // Creator metadata in the form "abbreviation (user name)", for example "XY
                    // (User)".
                    string creatorValue = string.Format("{0} ({1})",
                            _UserContext.Data.StrKuerzel, _UserContext.Data.StrUserName);
                    if (!common_cs.PDFHelper.CreateSearchablePDFfromTiff(tifffilePathes.ToArray(),
                        convertedFilePath, "deu", resDataFolderPath, strNewFilePath, creatorValue, strNewFilePath,
                        "", creatorValue, _SystemContext, CSystemContextData.FileConvertMethodType.COMBINE_TIFF))
                    {
                        throw new System.Exception(
                            "Die PDF-Datei konnte nicht erstellt werden.");
                    }
                    //UT 81565 06.10.2021 Heften über Export nach getmyinvoices
                    tifffilePathes = new List<string>() { convertedFilePath };
                }
                else // Dokument mit Anmerkung
                {
                    // The annotation path writes its own "_Anno.pdf", so its file never shares a
                    // name with the plain PDF.
                    convertedFilePath = strNewFilePath + "_Anno.pdf";
                    if (!ImageHelperAnnoSupport.Convert(rangeInputPages.ToArray(), convertedFilePath, _diTmp.FullName, true, CONTAINER_FILE_FORMAT.PDF, _UserContext))
                    {
                        throw new System.Exception(
                            "Die PDF-Datei mit eingebrannten Anmerkungen konnte nicht erstellt werden.");
                    }
                    tifffilePathes = new List<string>() { convertedFilePath };
                }

                // The upload runs only if the converter actually left the file on disk; otherwise
                // the document fails with the path in the message.
                if (System.IO.File.Exists(convertedFilePath))
                {
                    if (_MandantenContext.Data.SystemContext.Resources.ExportDocCancelableInfo != null)
                        _MandantenContext.Data.SystemContext.Resources.ExportDocCancelableInfo.SetDocAction(
                            "Das Dokument GUID: wird in GetMyInvoices Portal hochgeladen.");
                    // Registers the PDF as a new incoming invoice. The returned document_prim_uid
                    // is the portal id used for the index update and stored on the document.
                    var uploadResp = _gmiClient.UploadNewIncomingInvoice(convertedFilePath);
                    if (uploadResp.success)
                    {
                        int gmiDocId = uploadResp.document_prim_uid;
                        // One ODBC connection serves the company lookup, the upload log insert and
                        // the GMI_UID update, and it is closed when the block ends.
                        using (OdbcConnection _cn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                        {
                            _cn.Open();

                            // The upload time comes from the database clock so rows written from
                            // several workstations compare consistently; the local clock is only a
                            // fallback.
                            DateTime? DBTime = CDbFunctions.GetDBTime(_SystemContext.Data.DBContext.DbType, _cn);
                            if (!DBTime.HasValue) DBTime = DateTime.Now;
                            // Defaults sent when no index data is read: type "MISC" and empty
                            // amounts, dates, number and company. Amounts are later sent as text
                            // with a comma replaced by a dot, so 119,5 becomes "119.5", and a null
                            // amount becomes an empty string.
                            double? grossamount = null;
                            double? netamount = null;
                            DateTime? docdate = null;
                            string strdocdate = null;
                            string strduedate = null;
                            string docnumber = null;
                            string strCompName = null;
                            int? nCompId = null;
                            CPersonenkonto objPerson = null;
                            string strDocType = "MISC";
                            // Index data is read only for documents whose signal light is set and
                            // not red; all other documents are uploaded with the defaults above.
                            if (doc.DocumentState.SignalLightState != ThumbSLightState.RED && doc.DocumentState.SignalLightState != 0)
                            {
                                var otherIndices = new CapIndexCollection(_SystemContext.Data.GetBaseSystemContext(),
                                    doc.Guid, false, false, false, false, false, true, true, false, false, false, false, false, false, false);
                                otherIndices.Load();

                                // The account number from the main accounting index decides
                                // whether the counterparty is a creditor or a debitor; null means
                                // the accounting backend does not know the account.
                                objPerson = _externFibu.Konten.GetPersonenkonto(otherIndices.FibuMainIndex.Data.KONTO);
                                // 81106 In gmi hat Eingangsrechnungen automatisch cReditAmount (Minus am Anfang)
                                // Wir müssen also nur vor eine Ausgangsrechnung mit grossAmount ein Minus setzen
                                // oder vor eine Eingangsgutschrift, da diese eine grossAmount bestitzt, die nicht in gmi sein sollte.
                                int multiplier = -1;
                                RechnungsTyp rtyp = RechnungsTyp.UNDEFINIERT;
                                if (objPerson != null)
                                {
                                    if (objPerson.SA == UAManagement.CAbgleich.KontoTyp.Kreditor)
                                    {
                                        strDocType = "INCOMING_INVOICE";
                                    }
                                    else if (objPerson.SA == UAManagement.CAbgleich.KontoTyp.Debitor)
                                    {
                                        strDocType = "SALES_INVOICE";
                                    }
                                    // A negative gross marks a creditor's incoming invoice or a
                                    // debitor's outgoing credit note, and a positive gross marks
                                    // an incoming credit note or an outgoing invoice. Every
                                    // account type other than creditor takes the debitor branches,
                                    // while strDocType stays "MISC" unless the type is creditor or
                                    // debitor.
                                    if (otherIndices.FibuMainIndex.Data.BRUTTO < 0)
                                    {
                                        if (objPerson.SA == UAManagement.CAbgleich.KontoTyp.Kreditor)
                                        {
                                            multiplier = -1;
                                            rtyp = RechnungsTyp.EINGANGSRECHNUNG;
                                        }
                                        else
                                        {
                                            multiplier = 1;
                                            rtyp = RechnungsTyp.AUSGANGSGUTSCHRIFT;
                                        }
                                    }
                                    else
                                    {
                                        if (objPerson.SA == UAManagement.CAbgleich.KontoTyp.Kreditor)
                                        {
                                            multiplier = -1;
                                            rtyp = RechnungsTyp.EINGANGSGUTSCHRIFT;
                                        }
                                        else
                                        {
                                            multiplier = 1;
                                            rtyp = RechnungsTyp.AUSGANGSRECHNUNG;
                                        }
                                    }
                                }
                                // Without a known account there is no side to judge the sign by,
                                // so both amounts are sent as absolute values, e.g. -119 becomes
                                // 119.
                                if (objPerson == null)
                                {
                                    grossamount = Math.Abs(otherIndices.FibuMainIndex.Data.BRUTTO);
                                    netamount = Math.Abs(otherIndices.FibuMainIndex.Data.NETTO);
                                }
                                else
                                {
                                    // Worked examples with BRUTTO 119 and NETTO 100: a creditor
                                    // gives gross -119 and net 100, a debitor gives 119 and 100.
                                    // With BRUTTO -119 and NETTO -100: a creditor gives gross 119,
                                    // a debitor gives -119, and in both cases net flips to 100.
                                    grossamount = otherIndices.FibuMainIndex.Data.BRUTTO * multiplier;
                                    netamount = otherIndices.FibuMainIndex.Data.NETTO;
                                    // The sign of the net amount follows only the sign of the
                                    // gross, not the account side.
                                    if (otherIndices.FibuMainIndex.Data.BRUTTO < 0) netamount = otherIndices.FibuMainIndex.Data.NETTO * -1;
                                }
                                docdate = otherIndices.FibuMainIndex.Data.BELEGDATUM;
                                // Dates go to the portal as "yyyy-MM-dd" strings, and missing
                                // dates stay null.
                                strdocdate = otherIndices.FibuMainIndex.Data.BELEGDATUM == null ? null : otherIndices.FibuMainIndex.Data.BELEGDATUM.Value.ToString("yyyy-MM-dd");
                                strduedate = otherIndices.FibuMainIndex.Data.FAELLIGKEIT == null ? null : otherIndices.FibuMainIndex.Data.FAELLIGKEIT.Value.ToString("yyyy-MM-dd");
                                // An empty document number is sent as null rather than as "".
                                docnumber = string.IsNullOrEmpty(otherIndices.FibuMainIndex.Data.BELEGFELD1) ? null : otherIndices.FibuMainIndex.Data.BELEGFELD1;
                                // Looks up the portal company mapped to this account for the
                                // tenant, office, operation number and accounting system; with no
                                // mapping the company id is 0 and the name empty.
                                UAManagement.Fibu.GMIMandantCompanyInfo objComp = UAManagement.Fibu.GMIMandantCompanies.GetByKonto(
                                    _MandantenContext.Data.MandantNr,
                                    _MandantenContext.Data.Kanzlei,
                                    _MandantenContext.Data.GlbBetriebNr, (int)_SystemContext.Data.Fibu,
                                    otherIndices.FibuMainIndex.Data.KONTO, _cn);
                                strCompName = objComp == null ? "" : objComp.Name; // Wird nicht als Element im json-obj zum Server gesendet.
                                nCompId = objComp == null ? 0 : objComp.nPrim_Uid;
                            }

                            // GetMyInvoices-Resultat aktualisieren
                            var respUpd = _gmiClient.UpdateDocument(
                                gmiDocId,
                                nCompId,
                                strDocType,
                                docnumber,
                                strdocdate,
                                strduedate,
                                null,
                                null,
                                netamount.ToString().Replace(',', '.'),
                                grossamount.ToString().Replace(',', '.'),
                                null,// vat code;
                                null,// vat percentage;
                                null,// DocumentComment;
                                null,// CredAmount;
                                null,// ReceivablesPerc;
                                null,// GeneralNote;
                                null,// BookkeepingDate;
                                null);//JsonUDs
                            // A failed index update is recorded but does not fail the export, so
                            // the upload log row and GMI_UID are still written.
                            if (!respUpd.Success)
                            {
                                AddToLastErr("Die Indexdaten konnten nicht aktualisiert werden.");
                            }

                            // UploadLog aktualisieren
                            string cmdText = "insert into SYS_GETMYINVOICE_UPLOADED ( GMI_DOC_ID, HEFT_ID, UPLOAD_DATUM, USER_KUERZEL, GROSS_AMOUNT, DOC_DATUM, DOC_NR, COMP_NAME, COMP_ID)\r\n" +
                                             "values (?,?,?,?,?,?,?,?,?)";

                            // The ODBC placeholders "?" are bound by position, so parameters must
                            // be added in the column order of the insert; their names are left
                            // empty.
                            using (OdbcCommand command = new OdbcCommand(cmdText, _cn))
                            {
                                command.Parameters.AddWithValue("", gmiDocId);
                                command.Parameters.AddWithValue("", doc.Guid);
                                command.Parameters.AddWithValue("", DBTime.Value);
                                command.Parameters.AddWithValue("", _UserContext.Data.StrKuerzel);
                                // Missing values are stored as DBNull, except the company id,
                                // which falls back to 0.
                                if (grossamount.HasValue) command.Parameters.AddWithValue("", grossamount.Value);
                                else command.Parameters.AddWithValue("", DBNull.Value);
                                if (docdate.HasValue) command.Parameters.AddWithValue("", docdate.Value);
                                else command.Parameters.AddWithValue("", DBNull.Value);
                                if (docnumber != null) command.Parameters.AddWithValue("", docnumber);
                                else command.Parameters.AddWithValue("", DBNull.Value);
                                if (strCompName != null) command.Parameters.AddWithValue("", strCompName);
                                else command.Parameters.AddWithValue("", DBNull.Value);
                                if (nCompId != null) command.Parameters.AddWithValue("", nCompId.Value);
                                else command.Parameters.AddWithValue("", 0);
                                command.ExecuteNonQuery();

                                // The same command object is reused for the second statement once
                                // its parameters are cleared.
                                command.Parameters.Clear();
                                // Storing the portal id on the document record is what stops a
                                // later export of the same document at the GMI_UID check.
                                command.CommandText = "update SYS_DMS_HEFT set GMI_UID = ? where ID = ?";
                                command.Parameters.AddWithValue("", gmiDocId);
                                command.Parameters.AddWithValue("", doc.Guid);
                                command.ExecuteNonQuery();
                            }

                            // ExportingState is combined by bitwise OR, so flags already set are
                            // kept, and NONE is first turned into NOT_EXPORTED; the document is
                            // then locked for editing.
                            if (_bSetDocState)
                            {
                                DocState ds = new DocState();
                                if (doc.ExportStatus == ExportingState.NONE)
                                    doc.ExportStatus = ExportingState.NOT_EXPORTED;

                                ds.ExportingState = doc.ExportStatus | ExportingState.DMS_EXPORTED;

                                ds.EditingState = EditingState.LOCKED;
                                doc.DocumentState = ds;
                            }
                            // Counted only after the upload and both database statements have
                            // succeeded.
                            nExportedDocCounter++;
                            if (_MandantenContext.Data.SystemContext.Resources.ExportDocCancelableInfo != null
                                && _MandantenContext.Data.SystemContext.Resources.ExportDocCancelableInfo.IsRunning)
                            {
                                _MandantenContext.Data.SystemContext.Resources.ExportDocCancelableInfo.StepDocument();
                            }
                        }
                    }
                    else
                    {
                        // A failed upload leaves no log row and no GMI_UID, so the document can be
                        // exported again.
                        throw new System.Exception("Das Hochladen-Vorgang der Heftung ist fehlgeschlagen.");
                    }
                }
                else
                {
                    throw new System.Exception("Die konvertierte Datei " + convertedFilePath + " für das Hochladen existiert nicht.");
                }
            }
            catch (System.Exception ex)
            {
                // The full exception text, including the stack trace, goes into the error text.
                // Close is not called on this path, so the temp root stays until a later Close.
                string strErr = "Ein Fehler beim Exportieren der Heftung (GUID: " + doc.Guid + ")"
                            + Environment.NewLine + ex.ToString();
                AddToLastErr(strErr);
                if (_SystemContext.Data.LOG_ARC_EXPORT)
                    LogPool.Get(ProductName.UAIndexer).WriteLogEntry(
                        LogEntryType.DEBUG, 
                        sMsgKlassenName + " ExpDocument() " + Environment.NewLine 
                        + " (HeftId: " + doc.Guid + ") " + strErr);
                return false;
            }

            // Outside a folder run, each document closes the run right after its export, which
            // deletes the temp root; a failed Close turns the result into false.
            if (!bIsFolderEntry)
                if (!Close()) return false;

            return true;
        }
    }
}
