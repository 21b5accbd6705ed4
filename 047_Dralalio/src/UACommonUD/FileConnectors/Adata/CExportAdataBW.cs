/*
 * Collects the documents handed to it one by one and, on closing, writes them as one XML file of
 * invoice entries. ExpDocument only queues documents that are green and not yet marked as
 * FIBU-exported. Close then totals the gross amounts and entry count and can check for duplicates
 * against the archive and within the batch. After the user confirms and picks a target file, it
 * writes the file, optionally under a database lock while document numbers are assigned, and
 * finally marks every queued document as exported and locked. WriteDocument builds each invoice
 * element as text in a shared field before writing it to the stream.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;
using common_cs;
using UAManagement.SystemClasses;
using Dralalio.Context;
using Dralalio.Common;
using Dralalio.DB;
using UAManagement.Helpers;
using Dralalio.UACommonDlg;
using UAManagement.Logging;

namespace Dralalio.UACommonUD.FileConnectors.Adata
{
    /// <summary>
    /// Export connector whose output is built by hand-formatted XML text rather than an XML writer,
    /// so every element's nesting and escaping depends on the string layout in WriteDocument.
    /// </summary>
    public class CExportAdataBW : CExportTxt
    {
        /// <summary>
        /// Incremented once per booking line written by WriteDocument; nothing in this class reads
        /// it back.
        /// </summary>
        private int _AnzahlBuchungen = 0;
		/// <summary>
		/// Running signed gross total across all documents written in this export; it is never
		/// reset between documents, so each document's value includes every earlier one.
		/// </summary>
		private double _BruttoGesamt = 0;
        private string _sBUPeriode = string.Empty;
        /// <summary>
        /// When true, documents with an empty Belegfeld1 get a sequential number from the mandant's
        /// AdataBelegnummer counter, and Close holds a system lock around writing.
        /// </summary>
        private bool _bAutHochzaehlen = true;
        /// <summary>
        /// Documents queued by ExpDocument in arrival order; Close writes and updates them in this
        /// same order.
        /// </summary>
        private List<CCapUDDocument> _lstValidDocs = new List<CCapUDDocument>();
        private CMandantContext _mandantContext = null;
        private CSystemContext _systemContext = null;
        private CUserContext _userContext = null;
		/// <summary>
		/// Scratch buffer for one invoice element; WriteDocument overwrites it at the start and
		/// writes it out at the end, so it holds only the current document.
		/// </summary>
		private string _sFileContent = string.Empty;

        /// <summary>
        /// The auto-numbering flag is taken from the user's ADATA_AUTOBELEG setting at
        /// construction, so later changes to that setting do not affect this instance.
        /// </summary>
        public CExportAdataBW(CSystemContext systemContext, CMandantContext mandContext, CUserContext userContext)
        {
            Initialize(systemContext, mandContext, userContext, userContext.Data.ADATA_AUTOBELEG);
        }

        private void Initialize(CSystemContext systemContext, CMandantContext mandContext, CUserContext userContext, bool bAutoHochzaehlen)
        {
            _mandantContext = mandContext;
            _systemContext = systemContext;
            _userContext = userContext;
            _bAutHochzaehlen = bAutoHochzaehlen;
        }


        /// <summary>
        /// Nothing has to be opened in advance because the target file is chosen and created only
        /// in Close; returning true lets ExpDocument mark the exporter as open.
        /// </summary>
        protected override bool Open()
        {
            return true;
        }

        /// <summary>
        /// Runs the whole export after all documents are queued; returns false when there is
        /// nothing to export, the user declines, no file is chosen, the lock cannot be obtained,
        /// the file cannot be created or the header cannot be written.
        /// </summary>
        protected override bool Close()
        {

			double dBetragSumme = 0;
			int nBuchungsAnzahl = 0;

			// The list exists only when the system setting for duplicate checking on export is on;
			// a null list switches off both the collection below and the whole duplicate search.
			System.Collections.Generic.List<Dralalio.Common.UDDocIndex> idxList =
				_systemContext.Data.AdataDublettenCheckByExport
					? new System.Collections.Generic.List<Dralalio.Common.UDDocIndex>()
					: null;

			// First pass: reads each queued document's index from the database to build the
			// control total and entry count shown to the user before anything is written.
			foreach (var d in _lstValidDocs)
			{
				// Ermitteln des Export-Betrags:
				var idx = new Dralalio.Common.UDDocIndex(d.SystemContext);
				// This index load is separate from the one in WriteDocument, so the confirmation
				// figures come from the database state before any document number is assigned.
				idx.LoadFromDB(d.SystemContext, d.Guid);

				double dBetrag;
				// A document whose Brutto field does not parse as a double is skipped entirely: it
				// adds nothing to the total or the count and is left out of the duplicate check,
				// although it is still written later.
				if (!double.TryParse(idx.GetIndexField("Brutto"), out dBetrag))
					continue;

				dBetragSumme += dBetrag;
				string sBuDatum = CHelpers.ConvertLastBinaryToStdDate(idx.GetIndexField("Datum"), ".", true);

				int subEntriesCount = idx.Sys_bu_SplitDataTable.Rows.Count;
				// A document with split rows counts as one booking per split row, otherwise as
				// one; for example three documents with 0, 4 and 0 split rows give 1 + 4 + 1 = 6.
				nBuchungsAnzahl += (subEntriesCount > 0) ? subEntriesCount : 1;

				// Optional - Doublettensuche
				if (idxList != null)
					idxList.Add(idx);
			}


			// Überprüfen der zu exportierenden Rechnungen auf Doubletten:
			List<UD_DOC_DOUBLETTE> doubList = new List<UD_DOC_DOUBLETTE>();
			// Duplicate search runs only when checking is enabled and at least one document had a
			// parseable amount.
			if (idxList != null && idxList.Count > 0)
			{
				// One ODBC connection is shared by all archive lookups; it is handed to the
				// checker unopened and disposed when the using block ends.
				using (OdbcConnection checkConn = new OdbcConnection(_systemContext.Data.DBContext.ConnStrUD))
				{
					// For each document the found duplicates are gathered into one list: archive
					// hits first, then later documents of this same batch.
					for (int i = 0; i < idxList.Count; i++)
					{
						List<DOUBLETTE> doubs = new List<DOUBLETTE>();

						// Suche im Archiv:
						DOUBLETTE[] archDoublettes = DoublettenChecker.SucheDoubletten(
								idxList[i].Sys_bu_MainRow.BELEGFELD2,
								idxList[i].Sys_bu_MainRow.BELEGDATUM,
								idxList[i].Sys_bu_MainRow.BRUTTO,
								_userContext.Data.StrKuerzel,
								checkConn,
								FIBU.Adata);
						// Only non-empty archive results are added, so a document with no archive
						// hit can still be reported because of batch duplicates.
						if (archDoublettes.Length > 0)
						{
							doubs.AddRange(archDoublettes);
						}

						// Suche in Export-Liste:
						for (int j = i+1; j < idxList.Count; j++)
						{
							// A batch duplicate needs BELEGFELD2, BELEGDATUM and BRUTTO to match
							// exactly; comparing only later positions j > i reports each pair
							// once, under the earlier document. With documents A, B and C all
							// equal, A lists B and C, and B lists C.
							if (idxList[i].Sys_bu_MainRow.BELEGFELD2 != idxList[j].Sys_bu_MainRow.BELEGFELD2) continue;
							if (idxList[i].Sys_bu_MainRow.BELEGDATUM != idxList[j].Sys_bu_MainRow.BELEGDATUM) continue;
							if (idxList[i].Sys_bu_MainRow.BRUTTO != idxList[j].Sys_bu_MainRow.BRUTTO) continue;

							// SingleOrDefault throws if two queued documents share the same Guid;
							// a null result just leaves the name and position info empty.
							var udDoc = _lstValidDocs.SingleOrDefault(n => n.Guid == idxList[j].DocUID);
							string docName = "";
							string docInfos = "";
							if (udDoc != null)
							{
								docName = udDoc.Name;
								// Position info is shown only when the document sits directly in a
								// CFolder; other parents leave the info text empty.
								if (udDoc.Parent != null && udDoc.Parent is CFolder)
								{
									CFolder fld = udDoc.Parent as CFolder;
									docInfos = string.Format("Position: {0} in Mappe {1}", udDoc.Pos, fld.Name);
								}
							}
							
							// Batch duplicates are flagged with isArc = false so the dialog can
							// tell them apart from archive hits.
							doubs.Add(new DOUBLETTE
							{
								id = idxList[j].DocUID,
								name = docName,
								isArc = false,
								infos = docInfos
							});
						}

						// A document becomes a warning entry only if at least one duplicate was
						// found for it; its own name, position and folder are added for display in
						// the dialog.
						if (doubs.Count > 0)
						{
							UD_DOC_DOUBLETTE doubList1 = new UD_DOC_DOUBLETTE {
								BelegNr = idxList[i].Sys_bu_MainRow.BELEGFELD2,
								Belegdatum = idxList[i].Sys_bu_MainRow.BELEGDATUM,
								Umsatz = idxList[i].Sys_bu_MainRow.BRUTTO,
								HeftId = idxList[i].DocUID
							};
							
							// Heftung suchen, um Infos in Dlg anzeigen zu können:
							var udDoc = _lstValidDocs.SingleOrDefault(n => n.Guid == idxList[i].DocUID);
							// If the document is not found in the queue, the entry keeps only
							// number, date, amount and id.
							if (udDoc != null)
							{
								doubList1.HeftName = udDoc.Name;
								doubList1.HeftPos = udDoc.Pos;
								if (udDoc.Parent != null && udDoc.Parent is CFolder)
								{
									CFolder fld = udDoc.Parent as CFolder;
									doubList1.MappenName = fld.Name;
								}
							}

							doubList1.Doubletten = doubs.ToArray();
							doubList.Add(doubList1);
						}
					}
				}
			}


			// An empty queue, or one where every document was skipped for an unparseable amount,
			// ends the export here with an information box.
			if (nBuchungsAnzahl <= 0)
			{
				MessageBox.Show(
					"Keine zu exportierenden Daten vorhanden!",
					"Adata-Export",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
				return false;
			}

			string caption = "Adata-Export";
			// With duplicates, the warning dialog replaces the simple yes/no question; declining
			// it returns false without restoring AdataCanExport, unlike the no-duplicate path.
			if (doubList.Count > 0)
			{
				string infoMsg = "\n\nAchtung! Die Buchungsdaten einiger Rechnungen wurden schon im Archiv oder in dieser Auswahl gefunden.";
				string dlgInfoMsg = $"Anzahl der zu übertragenden Buchungen: {nBuchungsAnzahl}   \nKontrollsumme: {dBetragSumme:F2}{infoMsg}\n\nSollen die Buchungen exportiert werden?";
				DlgShowDoublettenWarning dlgDouble = new DlgShowDoublettenWarning(dlgInfoMsg, doubList.ToArray(), _userContext, "Export");
				// Confirming despite the warning writes one database log entry per document that
				// has duplicates, naming the user abbreviation and the document's number, date and
				// amount.
				if (dlgDouble.ShowDialog() == DialogResult.Yes)
				{
					// Doublettenbelegungen loggen:
					foreach (var d in doubList)
					{
						CLogger.WriteDBLogEntry(
							UAManagement.Logging.LogEntryType.INFORMATION,
							UAManagement.UniarchModulInternal.FibuExport,
							null,
							null,
							PROT_ART.FIBU_EXPORT,
							"Der Benutzer (Kürzel: '"+_userContext.Data.StrKuerzel+"') hat trotz einer Warnung über die Doubletten die Heftung " +
								"(HeftId: "+ d.HeftId +
								" Belegfeld/2: "+d.BelegNr+
								" Belegdatum: "+d.Belegdatum.ToString("dd.MM.yyyy")+
								" Brutto: "+d.Umsatz.ToString("F02")+
								") exportiert.",
							null);
					}
				}
				else return false;
			}
			else
			{
				// The control total is formatted with two decimals in the current culture, the
				// same figure shown in the duplicate dialog text.
				string msg = $"Anzahl der zu übertragenden Buchungen: {nBuchungsAnzahl}   \nKontrollsumme: {dBetragSumme:F2}\n\nSollen die Buchungen exportiert werden?";
				if (MessageBox.Show(msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					// Cancelling here sets AdataCanExport back to true before returning.
					_mandantContext.Data.AdataCanExport = true;
					return false;
				}
			}


			string sFilePath = null;

            // The save dialog starts in the user's exchange folder and proposes "Export" with an
            // .xml filter; cancelling it returns false after restoring AdataCanExport.
            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.InitialDirectory = _userContext.Data.ADATA_AUSTAUSCHPFAD;
            saveFile.Filter = "XML (*.xml)|*.xml";
            saveFile.FileName = "Export";
			if (saveFile.ShowDialog() == DialogResult.OK)
			{
                sFilePath = saveFile.FileName;   
            }
			else
			{
				_mandantContext.Data.AdataCanExport = true;
				return false;
			} 

            SystemLock sysLock = null;
            OdbcConnection conn = null;
            StreamWriter sw = null;
            bool bLocked = false;
            try
            {
                // The lock key combines mandant number, office and company number, so exports for
                // the same mandant block each other while different mandants can run in parallel.
                sysLock = new SystemLock(UAManagement.SystemClasses.SystemLock.LockTypes.OUT_EXPORT, string.Format("{0}_{1}_{2}", _mandantContext.Data.MandantNr, _mandantContext.Data.Kanzlei ,_mandantContext.Data.GlbBetriebNr), _userContext.Data.StrKuerzel, _systemContext.Data.DBContext.DbType);
                conn = new OdbcConnection(_systemContext.Data.DBContext.ConnStrUD);
                // Lock and connection are used only with auto-numbering, because only then do the
                // documents draw numbers from the shared AdataBelegnummer counter.
                if (_bAutHochzaehlen)
                {
                    conn.Open();
                    // Waits up to five minutes for the lock; any result other than Locked returns
                    // false, and the finally block then closes the opened connection.
                    if (sysLock.WaitForAccess(new TimeSpan(0, 5, 0), conn) != SystemLock.LockResult.Locked)
                        return false;
                    bLocked = true;

                    // Cleared for the duration of the locked write and set back to true on
                    // release, both in the normal path and in the finally block.
                    _mandantContext.Data.AdataCanExport = false;

                }
                // Datei öffnen
                
                try
                {
                    // The file is overwritten if it exists and written with the system default
                    // encoding, while the header declares ISO-8859-1; if creating it fails the
                    // method returns false and the finally block still releases the lock.
                    sw = new StreamWriter(sFilePath, false, Encoding.Default);
                }
                catch (Exception)
                {
                    return false;
                }
                // Anfangs-Tag schreiben
                if (!WriteBeginTagRechnungen(sw)) return false;

                // Buchung schreiben
                foreach (var pdfDoc in _lstValidDocs)
                {
                    // The return value of WriteDocument is ignored, so a document that cannot be
                    // written does not stop the others.
                    this.WriteDocument(sw, pdfDoc);
                }

                // End-Tag schreiben
                this.WriteEndTagRechnungen(sw);

                // Datei schließen
                sw.Flush();
                sw.Close();
                // Releasing here and clearing bLocked keeps the finally block from releasing the
                // same lock a second time.
                if (_bAutHochzaehlen)
                {
                    _mandantContext.Data.AdataCanExport = true;
                    sysLock.ReleaseLock(conn);
                    bLocked = false;
                    if (conn.State == ConnectionState.Open)
                        conn.Close();
                }
            }
            finally
            {
                // The finally block covers every early return inside the try: it disposes the
                // writer, releases a still-held lock with AdataCanExport restored, and closes an
                // open connection.
                if (sw != null)
                    sw.Dispose();
                // bLocked is still true only if the try was left before the normal release, for
                // example after a failed header write.
                if (bLocked)
                {
                    _mandantContext.Data.AdataCanExport = true;
                    sysLock.ReleaseLock(conn);
                }
                if (conn != null && conn.State == ConnectionState.Open)
                    conn.Close();
            }

            // Neue Export-Status setzen.
            foreach(var doc in _lstValidDocs)
            {
				// Reached only after a complete write; each queued document gets a new state
				// object, whether or not its amount was parseable earlier.
				DocState newState = new DocState();
				// NONE is first turned into NOT_EXPORTED so that OR-ing in FIBU_EXPORTED starts
				// from an explicit flag value.
				if (doc.ExportStatus == ExportingState.NONE)
					doc.ExportStatus = ExportingState.NOT_EXPORTED;
				// Existing export flags are kept and FIBU_EXPORTED added, which makes ExpDocument
				// skip the document in later exports; editing is locked at the same time.
				newState.ExportingState = doc.ExportStatus | ExportingState.FIBU_EXPORTED;
				newState.EditingState = EditingState.LOCKED;

				// Export-Datum mitschreiben
				var idx = new Dralalio.Common.UDDocIndex(doc.SystemContext);
				idx.LoadFromDB(doc.Guid);
				// The export date is stored as an ISO-style year-month-day string in the document
				// index and saved right away.
				idx.SetIndexField("FIBU-Export am", DateTime.Now.ToString("yyyy-MM-dd"));
				idx.SaveToDB(doc.SystemContext);

				// Assigning the state last means a failure while saving the index leaves the
				// document's in-memory state unchanged.
				doc.DocumentState = newState;
			}

            return true;
        }

        /// <summary>
        /// Writes the XML declaration and the opening root element; returns false only when the
        /// user picks a schema file without an .xsd extension.
        /// </summary>
        private bool WriteBeginTagRechnungen(StreamWriter sw)
        {
            sw.Write("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>\n");

            // An empty exchange path is set to the desktop folder; this is a side effect on the
            // user settings and does not change the file already being written.
            if (string.IsNullOrEmpty(this._userContext.Data.ADATA_AUSTAUSCHPFAD))
                this._userContext.Data.ADATA_AUSTAUSCHPFAD = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);

            // Without a stored schema path the user is asked for one; cancelling the dialog is
            // allowed and leaves the path empty, so the schema location attribute is written
            // empty.
            if (string.IsNullOrEmpty(this._userContext.Data.ADATA_XSD))
            {
                var fileDlg = new System.Windows.Forms.OpenFileDialog() { Filter = "XSD (*.xsd | *.xsd"};
                if (fileDlg.ShowDialog() == DialogResult.OK)
                {
                    if (UAManagement.Helpers.CHelpFunctions.HasFileValidExtension(fileDlg.FileName, new string[]{"xsd"}) == false)
                    {
                        MessageBox.Show("Die Dateiendung wird in diesem Kontext nicht unterstützt.",
                            "Datei", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                    _userContext.Data.ADATA_XSD = fileDlg.FileName;
                }
            }
            // The schema path is inserted unescaped into the attribute, and the root element
            // carries a fixed version of 1.
            sw.Write(string.Format("<Rechnungen  xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:noNamespaceSchemaLocation=\"{0}\" version=\"1\">\n", this._userContext.Data.ADATA_XSD));
            return true;
        }
        private void WriteEndTagRechnungen(StreamWriter sw)
        {
            sw.Write("</Rechnungen>");
        }
        /// <summary>
        /// Queues a document for Close instead of writing it; it returns true both when the
        /// document is queued and when it is skipped, so callers cannot tell the two apart.
        /// </summary>
        public override bool ExpDocument(CCapUDDocument Heftung)
        {
            if (!bIsOpen)
            {
                bIsOpen = Open();
            }
            if (!bIsOpen) return false;

            // Documents that already carry the FIBU_EXPORTED flag are skipped so that repeated
            // runs do not export them again.
            if (Heftung.ExportStatus != ExportingState.NONE &&
                (Heftung.ExportStatus & ExportingState.FIBU_EXPORTED) == ExportingState.FIBU_EXPORTED)
                return true;

            // Only documents whose signal light is green are queued.
            if (!Heftung.SignalLightState.Equals(ThumbSLightState.GREEN))
                return true;

            // nExportedDocCounter counts only queued documents, not skipped ones.
            _lstValidDocs.Add(Heftung);

            nExportedDocCounter++;

			return true;
        }

        /// <summary>
        /// Builds one invoice element from the document's index and writes it to the stream; only
        /// documents whose AllData is 0 or 1 get a body, others produce just the opening and
        /// closing text.
        /// </summary>
        private bool WriteDocument(StreamWriter sw, CCapUDDocument doc)
        {
            this._sFileContent = "\t<Rechnung ";

            // Element names are looked up by position in this array, so inserting or removing an
            // entry would shift every index used below.
            string[] eTagID = new string[44]{ "Betrieb", "Belegnummer", "Belegdaten", "Belegdatum", "Eingangsdatum",
				"Leistungsdatum", "Valutadatum", "Waehrungsdatum", "Beleg2", "Zieltage", "Faelligkeitsdatum", "Zahlperiode", "Skontoprozent", "Skontobetrag", 
				"Skontotage", "LieferscheinNr", "Auftragsnummer", "Sperrkennzeichen", "Waehrung", "Betrag", "Mehrwertsteuer", "Mwstkennzeichen", "Mwstbetrag", 
				"MWStKennzeichen2", "MWStBetrag2", "Rgposition", "Gegenkonto", "MWStKennzeichen", "Kostenstelle", "Kostentraeger", "Buchungstexte", 
				"Buchungstext", "Zusatztext", "Skontofrist", "Zahlungsdaten", "Zahlungstraeger", "Bankkonto", "BLZ", "Zahlungskonditionen",
				"Skontokonditionen", "Istversteuerung", "Rechnungsart", "Zahlungsempfaenger", "Bankverbindung" };
            // Indexed by the BKZ value after the switch below, so a BKZ of 0 becomes 1 and selects
            // "rechnung", while 2 selects "gutschrift".
            string[] eBelegArten = new string[9] { "", "rechnung", "gutschrift", "rechnung", "gutschrift", "rechnung", "gutschrift", "rechnung", "gutschrift" };
            string[] eKontenArten = new string[5] { "", "Eingangsrechnung", "Ausgangsrechnung", "Abschlagsrechnung", "Schlussrechnung" };
            string[] eKreditor = new string[3] { "", "Debitor", "Kreditor" };
            string[] zahlungsTraeger = new string[5] { "Standard", "Scheck", "Ueberweisung", "manuell", "Lastschrift"};
            string[] istVersteuerung = new string[2] {"false","true"};
			int elieferschein = 0;
            int enStorno = 0;
            int enVortrag = 0;

            if (!bIsOpen)
            {
                bIsOpen = Open();
            }
            if (!bIsOpen) return false;

            // The index is read fresh from the database for each document, so a number assigned
            // and saved for an earlier document is already visible.
            if ((doc.AllData == 1
                || doc.AllData == 0)
                )
            {
                UDDocIndex idx = new UDDocIndex(doc.SystemContext);
                idx.LoadFromDB(doc.SystemContext, doc.Guid);
                dSBewegungsDaten.SYS_BU_MAINRow mainRow = idx.Sys_bu_MainRow;
                // More than one split row switches to one booking element per split row; with zero
                // or one split row the main row's values are written as a single booking.
                bool bMultipleLines = (idx.Sys_bu_SplitDataTable.Rows.Count > 1);

                string sBrutto;
                string sKost1 = string.Empty;
                string sKost2 = string.Empty;
                string sKost;
                string saxBrutto = string.Empty;
                string paxBrutto = string.Empty;
                string sinitBrutto = string.Empty;
                // The invoice amount is written as an absolute value with two decimals in the
                // mandant's culture; the sign is expressed through belegart instead.
                sBrutto = System.Math.Abs(mainRow.BRUTTO).ToString("F02",
                    _mandantContext.Data.SystemContext.Data.CurrentCultureInfo);
                sinitBrutto = sBrutto;
                saxBrutto = sBrutto;
                sKost1 = idx.Sys_bu_MainRow.KOST1;
                sKost2 = idx.Sys_bu_MainRow.KOST2;

                double brutto = mainRow.BRUTTO;

                if (brutto < 0)
                {
                    enStorno = 2;
                }
                else
                {
                    enStorno = 1;
                }

                // For the running total the gross is negated when SA is 1, then added for an even
                // BKZ and subtracted for an odd one; for example BRUTTO 100, SA 1, BKZ 2 gives a
                // total change of -100.
                if (mainRow.SA == 1) brutto *= -1;

                // BKZ overrides the sign-based value set just above, so the belegart index depends
                // only on BKZ.
                enStorno = mainRow.BKZ;
                if (mainRow.BKZ % 2 == 0)
                    this._BruttoGesamt += brutto;
                else this._BruttoGesamt -= brutto;

                // BKZ 0 is mapped to 1 so that it selects "rechnung"; values 3 to 8 additionally
                // set one or both flags, which become "true" or "false" through istVersteuerung.
                switch (enStorno)
                {
                    case 0:
                        enStorno = 1;
                        break;
                    case 3:
                        enVortrag = 1;
                        break;
                    case 4:
                        enVortrag = 1;
                        break;
                    case 5:
                        elieferschein = 1;
                        break;
                    case 6:
                        elieferschein = 1;
                        break;
                    case 7:
                        enVortrag = 1;
                        elieferschein = 1;
                        break;
                    case 8:
                        enVortrag = 1;
                        elieferschein = 1;
                        break;
                }

                // Closes the opening Rechnung tag with its three attributes, so all following text
                // is the element's content.
                this._sFileContent += string.Format(" vortrag=\"{0}\" belegart=\"{1}\" storno=\"{2}\" >\n",
                    istVersteuerung[elieferschein], eBelegArten[enStorno], istVersteuerung[enVortrag]);

                this._sFileContent += string.Format("\t\t<{0}>{1}</{2}>\n", eTagID[0], this._mandantContext.Data.GlbBetriebNr, eTagID[0]);

                // The element name comes from SA: 1 writes a Debitor element and 2 a Kreditor
                // element, each holding the account number.
                this._sFileContent += string.Format("\t\t<{0}>{1}</{2}>\n", eKreditor[mainRow.SA], mainRow.KONTO, eKreditor[mainRow.SA]);

                string sRGNr;
                DateTime dtRGDatum;
                string sDatum;
                string stb;
                // Auto-numbering applies only when it is enabled and Belegfeld1 is empty;
                // documents that already have a number keep it.
                if (_bAutHochzaehlen && 
                    string.IsNullOrEmpty(idx.GetIndexField("Belegfeld1"))) //Falls belegfeld1 leer ist => Autohochzaehlen
                {
                    // The current counter value is written and saved to both Belegnummer and
                    // Belegfeld1 before the counter is increased, so the next document gets the
                    // following number.
                    string data = string.Format("{0}", this._mandantContext.Data.AdataBelegnummer);

                    this._sFileContent += string.Format("\t\t<{0}>{1}</{2}>\n", eTagID[1], data, eTagID[1]);

                    // Index1 schreiben
                    idx.SetIndexField("Belegnummer", data);
                    idx.SetIndexField("Belegfeld1", data);
                    idx.SaveToDB(this._systemContext);
                    // The counter is only increased in memory here; mainRow is reloaded so that
                    // later fields come from the index after saving.
                    this._mandantContext.Data.AdataBelegnummer++;
                    mainRow = idx.Sys_bu_MainRow;
                }
                else
                {
	                // The stored document number is passed through ValidXML before writing, unlike
	                // the auto-assigned number, which is written as it is.
	                string belegnummerStr = mainRow.BELEGFELD1;
	                ValidXML(ref belegnummerStr);
	                this._sFileContent += string.Format("\t\t<{0}>{1}</{2}>\n", eTagID[1], belegnummerStr, eTagID[1]);
                }

                sRGNr = mainRow.BELEGFELD2;
                ValidXML(ref sRGNr);
                this._sFileContent += string.Format("\t\t<{0}>{1}</{2}>\n", eTagID[8], sRGNr, eTagID[8]);

                this._sFileContent += string.Format("\t\t<{0}>\n", eTagID[2]);
                dtRGDatum = mainRow.BELEGDATUM;
                // Dates are written as year followed by two-digit month and two-digit day, with no
                // separators.
                sDatum = string.Format("{0}{1:00}{2:00}", dtRGDatum.Year, dtRGDatum.Month, dtRGDatum.Day);
                this._sFileContent += string.Format("\t\t\t<{0}>{1}</{2}>\n", eTagID[3], sDatum, eTagID[3]);

                DateTime eingangsdatum = mainRow.EING_DATUM;
                // The default date the code compares against means no receipt date, and then the
                // Eingangsdatum element is left out.
                if (!mainRow.EING_DATUM.Equals(new DateTime(1900, 1, 1)))
                {
                    sDatum = string.Format("{0}{1:00}{2:00}", mainRow.EING_DATUM.Year, mainRow.EING_DATUM.Month,
                        mainRow.EING_DATUM.Day);
                    this._sFileContent += string.Format("\t\t\t<{0}>{1}</{2}>\n", eTagID[4], sDatum, eTagID[4]);
                }
                this._sFileContent += string.Format("\t\t</{0}>\n", eTagID[2]);

                this._sFileContent += string.Format("\t\t<{0}>\n", eTagID[38]);
                // A due date takes priority over a number of days: if FAELLIGKEIT is set only
                // Faelligkeitsdatum is written, otherwise Zieltage when N_T is positive, and
                // neither when both are empty.
                if (!mainRow.FAELLIGKEIT.Equals(new DateTime(1900, 1, 1)) || mainRow.N_T > 0)
                {
                    if (!mainRow.FAELLIGKEIT.Equals(new DateTime(1900, 1, 1)))
                    {
                        sDatum = string.Format("{0}{1:00}{2:00}", mainRow.FAELLIGKEIT.Year, mainRow.FAELLIGKEIT.Month,
                            mainRow.FAELLIGKEIT.Day);
                        this._sFileContent += string.Format("\t\t\t<{0}>{1}</{2}>\n", eTagID[10], sDatum, eTagID[10]);
                    }
                    else
                        this._sFileContent += string.Format("\t\t\t<{0}>{1}</{2}>\n", eTagID[9], mainRow.N_T, eTagID[9]);

                    
                }

                // The discount block is written only for a positive percentage; the discount
                // amount is included when it is zero or more.
                if (mainRow.SK_PERCENT > 0)
                {
                    this._sFileContent += string.Format("\t\t\t<{0}>\n", eTagID[39]);
                    string skontoProzent = "";
                    if (mainRow.SK_SKONTOABZUG >= 0)
                    {
                        this._sFileContent += string.Format("\t\t\t\t<{0}>{1}</{2}>\n", eTagID[13], 
                                                this.BetragWithDot(mainRow.SK_SKONTOABZUG), eTagID[13]);
                    }
                    // The percentage is written with its default ToString form and a comma
                    // replaced by a dot, so 2,5 in a comma culture becomes "2.5".
                    skontoProzent = mainRow.SK_PERCENT.ToString().Replace(',', '.');
                    this._sFileContent += string.Format("\t\t\t\t<{0}>{1}</{2}>\n", eTagID[12], skontoProzent, eTagID[12]);

                    // A set discount deadline is written as a date; otherwise the number of
                    // discount days SK_T is written instead.
                    if (!mainRow.SK_FRIST.Equals(new DateTime(1900, 1, 1)))
                    {
                        sDatum = string.Format("{0}{1:00}{2:00}", mainRow.SK_FRIST.Year, mainRow.SK_FRIST.Month, mainRow.SK_FRIST.Day);
                        this._sFileContent += string.Format("\t\t\t\t<{0}>{1}</{2}>\n", eTagID[33], sDatum, eTagID[33]);
                    }
                    else
                    {
                        this._sFileContent += string.Format("\t\t\t\t<{0}>{1}</{2}>\n", eTagID[14],  mainRow.SK_T, eTagID[14]);
                    }
                    this._sFileContent += string.Format("\t\t\t</{0}>\n", eTagID[39]);
                }
                this._sFileContent += string.Format("\t\t</{0}>\n", eTagID[38]);


                // The currency element is written only for a non-empty code other than EUR.
                if (!string.IsNullOrEmpty(mainRow.WKZ) && !string.Equals(mainRow.WKZ, "EUR")) 
                    this._sFileContent += string.Format("\t\t<{0}>{1}</{2}>\n", eTagID[18], mainRow.WKZ, eTagID[18]);
                // Amount is the absolute gross from above with the decimal comma turned into a
                // dot.
                this._sFileContent += string.Format("\t\t<{0}>{1}</{2}>\n", eTagID[19], sBrutto.Replace(',', '.'), eTagID[19]);

                this._sFileContent += string.Format("\t\t<{0}>\n", eTagID[20]);

                this._sFileContent += string.Format("\t\t\t<{0}>{1}</{2}>\n", eTagID[21],
                                    mainRow.MW1, eTagID[21]);
                string st = mainRow.MWST_BETRAG_1.ToString().Replace(',', '.');
                double dt = 0;
                double.TryParse(st, out dt);
                string sub = "";
                if (this._BruttoGesamt > 0)
                    sub = (this._BruttoGesamt - dt).ToString("F02");
                else
                    sub = ((-1 * this._BruttoGesamt) - dt).ToString("F02");
                
                // The first tax block is always written with MW1 and the first tax amount, even
                // when both are zero.
                this._sFileContent += string.Format("\t\t\t<{0}>{1}</{2}>\n", eTagID[22], BetragWithDot(mainRow.MWST_BETRAG_1), eTagID[22]);

                this._sFileContent += string.Format("\t\t</{0}>\n", eTagID[20]);

                // A second tax block follows only when MW2 is positive.
                if (mainRow.MW2 > 0)
                {
                    this._sFileContent += string.Format("\t\t<{0}>\n", eTagID[20]);
                    this._sFileContent += string.Format("\t\t\t<{0}>{1}</{2}>\n", eTagID[21], 
                                            mainRow.MW2, eTagID[21]);
                    this._sFileContent += string.Format("\t\t\t<{0}>{1}</{2}>\n", eTagID[22], 
                                            BetragWithDot(mainRow.MWST_BETRAG_2), eTagID[22]);
                    this._sFileContent += string.Format("\t\t</{0}>\n", eTagID[20]);
                }

                

                // The payment block is written only for ZKZ 0 to 4, which are the valid indexes
                // into zahlungsTraeger.
                if (mainRow.ZKZ >= 0 && mainRow.ZKZ < 5)
                {
                    this._sFileContent += string.Format("\t\t<{0}>\n", eTagID[34]);
                    this._sFileContent += string.Format("\t\t\t<{0}>{1}</{2}>\n", eTagID[35], zahlungsTraeger[mainRow.ZKZ], eTagID[35]);
                    // Only ZKZ 2 adds payee, bank details and purpose lines; the payee name is the
                    // first part returned by GetBUTextValues from BUTEXT.
                    if (mainRow.ZKZ == 2)
                    {
                        string sBU = "";
                        string sVz = "";
                        string sLead = "";
                        string sName = "";
                        Dralalio.UACommonUD.Adata.CAdataFuncEx.GetBUTextValues(mainRow.BUTEXT, out sBU, out sVz, out sLead, out sName);
                            st = string.Format("{0}", sBU);
                            ValidXML(ref st);
                            this._sFileContent += string.Format("\t\t\t<{0}>{1}</{2}>\n", eTagID[42], st, eTagID[42]);
                        // Without the AllowAdataSwift setting the bank details are written as BLZ
                        // and account number; with it they are written as IBAN and BIC taken from
                        // the index fields, inserted without passing through ValidXML.
                        if (!_systemContext.Data.AllowAdataSwift)
                        {
                            this._sFileContent += string.Format("\t\t\t<{0}>\n", eTagID[43]);
                                this._sFileContent += string.Format("\t\t\t\t<{0}>{1}</{2}>\n", eTagID[37],
                                    mainRow.BLZ, eTagID[37]);
                                this._sFileContent += string.Format("\t\t\t\t<{0}>{1}</{2}>\n", eTagID[36],
                                    mainRow.BANKKONTO, eTagID[36]);
                            this._sFileContent += string.Format("\t\t\t</{0}>\n", eTagID[43]);
                        }
                        else
                        {
                            var bic = idx.GetIndexField("BIC");
                            var iban = idx.GetIndexField("IBAN");
                            this._sFileContent += "\t\t\t<BankverbindungSEPA>\n";
                            this._sFileContent += $"\t\t\t\t<IBAN>{iban}</IBAN>\n";
                            this._sFileContent += $"\t\t\t\t<BIC>{bic}</BIC>\n";
                            this._sFileContent += "\t\t\t</BankverbindungSEPA>\n";
                        }
                            st = string.Format("{0}", mainRow.VERWENDUNGSZWECK);
                            ValidXML(ref st);
                        
                        // An empty purpose text writes no Verwendungszwecke element at all.
                        if (!string.IsNullOrEmpty(st))
                        {
                            this._sFileContent += $"\t\t\t<Verwendungszwecke>\n";
                            const int nbLines = 3;
                            const int lengthPerLine = 27;
                            // The purpose text is cut into at most three lines of 27 characters: a
                            // 60-character text gives lineIdx 2 and lastLineSize 6, so three lines
                            // of 27, 27 and 6; a 100-character text gives three full lines and the
                            // last 19 characters are dropped.
                            int lineIdx = st.Length / lengthPerLine;
                            int lastLineSize = st.Length % lengthPerLine;
                            int linesCnt = Math.Min(nbLines, lastLineSize > 0 ? lineIdx+1 : lineIdx);
                            for (int i = 0; i < linesCnt; i++)
                            {
                                string line = st.Substring(i*lengthPerLine, (i < lineIdx)
                                    ? lengthPerLine
                                    : lastLineSize);
                                this._sFileContent += $"\t\t\t\t<Verwendungszweck>{line}</Verwendungszweck>\n";
                            }
                            this._sFileContent += $"\t\t\t</Verwendungszwecke>\n";
                        }
                    }
                    this._sFileContent += string.Format("\t\t</{0}>\n", eTagID[34]);
                }

                // The invoice-type block needs an order number and RA between 1 and 4, the
                // non-empty entries of eKontenArten.
                if (!string.IsNullOrEmpty(mainRow.AUFTR_NR_) && (mainRow.RA > 0 && mainRow.RA < 5))
                {
                    this._sFileContent += string.Format("\t\t<{0}>\n", eTagID[40]);
                    this._sFileContent += string.Format("\t\t\t<{0}>{1}</{2}>\n", eTagID[41], eKontenArten[mainRow.RA], eTagID[41]);
                    this._sFileContent += string.Format("\t\t\t<{0}>{1}</{2}>\n", eTagID[16], mainRow.AUFTR_NR_, eTagID[16]);
                    this._sFileContent += string.Format("\t\t</{0}>\n", eTagID[40]);
                }

                // Booking texts from the main row are split by GetBUTextValues; the first part
                // goes to Buchungstext and the other three non-empty parts each go to their own
                // Zusatztext element.
                if (!string.IsNullOrEmpty(mainRow.BUTEXT))
                {
                    this._sFileContent += string.Format("\t\t\t<{0}>\n", eTagID[30]);

                    string sBU = "";
                    string sVz = "";
                    string sLead = "";
                    string sName = "";
                    Dralalio.UACommonUD.Adata.CAdataFuncEx.GetBUTextValues(mainRow.BUTEXT, out sBU, out sVz, out sLead, out sName);

                    if (!string.IsNullOrEmpty(sBU))
                    {
                        st = sBU;
                        ValidXML(ref st);
                        this._sFileContent += string.Format("\t\t\t\t<{0}>{1}</{2}>\n", eTagID[31], st, eTagID[31]);
                    }

                    if (!string.IsNullOrEmpty(sVz))
                    {
                        st = sVz;
                        ValidXML(ref st);
                        this._sFileContent += string.Format("\t\t\t\t<{0}>{1}</{2}>\n", eTagID[32], st, eTagID[32]);
                    }

                    if (!string.IsNullOrEmpty(sLead))
                    {
                        st = sLead;
                        ValidXML(ref st);
                        this._sFileContent += string.Format("\t\t\t\t<{0}>{1}</{2}>\n", eTagID[32], st, eTagID[32]);

                    }

                    if (!string.IsNullOrEmpty(sName))
                    {
                        st = sName;
                        ValidXML(ref st);
                        this._sFileContent += string.Format("\t\t\t\t<{0}>{1}</{2}>\n", eTagID[32], st, eTagID[32]);

                    }

                    this._sFileContent += string.Format("\t\t\t</{0}>\n", eTagID[30]);
                }


                // In split mode each split row becomes one Rgposition with its own counter
                // account, net amount, tax code and optional cost centre and cost unit.
                if (bMultipleLines)
                {
                    foreach (dSBewegungsDaten.SYS_BU_SPLITRow row in idx.Sys_bu_SplitDataTable.Rows)
                    {
                        this._sFileContent += string.Format("\t\t<{0}>\n", eTagID[25]);
                        this._sFileContent += string.Format("\t\t\t<{0}>{1}</{2}>\n", eTagID[26], row.GKONTO, eTagID[26]);
                        this._sFileContent += string.Format("\t\t\t<{0}>{1}</{2}>\n", eTagID[19], BetragWithDot(row.NETTO), eTagID[19]);
                        this._sFileContent += string.Format("\t\t\t<{0}>{1}</{2}>\n", eTagID[21], row.MWST, eTagID[21]);

                        if (!string.IsNullOrEmpty(row.KST) && !(row.KST.Equals("0")))
                        {
                            this._sFileContent += string.Format("\t\t\t<{0}>{1}</{2}>\n", eTagID[28], row.KST, eTagID[28]);
                        }
                        if (!string.IsNullOrEmpty(row.KTR) && !(row.KTR.Equals("0")))
                        {
                            this._sFileContent += string.Format("\t\t\t<{0}>{1}</{2}>\n", eTagID[29], row.KTR, eTagID[29]);
                        }

                        if (!string.IsNullOrEmpty(row.BUTEXT))
                        {
                            // A split row's booking text is cut to its first 27 characters before
                            // escaping, and written as a single Buchungstext.
                            if (row.BUTEXT.Length > 27) stb = row.BUTEXT.Substring(0, 27);
							else stb = row.BUTEXT;
                            ValidXML(ref stb);

                            this._sFileContent += string.Format("\t\t\t<{0}>\n", eTagID[30]);
                            this._sFileContent += string.Format("\t\t\t\t<{0}>{1}</{2}>\n", eTagID[31], stb, eTagID[31]);
                            this._sFileContent += string.Format("\t\t\t</{0}>\n", eTagID[30]);
                        }
                        this._sFileContent += string.Format("\t\t</{0}>\n", eTagID[25]);
                        this._AnzahlBuchungen++;
                    }
                }
                else
                {
                    // Single booking built from the main row; cost centre and cost unit are left
                    // out when empty or "0".
                    this._sFileContent += string.Format("\t\t<{0}>\n", eTagID[25]);
                    this._sFileContent += string.Format("\t\t\t<{0}>{1}</{2}>\n", eTagID[26], mainRow.GKONTO, eTagID[26]);

                    // Net amount is formatted through BetragWithDot, so it keeps its sign, unlike
                    // the absolute invoice amount above.
                    string sNetto = this.BetragWithDot(mainRow.NETTO);
                    this._sFileContent += string.Format("\t\t\t<{0}>{1}</{2}>\n", eTagID[19], sNetto, eTagID[19]);
                    this._sFileContent += string.Format("\t\t\t<{0}>{1}</{2}>\n", eTagID[21], mainRow.MW1, eTagID[21]);

                    if (!string.IsNullOrEmpty(mainRow.KST) && !(mainRow.KST.Equals("0")))
                    {
                        this._sFileContent += string.Format("\t\t\t<{0}>{1}</{2}>\n", eTagID[28], mainRow.KST, eTagID[28]);
                    }
                    if (!string.IsNullOrEmpty(mainRow.KTR) && !(mainRow.KTR.Equals("0")))
                    {
                        this._sFileContent += string.Format("\t\t\t<{0}>{1}</{2}>\n", eTagID[29], mainRow.KTR, eTagID[29]);
                    }

					if (!string.IsNullOrEmpty(mainRow.BUTEXT))
					{
						this._sFileContent = this._sFileContent + string.Format("\t\t\t<{0}>\n", eTagID[30]);

						string sBU = "";
						string sVz = "";
						string sLead = "";
						string sName = "";
						Dralalio.UACommonUD.Adata.CAdataFuncEx.GetBUTextValues(mainRow.BUTEXT, out sBU, out sVz,
							out sLead, out sName);
						
						if (!string.IsNullOrEmpty(sBU))
						{
							stb = sBU;
							ValidXML(ref stb);
							this._sFileContent += string.Format("\t\t\t\t<{0}>{1}</{2}>\n", eTagID[31], stb, eTagID[31]);
						}

						if (!string.IsNullOrEmpty(sVz))
						{
							stb = sVz;
							ValidXML(ref stb);
							this._sFileContent += string.Format("\t\t\t\t<{0}>{1}</{2}>\n", eTagID[32], stb, eTagID[32]);
						}

						if (!string.IsNullOrEmpty(sLead))
						{
							stb = sLead;
							ValidXML(ref stb);
							this._sFileContent += string.Format("\t\t\t\t<{0}>{1}</{2}>\n", eTagID[32], stb, eTagID[32]);
						}

						if (!string.IsNullOrEmpty(sName))
						{
							stb = sName;
							ValidXML(ref stb);
							this._sFileContent += string.Format("\t\t\t\t<{0}>{1}</{2}>\n", eTagID[32], stb, eTagID[32]);
						}

						this._sFileContent += string.Format("\t\t\t</{0}>\n", eTagID[30]);
					}
					this._sFileContent = this._sFileContent + string.Format("\t\t</{0}>\n", eTagID[25]);
                    this._AnzahlBuchungen++;
                }


            }

            // Closing tag and write happen for every document, even when the AllData check skipped
            // the body.
            this._sFileContent += "\t</Rechnung>\n";

            // Each document is written as one block, so a document that throws before this point
            // leaves nothing of itself in the file.
            sw.Write(this._sFileContent);

            return true;
        }

        /// <summary>
        /// Formats an amount with two decimals in the system culture and then turns a comma into a
        /// dot; 1234.5 in a comma culture becomes "1234,50" and then "1234.50".
        /// </summary>
        private string BetragWithDot(double dBetrag)
        {
            string sPart = dBetrag.ToString("F02", this._systemContext.Data.CurrentCultureInfo);
            sPart = sPart.Replace(',', '.');

            return sPart;
        }

        /// <summary>
        /// Replaces characters that would break the hand-built XML instead of escaping them: an
        /// ampersand becomes a plus sign and angle brackets and both quote marks become
        /// underscores, so "A&amp;B &lt;x&gt;" becomes "A+B _x_".
        /// </summary>
        private void ValidXML(ref string s)
        {
           
            string replacePart = string.Empty;
            replacePart = s.Replace('&', '+');
            replacePart = replacePart.Replace('>','_');
            replacePart = replacePart.Replace('<','_');
            replacePart = replacePart.Replace('\'','_');
            replacePart = replacePart.Replace('"','_');
            s = replacePart;
        }
    }
}
