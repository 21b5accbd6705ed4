/*
 * Splits a batch of scanned pages into documents and fills each document's index fields by
 * matching the rule sets of masks against each page's full-text file. The batch Analyse loads the
 * accessible masks and then calls BuildDocsFromPages, which asks MatchSeparateRulesToPage for one
 * mask per page and merges runs of consecutive pages into documents. It then calls
 * ExtractIdxFieldData, which runs the other rule types over each document's pages, writes the
 * first match of each type into the document index and fills in default values. The two
 * single-document overloads treat all picked pages as one document. Each document's
 * MaskMatchResult is state shared by these steps, and extraction adds its matches to the ones that
 * separation already stored.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

using common_cs;
using Dralalio.Context;
using Dralalio.Common;
using Dralalio.UACommonUD;

namespace Dralalio.UACommonUD
{
    public class CCapAnalyse : CAnalyse
    {
        public CCapAnalyse(CSystemContext systemContext, CUserContext userContext, CMandantContext mandantContext)
            : base(systemContext, userContext, mandantContext)
        {
        }

        /// <summary>
        /// Returns the number of documents built, or a negative code: -1 empty pool dir, -2 dir not
        /// found, -3 no pages, -4 start position below 1, -5 exception. createdDocs is null after a
        /// failed check and an empty list after an exception.
        /// </summary>
        public int Analyse(string sFullTextPoolDir, List<CPage> slPickedPageUnions, int nDocStartPos,
            IUAProgressInfo progressInfo, out List<DocumentInfo> createdDocs)
        {

            // The out value is set first so that every early return below has assigned it.
            createdDocs = null;

            if (string.IsNullOrEmpty(sFullTextPoolDir)) return -1;
            if (!Directory.Exists(sFullTextPoolDir)) return -2;
            if (slPickedPageUnions.Count < 1) return -3;
            if (nDocStartPos < 1) return -4;

            // The progress handle is started with a batch of three, one for each Step call below,
            // and it is stopped on both the error path and the success path.
            int uprog = _SystemContext.Resources.ProgressInfo.Start(1,/*1 von 1 SubProzess*/ 0,/*0 davon OK*/ 3,/*in 3fachem Batch*/
                "Analysevorgang", false);

            try
            {
                _SystemContext.Resources.ProgressInfo.Step(uprog, -1, "Regelsätze laden", true);

                List<Mask> masken = GetAccessibleMasks();

                _SystemContext.Resources.ProgressInfo.Step(uprog, -1, "Heftungen bestimmen", true);

                // Must run before extraction, because ExtractIdxFieldData needs the MatchResult
                // and DocIndex that are set here.
                createdDocs = BuildDocsFromPages(sFullTextPoolDir, nDocStartPos, masken, slPickedPageUnions);

                _SystemContext.Resources.ProgressInfo.Step(uprog, -1, "Feld-Daten extrahieren", true);

                ExtractIdxFieldData(sFullTextPoolDir, createdDocs);

            }
            catch (Exception ex)
            {
                _SystemContext.Resources.MessageBox.ShowError("Fehler bei der Analyse!\n\nFehler:\n" + ex.ToString(), " Dralalio");
                _SystemContext.Resources.ProgressInfo.Stop(uprog);
                createdDocs = new List<DocumentInfo>();
                return -5;
            }

            _SystemContext.Resources.ProgressInfo.Stop(uprog);

            return createdDocs.Count;
        }

        /// <summary>
        /// Uses the mask passed by the caller and skips separation matching; all pages form one
        /// document. Nothing is validated and no progress is shown. Returns 1 for a document, 0 for
        /// null, -5 on exception.
        /// </summary>
        public int Analyse(string sFullTextPoolDir, List<CPage> slPickedPageUnions, int nDocStartPos, Mask maske, out DocumentInfo createdDoc)
        {
            try
            {
                // The result starts with no rule matches, so extraction evaluates every
                // non-separation rule type of the given mask.
                MaskMatchResult mmr = new MaskMatchResult();
                mmr.Mask = maske;
                createdDoc = ExtractIdxFieldData(sFullTextPoolDir, slPickedPageUnions, nDocStartPos, mmr);
                if(createdDoc == null) return 0; else return 1;
            }
            catch (Exception)
            {
                createdDoc = null;
                return -5;
            }
        }

        /// <summary>
        /// Single-document variant: the mask comes from the first page, in list order, that matches
        /// separation rules or classification. All picked pages still become one document.
        /// </summary>
        public int Analyse(string sFullTextPoolDir, List<CPage> slPickedPageUnions, int nDocStartPos, 
            IUAProgressInfo progressInfo, out DocumentInfo createdDoc)
        {

            createdDoc = null;

            if (string.IsNullOrEmpty(sFullTextPoolDir)) return -1;
            if (!Directory.Exists(sFullTextPoolDir)) return -2;
            if (slPickedPageUnions.Count < 1) return -3;
            if (nDocStartPos < 1) return -4;

            int uprog = _SystemContext.Resources.ProgressInfo.Start(1,/*1 von 1 SubProzess*/ 0,/*0 davon OK*/ 2,/*in 2fachem Batch*/
                "Analysevorgang", false);

            try
            {
                List<Mask> masken = GetAccessibleMasks();

                _SystemContext.Resources.ProgressInfo.Step(uprog, -1, "Regelsätze laden", true);

                MaskMatchResult mmr = null;
                foreach(CPage pu in slPickedPageUnions)
                {
                    // If no page matches, mmr stays null and the document is built without a mask,
                    // so later extraction skips it.
                    List<MaskMatchResult> rmmr = MatchSeparateRulesToPage(sFullTextPoolDir, masken, pu, true, true);
                    if (rmmr.Count > 0)
                    {
                        mmr = rmmr[0];
                        break;//Bei createdDoc genau einmaliger Regelsatztreffer erwartet
                    }
                }

                _SystemContext.Resources.ProgressInfo.Step(uprog, -1, "Feld-Daten extrahieren", true);
                createdDoc = ExtractIdxFieldData(sFullTextPoolDir, slPickedPageUnions, nDocStartPos, mmr);

            }
            catch (Exception)
            {
                _SystemContext.Resources.ProgressInfo.Stop(uprog);
                createdDoc = null;
                return -5;
            }

            _SystemContext.Resources.ProgressInfo.Stop(uprog);

            if(createdDoc == null) return 0; else return 1;
        }

        /// <summary>
        /// Builds one document over all pages. The name is the mask caption plus the position, e.g.
        /// caption "Invoice" at position 3 gives "Invoice 3"; with no caption
        /// CHelpers.BuildDocCaption supplies it. SYS_ARO is set to the mask's Aro, or to an empty
        /// string when there is no mask.
        /// </summary>
        private DocumentInfo ExtractIdxFieldData(string sFullTextPoolDir, List<CPage> slPickedPageUnions, int nDocStartPos, MaskMatchResult mmr)
        {
            string sDokumentname = string.Empty;
            string sMaskName = string.Empty;
            string aro = string.Empty;
            if (mmr != null)
            {
                sMaskName = mmr.Mask.Name;
                sDokumentname = mmr.Mask.Caption;
                aro = mmr.Mask.Aro;
            }
            if (string.IsNullOrEmpty(sDokumentname))
            {
                sDokumentname = CHelpers.BuildDocCaption(UniarchModul.UN_ADMIN, nDocStartPos);
            }
            else
            {
                sDokumentname = sDokumentname + " " + nDocStartPos.ToString();
            }
            DocumentInfo document = new DocumentInfo();
            document.MatchResult = mmr;
            document.Pages = slPickedPageUnions;
            document.ZielAro = aro;
            document.DocName = sDokumentname;
            document.DocPosition = nDocStartPos;

            UDDocIndex idx = new UDDocIndex(_SystemContext);
            idx.SetIndexField("SYS_ARO", aro);
            idx.FolderNameIntern = aro;
            document.DocIndex = idx;

            // Wraps the document in a list so the batch extraction can be reused.
            ExtractIdxFieldData(sFullTextPoolDir, new List<DocumentInfo> { document });

            return document;
        }

        /// <summary>
        /// Makes three passes over the documents: collect rule matches, write them into the index,
        /// then complete the defaults. Documents without a MatchResult are skipped in every pass.
        /// </summary>
        public void ExtractIdxFieldData(string sFullTextPoolDir, List<DocumentInfo> createdDocs)
        {
            foreach(DocumentInfo doc in createdDocs)
            {
                foreach(CPage pu in doc.Pages)
                {
                    if (doc.MatchResult == null) continue;

                    // The page text file is the pool dir joined with the page's full-text SYS_ID
                    // plus ".txt", e.g. SYS_ID 4711 gives "<dir>\4711.txt".
                    UAPageRuleInfo pri = new UAPageRuleInfo(pu, sFullTextPoolDir + @"\" + pu.FullTextFile.Data.SYS_ID + ".txt");

                    // Each inner list holds the rules of one type, and its first entry gives that
                    // type.
                    foreach (List<RuleData> ruleArt in doc.MatchResult.Mask.Rules)
                    {
                        if (ruleArt.Count > 0)
                        {
                            int iRuleArt = ruleArt[0].FeldArt;

                            if (RuleData.IsSeparationRule(iRuleArt))
                                continue;

                            // A type that already has matches, from separation or from an earlier
                            // page, is not evaluated again, so the first page that yields a match
                            // wins that type for the whole document.
                            if (doc.MatchResult.RulesMatches.ContainsKey(iRuleArt))
                                continue;

                            List<RuleMatchResult> rmbr = RuleProcessing.MatchRuleTypeToPage(iRuleArt, doc.MatchResult.Mask, true, pri);

                            if (rmbr.Count > 0)
                                doc.MatchResult.AddRuleMatches(iRuleArt, rmbr);
                        }
                    }
                }
            }

            foreach (DocumentInfo doc in createdDocs)
            {
                if (doc.MatchResult == null) continue;

                // Writes every stored rule type that is not a separation rule, including types
                // found during separation.
                foreach (KeyValuePair<int, List<RuleMatchResult>> rmrpair in doc.MatchResult.RulesMatches)
                {
                    int iRuleArt = rmrpair.Key;

                    if (RuleData.IsSeparationRule(iRuleArt))
                        continue;

                    // The field name comes from the mask's first rule of that type. Type 22 is
                    // written to SYS_BC instead.
                    RuleData rd = doc.MatchResult.Mask.GetRule(iRuleArt, 0);

                    // Only the text of the first match is used.
                    RuleMatchResult rmr = doc.MatchResult.FindFirstRuleMatch(iRuleArt);

                    string fldName = rd.FeldName;

                    if(iRuleArt == 22)
                        fldName = "SYS_BC";

                    doc.DocIndex.SetIndexField(fldName, rmr.Text);
                }
            }

            foreach (DocumentInfo doc in createdDocs)
            {
                if (doc.MatchResult == null) continue;

                // The creation date of the first page's file is passed on for the defaults; it
                // stays null when the document has no pages.
                DateTime? dt = null;
                if (doc.Pages.Count > 0)
                    dt = doc.Pages[0].DocFile.Data.ERSTELLT;

                CCapUDDocument.CompleteIndexWithDefaultValues(doc.ZielAro, dt, doc.DocIndex, _UserContext, UniarchModul.UN_ADMIN);               
            }
        }

        /// <summary>
        /// Builds the documents in two phases: a mask match per page, then a grouping loop that
        /// assigns consecutive positions starting at nStart.
        /// </summary>
        public List<DocumentInfo> BuildDocsFromPages(string sFullTextPoolDir, int nStart, List<Mask> masken, List<CPage> slPickedPageUnions)
        {
            List<DocumentInfo> matches = new List<DocumentInfo>();

            foreach (CPage pu in slPickedPageUnions)
            {
                DocumentInfo mr = new DocumentInfo();
                List<MaskMatchResult> rmmr = MatchSeparateRulesToPage(sFullTextPoolDir, masken, pu, true, true);
                // Only the first mask result is kept; a page with no match keeps a null
                // MatchResult.
                if (rmmr.Count > 0)
                    mr.MatchResult = rmmr[0];

                matches.Add(mr);
            }

            int iStart = nStart;
            List<DocumentInfo> docs = new List<DocumentInfo>();
            // idx is advanced inside the body by as many pages as the current document takes.
            for (int idx = 0; idx < matches.Count; )
            {
                string sDokumentname = string.Empty;
                string sMaskName = string.Empty;
                string aro = string.Empty;
                string fieldSepCh = string.Empty;
                if (matches[idx].MatchResult != null)
                {
                    sMaskName = matches[idx].MatchResult.Mask.Name;
                    sDokumentname = matches[idx].MatchResult.Mask.Caption;
                    aro = matches[idx].MatchResult.Mask.Aro;

                    // The type-22 match text of the starting page is remembered; a later page
                    // carrying a different type-22 text starts a new document.
                    RuleMatchResult rmr = matches[idx].MatchResult.FindFirstRuleMatch(22);
                    if(rmr != null)
                        fieldSepCh = rmr.Text;
                }

                if (string.IsNullOrEmpty(sDokumentname))
                    sDokumentname = CHelpers.BuildDocCaption(UniarchModul.UN_ADMIN, iStart);
                else
                    sDokumentname = sDokumentname + " " + iStart.ToString();

                // The starting page's DocumentInfo becomes the document; the entries of the pages
                // it absorbs are dropped.
                DocumentInfo document = matches[idx];
                document.ZielAro = aro;
                document.DocName = sDokumentname;
                document.DocPosition = iStart;

                UDDocIndex idxm = new UDDocIndex(_SystemContext);
                idxm.SetIndexField("SYS_ARO", aro);
                idxm.FolderNameIntern = aro;
                document.DocIndex = idxm; 

                docs.Add(document);

                // Only a page with a mask can absorb the pages after it; a page without a mask
                // becomes a one-page document.
                if (!string.IsNullOrEmpty(sMaskName))
                {
                    int lastIndx;

                    if (matches[idx].MatchResult.Mask.FixPages > 0)
                    {
                        // A fixed page count is clipped at the end of the batch: FixPages 3 at idx
                        // 4 with 6 pages gives min(2, 1) = 1, so lastIndx 5 and the document gets
                        // pages 4 and 5.
                        lastIndx = idx + Math.Min(matches[idx].MatchResult.Mask.FixPages - 1, matches.Count - idx - 1);
                    }
                    else
                    {
                        // Otherwise, following pages are absorbed while each one is a picture
                        // file, carries the same mask name and type-22 text if it has a match, has
                        // no type-1 match itself, and its predecessor has no type-2 match. Pages
                        // without a match that are picture files join the current document.
                        int nextIndx = idx + 1;
                        for (; nextIndx < matches.Count; nextIndx++)
                        {
                            if (!CHelpers.IsPicture(slPickedPageUnions[nextIndx].DocFile.Data.EXTENSION)) break;
                            if (matches[nextIndx].MatchResult != null) { 
                                if (matches[nextIndx].MatchResult.Mask.Name != sMaskName) break;
                                RuleMatchResult rmrSep = matches[nextIndx].MatchResult.FindFirstRuleMatch(22);
                                if (rmrSep != null && rmrSep.Text != fieldSepCh) break;
                            }
                            if (matches[nextIndx].MatchResult != null && matches[nextIndx].MatchResult.FindFirstRuleMatch(1) != null) break; // separates
                            // A type-2 match closes the document after that page, while a type-1
                            // match on the next page opens a new one.
                            if (matches[nextIndx -  1].MatchResult != null && matches[nextIndx - 1].MatchResult.FindFirstRuleMatch(2) != null) break;
                        }
                        // For example, starting at idx 0 and breaking at nextIndx 3 gives lastIndx
                        // 2, so pages 0 to 2.
                        lastIndx = nextIndx - 1;
                    }

                    // The loop leaves idx at lastIndx + 1, which is the first page of the next
                    // document.
                    for (; idx <= lastIndx; idx++)
                        document.Pages.Add(slPickedPageUnions[idx]);
                }
                else
                {
                    document.Pages.Add(slPickedPageUnions[idx]);
                    idx++;
                }

                // Positions count documents, not pages: a start of 1 with three documents gives
                // positions 1, 2 and 3.
                iStart++;
            }

            return docs;
        }

        /// <summary>
        /// Tries the masks in list order. A mask counts as a hit when rule type 22 or rule type 0
        /// matches the page, and types 1 and 2 are then matched and stored too. With bFirstMatch
        /// the search stops at the first hit; otherwise a later hit replaces mmr. At most one
        /// result is returned.
        /// </summary>
        private List<MaskMatchResult> MatchSeparateRulesToPage(string sFullTextPoolDir, List<Mask> masken, CPage pu, bool bFirstMatch, bool bClassificationEnabled)
        {
            MaskMatchResult mmr = null;

            UAPageRuleInfo pri = new UAPageRuleInfo(pu, sFullTextPoolDir + @"\" + pu.FullTextFile.Data.SYS_ID + ".txt");

            foreach (Mask m in masken)
            {
                int iRuleArtb = 22;

                List<RuleMatchResult> rmbr = RuleProcessing.MatchRuleTypeToPage(iRuleArtb, m, false, pri);

                int iRuleArts = 0;

                List<RuleMatchResult> rmsr = RuleProcessing.MatchRuleTypeToPage(iRuleArts, m, false, pri);

                if ((rmbr != null && rmbr.Count > 0) || (rmsr != null && rmsr.Count > 0))
                {
                    mmr = new MaskMatchResult();
                    mmr.Mask = m;

                    mmr.AddRuleMatches(iRuleArts, rmsr);

                    mmr.AddRuleMatches(iRuleArtb, rmbr);

                    int iRuleArtf = 1;

                    rmbr = RuleProcessing.MatchRuleTypeToPage(iRuleArtf, m, false, pri);

                    mmr.AddRuleMatches(iRuleArtf, rmbr);

                    int iRuleArtd = 2;

                    rmbr = RuleProcessing.MatchRuleTypeToPage(iRuleArtd, m, false, pri);

                    mmr.AddRuleMatches(iRuleArtd, rmbr);

                    if (bFirstMatch)
                        break;
                }
            }

            List<MaskMatchResult> matches = new List<MaskMatchResult>();

            // Classification is tried only when no mask matched by rules.
            if (mmr != null)
                matches.Add(mmr);
            else if (bClassificationEnabled)
            {
                UA_BYTEFILE bf = pu.FullTextFile.GetFile();
                String docText = Encoding.Default.GetString(bf.FileBytes);
                if(!String.IsNullOrEmpty(docText))
                {
                    int index = docText.IndexOf(":::::~~~~~S2D~~~~~:::::");
                    // The text is cut before the marker; a marker at index 0 leaves the text
                    // whole, because the check is index > 0.
                    if(index > 0) docText = docText.Substring(0, index);

                    common_cs.Classification.BasicClassifier.ClassifierDataInstance cdi = _SystemContext.Data.UDAROClassifier.CreateDataInstance(docText, common_cs.Classification.TERM_CREATION_MODUS.TCM_TOKENIZATION_RESTRICTING_WITH_FLAG);
                    common_cs.Classification.ClassifyResult cres = common_cs.Classification.Classifier.Classify(cdi, _SystemContext.Data.UDAROClassifier, _SystemContext.Data.ClassifierSettings);

                    if (cres.IsClassified)
                    {
                        // The classifier's category name is compared with each mask's Aro.
                        List<Mask> mccmasken = masken.FindAll(delegate (Mask m) { return m.Aro == cres.ClassifiedCategory.Name; });

                        // Accepted only when exactly one mask has that Aro and that mask has no
                        // type-0 rule; otherwise the page stays unmatched.
                        if (mccmasken.Count == 1 && mccmasken[0].GetRule(0, 0) == null)
                        {
                            mmr = new MaskMatchResult();
                            mmr.Mask = mccmasken[0];

                            // A synthetic type-0 match with the text "CLASSIFICATION" lets
                            // BuildDocsFromPages treat the page like a rule-based mask hit.
                            RuleMatchResult class_rmr = new RuleMatchResult();
                            class_rmr.Text = "CLASSIFICATION";
                            mmr.AddRuleMatches(0, new List<RuleMatchResult>{ class_rmr });
                            matches.Add(mmr);
                        }
                    }
                }
            }

            return matches;
        }
    }
}
