/*
 * Starts an approval workflow for archived documents and builds a short info string for one
 * archived document. StartWorkflowFromArc checks that the IDs go together and that each one may be
 * sent, then shows the start dialog. It then builds a temporary system stack, a folder and a temp
 * directory. Next it drops documents whose files are not all TIFF when the workflow needs that,
 * loads the rest from the archive into the folder and hands them to the workflow service. The
 * finally block removes the folder, the stack record and the temp directory. Both helpers reuse
 * the caller's open connection.
 */
using Odbc = System.Data.Odbc;
using System;
using System.Collections.Generic;
using Dralalio.UACommonUD;
using Dralalio.UACommonDlg;
using System.Windows.Forms;
using System.Linq;
using UAManagement.FENSAREX;
using common_cs;
using System.Security.Cryptography;
using UAManagement.Logging;
using System.ServiceModel;

namespace Dralalio
{
    public partial class WorkflowManager
    {
        public enum WorkflowSelector
        {
            StdUD,
            StdUC,
            Kreditor,
            Dialog
        }

        /// <summary>
        /// Each value is a distinct single bit, but StartWorkflowFromArc compares a result with ==
        /// against single values, never as a combined mask.
        /// </summary>
        public enum AROResult
        {
            IS_RECHUNG_ARO_EQUALS = 0x1,
            IS_RECHNUNG_ARO_NOT_EQUALS = 0x2,
            NO_RECHNUNG_ARO_EQUALS = 0x4,
            NO_RECHNUNG_ARO_NOT_EQUALS = 0x8,
            IS_RECHNUNG_AND_NO_RECHNUNG_MIXED = 0x10,
            NONE = 0x20,
        }

