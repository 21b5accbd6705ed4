/*
 * Extends the captured document with routines that fill its index fields from fixed info entries,
 * database lookups, OCR rule matching, a full document analysis and an invoice check.
 * ProcessSYS_FIXED_IndexCols turns SYS_FIXED_ info entries into descriptions, the document name
 * and account fields. The two Managed...DataExtraction methods apply field rules to an index
 * collection the caller passes in, then save it. AnalyseCap and Rechnungspruefung work on the
 * pages in ItemCollection, and each page's OCR text is created on demand through
 * CPage.CreateOCRText. GetEPCQrCode asks the pages in turn for a payment QR code.
 */
#region Imported Types

using GdPicture14;
using Infragistics.Win.UltraWinTree;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dralalio.Common;
using UAManagement;
using Dralalio.Context;
using Dralalio.UACommonUD.Konten;
using UAManagement.Fibu;
using Newtonsoft.Json;
using System.IO;
using UAManagement.Capture;
using UAManagement.Helpers;
using Dralalio.UACommon.ExtendedDocIndex;

#endregion

namespace Dralalio.UACommonUD
{
    public partial class CCapUDDocument : CDocument
    {
        /// <summary>
        /// Opens its own connection and reads the info data four times, once per group: cost center
        /// 1, cost center 2, counter account, and account/name. In each group, a description
        /// already present in the info data is copied straight into the index. Otherwise the code
        /// is looked up and its description is written, or an empty string when the lookup finds
        /// nothing. Only the first matching entry ([0]) of each query is used.
        /// </summary>
        private void ProcessSYS_FIXED_IndexCols(CapIndexCollection udxCol)
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                // StartsWith also matches the key "SYS_FIXED_KOST 1 BEZ.", so this array is
                // non-empty whenever that description entry exists.
                var sysFixedKost = udxCol.DocIndex.GetInfoData().Where((c) => c.DicKey.ToUpper().StartsWith("SYS_FIXED_KOST 1")).ToArray();
                var sysFixedKostBez = udxCol.DocIndex.GetInfoData().Where((c) => c.DicKey.ToUpper().StartsWith("SYS_FIXED_KOST 1 BEZ.")).ToArray();
                // A supplied description wins over a lookup. If there is no cost center entry at
                // all, "Kost 1 Bez." is left as it is.
                if (sysFixedKost.Length != 0 && sysFixedKostBez.Length != 0)
                {
                    udxCol.DocIndex.SetIndexField("Kost 1 Bez.", sysFixedKostBez[0].DicValue);
                }
                else if (sysFixedKost.Length != 0 && sysFixedKostBez.Length == 0)
                {
                    // Looks up cost center 1 by mandant, Kanzlei, Fibu, Betrieb and the fixed
                    // value, on the shared open connection.
                    var kst = CKostenStelle.GetByPKey(_MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantContext.Data.GlbBetriebNr, sysFixedKost[0].DicValue, 1, con, true);
                    if (kst != null)
                    {
                        udxCol.DocIndex.SetIndexField("Kost 1 Bez.", kst.BEZEICHNUNG);
                    }
                    else
                    {
                        udxCol.DocIndex.SetIndexField("Kost 1 Bez.", "");
                    }
                }
                var sysFixedKost2 = udxCol.DocIndex.GetInfoData().Where((c) => c.DicKey.ToUpper().StartsWith("SYS_FIXED_KOST 2")).ToArray();
                var sysFixedKostBez2 = udxCol.DocIndex.GetInfoData().Where((c) => c.DicKey.ToUpper().StartsWith("SYS_FIXED_KOST 2 BEZ.")).ToArray();
                if (sysFixedKost2.Length != 0 && sysFixedKostBez2.Length != 0)
                {
                    udxCol.DocIndex.SetIndexField("Kost 2 Bez.", sysFixedKostBez2[0].DicValue);
                }
                else if (sysFixedKost2.Length != 0 && sysFixedKostBez2.Length == 0)
                {
                    // Same lookup as for cost center 1, with 2 passed in place of 1.
                    var kst = CKostenStelle.GetByPKey(_MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantContext.Data.GlbBetriebNr, sysFixedKost2[0].DicValue, 2, con, true);
                    if (kst != null)
                    {
                        udxCol.DocIndex.SetIndexField("Kost 2 Bez.", kst.BEZEICHNUNG);
                    }
                    else
                    {
                        udxCol.DocIndex.SetIndexField("Kost 2 Bez.", "");
                    }
                }
                // The key of the fixed counter account depends on the Fibu. EUREKA expects exactly
                // "SYS_FIXED_G-KONTO", all others "SYS_FIXED_GEGENKONTO", compared in upper case.
                string sGKontoSearchString = "Gegenkonto";
                if (_SystemContext.Data.Fibu == FIBU.EUREKA) sGKontoSearchString = "G-Konto";
                // GKonto belegen
                var sysFixedGKonto = udxCol.DocIndex.GetInfoData().Where((c) => c.DicKey.ToUpper().Equals("SYS_FIXED_" + sGKontoSearchString.ToUpper())).ToArray();
                // The description key is the same for every Fibu, whatever sGKontoSearchString
                // holds.
                var sysFixedGKontoBez = udxCol.DocIndex.GetInfoData().Where((c) => c.DicKey.ToUpper().StartsWith("SYS_FIXED_GKONTO BEZ.")).ToArray();
                var sysFixedUKNR = udxCol.DocIndex.GetInfoData().Where((c) => c.DicKey.ToUpper().Equals("SYS_FIXED_UKNR")).ToArray();
                if (sysFixedGKonto.Length != 0 && sysFixedGKontoBez.Length != 0)
                {
                    udxCol.DocIndex.SetIndexField("GKonto Bez.", sysFixedGKontoBez[0].DicValue);
                }
                else if (sysFixedGKonto.Length != 0 && sysFixedGKontoBez.Length == 0)
                {
                    var ud = new Dralalio.UACommonUD.Konten.CKonten(_SystemContext, _MandantContext);

                    // For DATEV and DATEV64 with a fixed UKNR, the account is resolved together
                    // with that UKNR. Otherwise it is resolved as a Sachkonto through CKonten.
                    if (sysFixedUKNR.Length != 0 && (_SystemContext.Data.Fibu == FIBU.DATEV || _SystemContext.Data.Fibu == FIBU.DATEV64))
                    {
                        // A failed parse leaves uknr or nr at 0, and 0 is passed on to the lookup
                        // unchanged.
                        int.TryParse(sysFixedUKNR[0].DicValue, out int uknr);
                        long.TryParse(sysFixedGKonto[0].DicValue, out long nr);
                        var eKonto = UKNR.GetById(_MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, _MandantContext.Data.GlbBetriebNr, (int)_SystemContext.Data.Fibu, nr, uknr, con);
                        if (eKonto != null && eKonto.Error == null)
                        {
                            // UKNR is written back as the parsed number, so "07" is stored as "7".
                            // Both "G-Konto" and "Gegenkonto" receive the raw value, so the field
                            // is filled under either Fibu's name.
                            udxCol.DocIndex.SetIndexField("UKNR", uknr.ToString());
                            udxCol.DocIndex.SetIndexField("GKonto Bez.", eKonto.BEZEICHNUNG);
                            udxCol.DocIndex.SetIndexField("G-Konto", sysFixedGKonto[0].DicValue);
                            udxCol.DocIndex.SetIndexField("Gegenkonto", sysFixedGKonto[0].DicValue);
                        }
                        else
                        {
                            udxCol.DocIndex.SetIndexField("GKonto Bez.", "");
                        }
                    }
                    else
                    {
                        long.TryParse(sysFixedGKonto[0].DicValue, out long value);
                        var eKonto = ud.GetSachkonto(value);
                        if (eKonto != null)
                        {
                            udxCol.DocIndex.SetIndexField("GKonto Bez.", eKonto.StrBeschreibung);
                            udxCol.DocIndex.SetIndexField("G-Konto", sysFixedGKonto[0].DicValue);
                            udxCol.DocIndex.SetIndexField("Gegenkonto", sysFixedGKonto[0].DicValue);
                        }
                        else
                        {
                            udxCol.DocIndex.SetIndexField("GKonto Bez.", "");
                            // For DATEV and DATEV64, an unresolved Sachkonto also sets UKNR to
                            // "-1".
                            if (_SystemContext.Data.Fibu == FIBU.DATEV || _SystemContext.Data.Fibu == FIBU.DATEV64)
                            {
                                udxCol.DocIndex.SetIndexField("UKNR", "-1");
                            }
                        }
                    }
                }

