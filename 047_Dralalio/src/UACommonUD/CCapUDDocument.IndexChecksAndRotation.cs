/*
 * Provides document-level operations for a capture document: turning archive result codes into
 * messages, storing an ArchivID index row, loading index collections, filling account and
 * cost-centre descriptions into an index, pushing the index to an existing archive container,
 * classifying the pages' OCR text into a target folder, checking required fields to set the
 * signal-light state, and rotating page images. Several methods open their own ODBC connection
 * from ConnStrUD and close it when they finish. Classify and SetArchiv follow the same order of
 * steps: write the new folder into the index and save it, update ZielARO, then re-run the
 * required-field check so the signal light matches the new folder. The two rotation methods wrap
 * their page loop in BeginUpdate/EndUpdate and return per-page errors instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data.Odbc;
using System.Data;

using Dralalio.UACommon;
using UAManagement.Capture;
using UAManagement.Archiv;
using UAManagement.Fibu;
using UAManagement;

using common_cs;
using Dralalio.Common;
using System.ServiceProcess;
using System.Xml.XPath;
using Dralalio.UACommon.ExtendedDocIndex;
using common_cs.Classification;
using common_cs.Classification.BasicClassifier;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using UAManagement.Capture;
using UADocSrv;

namespace Dralalio.UACommonUD
{
    public partial class CCapUDDocument : CDocument
    {
        #region privat Funktion

        #region public

        /// <summary>
        /// Maps each ArchivierenInternResult to a German message and prefixes it with the
        /// document's Guid in brackets and its Name. For example, OK on a document named "X" yields
        /// "[&lt;Guid&gt;] X: Erfolgreich archiviert".
        /// </summary>
        internal string GetArcResultMessage(ArchivierenInternResult result)
        {
            string sResult = "";

            switch (result)
            {
                case ArchivierenInternResult.ALLREADY_ARCHIVED:
                    sResult = "Heftung wurde schon archiviert.";
                    break;
                case ArchivierenInternResult.OK:
                    sResult = "Erfolgreich archiviert";
                    break;
                case ArchivierenInternResult.ARCHIVE_TIMEOUT:
                    sResult = "Timeout beim Generieren der Belegnummer/SYS_H_NR";
                    break;
                case ArchivierenInternResult.NOT_SUCCESSFULLREGISTERED:
                    sResult = "Nicht erfolgreich registriert";
                    break;
                case ArchivierenInternResult.NO_BASEDOC:
                    sResult = "Kein Basisdokument gefunden";
                    break;
                case ArchivierenInternResult.INCORRECT_DOCUID:
                    sResult = "Unzulässige DocUID";
                    break;
                case ArchivierenInternResult.NO_WRITE_ACCESS:
                    sResult = "Kein Schreibzugriff";
                    break;
                case ArchivierenInternResult.NO_CONVERT_TO_PDF:
                    sResult = "Konvertierung nach PDF schlug fehl";
                    break;
                case ArchivierenInternResult.INDEX_NOT_FOUND:
                    sResult = "Index nicht gefunden";
                    break;
                case ArchivierenInternResult.WRONG_MODUL:
                    sResult = "falsches Modul";
                    break;
                case ArchivierenInternResult.UNKNOWN_ERROR:
                    sResult = "Unbekannter Fehler";
                    break;
                case ArchivierenInternResult.NO_GREEN_STATE:
                    sResult = "Die Heftung ist nicht grün";
                    break;
                default:
                    // Reached by any value without its own case, including integers cast to the
                    // enum, so the caller always gets a message that shows the unexpected value.
                    sResult = String.Format("Nicht spezifizierte Enumerationsmember '{0}'", result);
                    break;
            }
            // The prefix is added to every message, the default case included, so log lines can be
            // matched to a document.
            return "[" + Guid + "] " + Name + ": " + sResult;
        }

        /// <summary>
        /// Replaces this document's "ArchivID" index value in SYS_INDEX by deleting every row with
        /// this HEFT_ID and name and then inserting one row that holds strArchivID.
        /// </summary>
        internal void SetNewArchivIDIdx(string strArchivID)
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    string strIdxArchivID = "ArchivID";

                    con.Open();

                    // Deleting before inserting lets repeated calls leave only the latest ArchivID
                    // instead of adding another row with the same name each time.
                    string strDelete = "delete from SYS_INDEX where HEFT_ID = ? and NAME = ?";
                    using (OdbcCommand cmI = new OdbcCommand(strDelete, con))
                    {
                        // ODBC binds parameters by position to the ? markers, so the names stay
                        // empty and the order of AddWithValue calls must match the order of the
                        // markers in the SQL.
                        cmI.Parameters.AddWithValue("", Guid);
                        cmI.Parameters.AddWithValue("", strIdxArchivID);
                        cmI.ExecuteNonQuery();


                        // The command object is reused for the insert. Clearing drops the two
                        // delete parameters, which would otherwise sit in front of the three new
                        // values and shift every marker.
                        cmI.Parameters.Clear();
                        cmI.CommandText = "insert into SYS_INDEX (HEFT_ID, NAME, WERT) values (?,?,?)";
                        cmI.Parameters.AddWithValue("", Guid);
                        cmI.Parameters.AddWithValue("", strIdxArchivID);
                        cmI.Parameters.AddWithValue("", strArchivID);
                        cmI.ExecuteNonQuery();
                    }
                }
                catch (Exception)
                {
                    // Rethrows unchanged, so database errors reach the caller, while the using
                    // block still closes the connection.
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds an index collection for this document's Guid with all fourteen constructor flags
        /// false and loads it before returning, so the caller gets filled data.
        /// </summary>
        public Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection GetIndexCollection()
        {
            Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection capIndex =
                new Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection(_SystemContext.Data.GetBaseSystemContext(), 
                                                                           Guid,
                                                                           false, false, false, false, false, false, false, false, false, false, false, false, false, false);
            capIndex.Load();
            return capIndex;
        }
        /// <summary>
        /// Same as GetIndexCollection except that the first constructor flag is true, which is the
        /// only difference between the two loaders.
        /// </summary>
        public Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection GetFullIndexCollection()
        {
            Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection capIndex =
                new Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection(_SystemContext.Data.GetBaseSystemContext(),
                                                                           Guid,
                                                                           true, false, false, false, false, false, false, false, false, false, false, false, false, false);
            capIndex.Load();
            return capIndex;
        }

        /// <summary>
        /// Konto und Kst-Bezeichnung bestimmen.
        /// </summary>
        private static void SetzeKontenKostenstestellenBezeichnung(UDDocIndex udDocIdx, int MandantNr, int Kanzlei, int Fibu, int GlbBetriebNr, OdbcConnection con)
        {
            // A null connection makes the whole method a no-op. A closed connection is opened here
            // and is not closed again, so its lifetime stays with the caller.
            if (con == null) return;

            if (con.State != ConnectionState.Open) con.Open();

            string szKost1 = "Kost 1";
            string szKost2 = "Kost 2";

            // Both cost-centre codes are read once at the start and reused further down to decide
            // whether a description lookup is needed.
            string szKST1 = udDocIdx.GetIndexField(szKost1);
            string szKST2 = udDocIdx.GetIndexField(szKost2);
            string szKontoBezWert = "";

            string szKontoBez = "Konto Bez.";
            string szKonto = "Konto";
            // Starts empty so that "GKonto Bez." is written as an empty string whenever no lookup
            // below succeeds.
            string szGKontoBez = "";
            string szGKonto = "GKonto Bez.";
            string szGegenkonto = "Gegenkonto";
            string szUKNR = "UKNR";

            // erweitert um SA-Abfrage
            bool PA = false;
            // PA and SA matter only when Fibu is 2. There, an "SA" index value of "1" sets PA and
            // any other value sets SA, so exactly one of them is true. For other Fibu values both
            // stay false.
            bool SA = false;

            if (Fibu == 2)
            {
                if (udDocIdx.GetIndexField("SA").Equals("1"))
                    PA = true;
                else
                    SA = true;

                // For Fibu 2 the contra account is read from "G-Konto" instead of "Gegenkonto".
                szGegenkonto = "G-Konto";
            }

            long lKtoNr = -1;
            // The account description is filled only when "Konto Bez." is empty and "Konto" parses
            // as a long. An empty or non-numeric account leaves the field untouched.
            if (string.IsNullOrEmpty(udDocIdx.GetIndexField(szKontoBez)))
            {
                string szGKToNr = udDocIdx.GetIndexField(szKonto);
                if (long.TryParse(szGKToNr, out lKtoNr))
                {
                    SachKontoInfo sachKto = SachKonto.GetById(MandantNr, Kanzlei, Fibu, GlbBetriebNr, lKtoNr, con);
                    PersonenKontoInfo pktoInfoK = null;
                    PersonenKontoInfo pktoInfoD = null;

                    // The non-short-circuit | combines the conditions. For Fibu other than 2 both
                    // person-account lookups run (kind 2 here, kind 1 below). For Fibu 2, SA
                    // limits the lookup to kind 2 and PA limits it to kind 1.
                    if (!(Fibu == 2) | SA) pktoInfoK = PersonenKonto.GetById(MandantNr, Kanzlei, Fibu, GlbBetriebNr, lKtoNr, 2, con, false);
                    if (!(Fibu == 2) | PA) pktoInfoD = PersonenKonto.GetById(MandantNr, Kanzlei, Fibu, GlbBetriebNr, lKtoNr, 1, con, false);

                    // The first description found without an error wins: ledger account, then kind
                    // 2 person account, then kind 1 person account. For example, if account 4400
                    // has a ledger entry named "A" and also a person account named "B", the field
                    // gets "A". If none is found, the field is set to an empty string.
                    if (sachKto != null && sachKto.Error == null && !string.IsNullOrEmpty(sachKto.BEZEICHNUNG))
                    {
                        szKontoBezWert = sachKto.BEZEICHNUNG;
                    }
                    else if (pktoInfoK != null && pktoInfoK.Error == null && !string.IsNullOrEmpty(pktoInfoK.BEZEICHNUNG))
                    {
                        szKontoBezWert = pktoInfoK.BEZEICHNUNG;
                    }
                    else if (pktoInfoD != null && pktoInfoD.Error == null && !string.IsNullOrEmpty(pktoInfoD.BEZEICHNUNG))
                    {
                        szKontoBezWert = pktoInfoD.BEZEICHNUNG;
                    }
                    else
                        szKontoBezWert = string.Empty;
                    
                    udDocIdx.SetIndexField(szKontoBez, szKontoBezWert);
                }
            }

            // Resetting the account number keeps the value parsed above from carrying into the
            // contra-account branch.
            lKtoNr = -1;
            // The contra-account description is filled only when "GKonto Bez." is empty, and it is
            // then always written, even if empty. A lookup runs only when the contra account
            // parses and is greater than 0.
            if (string.IsNullOrEmpty(udDocIdx.GetIndexField(szGKonto)))
            {
                int iUKNR = -1;
                string szGKToNr = udDocIdx.GetIndexField(szGegenkonto);
                string szUKNRWert = udDocIdx.GetIndexField(szUKNR);
                if (long.TryParse(szGKToNr, out lKtoNr) && lKtoNr > 0)
                {
                    // A UKNR other than empty or "-1" selects the UKNR lookup. For example, contra
                    // account "1200" with UKNR "5" looks up (1200, 5). UKNR "-1" looks up ledger
                    // account 1200. Contra account "0" looks up nothing and writes an empty
                    // description.
                    if (!string.IsNullOrEmpty(szUKNRWert) && szUKNRWert != "-1")
                    {
                        bool bValidUKNR = int.TryParse(szUKNRWert, out iUKNR);

                        // A UKNR that is not an integer skips every lookup, so the description is
                        // written empty instead of falling back to the ledger account.
                        if (!bValidUKNR)
                            iUKNR = -1;
                        else
                        {
                            // UKNR.GetById takes GlbBetriebNr before Fibu, in contrast to the
                            // other lookups in this method.
                            UKNRInfo uknrInfo = UKNR.GetById(MandantNr, Kanzlei, GlbBetriebNr, Fibu, lKtoNr, iUKNR, con);
                            if (uknrInfo != null && uknrInfo.Error == null)
                            {
                                szGKontoBez = uknrInfo.BEZEICHNUNG;
                            }
                        }
                    }
                    else
                    {
                        SachKontoInfo sachKto = SachKonto.GetById(MandantNr, Kanzlei, Fibu, GlbBetriebNr, lKtoNr, con);
                        if (sachKto != null && sachKto.Error == null)
                        {
                            szGKontoBez = sachKto.BEZEICHNUNG;
                        }
                    }
                }
                udDocIdx.SetIndexField(szGKonto, szGKontoBez);
            }

            //kst auslesen wenn kein OPOS
            if (!(Fibu == 2))
            {
                string Kost1BezName = "";
                string Kost2BezName = "";
                string kost1Name = "Kost 1 Bez.";
                string kost2Name = "Kost 2 Bez.";
                // Cost-centre descriptions are looked up only outside Fibu 2, only when the code
                // is set, and only when the description field is still empty. The number passed (1
                // or 2) matches the Kost field being resolved.
                if (!string.IsNullOrEmpty(szKST1) && string.IsNullOrEmpty(udDocIdx.GetIndexField(kost1Name)))
                {
                    KostenStelleInfo kost1 = CKostenStelle.GetByPKey(MandantNr, Kanzlei, Fibu, GlbBetriebNr, szKST1, 1, con, true);
                    if (kost1 != null && kost1.Error == null)
                        Kost1BezName = kost1.BEZEICHNUNG;
                    udDocIdx.SetIndexField(kost1Name, Kost1BezName);
                }

                if (!string.IsNullOrEmpty(szKST2) && string.IsNullOrEmpty(udDocIdx.GetIndexField(kost2Name)))
                {
                    KostenStelleInfo kost2 = CKostenStelle.GetByPKey(MandantNr, Kanzlei, Fibu, GlbBetriebNr, szKST2, 2, con, true);
                    if (kost2 != null && kost2.Error == null)
                        Kost2BezName = kost2.BEZEICHNUNG;
                    udDocIdx.SetIndexField(kost2Name, Kost2BezName);
                }
            }

            // Split booking rows get the same treatment in place: a GKONTO of 0 or -1 clears the
            // row's description, and an empty description is looked up. The rows are changed in
            // the loaded table only; saving them is left to the caller.
            if (udDocIdx.HasSplit)
            {
                foreach (Dralalio.DB.dSBewegungsDaten.SYS_BU_SPLITRow row in udDocIdx.Sys_bu_SplitDataTable.Rows)
                {
                    if (row.GKONTO == 0 || row.GKONTO == -1)
                        row.GKONTO_BEZ_ = "";
                    else if (string.IsNullOrEmpty(row.GKONTO_BEZ_))
                    {
                        SachKontoInfo sachKto = SachKonto.GetById(MandantNr, Kanzlei, Fibu, GlbBetriebNr, row.GKONTO, con);
                        if (sachKto != null && sachKto.Error == null)
                        {
                            row.GKONTO_BEZ_ = sachKto.BEZEICHNUNG;
                        }
                    }


                    if (!(Fibu == 2))
                    {
                        // An empty cost-centre code always clears the row's description. A set
                        // code triggers a lookup only when the description is empty, so
                        // descriptions that are already filled are kept.
                        if (string.IsNullOrEmpty(row.KOST1))
                            row.KOST_1_BEZ_ = "";
                        else if (string.IsNullOrEmpty(row.KOST_1_BEZ_))
                        {
                            KostenStelleInfo kost1 = CKostenStelle.GetByPKey(MandantNr, Kanzlei, Fibu, GlbBetriebNr, row.KOST1, 1, con, true);
                            if (kost1 != null && kost1.Error == null) row.KOST_1_BEZ_ = kost1.BEZEICHNUNG;
                        }

                        if (string.IsNullOrEmpty(row.KOST2))
                            row.KOST_2_BEZ_ = "";
                        else if (string.IsNullOrEmpty(row.KOST_2_BEZ_))
                        {
                            KostenStelleInfo kost2 = CKostenStelle.GetByPKey(MandantNr, Kanzlei, Fibu, GlbBetriebNr, row.KOST2, 2, con, true);
                            if (kost2 != null && kost2.Error == null) row.KOST_2_BEZ_ = kost2.BEZEICHNUNG;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Sends this document's index to the existing archive container named by ArchivID. Without
        /// an ArchivID it returns an error result before touching the database.
        /// </summary>
        public UAManagement.StringResult UpdateArchiveDocumentIndexSBA()
        {
            StringResult resRes = new StringResult("", "");

            if (string.IsNullOrWhiteSpace(ArchivID))
            {
                resRes.Error = new CManageError("Dokument verfügt über keine ArchivId.");
                return resRes;
            }

            UDDocIndex capToSave = new UDDocIndex(_SystemContext);
            // The index is read fresh from the database by Guid, so unsaved in-memory changes are
            // not part of what gets archived.
            capToSave.LoadFromDB(Guid);
            Archive arch = new Archive(_UserContext);

            // Prüfen ob die DocUID in der DB verfügbar ist
            // und ggf. durch eine neue ersetzen
            using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                // If the index's DocUID already exists in the archive, a new one is assigned so
                // the update does not collide with an archived entry. This check connection is
                // closed again before the archive call.
                if (CHelpers.IsIdInArchiv(capToSave.DocUID, conn))
                    capToSave.SetNewDocUID();
            }
            
            // Den vorhanden Archiv-Container als 
            // Parrents festlegen
            capToSave.ParentDocUID = ArchivID;


            // Metadaten speichern & Heftung ins Archiv kopieren
            StringResult resUpd = arch.UpdateDocIndexSBA(capToSave);
            // On failure the archive's own result, with its error, goes back to the caller.
            // _strArchivID and the change event are then left untouched.
            if (resUpd.Error != null)
            {
                return resUpd;
            }

            // The archive call returns an ID that replaces the stored ArchivID and is also passed
            // on to the caller.
            _strArchivID = resUpd.Result;
            resRes.Result = resUpd.Result;

            // INDEX_CHANGED is raised only on success, after the new ID is stored.
            OnDocModified(new DocChangedEventArgs(CONTAINER_ACTION.INDEX_CHANGED, Guid));

            return resRes;
        }

        /// <summary>
        /// Trains the UDAROClassifier with the full OCR text of all pages as a sample of folder
        /// sAroName. The numeric arguments are fixed tuning settings that pass straight through to
        /// Update.
        /// </summary>
        private void UpdateClassifier(string sAroName)
        {
            string sAllText = GetFullText(-1);
            ClassifierDataInstance cdi = _SystemContext.Data.UDAROClassifier.CreateDataInstance(sAllText, 0);
            _SystemContext.Data.UDAROClassifier.Update(cdi, sAroName, _SystemContext.Data.ClassifierSettings.MinSupportTValue, 0.8, 10, false);
        }

        public void PruefePflichtfelderUC()
        {
            // The current state is only a starting value. It is replaced only when the static
            // check returns 1, so any other result leaves SignalLightState unchanged.
            ThumbSLightState signalState = SignalLightState;

            if (CapIndexCollection.PruefePflichtfelderUC(Guid, _SystemContext.Data.GetBaseSystemContext(), out signalState) == 1)
                SignalLightState = signalState;
        }

        /// <summary>
        /// Same check for an index collection the caller has already loaded, which avoids loading
        /// it again by Guid; SetArchiv uses this after saving.
        /// </summary>
        public void PruefePflichtfelderUC(CapIndexCollection capIndex)
        {
            ThumbSLightState signalState = SignalLightState;

            if (CapIndexCollection.PruefePflichtfelderUC(capIndex, _SystemContext.Data.GetBaseSystemContext(), out signalState) == 1)
                SignalLightState = signalState;
        }

        /// <summary>
        /// Reloads the document row, refreshes the name and stored signal state, then runs the
        /// required-field check and returns its result code.
        /// </summary>
        public int PruefePflichtfelderUD()
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                CDocumentData doc = Document.GetDocumentData(Guid, con);
                _name = doc.NAME;
                _docState.SignalLightState = (ThumbSLightState)doc.SIGNAL_STATE;

                // With field validation switched off no check runs and the method returns 0.
                // ARCHIV and RG_EINGANG documents are set to YELLOW; other kinds keep the signal
                // state just loaded.
                if (!_SystemContext.Data.EnableFieldValidation)
                {
                    if (RG_Art == DocContainerArt.ARCHIV || RG_Art == DocContainerArt.RG_EINGANG)
					{ 
                        SignalLightState = ThumbSLightState.YELLOW;
                        
                    }
                    return 0;
                }

                DocState outDocState = null;
                int check = CapIndexCollection.PruefePflichtfelderUD(doc, _SystemContext.Data.GetBaseSystemContext(), _MandantContext.Data.PflichtFelder,
                    _MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, _MandantContext.Data.GlbBetriebNr, out outDocState);

                if (outDocState != null)
                {
                    // For ARCHIV and RG_EINGANG a RED result, or a current RED state, is stored as
                    // YELLOW. For example, an ARCHIV document with missing required fields ends up
                    // YELLOW, while other kinds stay RED.
                    if ((SignalLightState == ThumbSLightState.RED || outDocState.SignalLightState == ThumbSLightState.RED) &&
                        (RG_Art == DocContainerArt.ARCHIV || RG_Art == DocContainerArt.RG_EINGANG))
					{ 
                        outDocState.SignalLightState = ThumbSLightState.YELLOW;
                    }
                    // The new state is applied only when the check produced one; a null
                    // outDocState keeps the loaded state.
                    DocumentState = outDocState;
                }

                return check;
            }
        }

        /// <summary>
        /// Returns false for a document without pages. Otherwise it returns true only when every
        /// page has a full-text file, so three pages with one missing give false.
        /// </summary>
        private bool HasAllFullTextFile()
        {
            if (ItemCollection.Count == 0) return false;

            bool allFTFAvailable = true;

            foreach (CPage page in ItemCollection)
            {
                if (page.FullTextFile == null) { allFTFAvailable = false; continue; }
            }
            return allFTFAvailable;
        }

        public bool Classify()
        {
            // Lets the UI process pending messages before the possibly long classification starts.
            Application.DoEvents();

            // A locked document is not classified and returns false without any changes.
            if (GesperrtStatus == EditingState.LOCKED)
                return false;

            string sAllText;
            ClassifierDataInstance cdi;
            ClassifyResult cr;
            int pId;
            
            pId = _SystemContext.Resources.ProgressInfo.Start(1, 0, 4, "Heftungsklassifikation", false);

            sAllText = GetFullText(-1);
            cdi = _SystemContext.Data.UDAROClassifier.CreateDataInstance(sAllText, TERM_CREATION_MODUS.TEXT);

            _SystemContext.Resources.ProgressInfo.Step(pId, -1, "Klassifizieren", true);
            cr = Classifier.Classify(cdi, _SystemContext.Data.UDAROClassifier,
                _SystemContext.Data.ClassifierSettings);

            string sNewAro = string.Empty;
            // An unclassified result leaves sNewAro empty, so the folder name and ZielARO below
            // are cleared.
            if (cr.IsClassified) sNewAro = cr.ClassifiedCategory.Name;

            /////////////////////////////////////////////
            // Indexfelder aktualisieren, 
            // nicht benötigte Felder löschen
            //
            _SystemContext.Resources.ProgressInfo.Step(pId, -1, "Ergebnis speichern", true);
            UDDocIndex docIdx = new UDDocIndex(_SystemContext);
            docIdx.LoadFromDB(_SystemContext, Guid);

            //Ordner-Name intern und 
            //Ordnername
            string szOldAroName = docIdx.GetIndexField("SYS_ARO");
            // When a previous folder exists, fields of the old folder's description list that have
            // no entry with the same name and type in the new folder's list are blanked. For
            // example, old fields "A" and "B" with new field "A" of the same type blank only "B".
            if (!string.IsNullOrEmpty(szOldAroName))
            {
                List<Feldbeschreibung> ls = _UserContext.Data.GetFildsDescriptionListSorted(sNewAro);
                List<Feldbeschreibung> lsOld = _UserContext.Data.GetFildsDescriptionListSorted(szOldAroName);

                foreach (Feldbeschreibung fb in lsOld)
                {
                    if (ls.Exists(f => f.szName == fb.szName && f.art == fb.art))
                        continue;

                    docIdx.SetIndexField(fb.szName, "");
                }
            }

            docIdx.FolderNameIntern = sNewAro;
            // The index with the new folder is saved before ZielARO and the document are saved, so
            // the later required-field check reads the new folder.
            docIdx.SaveToDB(_SystemContext);
            ZielARO = sNewAro;

            //Hier muss SaveToDB drin sein, sonst haben sie neuen ZielARO Wert keine Auswirkungen auf die View
            SaveToDB();

            // Re-evaluates the signal light against the new folder's required fields.
            PruefePflichtfelderUC();

            // Setting the active id to empty and then back to this Guid makes the value change
            // twice, so code that only reacts to a changed id runs again for the reclassified
            // document.
            if (StackManager.ActiveDocumentUid == Guid)
            {
                StackManager.ActiveDocumentUid = "";
                StackManager.ActiveDocumentUid = Guid;
            }

            _SystemContext.Resources.ProgressInfo.Stop(pId);

            return true;
        }

        /// <summary>
        /// Joins the OCR text of all pages in ItemCollection order into one string, with no
        /// separator between pages. Pages without a full-text file are skipped, and an empty result
        /// means no page has text.
        /// </summary>
        private string GetFullText(int iProgressIndex)
        {
            _SystemContext.Resources.ProgressInfo.Step(iProgressIndex, -1, "OCR-Text bereitstellen", true);
            string sAllText = "";

            //sortierten String erstellen -> Wichtig für SchlagWörter
            foreach (CPage page in ItemCollection)
            {
                if (page.FullTextFile != null)
                {
                    UA_BYTEFILE ftf = page.FullTextFile.GetFile();
                    // Bytes are decoded with Encoding.Default, the system's default code page on
                    // .NET Framework, so text written in another encoding may decode differently.
                    string sFtf = Encoding.Default.GetString(ftf.FileBytes);

                    //Text nach Marker entfernen
                    if (!string.IsNullOrEmpty(sFtf))
                    {
                        // Everything from the marker on is dropped. A marker at index 0 is not
                        // cut, because the check requires ipos > 0. For example, "abc" + marker +
                        // "xyz" followed by a page "def" gives "abcdef".
                        int ipos = sFtf.IndexOf(":::::~~~~~S2D~~~~~:::::");
                        if (ipos > 0) sFtf = sFtf.Substring(0,ipos);
                    }

                    sAllText += sFtf;
                }
            }
            _SystemContext.Resources.ProgressInfo.Step(iProgressIndex, -1, "Wissensbasis abrufen", true);

            return sAllText;
        }

        /// <summary>
        /// Rotates the pages with the given ids by 270 degrees clockwise, which is a quarter turn
        /// to the left, and saves them. Unknown ids and non-picture pages are skipped silently.
        /// Problems are collected as (page id, message) results, so an empty array means no errors
        /// were recorded.
        /// </summary>
        public StringResult[] DrehenLinksUndSpeichern(string[] arrPageGUIDS)
        {
            List<StringResult> lErrors = new List<StringResult>();
            GdPicture.GdPictureImaging giO = new GdPicture.GdPictureImaging();
            giO.SetLicenseNumber("YOUR-GDPICTURE-LICENSE-KEY");

            // BeginUpdate and EndUpdate bracket the loop. Change events for the rotated pages are
            // gathered in _lstChangedPages during the loop.
            BeginUpdate();

            // The connection is opened only if a page has an OCR text file to delete, and the
            // using block closes it.
            using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                foreach (string sPageGuid in arrPageGUIDS)
                {
                    CPage page = this.GetPageFromID(sPageGuid);

                    if (page == null || !CHelpers.IsPicture(page.DocFile.Data.EXTENSION)) continue;

                    if (page != null)
                    {
                        FileInfo fiDoc = null, fiThumb = null;
                        // With a document server configured, image and thumbnail are downloaded
                        // into the temp folder and edited there. Otherwise the stored files are
                        // accessed and edited directly.
                        if (SystemContext.Data.DocSrvInfo != null)
                        {
                            
                            fiDoc = 
                                SystemContext.Data.DocSrvManager.GetFileItem(page.DocFile.Data.SYS_ID + "." + page.DocFile.Data.EXTENSION,
                                DOK_ART.DOCUMENTS, Path.GetTempPath());

                            fiThumb = 
                                SystemContext.Data.DocSrvManager.GetFileItem(page.ThumbFile.Data.SYS_ID + "." + page.ThumbFile.Data.EXTENSION,
                                DOK_ART.THUMB, Path.GetTempPath());
                        }
                        else
                        {
                            fiDoc = page.DocFile.DirectAccess();
                            fiThumb = page.ThumbFile.DirectAccess();
                        }

                        // A missing image records an error and skips the page entirely, including
                        // the OCR text deletion below.
                        if (fiDoc == null)
                        {
                            lErrors.Add(new StringResult(page.Data.SYS_ID, "Datei konnte nicht gefunden werden."));
                            continue;
                        }

                        string sDocName = fiDoc.FullName;
                        byte[] bv1 = System.IO.File.ReadAllBytes(sDocName);
                        // The GdPicture image handle created here must be released with
                        // ReleaseGdPictureImage once it is saved.
                        Int32 GiId1 = giO.CreateGdPictureImageFromByteArray(bv1);
                        //Bild rotieren
                        giO.Rotate(GiId1, System.Drawing.RotateFlipType.Rotate270FlipNone);

                        // Overwrites the file in place as a CCITT4-compressed TIFF. In server mode
                        // this is the temp copy uploaded next; otherwise it is the stored file
                        // itself.
                        giO.SaveAsTIFF(GiId1, sDocName, GdPicture.TiffCompression.TiffCompressionCCITT4);

                        if (SystemContext.Data.DocSrvInfo != null)
                        {
                            DocServerManager dsm = new DocServerManager(SystemContext.Data.DocSrvInfo);
                            BoolResult br = dsm.UpdateBinary(File.ReadAllBytes(sDocName),
                                 page.DocFile.Data.SYS_ID + "." + page.DocFile.Data.EXTENSION, DOK_ART.DOCUMENTS);
                            // A failed upload is recorded, but processing continues, so the
                            // thumbnail is still rebuilt.
                            if (!br.Result)
                            {
                                lErrors.Add(new StringResult(page.Data.SYS_ID, br.Error.ErrorMsg));
                            }
                        }

                        giO.ReleaseGdPictureImage(GiId1);
                        

                        //Thumb erstellen
                        if (fiThumb != null)
                        {
                            string sThumbName = fiThumb.FullName;

                            byte[] bv2 = File.ReadAllBytes(sThumbName);

                            CHelpers h = new CHelpers();
                            // The thumbnail is regenerated from the rotated image rather than
                            // rotating the old thumbnail. It is written as BMP under the
                            // thumbnail's existing file name.
                            System.Drawing.Image img = h.GetThumbFromExtension(fiDoc, true, true);

                            img.Save(sThumbName, System.Drawing.Imaging.ImageFormat.Bmp);
                            img.Dispose();

                            if (SystemContext.Data.DocSrvInfo != null)
                            {
                                BoolResult br = SystemContext.Data.DocSrvManager.UpdateBinary(File.ReadAllBytes(sThumbName),
                                    page.ThumbFile.Data.SYS_ID + "." + page.ThumbFile.Data.EXTENSION, DOK_ART.THUMB);
                                if (!br.Result)
                                {
                                    lErrors.Add(new StringResult(page.Data.SYS_ID, br.Error.ErrorMsg));
                                }
                            }
                        }
                        // A change event is queued for the page unless messages are suppressed.
                        if (!SuspressMessage)
                            _lstChangedPages.Add(new PageChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, PAGE_ACTION.IMAGE_CHANGED, Guid, page.Data.SYS_ID));
                    }

                    // Any existing OCR text file is deleted, so text recognized in the old
                    // orientation is not kept with the rotated image.
                    if (page.FullTextFile != null && page.FullTextFile.Exists())
                    {
                        if (conn.State != ConnectionState.Open) conn.Open();
                        if (!page.DeleteFileItem(DOK_ART.OCR_TEXT, conn))
                        {
                            lErrors.Add(new StringResult(page.Data.SYS_ID, "Volltextdatei konnte nicht gelöscht werden."));
                        }
                    }
                }
            }
            this.EndUpdate();
            return lErrors.ToArray();
        }
        /// <summary>
        /// Same flow as DrehenLinksUndSpeichern but rotates 90 degrees clockwise; skipping, error
        /// collection, thumbnail rebuild and OCR text deletion work the same way.
        /// </summary>
        public StringResult[] DrehenRechtsUndSpeichern(string[] arrPageGUIDS)
        {
            List<StringResult> lErrors = new List<StringResult>();
            GdPicture.GdPictureImaging giO = new GdPicture.GdPictureImaging();
            giO.SetLicenseNumber("YOUR-GDPICTURE-LICENSE-KEY");

            this.BeginUpdate();

            using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                foreach (string sPageGuid in arrPageGUIDS)
                {
                    CPage page = this.GetPageFromID(sPageGuid);

                    if (page == null || !CHelpers.IsPicture(page.DocFile.Data.EXTENSION)) continue;

                    FileInfo fiDoc = null, fiThumb = null;
                    if (SystemContext.Data.DocSrvInfo != null)
                    {
                        fiDoc =
                            SystemContext.Data.DocSrvManager.GetFileItem(page.DocFile.Data.SYS_ID + "." + page.DocFile.Data.EXTENSION,
                            DOK_ART.DOCUMENTS, Path.GetTempPath());

                        fiThumb =
                            SystemContext.Data.DocSrvManager.GetFileItem(page.ThumbFile.Data.SYS_ID + "." + page.ThumbFile.Data.EXTENSION,
                            DOK_ART.THUMB, Path.GetTempPath());
                    }
                    else
                    {
                        fiDoc = page.DocFile.DirectAccess();
                        fiThumb = page.ThumbFile.DirectAccess();
                    }

                    if (fiDoc == null)
                    {
                        lErrors.Add(new StringResult(page.Data.SYS_ID, "Datei konnte nicht gefunden werden."));
                        continue;
                    }

                    string sDocName = fiDoc.FullName;

                    // In server mode the rotated image is uploaded through
                    // SystemContext.Data.DocSrvManager; the left rotation builds its own
                    // DocServerManager for this upload instead.
                    if (page != null)
                    {
                        byte[] bv1 = System.IO.File.ReadAllBytes(sDocName);
                        Int32 GiId1 = giO.CreateGdPictureImageFromByteArray(bv1);
                        //Bild rotieren
                        giO.Rotate(GiId1, System.Drawing.RotateFlipType.Rotate90FlipNone);

                        giO.SaveAsTIFF(GiId1, sDocName, GdPicture.TiffCompression.TiffCompressionCCITT4);

                        if (SystemContext.Data.DocSrvInfo != null)
                        {
                            BoolResult br = SystemContext.Data.DocSrvManager.UpdateBinary(File.ReadAllBytes(sDocName),
                                page.DocFile.Data.SYS_ID + "." + page.DocFile.Data.EXTENSION, DOK_ART.DOCUMENTS);

                            if (!br.Result)
                            {
                                lErrors.Add(new StringResult(page.Data.SYS_ID, br.Error.ErrorMsg));
                            }
                        }

                        giO.ReleaseGdPictureImage(GiId1);

                        //Thumb erstellen
                        if (fiThumb != null)
                        {
                            string sThumbName = fiThumb.FullName;

                            byte[] bv2 = File.ReadAllBytes(sThumbName);

                            CHelpers h = new CHelpers();
                            System.Drawing.Image img = h.GetThumbFromExtension(fiDoc, true, true);

                            img.Save(sThumbName, System.Drawing.Imaging.ImageFormat.Bmp);
                            img.Dispose();

                            if (SystemContext.Data.DocSrvInfo != null)
                            {
                                BoolResult br = SystemContext.Data.DocSrvManager.UpdateBinary(File.ReadAllBytes(sThumbName),
                                    page.ThumbFile.Data.SYS_ID + "." + page.ThumbFile.Data.EXTENSION, DOK_ART.THUMB);

                                if (!br.Result)
                                {
                                    lErrors.Add(new StringResult(page.Data.SYS_ID, br.Error.ErrorMsg));
                                }
                            }
                        }
                        if (!SuspressMessage)
                            _lstChangedPages.Add(new PageChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, PAGE_ACTION.IMAGE_CHANGED, Guid, page.Data.SYS_ID));
                    }

                    if (page.FullTextFile != null && page.FullTextFile.Exists())
                    {
                        if (conn.State != ConnectionState.Open) conn.Open();
                        if (!page.DeleteFileItem(DOK_ART.OCR_TEXT, conn))
                        {
                            lErrors.Add(new StringResult(page.Data.SYS_ID, "Volltextdatei konnte nicht gelöscht werden."));
                        }
                    }
                }
            }
            this.EndUpdate();
            return lErrors.ToArray();
        }

        /// <summary>
        /// Linear search over the pages that returns the first page whose SYS_ID equals pageID, or
        /// null when none matches.
        /// </summary>
        public CPage GetPageFromID(string pageID)
        {
            foreach (CPage page in this.ItemCollection)
            {
                if (page.Data.SYS_ID == pageID) return page;
            }

            return null;
        }
        /// <summary>
        /// Searches every page's image, thumbnail, full-text and annotation file in that order and
        /// returns the first whose SYS_ID matches, or null when none matches.
        /// </summary>
        public CFileItem GetFileItemFromID(string sFileItemId)
        {
            foreach (CPage page in this.ItemCollection)
            {
                if (page.DocFile != null && page.DocFile.Data.SYS_ID == sFileItemId) return page.DocFile;
                if (page.ThumbFile != null && page.ThumbFile.Data.SYS_ID == sFileItemId) return page.ThumbFile;
                if (page.FullTextFile != null && page.FullTextFile.Data.SYS_ID == sFileItemId) return page.FullTextFile;
                if (page.AnnoFile != null && page.AnnoFile.Data.SYS_ID == sFileItemId) return page.AnnoFile;
            }
            return null;
        }
        #endregion
        #endregion

        #region Archivierung

        /// <summary>
        /// Sets the target archive folder. Nothing happens for an empty name, for a locked
        /// document, or when a target is already set and override is not allowed. For example,
        /// ZielARO "A" with name "B" updates only when bAllowOverride is true.
        /// </summary>
        public void SetArchiv(string sArchivName, bool bAllowOverride, OdbcConnection conn)
        {
            if (string.IsNullOrEmpty(sArchivName)) return;
            if (GesperrtStatus == EditingState.LOCKED) return;
            if (!string.IsNullOrEmpty(ZielARO) && !bAllowOverride) return;

            if (conn.State != ConnectionState.Open) conn.Open();

            // Setting the same folder again does nothing, so no save and no event happen.
            if (!string.Equals(ZielARO, sArchivName))
            {
                ZielARO = sArchivName;
                CapIndexCollection indexCollection
                    = new CapIndexCollection(_SystemContext.Data.GetBaseSystemContext(), Guid,
                        false, false, false, false, false, true, true, true,
                        false, false, false, false, false, false);
                // Flags six to eight of the index collection are set here, unlike the loaders
                // GetIndexCollection and GetFullIndexCollection.
                indexCollection.Load();

                indexCollection.DocIndex.FolderNameIntern = sArchivName;
                indexCollection.Save();
                // Default values are filled after the new folder is saved, and the required-field
                // check runs last on the same collection, so it sees those defaults.
                this.CompleteIndexWithDefaultValuesAndSaveToDB(indexCollection);
                this.PruefePflichtfelderUC(indexCollection);
                OnDocModified(new DocChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, Guid));
            }
        }

        /// <summary>
        /// Overload that manages its own connection. Every exception is swallowed and the
        /// connection is closed in finally, so the caller cannot tell whether the change succeeded.
        /// </summary>
        public void SetArchiv(string sArchivName, bool bAllowOverride)
        {
            if (string.IsNullOrEmpty(sArchivName)) return;

            OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            try
            {
                conn.Open();
                this.SetArchiv(sArchivName, bAllowOverride, conn);
            }
            catch (Exception)
            {
            }
            finally
            {
                if (conn.State != ConnectionState.Closed) conn.Close();
            }
        }

        /// <summary>
        /// Returns Result true if any file extension listed for this document in V_DOC_EXTENSIONS
        /// is not a picture type. The caller must pass an open connection.
        /// </summary>
        public BoolResult ContainsANoneImageFile(OdbcConnection con)
        {
            BoolResult res = new BoolResult();
            string strSql = "select EXTENSION from V_DOC_EXTENSIONS where ID = ? ";

            try
            {
                using (OdbcCommand cmLOG = new OdbcCommand(strSql, con))
                {
                    cmLOG.Parameters.AddWithValue("", Guid);
                    List<string> lExtensions = new List<string>();
                    using (OdbcDataReader reader = cmLOG.ExecuteReader())
                    {
                        // Reading stops at the first non-picture extension. A document with no
                        // rows returns false.
                        while (reader.Read() && !res.Result)
                        {
                            res.Result = !CHelpers.IsPicture(reader["EXTENSION"].ToString());
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // On a database error the result is false with Error set, so callers must check
                // Error before trusting a false Result.
                res.Result = false;
                res.Error = new CManageError(String.Format("Fehler in: CCapUDDocument.ContainsANoneImageFile: {0}{1}", Environment.NewLine, ex.Message));
            }

            return res;
        }
        #endregion
    }
}