        /// <summary>
        /// Returns one entry for each document rejected for its file types, plus whatever the
        /// workflow service returns. Cancelling the dialog returns an empty array. Incompatible
        /// IDs, or an ID that cannot be sent, throw before the dialog opens. Exceptions after the
        /// dialog are logged and not rethrown. bShowProgress only decides whether the archive
        /// download runs under a busy indicator.
        /// </summary>
        public Dralalio.ApproveService.StartWorkflowResult[] StartWorkflowFromArc(string[] sUID_THIS, Dralalio.Context.CUserContext usrContext, bool bShowProgress = false)
        {
            // The result is used twice. Mixed or differing invoice folders are rejected here.
            // IS_RECHUNG_ARO_EQUALS later selects the invoice module ControlServiceCR, and every
            // other accepted value uses ControlServiceUD.
            AROResult res = this.GetAROCompatibility(sUID_THIS);
            if (res == AROResult.IS_RECHNUNG_AND_NO_RECHNUNG_MIXED || res == AROResult.IS_RECHNUNG_ARO_NOT_EQUALS)
            {
                throw new Exception("Die übergebenen ID's sind nicht kompatibel. Rechnung und Allgemein gemixt oder verschiedene Rechnungsordner.\nBenutzer Sie die Funktion \"WorkflowManager.GetAROCompatibility\"  um dies zu prüfen.");
            }


            // These four are declared outside the try so the finally block can clean up whatever
            // was actually created; null or empty means that step never ran.
            Dralalio.UACommonUD.CStack sys_stack = null;
            Dralalio.UACommonUD.CFolder tmpFolder = null;
            UAManagement.Capture.StapelInfo stackInfo = null;
            string sTmpAuslagerungsDir = String.Empty;

            List<Dralalio.ApproveService.StartWorkflowResult> lResult = new List<Dralalio.ApproveService.StartWorkflowResult>();
            Dralalio.UACommonDlg.DlgStartWorkflow dlgStart = null;
            // -1 marks "no Mandant"; these values are reset before the stack is built.
            int nMandNr = -1;
            int nKanzlei = 0;
            int nBetrieb = 0;

            // Every ID is checked before any dialog or database object is created, so the first
            // failing ID throws and leaves nothing to clean up.
            foreach (var uid_this in sUID_THIS)
            {
                var res2 = CanSendAsWorkflowFromArc(uid_this, usrContext);

                // A failure with an error object rethrows its message; a failure without one gets
                // the generic capture-data message.
                if (!res2.Result && res2.Error != null)
                {
                    throw new Exception(res2.Error.ErrorMsg);
                }
                if (!res2.Result && res2.Error == null)
                {
                    throw new Exception("Fehler beim Ermitteln der Erfassungsdaten.");
                }
            }

            // In Mandant rights mode the dialog is limited to the Mandant/Kanzlei/Betrieb of
            // the first UID only.
            if (usrContext.Data.SystemContext.Data.WorkflowRightsActiveMode == WF_RIGHTS_MODE.MANDANT_RIGHTS)
            {
                using (Odbc.OdbcConnection con = new Odbc.OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    // Only the first ID decides Mandant, Kanzlei and Betrieb for the dialog; an
                    // empty array throws IndexOutOfRangeException at this index.
                    common_cs.CHelpers.GetMandantKanzleiBetriebNrValuesFromUID_THIS(sUID_THIS[0], out nMandNr, out nKanzlei, out nBetrieb, this._sysContext.Data.Fibu, con);
                    dlgStart = new DlgStartWorkflow(usrContext.Data.SystemContext, usrContext.Data.StrKuerzel, nMandNr, nKanzlei, nBetrieb, UniarchModul.ControlService, "");
                }
            }
            else
                dlgStart = new DlgStartWorkflow(usrContext.Data.SystemContext, usrContext, UniarchModul.ControlService, "");



            // Any dialog result other than OK skips all work and returns the empty result list.
            if (dlgStart.ShowDialog() == DialogResult.OK)
            {
                string sARO = string.Empty;
                string sA_NAME = string.Empty;
                using (Odbc.OdbcConnection con = new Odbc.OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    try
                    {
                        // Resetting here means a non-invoice workflow builds its Mandant context
                        // and stack with -1/0/0, even if the rights-mode lookup above filled these
                        // values.
                        nMandNr = -1;
                        nKanzlei = 0;
                        nBetrieb = 0;

                        UniarchModul wfModul = UniarchModul.ControlServiceUD;
                        if (res == AROResult.IS_RECHUNG_ARO_EQUALS)
                        {
                            wfModul = UniarchModul.ControlServiceCR;
                            common_cs.CHelpers.GetMandantKanzleiBetriebNrValuesFromUID_THIS(sUID_THIS[0], out nMandNr, out nKanzlei, out nBetrieb, this._sysContext.Data.Fibu, con);
                        }
                        else
                            wfModul = UniarchModul.ControlServiceUD;


                        // The same GUID is the stack ID and the stack name in Stapel.Create and
                        // the key for GetSystemStack, which ties the capture record to the system
                        // stack. The period string is the month followed by the year without zero
                        // padding, so a one-digit month adds one character and month 11 adds two.
                        var guidStat = Guid.NewGuid().ToString("N");
                        var mdCpx = new Dralalio.Context.CMandantContext();
                        mdCpx.BuildDataContext(_sysContext, usrContext, nMandNr, nKanzlei, nBetrieb);
                        stackInfo = UAManagement.Capture.Stapel.Create(guidStat, usrContext.Data.StrKuerzel, guidStat, "SendWfFromArc", (int)wfModul, 200000, nMandNr, UAManagement.Capture.Stapel.StackTypes.SYSTEM, DateTime.Now.Month.ToString() + DateTime.Now.Year.ToString(), "", nKanzlei, nBetrieb, this._sysContext.Data.DBContext.ConnStrUD);

                        var sMgr = new CSystemStackManager(_sysContext, "5973916284575656", wfModul);

                        // Console progress output: the step name is left-aligned in 30 characters
                        // and the status is right-aligned in 5.
                        Console.Write("{0, -30}", "GetSystemStack");


                        sys_stack = sMgr.GetSystemStack(_sysContext, usrContext, mdCpx, guidStat, wfModul);
                        if (sys_stack == null)
                        {
                            Console.WriteLine("{0, 5}", "Failed");
                            throw new Exception("Fehler beim Ermitteln des Systemstapels.");
                        }
                        Console.WriteLine("{0, 5}", "OK");


                        // The stack is registered, marked as loaded and made active before the
                        // folder is created, because the folder is positioned against it.
                        sMgr.Add(sys_stack, true);
                        sys_stack.IsStructLoaded = true;
                        sMgr.ActiveStackUid = sys_stack.Guid;

                        // Position ItemCollection.Count + 1 places the folder after the stack's
                        // existing items; with 3 items it gets position 4.
                        tmpFolder = new CFolder(Guid.NewGuid().ToString("N"), "TmpFolder", sys_stack.Guid, sys_stack.ItemCollection.Count + 1, sys_stack, wfModul);
                        tmpFolder.FolderType = UAManagement.FolderTypes.NORMAL;
                        if (tmpFolder.SaveToDB() > 0)
                        {
                            lResult.Add(new Dralalio.ApproveService.StartWorkflowResult() { Error = Dralalio.ApproveService.StartWorkflowResult.WorkflowError.BUILD_WORKFLOW_CONTAINER });
                        }
                        sys_stack.AddFolder(tmpFolder, tmpFolder.Pos);
                        tmpFolder.MandantContext = mdCpx;
                        // Each call gets its own directory under the system temp path, which the
                        // finally block deletes recursively.
                        sTmpAuslagerungsDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                        if (!System.IO.Directory.Exists(sTmpAuslagerungsDir))
                            System.IO.Directory.CreateDirectory(sTmpAuslagerungsDir);


                        var wf = this.GetWorkflow(dlgStart.SelectedWorkflow.WF_ID);
                        List<string> lstUIDSToStart;
                        // For workflows with Unides or REB, each document is checked on its own;
                        // rejected ones are reported and the rest still start.
                        if (wf.ContainsUnides || wf.ContainsREB)
                        {
                            lstUIDSToStart = new List<string>();
                            // Enthaelt Unides oder REB,
                            // pruefen, ob einer der Docs als TIFF vorliegt
                            foreach (var uidThis in sUID_THIS)
                            {
                                var exts = GetExtensionsFromArc(uidThis, con);
                                // Any file that is not TIFF/TIF rejects the whole document. For
                                // example ["TIF","PDF"] gives ["PDF"], so the document gets
                                // CONTAINS_NOT_COMPATIBLE_FILES. A document with no ART=0 files
                                // has an empty list and is accepted.
                                var nonCompat = exts.Where(c => c != "TIFF" && c != "TIF").ToArray();
                                if (nonCompat.Length > 0)
                                {
                                    var res1 = new Dralalio.ApproveService.StartWorkflowResult();
                                    res1.DocId = uidThis;
                                    res1.WFID = Guid.Empty;
                                    res1.Error = Dralalio.ApproveService.StartWorkflowResult.WorkflowError.CONTAINS_NOT_COMPATIBLE_FILES;

                                    lResult.Add(res1);
                                }
                                else
                                {
                                    lstUIDSToStart.Add(uidThis);
                                }
                            }
                        }
                        else
                        {
                            lstUIDSToStart = new List<string>(sUID_THIS);
                        }

                        // If every document was rejected, nothing is downloaded and the service is
                        // not called; the result holds only the rejections.
                        if (lstUIDSToStart.Count > 0)
                        {
                            if (!bShowProgress)
                                GetDocFromArchivAndAddToFolder(lstUIDSToStart.ToArray(), usrContext, tmpFolder, sTmpAuslagerungsDir, ref sARO, ref sA_NAME, con);
                            else
                            {
                                // The download runs in a delegate shared with the busy indicator
                                // and uses the same open connection; sARO and sA_NAME are locals,
                                // so the lambda can pass them by ref.
                                common_cs.BusyIndicator.ShowDlgFuzzyWait(new System.Action(() =>
                                {
                                    GetDocFromArchivAndAddToFolder(lstUIDSToStart.ToArray(), usrContext, tmpFolder, sTmpAuslagerungsDir, ref sARO, ref sA_NAME, con);
                                }), "Workflow Vorbereitungen...");
                            }

                            // Only the accepted IDs are passed, in their original order.
                            var wfRes = sys_stack.DMSWorkflowServiceProcessOnDocuments
                                (lstUIDSToStart.ToArray(), dlgStart.SelectedWorkflow.WF_ID,
                                dlgStart.Anmerkung,
                                dlgStart.SelectedGroup);

                            if (wfRes != null)
                                lResult.AddRange(wfRes);
                        }

                    }
                    catch (Exception ex)
                    {
                        // The exception is only logged, so the caller receives whatever results
                        // were collected before the failure.
                        LogPool.Get(UAManagement.Logging.ProductName.ControlService).WriteLogEntry(UAManagement.Logging.LogEntryType.Error, "StartWorkflowFromArc" + "\n" +
                               "---------------" + "\n" +
                               ex.ToString());
                    }
                    finally
                    {
                        // This runs inside the using block, so the connection is still open. The
                        // folder, the stack record and the temp directory are each removed only if
                        // they were created.
                        if (tmpFolder != null)
                            tmpFolder.Delete(con);

                        if (stackInfo != null)
                            UAManagement.Capture.Stapel.Delete(stackInfo, con);
                        if (!string.IsNullOrWhiteSpace(sTmpAuslagerungsDir) && System.IO.Directory.Exists(sTmpAuslagerungsDir))
                            System.IO.Directory.Delete(sTmpAuslagerungsDir, true);
                    }
                }
            }

            return lResult.ToArray();
        }

