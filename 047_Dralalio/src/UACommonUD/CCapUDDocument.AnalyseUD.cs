/*
 * Runs the automatic invoice analysis for one captured document and writes the results into its
 * index data. AnalyseUD picks one of three paths. If the first page's file is XML,
 * ExtractData4XRechnung extracts the XRechnung index, runs OCR, reads the container name and
 * renames the document. For a ZUGFeRD container, the pages are OCRed and the XML stored in the
 * ZUGFeRD index is written to a temporary file and turned into index fields according to its
 * version. Otherwise each page's OCR text is written to a private temporary folder and passed with
 * mandant settings to CRechAnalyse.Analyse, and the resulting index collection is then completed
 * with account, payment, QR-code, fixed and default fields. All paths share the progress bar
 * handle, which can end the run early on cancel, and a common tail that checks mandatory fields,
 * raises the modified event and removes the temporary folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Dralalio.Common;
using Infragistics.Win.UltraWinTree;
using System.Security;
using System.Xml.Serialization;
using System.Xml.Schema;
using UACommon;
using Newtonsoft.Json;
using UAManagement;
using UAManagement.Capture;
using UAManagement.Fibu;
using UAManagement.Helpers;
using Dralalio.Context;
using Dralalio.DB.DBExceptions;
using common_cs;
using Dralalio.DB;
using Dralalio.UACommon;
using System.ServiceModel;
using System.Xml.Xsl;
using System.Security.AccessControl;
using Ionic.Zlib;
using Dralalio.UACommon.ExtendedDocIndex;
using Dralalio.UACommonUD.XRechnung;
using System.Data.SqlTypes;
using Microsoft.Reporting.WinForms;
using System.Runtime.CompilerServices;

namespace Dralalio.UACommonUD
{
    public partial class CCapUDDocument : CDocument
    {

        /// <summary>
        /// Returns null without doing anything when the document has no items or is locked, returns
        /// this early when the user cancels or Analyse returns a negative value, and otherwise
        /// returns this with Ersteller and ModifyDate updated; a positive nPK_NR is written as the
        /// account into the index.
        /// </summary>
        public CCapUDDocument AnalyseUD(bool bShowProgressBar = true, Int64 nPK_NR = 0)
        {
            int iCount = 0;
            CCapUDDocument rechObj = null;
            List<string> StrInputList = new List<string>();
            string TmpDir = String.Empty;
            int progressBarHandle = 0;
            // A null result tells the caller that nothing was analysed, unlike the early returns
            // further down, which give back this.
            if (this.ItemCollection.Count == 0 || this.GesperrtStatus == EditingState.LOCKED)
                return rechObj;
            // Lets the UI process pending messages before the long-running work starts.
            System.Windows.Forms.Application.DoEvents();
            StrInputList = new List<string>();
            TmpDir = string.Empty;
            progressBarHandle = 0;
            // The progress range runs from 0 to the page count, one step per page;
            // progressBarHandle stays 0 when there is no ProgressInfo or bShowProgressBar is
            // false.
            if (_SystemContext.Resources.ProgressInfo != null && bShowProgressBar)
            {
                progressBarHandle = _SystemContext.Resources.ProgressInfo.Start(1L, 0L, (long)ItemCollection.Count, "Analyse", false);
            }
            // Set only on the XML path and read near the end to choose the signal light.
            BoolResult xr_data_result = null;

            // Checking the extension of the first page's file, ignoring case, takes precedence
            // over RG_Art, so an XML file is always treated as XRechnung even if the container is
            // marked as ZUGFeRD.
            if (this.ItemCollection.Count > 0 && this.ItemCollection[0] is CPage page && page.DocFile != null &&
                page.DocFile.Data != null && page.DocFile.Data.EXTENSION.ToUpper() == "XML")
            {
                xr_data_result = this.ExtractData4XRechnung();
            }
            else if (RG_Art == DocContainerArt.ZUGFERD)
            {
                // One connection is opened here and shared by the OCR calls for all pages.
                using (OdbcConnection conn = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    foreach (CPage p in this.ItemCollection)
                    {
                        // OCR runs only for pages that have no full text yet; if it throws, the
                        // page is left without text and the loop goes on to the next page.
                        if (p.FullTextFile == null)
                        {
                            try
                            {
                                p.CreateOCRText(this.UserContext.Data.StrKuerzel, conn, 0, false);
                            }
                            catch (Exception exc)
                            {

                            }

                        }
                        ++iCount;
                        // On cancel, the flag is reset only when no progress bar of our own was
                        // started (handle 0), the progress is stopped, and this is returned
                        // without extracting any index.
                        if (SystemContext.Resources.ProgressInfo != null && SystemContext.Resources.ProgressInfo.CancelOperation)
                        {
                            if (progressBarHandle == 0)
                                _SystemContext.Resources.ProgressInfo.CancelOperation = false;
                            _SystemContext.Resources.ProgressInfo.Stop(progressBarHandle);
                            return this;
                        }
                        if (this._SystemContext.Resources.ProgressInfo != null)
                            this._SystemContext.Resources.ProgressInfo.Step(progressBarHandle, -1L, "Seite " + iCount, true);
                    }
                }

                // The ZUGFeRD index for this document's Guid holds the embedded invoice XML, which
                // the extractors below read from a file, so it is written to a temporary path
                // first.
                var defIdx = new ZUGPFeRDIndex(this._SystemContext.Data.GetBaseSystemContext(), Guid);
                bool bZUGPFERDIndexDataCreated = false;
                var XMLInfoPath = "";
                if (defIdx.Load())
                {
                    var inf = defIdx.GetInfoData();

                    if (!string.IsNullOrWhiteSpace(inf.XMLData))
                    {
                        XMLInfoPath = Path.Combine(Path.GetTempPath(), Path.GetTempFileName() + ".xml");
                        try
                        {
                            File.WriteAllText(XMLInfoPath, inf.XMLData);
                            bZUGPFERDIndexDataCreated = true;
                        }
                        catch (Exception exc)
                        {

                        }
                    }
                }



                var strErrMsg = "";
                // Stays -1 when the XML cannot be loaded or has no root element, which sends it
                // down the CreateFromZUGFeRD_XML branch.
                int znr = -1;
                CapIndexCollection idxColl = null;
                try
                {
                    XmlNode root = null;
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, external DTDs and entities referenced by the XML are not
                    // fetched while it loads.
                    doc.XmlResolver = null;
                    doc.Load(XMLInfoPath);
                    if (doc.HasChildNodes)
                    {
                        // Takes the first element node, skipping the XML declaration and any
                        // comments before the root.
                        root = doc.ChildNodes.Cast<XmlNode>().Where(c => c.NodeType == XmlNodeType.Element).FirstOrDefault();
                        znr = CZUGFerd.GetVersionFromRootNode(root);
                    }
                }
                catch (Exception exc)
                {

                }
                var returnResult = new BoolResult();
                try
                {
                    try
                    {
                        // The FIBU.ADAV9 extractor also receives the mandant's code-list-to-BKZ
                        // dictionary; the base extractor receives the negated
                        // ZUGFERD_NUR_HAUPTBUCHUNG setting instead.
                        IXRechnungIdxExtractorBase zugferdIndexCreater = null;
                        if (this._SystemContext.Data.Fibu == FIBU.ADAV9)
                        {
                            zugferdIndexCreater = new XrechnungIdxExtractorAdata(
                                this._SystemContext.Data.GetBaseSystemContext(),
                                this._MandantContext.Data.MandantNr,
                                this._MandantContext.Data.Kanzlei,
                                this._MandantContext.Data.GlbBetriebNr,
                                false, _MandantContext.Data.GetDicXR_CODELIST1001_TO_BKZ());
                        }
                        else
                        {
                            zugferdIndexCreater = new XRechnungIdxExtractorBase(
                                this._SystemContext.Data.GetBaseSystemContext(),
                                this._MandantContext.Data.MandantNr,
                                this._MandantContext.Data.Kanzlei,
                                this._MandantContext.Data.GlbBetriebNr,
                                !_MandantContext.Data.UserContext.Data.ZUGFERD_NUR_HAUPTBUCHUNG);
                        }

                        // Version 4 or 5 goes through the extractor, which writes the index
                        // itself, so the collection is reloaded from the database afterwards; any
                        // other version, including -1, is parsed by CreateFromZUGFeRD_XML, which
                        // reports its outcome through returnResult.
                        if (znr == 5 || znr == 4)
                        {
                            returnResult = zugferdIndexCreater.ExtracktData(Guid, XMLInfoPath, DocContainerArt.ZUGFERD);
                            if (BoolResult.ToBool(returnResult))
                            {
                                idxColl = new CapIndexCollection(this._SystemContext.Data.GetBaseSystemContext(), this.Guid, true, false, false, false, false, false, false, false, false, false, false, false, false, false);
                                idxColl.Load();
                            }
                        }
                        else
                        {
                            idxColl = CapIndexCollection.CreateFromZUGFeRD_XML(this._SystemContext.Data.GetBaseSystemContext(), Guid, XMLInfoPath, _MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, _MandantContext.Data.GlbBetriebNr, out returnResult, !_MandantContext.Data.UserContext.Data.ZUGFERD_NUR_HAUPTBUCHUNG);
                        }

                        // The positions view index is saved only after the main index was read
                        // successfully; its own error message is used when it provides one.
                        if (!returnResult.Result)
                        {
                            strErrMsg = "Unerwarteter Fehler beim Lesen der ZUGFeRD-Datei.";
                        }
                        else
                        {
                            returnResult = zugferdIndexCreater.SaveIndex4PositionsView(XMLInfoPath, this.Guid);

                            if (!returnResult.Result)
                            {
                                if (returnResult.Error != null)
                                    strErrMsg = returnResult.Error.ErrorMsg;
                                else
                                    strErrMsg = "Unerwarteter Fehler beim Speichern des Postionsindex.";
                            }
                        }
                    }
                    catch (Exception exc)
                    {

                    }
                }
                finally
                {
                    // The temporary XML copy is removed whether extraction succeeded, failed or
                    // threw.
                    if (File.Exists(XMLInfoPath))
                        File.Delete(XMLInfoPath);
                }
            }
            else
            {
                // The folder name is the user's short code followed by a new GUID as 32 uppercase
                // hex digits without hyphens, so each call gets its own folder under DEF_TMP.
                TmpDir = System.IO.Path.Combine(this._UserContext.Data.DEF_TMP, this._UserContext.Data.StrKuerzel + System.Guid.NewGuid().ToString("N").ToUpper());
                if (!Directory.Exists(TmpDir))
                {
                    Directory.CreateDirectory(TmpDir);
                }
                DirectoryInfo _tmpDir = null;
                try
                {
                    _tmpDir = new DirectoryInfo(TmpDir);
                }
                catch
                {
                    // If the folder cannot be wrapped, the method ends here with null and no index
                    // is written.
                    return rechObj;
                }

                int iDataArt = 0;
                string sExtText = "";
                // Maps the mandant's text mode letter to the numeric code expected by Analyse;
                // only mode "B" also passes the mandant's text entry, and any other letter gives
                // 0.
                string sDataArt = _MandantContext.Data.UDTEXT_ART;
                switch (sDataArt)
                {
                    case "B":
                        iDataArt = 3;  //Belgeg
                        sExtText = _MandantContext.Data.UDTEXT_EINTRAG;
                        break;
                    case "L":
                        iDataArt = 2; // Liste
                        break;
                    case "G":
                        iDataArt = 1;  //Global
                        break;
                    default:
                        iDataArt = 0;  //leer
                        break;
                }

                // Analyse takes its switches as integers, so these booleans are turned into 0 or
                // 1.
                int iAutoBeleg = 0;
                if (_UserContext.Data.ADATA_AUTOBELEG) iAutoBeleg = 1;
                int iEntkoppelt;
                if (_MandantContext.Data.AdataEntkoppelt) iEntkoppelt = 1; else iEntkoppelt = 0;

                // Stays 4 unless the accounting system is FIBU.ADATA, in which case the mandant's
                // SKTOLEN is used.
                int iSKto1 = 4;
                if (_MandantContext.Data.SystemContext.Data.Fibu == FIBU.ADATA)
                {
                    iSKto1 = this._MandantContext.Data.SKTOLEN;
                }

                string strUSTID = _MandantContext.Data.USTID;
                // Collects the SYS_IDs of the written text files, each followed by a NUL
                // character; a final NUL is added before the call, so ids 7 and 9 give "7\09\0\0".
                string strTextDateiListe = "";

                iCount = 0;

                int iDocs = 0;
                // The document's position is passed to Analyse as the target.
                int iZielARO = this.Pos;

                StrInputList.Add(this.Guid);
                if (GesperrtStatus == EditingState.LOCKED)
                    return rechObj;

                String basedFileName = string.Empty;
                bool lkIDUsed = false;
                using (OdbcConnection conn = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();

                    List<RuleData> lkIDRules = null;
                    // Rule set 22 is taken from the mandant-specific mask first; only when that
                    // mask has no such rules is the global mask loaded and asked instead.
                    Mask mask = Mask.LoadOrCreateMandGlbMask(conn, this.UserContext.Data.StrKuerzel, this._MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, _MandantContext.Data.GlbBetriebNr, this._SystemContext.Data.Fibu, false);

                    if (mask != null)
                    {
                        mask.LoadRulesFromDB(conn);

                        lkIDRules = mask.GetRules(22);
                        if (lkIDRules == null || lkIDRules.Count == 0)
                        {
                            mask = Mask.LoadOrCreateGlbMask(conn, this.UserContext.Data.StrKuerzel, this._SystemContext.Data.Fibu, false);
                            if (mask != null)
                            {
                                mask.LoadRulesFromDB(conn);
                                lkIDRules = mask.GetRules(22);
                            }
                        }
                    }

                    foreach (CPage p in this.ItemCollection)
                    {

                        if (p.FullTextFile == null)
                        {
                            try
                            {
                                p.CreateOCRText(this.UserContext.Data.StrKuerzel, conn, 0, false);
                            }
                            catch (Exception exc)
                            {

                            }

                        }
                        // Each page's text is saved as "<SYS_ID>.txt" in the temporary folder,
                        // which is the folder passed to Analyse together with the id list.
                        if (p.FullTextFile != null)
                        {
                            var tmpFile = p.FullTextFile.GetFile();
                            File.WriteAllBytes(TmpDir + "\\" + p.FullTextFile.Data.SYS_ID + ".txt", tmpFile.FileBytes);

                            strTextDateiListe = strTextDateiListe + p.FullTextFile.Data.SYS_ID + '\x000';
                            iDocs++;
                        }

                        // lkIDUsed becomes true as soon as rules exist, even if no barcode is
                        // found; each page with a non-empty code overwrites basedFileName, so the
                        // last such page wins.
                        if (lkIDRules != null && lkIDRules.Count > 0)
                        {
                            lkIDUsed = true;
                            // Tell the page to use these rules from the start, instead of building its own set from ndmsk's. 
                            NDCode code = p.GetBarcode(lkIDRules.ToArray());
                            if (code != null && !string.IsNullOrEmpty(code.sValue))
                                basedFileName = code.sValue;
                        }

                        ++iCount;
                        // Same cancel handling as in the ZUGFeRD branch: the reset happens only
                        // when the handle is 0, then the progress is stopped and this is returned.
                        if (SystemContext.Resources.ProgressInfo != null && SystemContext.Resources.ProgressInfo.CancelOperation)
                        {
                            if (progressBarHandle == 0)
                                _SystemContext.Resources.ProgressInfo.CancelOperation = false;
                            _SystemContext.Resources.ProgressInfo.Stop(progressBarHandle);
                            return this;
                        }
                        if (this._SystemContext.Resources.ProgressInfo != null)
                            this._SystemContext.Resources.ProgressInfo.Step(progressBarHandle, -1L, "Seite " + iCount, true);



                    } // End of FOREACH CPage p

                }


                // Stays 0 when no page had text, so Analyse is skipped but the index
                // post-processing below still runs.
                int iResult = 0;
                if (iDocs > 0)
                {
                    strTextDateiListe += '\x000';
                    int iBuc1GlobalActive = 0;
                    if (_SystemContext.Data.GlobalRuleBeleg1Active) iBuc1GlobalActive = 1;
                    int iBuc2GlobalActive = 0;
                    if (_SystemContext.Data.GlobalRuleBeleg2Active) iBuc2GlobalActive = 1;
                    int iProgressBarHandle = 0;
                    // Analyse receives the progress window's HWND when a progress bar is wanted,
                    // otherwise 0.
                    if (_SystemContext.Resources.ProgressInfo != null && bShowProgressBar) iProgressBarHandle = this._SystemContext.Resources.ProgressInfo.HWND;

                    // A two-character flag string: the first character is "1" when KI is enabled
                    // for the mandant, or enabled globally and not switched off for this mandant;
                    // the second is "1" in Kanzlei mode. For example, KI on without Kanzlei mode
                    // gives "10".
                    string strOptArc = new StringBuilder().Append((MandantContext.Data.KI_Enabled || (_SystemContext.Data.KI_EnabledGlobal && !MandantContext.Data.KI_Disabled_Global)) ? "1" : "0")
                        .Append(this.MandantContext.Data.KanzleiModus ? "1" : "0")
                        .ToString();

                    // The booking period comes from the grandparent, which is cast to CStack, so
                    // the document must sit inside a stack here.
                    iResult = CRechAnalyse.Analyse((int)this._SystemContext.Data.Fibu, iDataArt, sExtText, iAutoBeleg, iEntkoppelt, iSKto1, _MandantContext.Data.MandantNr, _MandantContext.Data.GlbBetriebNr, strUSTID, string.Empty, TmpDir, strTextDateiListe, null, null, ((CStack)Parent.Parent).StrBuPeriode, "", Guid, iZielARO, 1, 0, iBuc1GlobalActive, iBuc2GlobalActive, iProgressBarHandle, strOptArc);

                    strTextDateiListe = "";
                }

                // Wenn iResult = -1, dann wurde die Abfrage abgebrochen...
                if (iResult < 0)
                {
                    try { Directory.Delete(TmpDir, true); } catch (Exception) { }
                    if (this._SystemContext.Resources.ProgressInfo != null && this._SystemContext.Resources.ProgressInfo.CancelOperation)
                    {
                        if (progressBarHandle == 0)
                            _SystemContext.Resources.ProgressInfo.CancelOperation = false;
                        _SystemContext.Resources.ProgressInfo.Stop(progressBarHandle);
                        return this;
                    }
                    else
                    {
                        if (this._SystemContext.Resources.ProgressInfo != null && bShowProgressBar)
                            this._SystemContext.Resources.ProgressInfo.Stop(progressBarHandle);
                        return this;
                    }
                }

                if (_SystemContext.Resources != null && _SystemContext.Resources.ProgressInfo != null)
                {
                    this._SystemContext.Resources.ProgressInfo.CancelBtnEnabled = true;
                }
                // Loads the index collection that Analyse has written for this Guid; the boolean
                // flags select which index parts are loaded.
                CapIndexCollection idxColl = new CapIndexCollection(_SystemContext.Data.GetBaseSystemContext(), Guid, false, false, false, false, false, true, true, true, false, false, false, false, false, false);
                idxColl.Load();

                if (lkIDUsed)
                {
                    // When barcode rules were present, SYS_BC is written even if no page produced
                    // a code, in which case it is set to the empty string.
                    idxColl.DocIndex.SetIndexField("SYS_BC", basedFileName);
                }

                // An explicit account number sets Konto, and also Konto Bez. if a non-blank
                // description is found for it.
                if (nPK_NR > 0)
                {
                    using (OdbcConnection conn = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
                    {
                        conn.Open();
                        idxColl.DocIndex.SetIndexField("Konto", nPK_NR.ToString());
                         string bezeichnung = PersonenKonto.GetKontoBez(this._MandantContext.Data.MandantNr, 
                             this._MandantContext.Data.Kanzlei, 
                             this._MandantContext.Data.GlbBetriebNr, 
                             (int)(this._SystemContext.Data.Fibu), nPK_NR, conn);
						if (!String.IsNullOrWhiteSpace(bezeichnung))
							idxColl.DocIndex.SetIndexField("Konto Bez.", bezeichnung);
					}
				}
                // For a FIXED_PK stack, the stack's account is set after the nPK_NR step and so
                // replaces it; the description lookup runs even when PK_NR is 0.
                if (Parent != null && Parent.Parent != null && ((CStack)Parent.Parent).StackType == Stapel.StackTypes.FIXED_PK)
                {

					if (((CStack)Parent.Parent).PK_NR > 0)
						idxColl.DocIndex.SetIndexField("Konto", ((CStack)Parent.Parent).PK_NR.ToString());

					using (OdbcConnection conn = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
					{
                        conn.Open();
                        string bezeichnung = PersonenKonto.GetKontoBez(this._MandantContext.Data.MandantNr, this._MandantContext.Data.Kanzlei, this._MandantContext.Data.GlbBetriebNr, (int)(this._SystemContext.Data.Fibu), ((CStack)Parent.Parent).PK_NR, conn);
                        if (!String.IsNullOrWhiteSpace(bezeichnung))
                            idxColl.DocIndex.SetIndexField("Konto Bez.", bezeichnung);
					}
				}
                // Builds "Rg. <number> vom <date>" with the date converted to TTMMJJJJ; FIBU.ADAV9
                // takes the number from "Beleg/2", other systems from "Belegfeld 1".
                if (_SystemContext.Data.Fibu == FIBU.ADAV9)
                    idxColl.DocIndex.SetIndexField("Verwendungszweck", String.Format("Rg. {0} vom {1}", idxColl.DocIndex.GetIndexField("Beleg/2"), CHelpFunctions.InternDate2ExternDateTTMMJJJJ(idxColl.DocIndex.GetIndexField("Datum"))));
                else
                    idxColl.DocIndex.SetIndexField("Verwendungszweck", String.Format("Rg. {0} vom {1}", idxColl.DocIndex.GetIndexField("Belegfeld 1"), CHelpFunctions.InternDate2ExternDateTTMMJJJJ(idxColl.DocIndex.GetIndexField("Datum"))));

                // The payment amount starts out equal to the turnover found by the analysis.
                idxColl.DocIndex.SetIndexField("Zahlungsbetrag", idxColl.DocIndex.GetIndexField("Umsatz"));
                var konto = idxColl.DocIndex.GetIndexField("Konto");
                var iniName = idxColl.DocIndex.GetIndexField("INIDATEI");

                // "ausgangsrechnung" has 16 letters, so with the length check an INI name such as
                // "Ausgangsrechnung1" (17 characters, any case) marks an outgoing invoice.
                bool isAR = !String.IsNullOrEmpty(iniName) && iniName.Length == 17 && idxColl.DocIndex.GetIndexField("INIDATEI").ToLower().StartsWith("ausgangsrechnung");
                long pkNR = 0;

                bool conversionResult = Int64.TryParse(konto, out pkNR);

                // A numeric Konto, or an outgoing invoice, uses the personal-account extraction;
                // for an outgoing invoice without a numeric Konto, pkNR stays 0 there as well.
                if (conversionResult || isAR)
                {
                    using (OdbcConnection conn = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
                    {
                        conn.Open();
                        ManagedPKDataExtraction(idxColl, conn, _tmpDir, pkNR);
                    }

                }
                else
                {
                    using (OdbcConnection conn = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
                    {
                        conn.Open();
                        ManagedGlobalDataExtraction(idxColl, conn, _tmpDir, pkNR);
                    }
                }


				try
				{
					// An EPC QR payment code is stored in its own index part; an error message is
					// thrown only to leave this block, and the catch below ends just this step
					// without affecting the rest of the analysis.
					ResultAt<UDDocEPCQRInfo> qrCodeResults = GetEPCQrCode();

					if (qrCodeResults.Result != null)
					{
						var tmpCapIdx = new CapIndexCollection(_SystemContext.Data.GetBaseSystemContext(), Guid, false, false, false, false, false, false, false, false, false, false, true, false, false, false);
						tmpCapIdx.UDDocECPQRIdx.SetInfoData(qrCodeResults.Result);

                        tmpCapIdx.Save();
                    }
					else if (!String.IsNullOrEmpty(qrCodeResults.Error?.ErrorMsg))
						throw new Exception(qrCodeResults.Error.ErrorMsg);
                }
				catch
                { }

                // With DOCFIX set, each field named "SYS_FIXED_<name>" is copied to "<name>", so
                // "SYS_FIXED_Konto" overwrites Konto; the key objects returned by GetInfoData are
                // renamed in place, and saving happens only if at least one such field exists.
                if (DOCFIX)
                {
                    StringKeyValuePaarInfo[] toFix = idxColl.DocIndex.GetInfoData().Where(c => c.DicKey.StartsWith("SYS_FIXED_")).ToArray();
                    if (toFix.Length > 0)
                    {
                        for(int i = 0; i < toFix.Length; i++)
                        {
                            toFix[i].DicKey= toFix[i].DicKey.Replace("SYS_FIXED_", "");
                            idxColl.DocIndex.SetIndexField(toFix[i].DicKey, toFix[i].DicValue);
                        }

                        ProcessSYS_FIXED_IndexCols(idxColl);

                        idxColl.Save();
                    }
                }


                // The creation date of the first page's file is used as the scan date for the
                // default values.
                DateTime? scanDate = null;
                if (this.ItemCollection.Count > 0)
                    scanDate = ((CPage)this.ItemCollection[0]).DocFile.Data.ERSTELLT;


                // Default values are added only when the mandant has appended fields, and the
                // collection is saved only if CompleteIndexWithDefaultValues reports true.
                if (idxColl != null && _MandantContext.Data.HasAppendedFields)
                {
                    if (CompleteIndexWithDefaultValues(this.ZielARO, scanDate, idxColl, _UserContext, UniarchModul.AdataArchivImport))
                        idxColl.Save();
                }
            }

            // The invoice check runs after any of the three paths when RP_Analyse is set for the
            // user.
            if (this._UserContext.Data.RP_Analyse)
            {
                Rechnungspruefung(Guid);
            }

            // Only a successful XRechnung extraction turns the signal light yellow, and only when
            // field validation is switched off.
            if (!_SystemContext.Data.EnableFieldValidation && xr_data_result != null)
            {
                if (xr_data_result.Result)
                {
                    SignalLightState = ThumbSLightState.YELLOW;
                }
            }


            // The mandatory fields are checked before the modified event is raised, so listeners
            // see the checked state.
            PruefePflichtfelderUD();
            this.OnDocModified(new DocChangedEventArgs(CONTAINER_ACTION.INDEX_CHANGED, Guid));


            // TMP dir wieder sauber machen und wieder löschen
            if (!String.IsNullOrEmpty(TmpDir) && Directory.Exists(TmpDir))
            {
                // Files directly in the folder are deleted first because Directory.Delete without
                // recursion needs an empty folder; any failure leaves the folder behind without
                // affecting the result.
                try
                {
                    DirectoryInfo _dirToDelete = new DirectoryInfo(TmpDir);
                    foreach (FileInfo file in _dirToDelete.GetFiles())
                    {
                        file.Delete();
                    }
                    Directory.Delete(TmpDir);
                }
                catch (Exception exc)
                { }
            }

            rechObj = this;
            rechObj.Ersteller = this._UserContext.Data.StrKuerzel;
            rechObj.ModifyDate = DateTime.Now;
            // The progress bar is stopped only if this call requested one.
            if (this._SystemContext.Resources.ProgressInfo != null && bShowProgressBar)
            {
                this._SystemContext.Resources.ProgressInfo.Stop(progressBarHandle);
            }

            return rechObj;
        }



        /// <summary>
        /// Reads the XRechnung file of the first page by its storage path, extracts the index, and
        /// saves the positions view index only if extraction succeeded, so the returned result is
        /// that of the last step that ran; afterwards it OCRs the page if needed and renames the
        /// document from the stored HEFTNAME value.
        /// </summary>
        internal BoolResult ExtractData4XRechnung()
        {
            BoolResult result;
            CPage cCapUDPage = this.ItemCollection[0] as CPage;
            // The extractors work on a file path, so the stored file's full name is passed rather
            // than its bytes.
            string fullFile = cCapUDPage.DocFile.DirectAccess().FullName;

            IXRechnungIdxExtractorBase helper;
            if (_SystemContext.Data.Fibu == FIBU.ADAV9)
            {
                helper = new XrechnungIdxExtractorAdata(
                    this._SystemContext.Data.GetBaseSystemContext(),
                    this._MandantContext.Data.MandantNr,
                    this._MandantContext.Data.Kanzlei,
                    this._MandantContext.Data.GlbBetriebNr,
                    false, _MandantContext.Data.GetDicXR_CODELIST1001_TO_BKZ());
            }
            else
            {
                helper = new XRechnungIdxExtractorBase(
                    this._SystemContext.Data.GetBaseSystemContext(),
                    this._MandantContext.Data.MandantNr,
                    this._MandantContext.Data.Kanzlei,
                    this._MandantContext.Data.GlbBetriebNr,
                    !_MandantContext.Data.UserContext.Data.ZUGFERD_NUR_HAUPTBUCHUNG);
            }

            // The Guid ties the extracted index fields to this document.
            result = helper.ExtracktData(this.Guid, fullFile, DocContainerArt.XRECHNUNG);


            if (BoolResult.ToBool(result))
            {
                result = helper.SaveIndex4PositionsView(fullFile, Guid);
            }

            #region OCR

            // OCR is done here only when the container is marked as XRECHNUNG and the page has no
            // full text yet; an exception just leaves the page without text.
            if (RG_Art == DocContainerArt.XRECHNUNG)
            {
                if (cCapUDPage.FullTextFile == null)
                {
                    try
                    {
                        using (OdbcConnection odbcConnection = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
                        {
                            odbcConnection.Open();
                            cCapUDPage.CreateOCRText(UserContext.Data.StrKuerzel, odbcConnection, 0, false);
                        }
                    }
                    catch (Exception exc)
                    {

                    }

                }
            }

            #endregion OCR
            #region ContainerName festlegen

            // Datenbankverbindung öffnen, um die Daten aus den INDEX-Daten zu holen. 
            string strSeparator = "";
            using (OdbcConnection conn = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                // Prepared statement. 
                string sqlStatement = "select WERT from SYS_INDEX where HEFT_ID=? and NAME=?";
                using (OdbcCommand command = new OdbcCommand(sqlStatement, conn))
                {
                    // ODBC uses positional "?" markers, so the empty parameter names do not matter
                    // but the order must stay HEFT_ID first, then NAME.
                    command.Parameters.AddWithValue("", this.Guid);
                    command.Parameters.AddWithValue("", "HEFTNAME");
                    using (OdbcDataReader dataReader = command.ExecuteReader())
                    {
                        // Only the first matching row is read; with no row the value stays empty.
                        if (dataReader.Read())
                            strSeparator = dataReader["WERT"].ToString();
                    }
                }
            }
            #endregion

            #region Update Name of File

            // The document is renamed only when a HEFTNAME value was found, otherwise its name is
            // left unchanged.
            if (!string.IsNullOrEmpty(strSeparator))
            {
                this.Rename(strSeparator);
            }

            #endregion

            return result;
        }
    }
}
