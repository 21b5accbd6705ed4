/*
 * Collects approved documents into one DsXMLExportVALLERA dataset and writes it as a single XML
 * file with its schema, optionally copying each page's files next to it. ExpDocument handles one
 * document: it skips documents already exported or not marked green, calls Open lazily, and builds
 * every row for the document in local lists. Those rows join the dataset only when every step
 * succeeded; otherwise any files already copied are deleted. Open picks a free file name and adds
 * the client and editor rows. Close optionally remaps client numbers in the index rows, writes the
 * file when it holds documents, and only then marks the queued documents as exported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Security.Cryptography;
using Dralalio.Context;
using Dralalio.Common;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Exports approved documents into one DsXMLExportVALLERA dataset, which Close writes as a single
    /// XML file with its schema. Open runs lazily on the first document, and each Open starts a
    /// fresh dataset and a fresh file name.
    /// </summary>
    public class CExportXMLAllArc : CExportDS
    {
        #region Attributes
        // Variablen
        private int _nMandNr;
        /// <summary>
        /// Together with _nMandNr and _nBetriebNr, these numbers filter the LIEFERANTEN and KONTEN
        /// queries, and they fill KANZLEI and BETRIEBNR of the exported account rows.
        /// </summary>
        private int _nKanzleiNr;
        private int _nBetriebNr;
        /// <summary>
        /// Path chosen by Open and written by Close. Every Open picks a new unused name, so each
        /// package gets its own file.
        /// </summary>
        private string _ExportXmlFileName = "";
        /// <summary>
        /// When true, ExpDocument copies no page files and creates no FILES rows, so only the XML
        /// describes the document.
        /// </summary>
        private bool _bOnlyXML = false;
        /// <summary>
        /// When true, documents whose status is already DMS_EXPORTED or DMS_FIBU_EXPORTED are
        /// skipped. Documents exported successfully are queued for MarkDocExported, which runs in
        /// Close.
        /// </summary>
        protected bool _bSetDocState = true;
        // Documents accepted into the current package, marked once Close has written the file.
        private List<KeyValuePair<CCapUDDocument, Dralalio.Common.UDDocIndex>> _PendingDocStates = new List<KeyValuePair<CCapUDDocument, Dralalio.Common.UDDocIndex>>();

        /// <summary>
        /// The system context supplies the ODBC connection string, the Fibu number, the culture
        /// used in Close and the progress display. The user context supplies the editor
        /// abbreviation and name.
        /// </summary>
        private CSystemContext _SystemContext = null;
        private CUserContext _UserContext = null;
        /// <summary>
        /// When true, each document's files go into a subfolder named after its Guid, and the page
        /// file is renamed to its stored DATEINAME. Otherwise all files share one Exportfiles
        /// folder under the names GetFile gives them.
        /// </summary>
        private bool _bOriginalFileNames = false;

        // Flag zeigt, dass der Export Fibu-Abhängig erfolgt.
        private bool _bFibuDependent = true;
        #endregion


        #region Properties

        /// <summary>
        /// Reads and writes the base class's _ExportDir. Open rejects the directory when it is
        /// empty or exactly c:\\, and normalises it with CleanPath before use.
        /// </summary>
        public string ExportDir
        {
            get { return this._ExportDir; }
            set { this._ExportDir = value; }
        }
        public bool OnlyXML
        {
            get { return this._bOnlyXML; }
            set { this._bOnlyXML = value; }
        }
        public bool SetDocState
        {
            get { return this._bSetDocState; }
            set { this._bSetDocState = value; }
        }
        public bool OriginalFileNames
        {
            get { return this._bOriginalFileNames; }
            set { this._bOriginalFileNames = value; }
        }

        #endregion

        #region Construction
        /// <summary>
        /// Stores the contexts, flags and the client, office and business numbers; sDir is passed
        /// to the base constructor. Nothing is opened here: the first ExpDocument call that gets
        /// past the skip checks calls Open.
        /// </summary>
        public CExportXMLAllArc(CSystemContext systemContext, CUserContext userContext,
            string sDir, bool bOnlyXML, bool bSetDocState, int nMandNr, int nKanzleiNr, int nBetriebNr)
            : base(sDir)
        {
            this._SystemContext = systemContext;
            this._UserContext = userContext;
            this._bOnlyXML = bOnlyXML;
            this._bSetDocState = bSetDocState;

            this._nMandNr = nMandNr;
            this._nKanzleiNr = nKanzleiNr;
            this._nBetriebNr = nBetriebNr;

        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Open Output-File for writing
        /// </summary>
        protected override bool Open()
        {
            // A new dataset for each Open, so rows from a package already written never carry into
            // the next file.
            _Data = new Dralalio.DB.DsXMLExportVALLERA();
            if (_Data == null)
                return false;

            // The compare is exact and case-sensitive and runs before CleanPath. Returning false
            // here makes ExpDocument log that the export could not be opened.
            if (string.IsNullOrEmpty(_ExportDir) || _ExportDir == "c:\\")
                return false;

            _ExportDir = common_cs.CHelpers.CleanPath(_ExportDir);

            // XML-Datei erzeugen
            DirectoryInfo d = new DirectoryInfo(_ExportDir);
            // A missing export directory is created. If creation throws, Open returns false and
            // nothing is written.
            if (!d.Exists)
            {
                try
                {
                    d.Create();
                }
                catch (Exception e)
                {
                    return false;
                }
            }

            // Finds the first unused name. If Export.xml and Export_0001.xml both exist, c counts
            // up to 2 and the file becomes Export_0002.xml, so an existing export is not
            // overwritten.
            string sFileName = "Export";
            _ExportXmlFileName = String.Format("{0}\\{1}.xml", _ExportDir, sFileName);
            int c = 0;
            while (File.Exists(_ExportXmlFileName))
            {
                c++;
                _ExportXmlFileName = String.Format("{0}\\{1}_{2}.xml", _ExportDir, sFileName, c.ToString("0000"));
            }

            try
            {

                Dralalio.DB.DsXMLExportVALLERA ds = ((Dralalio.DB.DsXMLExportVALLERA)this._Data);

                // Add Mandant info
                using (System.Data.Odbc.OdbcConnection oc = new System.Data.Odbc.OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    // The client record is looked up by client number, office number and Fibu on a
                    // connection that the using block closes again.
                    oc.Open();
                    // When no client record is found, _bFibuDependent becomes false. ExpDocument
                    // then skips the Main, Split, LIEFERANTEN and KONTEN data for every document.
                    // No code in this class sets the flag back to true.
                    UAManagement.Fibu.MandantInfo MandInfo =
                        UAManagement.Fibu.Mandant.GetById(_nMandNr, _nKanzleiNr, (int)_SystemContext.Data.Fibu, oc) as UAManagement.Fibu.MandantInfo;
                    if (MandInfo == null)
                        _bFibuDependent = false;
                    else
                    {
                        Dralalio.DB.DsXMLExportVALLERA.MANDANTENRow rowMand = ds.MANDANTEN.NewMANDANTENRow();
                        rowMand.MANDANTENNR = MandInfo.MANDANTENNR;
                        rowMand.KANZLEI = MandInfo.KANZLEI;
                        // The client row always carries BETRIEBNR 0, not _nBetriebNr.
                        rowMand.BETRIEBNR = 0;
                        rowMand.BESCHR = MandInfo.BESCHR;
                        rowMand.STEUERNR = MandInfo.STEUERNR;
                        rowMand.USTID = MandInfo.USTID;
                        rowMand.BANKKONTO = MandInfo.BANKKONTO;
                        rowMand.BANKKONTO2 = MandInfo.BANKKONTO2;
                        rowMand.BLZ = MandInfo.BLZ;
                        rowMand.BLZ2 = MandInfo.BLZ2;
                        rowMand.IBAN = MandInfo.IBAN;
                        rowMand.IBAN2 = MandInfo.IBAN2;
                        rowMand.FIRMENBEZ = MandInfo.FIRMENBEZ;
                        rowMand.STRASSE = MandInfo.STRASSE;
                        // The postal code comes as text and is assigned only if it parses as an
                        // integer. "12345" becomes 12345, while an empty or non-numeric value
                        // leaves PLZ unassigned.
                        int nZip = 0;
                        if (Int32.TryParse(MandInfo.PLZ, out nZip))
                            rowMand.PLZ = nZip;
                        rowMand.ORT = MandInfo.ORT;
                        rowMand.LAND = MandInfo.LAND;
                        rowMand.TEL1 = MandInfo.TEL1;
                        rowMand.TEL2 = MandInfo.TEL2;
                        rowMand.FAX = MandInfo.FAX;
                        rowMand.EMAIL = MandInfo.EMAIL;
                        rowMand.WEB = MandInfo.WEB;
                        rowMand.POSTFACH = MandInfo.POSTFACH;

                        // At most one client row is added per Open, so the dataset holds one or
                        // none.
                        ds.MANDANTEN.AddMANDANTENRow(rowMand);
                    }
                }
                // Mandantendaten mappen
                ApplyMapping2Mandant();

                // Add User info
                Dralalio.DB.DsXMLExportVALLERA.BEARBEITERRow row = ds.BEARBEITER.NewBEARBEITERRow();
                // The export time is local time in day.month.year hours:minutes form, so it is
                // precise to the minute.
                row.EXPORTIERT_AM = DateTime.Now.ToString("dd.MM.yyyy HH:mm");

                // User
                row.USER = _UserContext.Data.StrKuerzel;
                // The editor row is the only BEARBEITER row in the dataset. ExpDocument relies on
                // this count of one when it sets BUCHUNGSZEITRAUM.
                row.NAME = _UserContext.Data.StrUserName;
                ds.BEARBEITER.AddBEARBEITERRow(row);

            }
            catch (Exception e)
            {
                // Any failure while reading the client or filling rows makes Open fail. bIsOpen
                // then stays false, and the next ExpDocument call retries Open from scratch with a
                // new dataset.
                return false;
            }

            return true;
        }
        /// <summary>
        /// Close Output-File
        /// </summary>
        protected override bool Close()
        {
            // Close works on whatever documents were accepted since the last Open, whether that is
            // one document or a whole folder's worth.
            Dralalio.DB.DsXMLExportVALLERA dsExport = (Dralalio.DB.DsXMLExportVALLERA)this._Data;
            // With a client mapping in place, the index rows of every document in the package are
            // rewritten just before writing. The MANDANT field gets the mapped number. A SYS_ARO
            // value of the form MANDANTEN:...:RECHNUNGEN gets the mapped number padded to eight
            // digits, so mapped number 42 yields MANDANTEN:00000042:RECHNUNGEN.
            if (_mappedMand != null)
            {
                // Mapping Mandant, Targetdir
                foreach (Dralalio.DB.DsXMLExportVALLERA.INDEXRow index in dsExport.INDEX.Rows)
                {
                    // ToUpper makes the field-name match case-insensitive, so "Mandant" and
                    // "MANDANT" are both remapped.
                    if (index.NAME.ToUpper() == "MANDANT")
                    {
                        index.WERT = _mappedMand.MandantNr.ToString();
                    }
                    else	// Targetdir
                        if (index.NAME.ToUpper() == "SYS_ARO" && index.WERT.StartsWith("MANDANTEN:", true, _SystemContext.Data.CurrentCultureInfo) && index.WERT.EndsWith(":RECHNUNGEN", true, _SystemContext.Data.CurrentCultureInfo))
                        {
                            // The start and end checks use the culture's case-insensitive compare,
                            // but the replacement always writes the prefix and suffix in upper
                            // case.
                            index.WERT = "MANDANTEN:" + _mappedMand.MandantNr.ToString("00000000") + ":RECHNUNGEN";
                        }
                }
            }

            try
            {
                // The file is written only when at least one document was accepted. An empty
                // package creates no file, and the name chosen in Open stays unused.
                if (dsExport.DOCUMENTS.Rows.Count > 0)
                    dsExport.WriteXml(this._ExportXmlFileName, System.Data.XmlWriteMode.WriteSchema);
            }
            catch (Exception ex)
            {
                // A write failure returns before any document is marked, so no document is flagged
                // as exported without a file. The pending list and bIsOpen stay as they are.
                return false;
            }
            // Marking happens only after the XML has been written, so a document's state and its
            // "DMS-Export am" field change only once the file exists.
            foreach (KeyValuePair<CCapUDDocument, Dralalio.Common.UDDocIndex> pending in _PendingDocStates)
                MarkDocExported(pending.Key, pending.Value);
            // Clearing the queue and resetting bIsOpen makes the next ExpDocument call run Open
            // again, with a new dataset and a new file name.
            _PendingDocStates.Clear();
            this.bIsOpen = false;
            return true;
        }

        /// <summary>
        /// Adds DMS_EXPORTED to the document's export flags with a bitwise OR and locks the
        /// document for editing. It then stamps the index field "DMS-Export am" with today's date
        /// as yyyy-MM-dd and saves the index through SaveToDB. A status of NONE is first replaced
        /// by NOT_EXPORTED, so the flags are combined from NOT_EXPORTED instead.
        /// </summary>
        private void MarkDocExported(CCapUDDocument Heftung, Dralalio.Common.UDDocIndex docIndex)
        {
            DocState docState = new DocState();
            if (Heftung.ExportStatus == ExportingState.NONE)
                Heftung.ExportStatus = ExportingState.NOT_EXPORTED;
            docState.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;
            docState.EditingState = EditingState.LOCKED;
            Heftung.DocumentState = docState;

            docIndex.SetIndexField("DMS-Export am", System.DateTime.Now.ToString("yyyy-MM-dd"));

            docIndex.SaveToDB(this._SystemContext);
        }
        #endregion
        /// <summary>
        /// Exportiert ein Dokument
        /// </summary>
        /// <param name="Heftung"></param>
        /// <returns></returns>
        public override bool ExpDocument(CCapUDDocument Heftung)
        {
            // bExport is the result returned to the caller. Skipped documents return true before
            // it is used, so true means "no error", not "written to the file".
            bool bExport = true;
            // Progress text and the log line appear only while the shared export info reports that
            // an export is running.
            if (this._SystemContext.Resources.ExportInfo != null && this._SystemContext.Resources.ExportInfo.IsRunning)
            {
                this._SystemContext.Resources.ExportInfo.SetInfoText(Heftung.Guid);
                this.LogNewLine(string.Format("XMLExport: {0}", Heftung.Guid));
            }
            // Falls Dokument schon exportiert hier beenden.
            if (_bSetDocState && (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED))
            {
                this.LogNewLine(string.Format("Dokument {0} wurde schon exportiert.", Heftung.Guid));
                return true;
            }


            // Falls das Dokument nicht mit grünen Signallicht markiert ist hier beenden.
            if (Heftung.SignalLightState != ThumbSLightState.GREEN)
            {
                // A document not marked green is logged and skipped but still reported as success,
                // and it is not counted as exported.
                this.LogNewLine(string.Format("Dokument {0} ist zum Export nicht freigegeben.", Heftung.Guid));
                return true;
            }

            // The index is loaded by Guid. It supplies DocUID, the main and split booking data and
            // the index fields. It is also the object queued for MarkDocExported.
            Dralalio.Common.UDDocIndex docIndex = new Dralalio.Common.UDDocIndex(_SystemContext);
            docIndex.LoadFromDB(this._SystemContext, Heftung.Guid);

            // Datum für Vergleich
            DateTime compareDate = new DateTime(1900, 1, 1);

            // Open runs lazily on the first document that gets past the skip checks, and again
            // after each Close.
            if (!this.bIsOpen)
                this.bIsOpen = this.Open();

            // If Open failed, no rows or files exist yet for this document, so returning false
            // leaves nothing to clean up.
            if (!this.bIsOpen)
            {
                this.LogNewLine("Der Export konnte nicht eröffnet werden.");
                return false;
            }

            Dralalio.DB.DsXMLExportVALLERA ds = ((Dralalio.DB.DsXMLExportVALLERA)this._Data);

            // Bearbeiterrow Buchungszeitraum
            if (ds.BEARBEITER.Rows.Count == 1 && Heftung.Parent != null && Heftung.Parent is CFolder)
            {
                // The booking period comes from the stack two levels above the document (document,
                // folder, stack). Each document with such a parent chain overwrites it on the
                // single editor row, so the last such document wins.
                CStack rootStack = null;
                if (((CFolder)Heftung.Parent).Parent != null)
                {
                    rootStack = ((CFolder)Heftung.Parent).Parent as CStack;
                    ((Dralalio.DB.DsXMLExportVALLERA.BEARBEITERRow)ds.BEARBEITER.Rows[0]).BUCHUNGSZEITRAUM = rootStack.StrBuPeriode;
                }
            }

            // Every row for this document is created detached and kept in local lists. They join
            // the dataset only after all steps succeed, so a failed document leaves no partial
            // rows in the XML.
            Dralalio.DB.DsXMLExportVALLERA.DOCUMENTSRow docRow = ds.DOCUMENTS.NewDOCUMENTSRow();
            Dralalio.DB.DsXMLExportVALLERA.MainRow mainRow = null;
            List<Dralalio.DB.DsXMLExportVALLERA.KONTENRow> klist = new List<Dralalio.DB.DsXMLExportVALLERA.KONTENRow>();
            // Collects the account numbers from the main KONTO, the main GKONTO and each split
            // GKONTO for the KONTEN query. The value -1 means no account and is never added.
            List<long> hlist = new List<long>();
            List<Dralalio.DB.DsXMLExportVALLERA.SplitRow> splitList = new List<Dralalio.DB.DsXMLExportVALLERA.SplitRow>();
            List<Dralalio.DB.DsXMLExportVALLERA.PERSONENKONTENRow> pkRows = new List<Dralalio.DB.DsXMLExportVALLERA.PERSONENKONTENRow>();
            List<Dralalio.DB.DsXMLExportVALLERA.INDEXRow> indexRows = new List<Dralalio.DB.DsXMLExportVALLERA.INDEXRow>();
            List<Dralalio.DB.DsXMLExportVALLERA.FILESRow> fileRows = new List<Dralalio.DB.DsXMLExportVALLERA.FILESRow>();
            // Full paths of every file copied for this document, used to delete them again if the
            // document fails.
            List<string> exportedFiles = new List<string>();

            // LND_NR is the number of documents accepted so far, so the first document gets 0 and
            // the next 1. Failed documents are never added, so the numbering has no gaps.
            docRow.HEFT_ID = docIndex.DocUID;
            docRow.LND_NR = ds.DOCUMENTS.Rows.Count;
            try
            {
                #region DOCINDEX

                // Main
                if (this._bFibuDependent)
                {
                    // The Main row is built only when the client record was found in Open;
                    // otherwise mainRow stays null and is never added.
                    mainRow = ds.Main.NewMainRow();
                    mainRow.UST_ID = docIndex.Sys_bu_MainRow.UST_ID;
                    mainRow.BELEGFELD_1 = docIndex.Sys_bu_MainRow.BELEGFELD1;
                    mainRow.BRUTTO = docIndex.Sys_bu_MainRow.BRUTTO;
                    // A date equal to compareDate counts as empty, and DATUM is then left
                    // unassigned. FAELLIGKEIT is handled the same way.
                    if (docIndex.Sys_bu_MainRow.BELEGDATUM != compareDate)
                        mainRow.DATUM = docIndex.Sys_bu_MainRow.BELEGDATUM;
                    if (docIndex.Sys_bu_MainRow.FAELLIGKEIT != compareDate)
                        mainRow.FAELLIGKEIT = docIndex.Sys_bu_MainRow.FAELLIGKEIT;
                    mainRow.HEFT_ID = Heftung.Guid;
                    if (docIndex.Sys_bu_MainRow.GKONTO != -1)
                    {
                        mainRow.GKONTO = (long)(int)docIndex.Sys_bu_MainRow.GKONTO;
                        hlist.Add(docIndex.Sys_bu_MainRow.GKONTO);
                    }
                    // KONTO is always assigned, even when it is -1, but only a real account number
                    // goes into the lookup list.
                    mainRow.KONTO = (long)(int)docIndex.Sys_bu_MainRow.KONTO;
                    if (mainRow.KONTO != -1)
                        hlist.Add(mainRow.KONTO);
                    mainRow.BELEGFELD_2 = docIndex.Sys_bu_MainRow.BELEGFELD2;
                    mainRow.SLBU = docIndex.Sys_bu_MainRow.SL_BU;
                    mainRow.KOST_1 = docIndex.Sys_bu_MainRow.KOST1;
                    mainRow.KOST_2 = docIndex.Sys_bu_MainRow.KOST2;
                    mainRow.KOSTMENGE = docIndex.Sys_bu_MainRow.KOSTMENGE;
                    mainRow.BELEGART = docIndex.Sys_bu_MainRow.BELEGART;
                    mainRow.TEXT = docIndex.Sys_bu_MainRow.BUTEXT;
                    mainRow.WKZ = docIndex.Sys_bu_MainRow.WKZ;
                    // Linking the rows to docRow nests them under their document through the
                    // dataset's relation once both rows are added.
                    mainRow.DOCUMENTSRow = docRow;

                    // Splitrows
                    foreach (Dralalio.DB.dSBewegungsDaten.SYS_BU_SPLITRow Rows in docIndex.Sys_bu_SplitDataTable.Rows)
                    {
                        // Each stored split line becomes a Split row linked to this document's
                        // Main row and carrying the same HEFT_ID.
                        Dralalio.DB.DsXMLExportVALLERA.SplitRow splitRow = ds.Split.NewSplitRow();
                        splitRow.BELEGFELD_2 = Rows.BELEGFELD2;
                        splitRow.BRUTTO = Rows.BRUTTO;
                        splitRow.GKONTO = (long)(int)Rows.GKONTO;
                        if (Rows.GKONTO != -1)
                        {
                            hlist.Add(Rows.GKONTO);
                        }

                        splitRow.HEFT_ID = Heftung.Guid;
                        splitRow.MainRow = mainRow;
                        splitRow.MWST = Rows.MWST;
                        splitRow.NETTO = Rows.NETTO;
                        splitRow.SLBU = Rows.SL_BU;
                        splitRow.KOST_1 = Rows.KOST1;
                        splitRow.KOST_2 = Rows.KOST2;
                        splitRow.KOSTMENGE = Rows.KOSTMENGE;
                        splitRow.SPLITNR = Rows.SPLITNR;
                        // BUTEXT is optional on split rows; TEXT is assigned only when a value
                        // exists, which avoids the typed row's null exception.
                        if (!Rows.IsBUTEXTNull())
                            splitRow.TEXT = Rows.BUTEXT;

                        splitList.Add(splitRow);
                    }
                }

                #endregion

                #region PERSONENKONTEN

                // One ODBC connection serves the LIEFERANTEN lookup, the KONTEN lookup and the
                // annotation read. The finally block releases reader, command and connection
                // whether the steps succeed or fail.
                System.Data.Odbc.OdbcConnection cOdbc = null;

                string sql = "";

                System.Data.Odbc.OdbcCommand dc = null;
                System.Data.Odbc.OdbcDataReader dr = null;

                try
                {
                    // Verbindung eröffnen
                    cOdbc = new System.Data.Odbc.OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD);
                    cOdbc.Open();

                    StringBuilder query = new StringBuilder();

                    if (this._bFibuDependent)
                    {
                        // Reads the LIEFERANTEN rows whose NR equals the document's main KONTO,
                        // within this client, office, Fibu and business. The numbers are placed
                        // into the SQL text with string.Format.
                        query.Append("SELECT MANDNR ,KANZLEI ,FIBU ,BETRIEBNR,NR,SA,BEZEICHNUNG, KONTO, FORMULAR, U_ST_ID ,STEUERNR");
                        query.Append(",KOST_1,KOST_2 ,KOST_WERT ,NZT ,ZKZ ,SP ,ST ,MKZ ,BANKKONTO ,BLZ ,BANKKONTO2 ,BLZ2 ,IBAN ,IBAN2 ,STRASSE");
                        query.Append(",PLZ ,ORT ,POSTFACH ,LAND ,TEL1 ,TEL2 ,FAX ,EMAIL ,KUNDENNR ,FIRMENBEZ ,MND_NAME ,MND_STRASSE ,MND_PLZ");
                        query.Append(",MND_ORT ,MND_POSTFACH ,MND_13B ,MND_RNR_MUSTER ,MND_EU FROM LIEFERANTEN ");
                        query.Append("WHERE MANDNR = {0} AND KANZLEI = {1} AND  FIBU = {2} AND BETRIEBNR = {3} AND NR = {4}");

                        sql = string.Format(query.ToString(), _nMandNr, _nKanzleiNr, (int)this._SystemContext.Data.Fibu, _nBetriebNr, docIndex.Sys_bu_MainRow.KONTO);

                        if (dc != null)
                            dc.CommandText = sql;
                        else
                            dc = new System.Data.Odbc.OdbcCommand(sql, cOdbc);

                        if (dr != null && !dr.IsClosed)
                            dr.Close();

                        // Each matching row becomes one PERSONENKONTEN row. Zero rows simply leave
                        // pkRows empty.
                        dr = dc.ExecuteReader();

                        while (dr.Read())
                        {
                            Dralalio.DB.DsXMLExportVALLERA.PERSONENKONTENRow row = ds.PERSONENKONTEN.NewPERSONENKONTENRow();

                            int value = 0;

                            // KANZLEI, BETRIEBNR and NR come from this exporter and the document
                            // index, not from the reader.
                            row.KANZLEI = _nKanzleiNr;
                            row.BETRIEBNR = _nBetriebNr;

                            row.NR = (long)(int)docIndex.Sys_bu_MainRow.KONTO;

                            // SA is always assigned. A non-numeric value becomes 0 because
                            // int.TryParse sets its out value to 0 on failure.
                            int.TryParse(dr["SA"].ToString(), out value);
                            row.SA = value;

                            row.BEZEICHNUNG = dr["BEZEICHNUNG"].ToString();

                            row.U_ST_ID = dr["U_ST_ID"].ToString();
                            row.STEUERNR = dr["STEUERNR"].ToString();
                            row.KOST_1 = dr["KOST_1"].ToString();
                            row.KOST_2 = dr["KOST_2"].ToString();
                            row.KOSTMENGE = dr["KOST_WERT"].ToString();
                            // The other numeric columns are assigned only when parsing succeeds.
                            // An empty NZT, for example, leaves that column unassigned, although
                            // value is reset to 0.
                            if (int.TryParse(dr["NZT"].ToString(), out value))
                                row.NZT = value;
                            if (int.TryParse(dr["ZKZ"].ToString(), out value))
                                row.ZKZ = value;
                            row.SP = dr["SP"].ToString();
                            if (int.TryParse(dr["ST"].ToString(), out value))
                                row.ST = value;
                            if (int.TryParse(dr["MKZ"].ToString(), out value))
                                row.MKZ = value;
                            row.BANKKONTO = dr["BANKKONTO"].ToString();
                            row.BLZ = dr["BLZ"].ToString();
                            row.BANKKONTO2 = dr["BANKKONTO2"].ToString();
                            row.BLZ2 = dr["BLZ2"].ToString();
                            row.IBAN = dr["IBAN"].ToString();
                            row.IBAN2 = dr["IBAN2"].ToString();
                            row.STRASSE = dr["STRASSE"].ToString();
                            if (int.TryParse(dr["PLZ"].ToString(), out value))
                                row.PLZ = value;
                            row.ORT = dr["ORT"].ToString();
                            row.POSTFACH = dr["POSTFACH"].ToString();
                            row.LAND = dr["LAND"].ToString();
                            row.TEL1 = dr["TEL1"].ToString();
                            row.TEL2 = dr["TEL2"].ToString();
                            row.FAX = dr["FAX"].ToString();
                            row.EMAIL = dr["EMAIL"].ToString();
                            row.KUNDENNR = dr["KUNDENNR"].ToString();
                            row.FIRMENBEZ = dr["FIRMENBEZ"].ToString();
                            row.MND_NAME = dr["MND_NAME"].ToString();
                            row.MND_STRASSE = dr["MND_STRASSE"].ToString();
                            if (int.TryParse(dr["MND_PLZ"].ToString(), out value))
                                row.MND_PLZ = value;
                            row.MND_ORT = dr["MND_ORT"].ToString();
                            row.MND_POSTFACH = dr["MND_POSTFACH"].ToString();
                            if (int.TryParse(dr["MND_13B"].ToString(), out value))
                                row.MND_13B = value;
                            row.MND_RNR_MUSTER = dr["MND_RNR_MUSTER"].ToString();
                            if (int.TryParse(dr["MND_EU"].ToString(), out value))
                                row.MND_EU = value;
                            pkRows.Add(row);
                        }

                        #endregion

                        #region KONTEN

                        // Konten, die aus bestimmten Hauptbuch-Feldern stammen, abholen
                        if (hlist.Count != 0)
                        {
                            // The KONTEN query runs only when at least one account number was
                            // collected, because an empty IN list would not be valid SQL.
                            query = new StringBuilder();

                            query.Append("SELECT MANDNR, KANZLEI, FIBU, BETRIEBNR, NR, BESCHREIBUNG, KST, KTR FROM KONTEN  ");
                            query.Append(" WHERE MANDNR = {0} AND KANZLEI = {1} AND  FIBU = {2} AND BETRIEBNR = {3} AND NR in (");

                            // Joins the numbers with commas and no trailing comma. hlist [1200,
                            // 70001] gives "NR in (1200,70001);". If KONTO and GKONTO are equal,
                            // the duplicate in the list does no harm.
                            for (int i = 0; i < hlist.Count; i++)
                            {
                                if (i == hlist.Count - 1)
                                    query.Append(hlist[i].ToString());
                                else
                                {
                                    query.Append(hlist[i].ToString());
                                    query.Append(',');
                                }
                            }
                            query.Append(");");

                            // Only the four leading placeholders are filled here, because the
                            // account numbers are already part of the text.
                            sql = string.Format(query.ToString(), _nMandNr, _nKanzleiNr, (int)this._SystemContext.Data.Fibu, _nBetriebNr);

                            dc = new System.Data.Odbc.OdbcCommand(sql, cOdbc);

                            // The previous reader is closed before the next query runs on the same
                            // connection.
                            if (dr != null && !dr.IsClosed)
                                dr.Close();

                            dr = dc.ExecuteReader();

                            while (dr.Read())
                            {
                                Dralalio.DB.DsXMLExportVALLERA.KONTENRow row = ds.KONTEN.NewKONTENRow();

                                row.KANZLEI = this._nKanzleiNr; ;
                                row.BETRIEBNR = this._nBetriebNr;

                                int value = 0;
                                // Konto
                                if (int.TryParse(dr["NR"].ToString(), out value))
                                    row.NR = value;
                                // Beschreibung
                                row.BESCHREIBUNG = dr["BESCHREIBUNG"].ToString();
                                // KST
                                row.KST = dr["KST"].ToString();
                                // KTR
                                row.KTR = dr["KTR"].ToString();

                                // value still holds the parsed NR here, so a KONTEN row whose
                                // number is -1 is dropped.
                                if (value != -1)
                                    klist.Add(row);
                            }
                        }
                    }


                    #endregion

                    // Runs whether or not the export depends on Fibu. The annotation text is read
                    // by ArchivID and stored as DMS_HISTORY only when the read reports no error;
                    // an error just leaves the field empty.
                    UAManagement.StringResult selfAnnot = CExportDS.GetDMS_AnmerkungenByDocUid(Heftung.ArchivID, this._SystemContext, cOdbc);
                    if (selfAnnot.Error == null)
                    {
                        docRow.DMS_HISTORY = selfAnnot.Result;
                    }

                }
                catch (Exception)
                {
                    // Rethrown to the outer handler, which logs and fails the document. The
                    // finally block below first releases the ODBC objects.
                    throw;
                }
                finally
                {
                    if (dr != null)
                    {
                        dr.Close();
                        dr.Dispose();
                    }
                    if (dc != null)
                    {
                        // The command is cancelled before disposal so that no pending work stays
                        // on the connection.
                        dc.Cancel();
                        dc.Dispose();
                    }
                    if (cOdbc != null)
                    {
                        cOdbc.Close();
                        cOdbc.Dispose();
                    }
                }

                #region INDEXFIELDS

                // Each index field becomes a name/value INDEX row. These are the rows Close
                // rewrites when a client mapping exists.
                foreach (KeyValuePair<string, string> pair in docIndex.IndexFields)
                {
                    Dralalio.DB.DsXMLExportVALLERA.INDEXRow indRow = ds.INDEX.NewINDEXRow();
                    indRow.DOCUMENTSRow = docRow;
                    indRow.NAME = pair.Key;
                    indRow.WERT = pair.Value;
                    indexRows.Add(indRow);
                }

                #endregion

                #region FILES

                // Files are handled only when the export is not limited to XML.
                if (!this._bOnlyXML)
                {
                    string strExportFilesDir = "Exportfiles";
                    // With original names the target is ExportDir\Exportfiles\<Guid>, otherwise
                    // ExportDir\Exportfiles for all documents.
                    string targetDir = this._bOriginalFileNames ? Path.Combine(this._ExportDir, strExportFilesDir, Heftung.Guid) : Path.Combine(this._ExportDir, strExportFilesDir);

                    // Verzeichnis zum Export der Dateien erstellen.
                    try
                    {
                        // CreateDirectory does nothing when the folder already exists.
                        Directory.CreateDirectory(targetDir);
                    }
                    catch (Exception e)
                    {
                        Exception ex = new Exception(string.Format("Export-Verzeichnis {0} konnte nicht erstellt werden."));
                    }

                    // Dateien der Seiten exportieren
                    foreach (CPage page in Heftung.ItemCollection)
                    {
                        // Each page contributes its page file and, when present, its thumbnail,
                        // full-text file and annotation file. The FILES rows use ART 0, 3, 1 and 4
                        // respectively.
                        Dralalio.DB.DsXMLExportVALLERA.FILESRow fileRow = null;

                        string fileName = null;

                        // PageFile exportieren
                        fileRow = ds.FILES.NewFILESRow();
                        fileRow.SYS_ID = page.DocFile.Data.SYS_ID;
                        fileRow.DOCUMENTSRow = docRow;
                        fileRow.ART = 0;
                        fileRow.MD5 = page.DocFile.Data.MD5;
                        fileRow.ERSTELLT = page.DocFile.Data.ERSTELLT;
                        fileRow.FILESIZE = page.DocFile.Data.FILESIZE;
                        fileRow.ERSTELLER = page.DocFile.Data.ERSTELLER;
                        // All files of one page share the page's POS as SEITENNR.
                        fileRow.SEITENNR = page.Data.POS;

                        // GetFile receives the target folder and returns the resulting file, or
                        // null. A null result fails the whole document.
                        FileInfo Fi = page.DocFile.GetFile(targetDir);
                        if (Fi != null)
                        {
                            fileName = Fi.FullName;
                            // With original names the file is moved to its stored DATEINAME.
                            // File.Move throws if that name already exists, which the outer catch
                            // turns into a failed document.
                            if (this._bOriginalFileNames)
                            {
                                fileName = Path.Combine(targetDir, page.DocFile.Data.DATEINAME);
                                File.Move(Fi.FullName, fileName);
                            }

                            fileRow.DATEINAME = fileName;
                            // The final path, after any rename, is recorded for XML and cleanup
                            // alike.
                            exportedFiles.Add(fileName);
                            fileRows.Add(fileRow);
                        }
                        else
                        {
                            // A page file that cannot be obtained stops the page loop. No rows are
                            // added, and files already copied are deleted further down.
                            bExport = false;
                            break;
                        }

                        // ThumbFile exportieren
                        if (page.ThumbFile != null && !string.IsNullOrEmpty(page.ThumbFile.Data.SYS_ID) && !string.IsNullOrEmpty(page.ThumbFile.Data.DATEINAME))
                        {
                            // This is reached only when the thumbnail has both a SYS_ID and a
                            // DATEINAME. A thumbnail missing either one is skipped silently, but
                            // one that cannot be obtained fails the document.
                            fileRow = ds.FILES.NewFILESRow();
                            fileRow.SYS_ID = page.ThumbFile.Data.SYS_ID;
                            fileRow.DOCUMENTSRow = docRow;
                            fileRow.ART = 3;
                            fileRow.MD5 = page.ThumbFile.Data.MD5;
                            fileRow.ERSTELLT = page.ThumbFile.Data.ERSTELLT;
                            fileRow.FILESIZE = page.ThumbFile.Data.FILESIZE;
                            fileRow.ERSTELLER = page.ThumbFile.Data.ERSTELLER;
                            fileRow.SEITENNR = page.Data.POS;
                            FileInfo Tn = page.ThumbFile.GetFile(targetDir);
                            if (Tn != null)
                            {
                                fileRow.DATEINAME = Tn.FullName;
                                exportedFiles.Add(Tn.FullName);
                                fileRows.Add(fileRow);
                            }
                            else
                            {
                                bExport = false;
                                break;
                            }
                        }

                        // FulltextFile exportieren
                        if (page.FullTextFile != null && !string.IsNullOrEmpty(page.FullTextFile.Data.SYS_ID) && !string.IsNullOrEmpty(page.FullTextFile.Data.DATEINAME))
                        {
                            // The full-text file follows the same rule as the thumbnail: it is
                            // optional when unset and fatal when set but unavailable.
                            fileRow = ds.FILES.NewFILESRow();
                            fileRow.SYS_ID = page.FullTextFile.Data.SYS_ID;
                            fileRow.DOCUMENTSRow = docRow;
                            fileRow.ART = 1;
                            fileRow.MD5 = page.FullTextFile.Data.MD5;
                            fileRow.ERSTELLT = page.FullTextFile.Data.ERSTELLT;
                            fileRow.FILESIZE = page.FullTextFile.Data.FILESIZE;
                            fileRow.ERSTELLER = page.FullTextFile.Data.ERSTELLER;
                            fileRow.SEITENNR = page.Data.POS;
                            FileInfo Ft = page.FullTextFile.GetFile(targetDir);
                            if (Ft != null)
                            {
                                fileRow.DATEINAME = Ft.FullName;
                                exportedFiles.Add(Ft.FullName);
                                fileRows.Add(fileRow);
                            }
                            else
                            {
                                bExport = false;
                                break;
                            }
                        }

                        // AnnoFile exportieren
                        if (page.AnnoFile != null && !string.IsNullOrEmpty(page.AnnoFile.Data.SYS_ID) && !string.IsNullOrEmpty(page.AnnoFile.Data.DATEINAME))
                        {
                            // The annotation file follows the same rule again.
                            fileRow = ds.FILES.NewFILESRow();
                            fileRow.SYS_ID = page.AnnoFile.Data.SYS_ID;
                            fileRow.DOCUMENTSRow = docRow;
                            fileRow.ART = 4;
                            fileRow.MD5 = page.AnnoFile.Data.MD5;
                            fileRow.ERSTELLT = page.AnnoFile.Data.ERSTELLT;
                            fileRow.FILESIZE = page.AnnoFile.Data.FILESIZE;
                            fileRow.ERSTELLER = page.AnnoFile.Data.ERSTELLER;
                            fileRow.SEITENNR = page.Data.POS;
                            FileInfo An = page.AnnoFile.GetFile(targetDir);
                            if (An != null)
                            {
                                fileRow.DATEINAME = An.FullName;
                                exportedFiles.Add(An.FullName);
                                fileRows.Add(fileRow);
                            }
                            else
                            {
                                bExport = false;
                                break;
                            }
                        }
                    }
                }

                #endregion
            }
            catch (Exception e)
            {
                // Any exception from the index data, the queries or the file handling ends up
                // here. It is logged, and the cleanup branch below runs.
                this.LogNewLine(string.Format("Dokument {0} konnte nicht exportiert werden.", Heftung.Guid));
                bExport = false;
            }

            // The document row is added first so that the child rows linked to it find their
            // parent in the dataset.
            if (bExport)
            {
                // Alle einzelnen Zeilen in den XML-Export aufnehmen (in die Datenmenge).

                // Dokumentrow
                ds.DOCUMENTS.AddDOCUMENTSRow(docRow);


                // Mainrow
                if (this._bFibuDependent)
                {
                    // mainRow is non-null here because it is built under the same flag.
                    ds.Main.AddMainRow(mainRow);

                    // Splits
                    foreach (Dralalio.DB.DsXMLExportVALLERA.SplitRow split in splitList)
                    {
                        ds.Split.AddSplitRow(split);
                    }

                    // Konten
                    foreach (Dralalio.DB.DsXMLExportVALLERA.KONTENRow rKNT in klist)
                    {
                        // Accounts are deduplicated across the whole package by KANZLEI, BETRIEBNR
                        // and NR. Two documents booked on account 1200 yield one KONTEN row.
                        DataRow[] rows = ds.KONTEN.Select(string.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2}", rKNT.KANZLEI, rKNT.BETRIEBNR, rKNT.NR));
                        if (rows.Length == 0)
                            ds.KONTEN.AddKONTENRow(rKNT);
                    }

                    // Personenkonten
                    foreach (Dralalio.DB.DsXMLExportVALLERA.PERSONENKONTENRow rPKT in pkRows)
                    {
                        // Person accounts are deduplicated the same way, with SA added to the key.
                        DataRow[] rows = ds.PERSONENKONTEN.Select(string.Format("KANZLEI = {0} AND BETRIEBNR = {1} AND NR = {2} AND SA = {3}", rPKT.KANZLEI, rPKT.BETRIEBNR, rPKT.NR, rPKT.SA));
                        if (rows.Length == 0)
                            ds.PERSONENKONTEN.AddPERSONENKONTENRow(rPKT);
                    }
                }


                // Index-Felder
                foreach (Dralalio.DB.DsXMLExportVALLERA.INDEXRow indRow in indexRows)
                {
                    // INDEX and FILES rows are not deduplicated; each document brings its own.
                    ds.INDEX.AddINDEXRow(indRow);
                }
                // Files
                foreach (Dralalio.DB.DsXMLExportVALLERA.FILESRow fileRow in fileRows)
                {
                    ds.FILES.AddFILESRow(fileRow);
                }

                if (this._SystemContext.Resources.ExportInfo != null && this._SystemContext.Resources.ExportInfo.IsRunning)
                {
                    // The progress step advances only for accepted documents.
                    this._SystemContext.Resources.ExportInfo.StepDocument();
                }

                // Sollte der Export des Dokuments markiert werden
                if (_bSetDocState)
                {
                    // The marking is applied by Close once the XML file has been written.
                    _PendingDocStates.Add(new KeyValuePair<CCapUDDocument, Dralalio.Common.UDDocIndex>(Heftung, docIndex));
                }
            }
            else
            {
                // Removes every file copied for the failed document, including renamed page files.
                // Files that cannot be deleted are left in place without an error.
                foreach (string fileName in exportedFiles)
                {
                    if (File.Exists(fileName))
                    {
                        try
                        {
                            File.Delete(fileName);
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }

            // When bIsFolderEntry is false, the package is closed and written right after this
            // document, giving one XML file per document. A failing Close returns false even
            // though the document's rows were accepted.
            if (!bIsFolderEntry)
                if (!Close())
                    return false;
            // Only accepted documents are counted. Skipped documents returned earlier and are not
            // included.
            if (bExport)
                this.nExportedDocCounter++;
            this.LogNewLine(string.Format("XMLExport: {0} Ende", Heftung.Guid));
            return bExport;
        }


        public string GetReport()
        {
            // Compares the count of exported documents with nToExpotedDocCounter, which this class
            // never changes.
            return string.Format("Es wurden {0} von {1} Heftungen exportiert.", this.nExportedDocCounter.ToString(), this.nToExpotedDocCounter.ToString());
        }

    }
}