        /// <summary>
        /// Reads the file names of ART=0 entries for the given HEFT_ID and returns each extension
        /// without its dot, upper-cased. "scan.tif" gives "TIF"; a name with no extension gives "",
        /// which the caller treats as not TIFF.
        /// </summary>
        private List<string> GetExtensionsFromArc(string uid_this, Odbc.OdbcConnection con)
        {
            List<string> lstResult = new List<string>();
            Odbc.OdbcCommand cmdUID = new Odbc.OdbcCommand("", con);
            cmdUID.CommandText = "select DATEINAME from SYS_DOKUMENTE where SYS_DOKUMENTE.HEFT_ID=? and ART=0";
            cmdUID.Parameters.AddWithValue("", uid_this);
            using (Odbc.OdbcDataReader reader = cmdUID.ExecuteReader())
            {
                while (reader.Read())
                {
                    var fileName = reader["DATEINAME"].ToString();
                    lstResult.Add(System.IO.Path.GetExtension(fileName).Replace(".", "").ToUpper());
                }
            }
            return lstResult;
        }


        /// <summary>
        /// For each UID, reads ARO and A_NAME, downloads the document into its own subdirectory and
        /// adds it to the folder under that name. If a UID has no SYS_SUCHTAB row, the values from
        /// the previous UID stay, because the ref variables are not reset. After the loop the
        /// caller's variables hold the last values read.
        /// </summary>
        private void GetDocFromArchivAndAddToFolder(string[] sUID_THIS, Dralalio.Context.CUserContext usrContext, Dralalio.UACommonUD.CFolder tmpFolder, string sTmpAuslagerungsDir, ref string sARO, ref string sA_NAME, Odbc.OdbcConnection con)
        {
            foreach (var uid_this in sUID_THIS)
            {
                Odbc.OdbcCommand cmdAddDocs = new Odbc.OdbcCommand("", con);
                cmdAddDocs.CommandText = "select ARO, A_NAME from SYS_SUCHTAB where UID_THIS=?";
                cmdAddDocs.Parameters.AddWithValue("", uid_this);
                using (Odbc.OdbcDataReader reader = cmdAddDocs.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        sARO = reader["ARO"].ToString();
                        sA_NAME = reader["A_NAME"].ToString();
                    }
                }
                // A separate subdirectory per UID keeps downloads of different documents apart
                // inside the shared temp directory.
                string sTmpDir = System.IO.Path.Combine(sTmpAuslagerungsDir, Guid.NewGuid().ToString("N"));
                if (!System.IO.Directory.Exists(sTmpDir))
                    System.IO.Directory.CreateDirectory(sTmpDir);

                var archive = new Dralalio.Common.Archive(usrContext);
                var doc = archive.GetAsUDDocument(uid_this, sTmpDir);
                // The document's A_NAME from the search table is passed on with the document when
                // it is converted for the folder.
                var ccapDoc = tmpFolder.GetAsCCapUDDocumentWithUID(doc, sA_NAME);
                tmpFolder.AddDocument(ccapDoc, ccapDoc.Pos);

            }
        }