                //Heftungsname und Konto Nr belegen
                var sysFixedKonto = udxCol.DocIndex.GetInfoData().Where((c) => c.DicKey.ToUpper().StartsWith("SYS_FIXED_KONTO BEZ.")).ToArray();
                // The account number key must match exactly, while the name key is matched with
                // StartsWith.
                var sysFixedKontoNr = udxCol.DocIndex.GetInfoData().Where((c) => c.DicKey.ToUpper().Equals("SYS_FIXED_KONTO")).ToArray();
                // With both a name and a number, the name is used directly: the DB record is
                // renamed, _name is kept in step and HEFTNAME is set, with no lookup and no "Konto
                // Bez.". A name entry without a number changes nothing.
                if (sysFixedKonto.Length != 0 && sysFixedKontoNr.Length != 0)
                {
                    UAManagement.Capture.Document.Rename(Guid, sysFixedKonto[0].DicValue, con);
                    _name = sysFixedKonto[0].DicValue;
                    udxCol.DocIndex.SetIndexField("HEFTNAME", sysFixedKonto[0].DicValue);

                }
                else if (sysFixedKontoNr.Length != 0 && sysFixedKonto.Length == 0)
                {//Versuche Kontodaten zu finden
                    var ud = new Dralalio.UACommonUD.Konten.CKonten(_SystemContext, _MandantContext);
                    long.TryParse(sysFixedKontoNr[0].DicValue, out long value);
                    var eKonto = ud.TryGetPersonenkonto(value);
                    // An unknown account, including a number that fails to parse and so becomes 0,
                    // falls back to the name "Beleg" and an empty "Konto Bez.".
                    if (eKonto == null)
                    {
                        _name = "Beleg";
                        UAManagement.Capture.Document.Rename(Guid, "Beleg", con);
                        udxCol.DocIndex.SetIndexField("HEFTNAME", "Beleg");
                        udxCol.DocIndex.SetIndexField("Konto Bez.", "");
                    }
                    else
                    {
                        _name = eKonto.Bezeichung;
                        UAManagement.Capture.Document.Rename(Guid, eKonto.Bezeichung, con);
                        udxCol.DocIndex.SetIndexField("HEFTNAME", eKonto.Bezeichung);
                        udxCol.DocIndex.SetIndexField("Konto Bez.", eKonto.Bezeichung);
                    }
                }
            }
        }
        /// <summary>
        /// Opens the connection only if it isn't open and never closes it, so the caller keeps
        /// ownership. Applies the extra-field rules for nKrediNr and then saves the collection
        /// once.
        /// </summary>
        public void ManagedGlobalDataExtraction(CapIndexCollection udIdxCol, OdbcConnection con, DirectoryInfo TmpDir, long nKrediNr)
        {
            if (con.State != ConnectionState.Open) con.Open();
            Zusatzfelderregeln(udIdxCol, con,TmpDir, nKrediNr);
            udIdxCol.Save();
        }
        public void ManagedPKDataExtraction(CapIndexCollection udDocIdx, OdbcConnection con, DirectoryInfo TmpDir, long nPKNr)
        {
            // With no pages or a locked document, it returns before any rule runs or anything is
            // saved.
            if (ItemCollection.Count == 0 || GesperrtStatus == EditingState.LOCKED) return;
            if (con.State != ConnectionState.Open) con.Open();
            // Split rules run before the extra-field rules, and the OCR extraction of standard
            // fields runs after both.
            Aufteilungsregeln(nPKNr, udDocIdx, con,TmpDir);
            Zusatzfelderregeln(udDocIdx, con,TmpDir, nPKNr);
            List<FieldType> dfFelder = new List<FieldType>();
            // Valutadatum is requested unless the OEM is OSK without SBA_EXTERN. In that case the
            // list stays empty and the OCR step is skipped.
            if (_SystemContext.Data.OEM != UAManagement.OEM_TYPE.OSK || _SystemContext.Data.SBA_EXTERN) dfFelder.Add(FieldType.Valutadatum);
            if (dfFelder.Count > 0) ManagedPKStdFieldExtraction(udDocIdx, con,TmpDir, nPKNr, dfFelder.ToArray());
            // When UKNR is in use, GKONTO is above 0 and the UKNR field parses, the counter
            // account description is recomputed. It overwrites any description that is already
            // present.
            if (SystemContext.Data.UKNR_InUse)
            {
                if (udDocIdx.FibuMainIndex.Data.GKONTO > 0)
                {
                    int uknr;
                    if (int.TryParse(udDocIdx.DocIndex.GetIndexField("UKNR"), out uknr))
                    {
                        string gKontoName = Dralalio.UACommonUD.Konten.CKonten.GetSachkontoDescription(MandantContext.Data, udDocIdx.FibuMainIndex.Data.GKONTO, uknr);
                        udDocIdx.DocIndex.SetIndexField("GKonto Bez.", gKontoName);
                        udDocIdx.FibuMainIndex.Data.GKONTO_BEZ_ = gKontoName;
                    }
                }
            }
            // A cost center description is only fetched when the code is set and its description
            // is empty, so an existing description is kept.
            if (udDocIdx.FibuMainIndex.Data.KOST1.Length > 0 && udDocIdx.FibuMainIndex.Data.KOST_1_BEZ_.Length == 0)
            {
                udDocIdx.FibuMainIndex.Data.KOST_1_BEZ_ = CKostenStelle.GetBeschreibung(MandantContext.Data.MandantNr, MandantContext.Data.Kanzlei, (int)MandantContext.Data.SystemContext.Data.Fibu, MandantContext.Data.GlbBetriebNr, 1, udDocIdx.FibuMainIndex.Data.KOST1, con);
                udDocIdx.DocIndex.SetIndexField("Kost 1 Bez.", udDocIdx.FibuMainIndex.Data.KOST_1_BEZ_);
            }
            if (udDocIdx.FibuMainIndex.Data.KOST2.Length > 0 && udDocIdx.FibuMainIndex.Data.KOST_2_BEZ_.Length == 0)
            {
                udDocIdx.FibuMainIndex.Data.KOST_2_BEZ_ = CKostenStelle.GetBeschreibung(MandantContext.Data.MandantNr, MandantContext.Data.Kanzlei, (int)MandantContext.Data.SystemContext.Data.Fibu, MandantContext.Data.GlbBetriebNr, 2, udDocIdx.FibuMainIndex.Data.KOST2, con);
                udDocIdx.DocIndex.SetIndexField("Kost 2 Bez.", udDocIdx.FibuMainIndex.Data.KOST_2_BEZ_);
            }
            // Uses ALT_KONTO_NR when it is not "-1" and parses as a number. It tries a personal
            // account first (passing 2) and then a Sachkonto. A hit writes Konto and KONTO_BEZ_
            // into both DocIndex and FibuMainIndex and marks ALT_KONTO_NR_CHANGED with "1". A
            // number found in neither place changes nothing.
            if (SystemContext.Data.ALT_BU_KONTO_ByAnalyse)
            {
                long altKtoNr = -1;
                string altKonto = udDocIdx.DocIndex.GetIndexField("ALT_KONTO_NR");
                //Alternative KontoNr, zB von Landratsamt-Analyse.exe, holen
                if (altKonto != "-1" && long.TryParse(altKonto, out altKtoNr))
                {
                    var pKonto = UAManagement.Fibu.PersonenKonto.GetById(
                        MandantContext.Data.MandantNr, MandantContext.Data.Kanzlei,
                        (int)_SystemContext.Data.Fibu, MandantContext.Data.GlbBetriebNr, 
                        altKtoNr, 2, con, false);
                    if (pKonto != null)
                    {
                        udDocIdx.DocIndex.SetIndexField("Konto", altKonto);
                        udDocIdx.DocIndex.SetIndexField("KONTO_BEZ_", pKonto.BEZEICHNUNG);
                        udDocIdx.FibuMainIndex.Data.KONTO = altKtoNr;
                        udDocIdx.FibuMainIndex.Data.KONTO_BEZ_ = pKonto.BEZEICHNUNG;
                        udDocIdx.DocIndex.SetIndexField("ALT_KONTO_NR_CHANGED", "1");
                    }
                    else
                    {
                        var sKonto = UAManagement.Fibu.SachKonto.GetById(
                            MandantContext.Data.MandantNr, MandantContext.Data.Kanzlei,
                            (int)_SystemContext.Data.Fibu, MandantContext.Data.GlbBetriebNr,
                            altKtoNr, con);
                        if (sKonto != null)
                        {
                            udDocIdx.DocIndex.SetIndexField("Konto", altKonto);
                            udDocIdx.DocIndex.SetIndexField("KONTO_BEZ_", sKonto.BEZEICHNUNG);
                            udDocIdx.FibuMainIndex.Data.KONTO = altKtoNr;
                            udDocIdx.FibuMainIndex.Data.KONTO_BEZ_ = sKonto.BEZEICHNUNG;
                            udDocIdx.DocIndex.SetIndexField("ALT_KONTO_NR_CHANGED", "1");
                        }
                    }
                }
            }


            // A single save at the end persists every field set above.
            udDocIdx.Save();
        }
        /// <summary>
        /// Picks a mask, loads its rules and then walks the pages. For each page it makes sure an
        /// OCR text file exists in TmpDir, then matches the rules of each requested field type
        /// against that text and writes the first hit.
        /// </summary>
        private void ManagedPKStdFieldExtraction(CapIndexCollection udDocIdx, OdbcConnection con, DirectoryInfo TmpDir, long nPKNr, FieldType[] dataFields)
        {
            Mask mask = null;
            string qrCode = udDocIdx.DocIndex.GetIndexField("INIDATEI");
            //Mask-Entscheidung
            if (!string.IsNullOrEmpty(qrCode) && qrCode.Length==17 && udDocIdx.DocIndex.GetIndexField("INIDATEI").ToLower().StartsWith("ausgangsrechnung"))
            {
                int nIndex = 1;
                int.TryParse(qrCode.Substring(16, 1), out nIndex);
                var loadResult = Mask.LoadMaskOutgoingInvoiceRechnungen(con, _MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, _MandantContext.Data.GlbBetriebNr, _SystemContext.Data.Fibu, UserContext.Data.StrKuerzel, nIndex, false, out mask);
                // Any non-Ok load result ends the method without extracting anything.
                if (loadResult != Mask.OperationResult.Ok) return;
            }
            else
            {
                Mask.OperationResult loadResult = Mask.LoadKreditorMaskRechnungen(con, UserContext.Data.StrKuerzel, _MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, nPKNr, _MandantContext.Data.GlbBetriebNr, _SystemContext.Data.Fibu, false, out mask);
                if (loadResult != Mask.OperationResult.Ok) return;
            }
            mask.LoadRulesFromDB(con);
            // One OCR rule processor is created here and reused for every page.
            var rpOCR = new RuleProcessingOCR(_SystemContext.Data.DirectoryContext.DEF_SYNC);

            //Regeln suchen
            foreach (UACommonUD.CPage pg in ItemCollection)
            {
                string downloadedOCRFile = string.Empty;
                // OCR text is created on demand. A failure is swallowed and the page simply has no
                // text file.
                if (pg.FullTextFile == null)
                {
                    try
                    {
                        pg.CreateOCRText(UserContext.Data.StrKuerzel, con, 0, true);
                    }
                    catch (Exception)
                    {
                    }
                }
                // The text file is named after the OCR file's SYS_ID inside TmpDir. A file already
                // written there by an earlier call with the same TmpDir is reused rather than
                // downloaded again.
                string tempDirOcrFile = pg.FullTextFile == null ? string.Empty : Path.Combine(TmpDir.FullName, pg.FullTextFile.Data.SYS_ID + ".txt");
                if (pg.FullTextFile != null && !File.Exists(tempDirOcrFile))
                {
                    UA_BYTEFILE udo = pg.FullTextFile.GetFile();
                    File.WriteAllBytes(tempDirOcrFile, udo.FileBytes);
                }
                // A page that still has no text file ends the whole method, so later pages are not
                // processed.
                if (!File.Exists(tempDirOcrFile)) return;
                var ocrData = new OCRPageRuleInfo(tempDirOcrFile);
                foreach (FieldType dff in dataFields)
                {
                    var rules = mask.GetRules((int)dff);
                    if (rules != null && rules.Count > 0)
                    {
                        var resRMs = rpOCR.MatchRuleTypeToPage((int)dff, mask, true, ocrData);
                        // Only the first match is written, into the field named by the first rule.
                        // Since every page is processed, a later page's match overwrites an
                        // earlier one.
                        if (resRMs.Count > 0) udDocIdx.DocIndex.SetIndexField(rules[0].FeldName, resRMs[0].Text);
                    }
                }
            }
        }
        /// <summary>
        /// Returns the first page result that has no error and a non-null Result. Otherwise it
        /// returns the result of the last page that did not throw; pages that throw are skipped.
        /// With no pages, the initial result with null and "" is returned.
        /// </summary>
        public ResultAt<UDDocEPCQRInfo> GetEPCQrCode()
        {
            var result = new ResultAt<UDDocEPCQRInfo>(null, "");
            foreach (UACommonUD.CPage pg in ItemCollection)
            {
                try
                {
                    var pRes = pg.GetEPCQrCode();
                    result = pRes;                    
                    if(pRes.Error==null && pRes.Result != null)
                    {
                        break;
                    }
                    
                }
                catch
                {
                }

            }
            return result;
        }
        /// <summary>
        /// Returns false only when the document is locked. Otherwise it writes every page's OCR
        /// text into a fresh temp folder and runs CCapAnalyse on all pages. The result replaces the
        /// index, name and target archive only if the analysis covers every page. It returns true
        /// even when the analysis failed.
        /// </summary>
        public bool AnalyseCap()
        {
            if (GesperrtStatus == EditingState.LOCKED) return false;
            Application.DoEvents();
            List<string> tempFileList = new List<string>();
            string tempDir = string.Empty;
            // The folder name combines the user's Kuerzel with a new GUID, so concurrent analyses
            // don't share files.
            tempDir = Path.Combine(_UserContext.Data.DEF_TMP, _UserContext.Data.StrKuerzel + System.Guid.NewGuid().ToString("N").ToUpper());
            if (!Directory.Exists(tempDir)) Directory.CreateDirectory(tempDir);
            // The outer progress has three steps: check status, analyse and save the result.
            int lProgressKey = _SystemContext.Resources.ProgressInfo.Start(2, 0, 3, "Heftungsanalyse", false);
            //Ermittle Status des Erkennungstemplates mit der Heftung
            _SystemContext.Resources.ProgressInfo.Step(lProgressKey, -1, "Prüfe Erkennungsstatus", true);

            string strUser = _UserContext.Data.StrUserIni;
            int nPageCount = 0;
            // The document's Pos is passed to the analysis as its BU_ART.
            int nBU_ART = Pos;
            DocumentInfo anaNDoc = null;
            CCapAnalyse cCapAna = new CCapAnalyse(_SystemContext, _UserContext, _MandantContext);
            // Despite its name, failedPgs receives every page. sortedPgs collects every page ID so
            // the coverage of the analysis result can be checked afterwards.
            System.Collections.Generic.List<UACommonUD.CPage> failedPgs = new System.Collections.Generic.List<UACommonUD.CPage>();
            System.Collections.Generic.List<String> sortedPgs = new System.Collections.Generic.List<string>();
            //OCR bereitstellen
            int lProgressKey_2 = _SystemContext.Resources.ProgressInfo.Start(1, 0, ItemCollection.Count, "OCR-Text bereitstellen", false);
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                foreach (UACommonUD.CPage pg in ItemCollection)
                {
                    string ocrFile = string.Empty;
                    if (pg.FullTextFile == null)
                    {
                        try
                        {
                            pg.CreateOCRText(UserContext.Data.StrKuerzel, con,0,false);
                        }
                        catch (Exception exx)
                        {
                        }
                    }
                    // A page whose OCR could not be created is still handed to the analysis, but
                    // without a text file.
                    if (pg.FullTextFile != null)
                    {
                        UA_BYTEFILE udo = pg.FullTextFile.GetFile();
                        File.WriteAllBytes(tempDir + "\\" + pg.FullTextFile.Data.SYS_ID + ".txt", udo.FileBytes);
                    }


                    sortedPgs.Add(pg.Data.SYS_ID);
                    failedPgs.Add(pg);
                    nPageCount++;
                    _SystemContext.Resources.ProgressInfo.Step(lProgressKey_2, -1, "Seite " + nPageCount.ToString(), true);
                }
            }
            _SystemContext.Resources.ProgressInfo.Stop(lProgressKey_2);
            _SystemContext.Resources.ProgressInfo.Step(lProgressKey, -1, "Analysieren", true);
            if (failedPgs.Count > 0)
            {
                int nAnaRet = cCapAna.Analyse(tempDir, failedPgs, nBU_ART, _SystemContext.Resources.ProgressInfo, out anaNDoc);
                // A negative return shows the error and discards anaNDoc, so the save block below
                // is skipped.
                if (nAnaRet < 0)
                {
                    _SystemContext.Resources.MessageBox.Show(
                                        "Die Dokumentenanalyse ist fehlgeschlagen!\n" +
                                        "Alle während der Analyse vorgenommenen Änderungen an den Heftungen werden verworfen.", "Analyse",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    anaNDoc = null;
                }
            }

            _SystemContext.Resources.ProgressInfo.Step(lProgressKey, -1, "Ergebnis speichern", true);
            if (anaNDoc != null)
            {
                // Each page returned by the analysis removes its ID. Any ID left over means a page
                // is missing from the result, which is treated as a failure and nothing is saved.
                foreach (var apg in anaNDoc.Pages) sortedPgs.Remove(apg.Data.SYS_ID);
                if (sortedPgs.Count > 0)
                {
                    _SystemContext.Resources.MessageBox.Show(
                                            "Die Dokumentenanalyse ist fehlgeschlagen!\n" +
                                            "Alle während der Analyse vorgenommenen Änderungen an den Heftungen werden verworfen.", "Analyse",
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // If Open fails, the outer progress is stopped and the exception is rethrown
                    // into the surrounding empty catch. The finally still closes the connection
                    // and the method continues below.
                    OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
                    try
                    {
                        try
                        {
                            con.Open();
                        }
                        catch (System.Exception ex)
                        {
                            _SystemContext.Resources.ProgressInfo.Stop(lProgressKey);
                            throw ex;
                        }

                        // The old index rows are deleted before the analysis fields are written,
                        // and LoadFromDB runs after this delete.
                        UDDocIndex.Delete(Guid, _SystemContext, con);

                        //ZielArchiv von Analyse übernehmen, wenn eins vorhanden ist
                        string sZielArchivFromAna = string.IsNullOrEmpty(anaNDoc.ZielAro) ? "" : anaNDoc.ZielAro;
                        ZielARO = sZielArchivFromAna;
                        Rename(anaNDoc.DocName);

                        UDDocIndex tIdx = new UDDocIndex(_SystemContext);
                        tIdx.LoadFromDB(_SystemContext, Guid);
                        // Each analysis field overwrites the field with the same key.
                        foreach (var f in anaNDoc.DocIndex.IndexFields) tIdx.SetIndexField(f.Key, f.Value);
                        tIdx.SaveToDB(_SystemContext);

                        // Persists the document itself, including the new name and ZielARO.
                        SaveToDB();
                    }
                    catch (System.Exception)
                    {

                        
                    }
                    finally
                    {
                        con.Close();
                    }
                }
            }
            //Rückmeldung auf erkannte Pflichtfelder werden im Ereignisthread der sortl. überprüft. Wenn Ok ist danach das Ergebnis zu sehen.
            PruefePflichtfelderUC();

            // Deletes the files and then the folder, ignoring any error, so cleanup problems never
            // fail the analysis.
            if (Directory.Exists(tempDir))
            {
                try
                {
                    DirectoryInfo tdi = new DirectoryInfo(tempDir);
                    foreach (FileInfo fi in tdi.GetFiles())
                    {
                        fi.Delete();
                    }
                    Directory.Delete(tempDir);
                }
                catch
                {
                }
            }
            // INDEX_CHANGED is raised even when the analysis failed and nothing was saved.
            OnDocModified(new DocChangedEventArgs(CONTAINER_ACTION.INDEX_CHANGED, Guid));
            _SystemContext.Resources.ProgressInfo.Stop(lProgressKey);
            return true;
        }
        public void Rechnungspruefung()
        {
            // Runs the invoice check against this document's own Guid.
            Rechnungspruefung(Guid);
        }
        /// <summary>
        /// Collects the OCR text files of the pages and runs the CRechPruef checks in a fixed
        /// order. It then chooses a check type, stores it in SYS_RP_ART and saves the checker's
        /// index.
        /// </summary>
        public void Rechnungspruefung(string sUID)
        {
            List<string> fls = new List<string>();
            foreach (UACommonUD.CPage pg in ItemCollection)
            {
                // A page without OCR text only gets its text created here and is not added to fls
                // in this pass. Any exception ends the method before any check runs.
                if (pg.FullTextFile == null)
                {
                    try
                    {
                        using (OdbcConnection con = new OdbcConnection(SystemContext.Data.DBContext.ConnStrUD))
                        {
                            con.Open();
                            pg.CreateOCRText(UserContext.Data.StrKuerzel, con, 0, false);
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
                else
                {
                    try
                    {
                        // GetFile copies the text into DEF_TMP, and the path of that copy is what
                        // the checker reads.
                        fls.Add(pg.FullTextFile.GetFile(_UserContext.Data.DEF_TMP).FullName);
                    }
                    catch (Exception exx)
                    {
                        return;
                    }
                }
            }
            CRechPruef rp = new CRechPruef(sUID, fls.ToArray(), _SystemContext.Data.GetBaseSystemContext(), _SystemContext.Data.Fibu, _MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, _MandantContext.Data.GlbBetriebNr);
            rp.Pruefe_Absender();
            rp.Pruefe_Anschschrift();

            string sBUPeriode = "";
            // The booking period is read only when a current stack exists.
            if (StackManager != null && StackManager.GetCurrentStack() != null) sBUPeriode = StackManager?.AktBUPeriode;
            // Without a period, the date is marked as not checkable and Pruefe_Datum is skipped.
            if (StackManager == null || String.IsNullOrEmpty(sBUPeriode))
            {
                rp.Ergebnis.Add(PRUEFSTATUS.DATE_NICHT_PRUEFBAR);
            }
            else
            {
                int nMonth = 0;
                string[] months = { "Jan", "Feb", "Mär", "Apr", "Mai", "Jun", "Jul", "Aug", "Sep", "Okt", "Nov", "Dez" };
                //Defintion BUPeriode wird kurz als MM yy geführt
                if (sBUPeriode.Length < 6)
                {//Format MM yy
                    // A value shorter than 6 characters is replaced by the current month's
                    // abbreviation and a two-digit year, so in March it becomes "Mär " plus the
                    // year's last two digits.
                    int nAkt = DateTime.Now.Year;
                    if (nAkt > 2000) nAkt -= 2000;
                    sBUPeriode = months[Math.Min(11, DateTime.Now.Month - 1)] + " " + nAkt.ToString("00");
                }
                // A numeric first two characters give the month directly, for example "03 2024"
                // gives 3.
                string monthString = sBUPeriode.Substring(0, 2);
                //Versuche assoziativ nach Monat
                if (!int.TryParse(monthString, out nMonth))
                {
                    // Counts up to the abbreviation that matches the first three characters, so
                    // "Okt 19" gives nMonth 10.
                    foreach (string mo in months)
                    {
                        nMonth++;
                        if (mo == sBUPeriode.Substring(0, 3))
                        {
                            break;
                        }
                    }
                    if (nMonth == 13) nMonth = 0;
                }
                // The year is everything from index 4 on, so "Okt 19" gives 2000 + 19. A
                // non-numeric rest makes Convert.ToInt32 throw.
                int jahr = 2000 + Convert.ToInt32(sBUPeriode.Substring(4));
                rp.Pruefe_Datum(nMonth, jahr);
            }

            rp.Pruefe_LeistZeitraum();
            rp.Pruefe_Umsatz();
            rp.Pruefe_UStIdRnR();
            rp.Prufe_BelegNr();
            rp.Pruefe_13b();
            string RpArt;
            // With a supplier, the combination 13b 0 and EU 1 means EU supplier, and 13b 1 and EU
            // 0 means §13b. Any other combination falls back to the amount rule used when there is
            // no supplier.
            if (rp.BHasLieferant)
            {
                if (rp.Ist13bMandant == 0 && rp.IstEUMandant == 1)
                {
                    RpArt = "EU-Lieferant";
                    rp.SetzeEU();
                }
                else if (rp.Ist13bMandant == 1 && rp.IstEUMandant == 0)
                {
                    RpArt = "§13b UStG";
                    rp.Setze13b();
                }
                else
                {
                    string cUms;
                    cUms = rp.UAIndex.GetIndexField("Umsatz");
                    if (!string.IsNullOrEmpty(cUms))
                    {
                        // The leading minus is dropped, so "-180" is compared as 180 and counts as
                        // a small-amount invoice, since it is at most 250.
                        if (cUms[0] == '-') { cUms = cUms.Substring(1); };
                        double cBetrag = global::UACommon.UATextInfo.Txt2DM(cUms);
                        if (cBetrag <= 250)
                        {
                            RpArt = "Kleinbetragsrechnung";
                            rp.SetzeKlein();
                        }
                        else
                        {
                            RpArt = "Standardprüfung";
                            rp.SetzeStd();
                        }
                    }
                    else
                    {
                        RpArt = "Standardprüfung";
                        rp.SetzeStd();
                    }
                };
            }
            else
            {
                // Without a supplier, only the amount decides: at most 250 means small-amount
                // invoice, while a larger or empty amount means standard check.
                string cUms;
                cUms = rp.UAIndex.GetIndexField("Umsatz");
                if (!string.IsNullOrEmpty(cUms))
                {
                    if (cUms[0] == '-') cUms = cUms.Substring(1);
                    double cBetrag = global::UACommon.UATextInfo.Txt2DM(cUms);
                    if (cBetrag <= 250)
                    {
                        RpArt = "Kleinbetragsrechnung";
                        rp.SetzeKlein();
                    }
                    else
                    {
                        RpArt = "Standardprüfung";
                        rp.SetzeStd();
                    }
                }
                else
                {
                    RpArt = "Standardprüfung";
                    rp.SetzeStd();
                }

            };
            // Stores the chosen check type in the checker's own index and saves it there.
            rp.UAIndex.SetIndexField("SYS_RP_ART", RpArt);
            rp.UAIndex.Save();
        }
    }
}