        /// <summary>
        /// Opens its own connection and builds "Kanzlei: &lt;name&gt;\nName: &lt;A_NAME&gt;" when
        /// Kanzlei &gt; 0, "Mandant: &lt;name&gt;\nName: &lt;A_NAME&gt;" otherwise. If nMandNr
        /// stays -1, it returns just "\nName: &lt;A_NAME&gt;". A missing search-table row leaves
        /// the name empty.
        /// </summary>
        public string GetInfoStringFromUID_THIS(string sUID_THIS)
        {
            string sResult = String.Empty;

            using (Odbc.OdbcConnection con = new Odbc.OdbcConnection(this._sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                string sA_NAME = string.Empty;
                string sARO = string.Empty;

                Odbc.OdbcCommand cmdAddDocs = new Odbc.OdbcCommand("", con);
                cmdAddDocs.CommandText = "select ARO, A_NAME from SYS_SUCHTAB where UID_THIS=?";
                cmdAddDocs.Parameters.AddWithValue("", sUID_THIS);
                using (Odbc.OdbcDataReader reader = cmdAddDocs.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        sARO = reader["ARO"].ToString();
                        sA_NAME = reader["A_NAME"].ToString();
                    }
                }

                int nMandNr = -1;
                int nKanzlei = 0;
                int nBetrieb = 0;
                common_cs.CHelpers.GetMandantKanzleiBetriebNrValuesFromUID_THIS(sUID_THIS, out nMandNr, out nKanzlei, out nBetrieb, this._sysContext.Data.Fibu, con);
                // The Mandant is looked up before the -1 check, but its description is only read
                // when a Mandant number was found.
                var mandInfo = UAManagement.Fibu.Mandant.GetById(nMandNr, nKanzlei, (int)this._sysContext.Data.Fibu, con);

                if (nMandNr != -1)
                {
                    if (nKanzlei > 0)
                    {
                        sResult += "Kanzlei: " + mandInfo.VolleBezeichnung;
                    }
                    else
                    {
                        sResult += "Mandant: " + mandInfo.VolleBezeichnung;
                    }
                }
                sResult += "\nName: " + sA_NAME;
            }

            return sResult;
        }

    }
}
