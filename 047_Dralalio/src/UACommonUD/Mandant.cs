/*
 * Deletes everything that belongs to one client (Mandant) or one firm (Kanzlei) across many
 * database tables and two servers, and also holds a small dictionary-backed record used to set up
 * a new client. KillMandant and KillKanzlei go through a private KillMandant that may run the work
 * under a busy dialog; DeleteMandant does the work in a fixed order on one ODBC connection, then
 * deactivates matching UAK profiles over a second connection. Each helper returns a BoolResult,
 * and ProcessResult turns any failure into the shared StringResult while appending a line to a
 * per-run temporary error file whose path travels in that result's Error. Most archive helpers
 * find their rows through the UID_THIS values of SYS_SUCHTAB rows whose ARO matches a prefix
 * pattern, so SYS_SUCHTAB is cleared only after them. The steps that remove the client's own rows
 * run only if no earlier step failed.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Text;
using common_cs;
using UAManagement;
using UAManagement.Archiv;
using UAManagement.FENSAREX;
using UAManagement.Capture;
using UAManagement.Fibu;
using UAManagement.Helpers;
using UAManagement.Jobs;
using UAManagement.Server;
using UAManagement.WorkflowManagment;
using UAManagement.Wawi;
using Dralalio.UACommon;
using Dralalio.UACommon.Wiedervorlage;
using Dralalio.Context;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Instances carry field values for one client in a string-keyed dictionary; the static members
    /// carry out the full deletion of a client or firm and share no instance state.
    /// </summary>
    public class Mandant
    {
        /// <summary>
        /// Passed as the session id to CUserContext.Build and CSystemStackManager when stacks of
        /// other users are cleared; its value has no meaning within this class.
        /// </summary>
        private const string InstallationSessionId = "5973916284575656";

        /// <summary>
        /// Returns the same dictionary instance the setters write to, so values set through the
        /// properties below are visible here and callers can change them.
        /// </summary>
        public Dictionary<string, object> Data { get { return _dicData; } }

        /// <summary>
        /// These properties are write-only: each stores its value under a key spelled exactly like
        /// the property name, and values are read back only through Data.
        /// </summary>
        public int KANZLEI { set { _dicData["KANZLEI"] = value; } }
        public int FIBU { set { _dicData["FIBU"] = value; } }
        public string BESCHR { set { _dicData["BESCHR"] = value; } }
        public string STEUERNR { set { _dicData["STEUERNR"] = value; } }
        public string USTID { set { _dicData["USTID"] = value; } }
        public string BANKKONTO { set { _dicData["BANKKONTO"] = value; } }
        public string BANKKONTO2 { set { _dicData["BANKKONTO2"] = value; } }
        public string BLZ { set { _dicData["BLZ"] = value; } }
        public string BLZ2 { set { _dicData["BLZ2"] = value; } }
        public string IBAN { set { _dicData["IBAN"] = value; } }
        public string IBAN2 { set { _dicData["IBAN2"] = value; } }
        public string FIRMENBEZ { set { _dicData["FIRMENBEZ"] = value; } }
        public string STRASSE { set { _dicData["STRASSE"] = value; } }
        public string PLZ { set { _dicData["PLZ"] = value; } }
        public string ORT { set { _dicData["ORT"] = value; } }
        public string LAND { set { _dicData["LAND"] = value; } }
        public string TEL1 { set { _dicData["TEL1"] = value; } }
        public string TEL2 { set { _dicData["TEL2"] = value; } }
        public string FAX { set { _dicData["FAX"] = value; } }
        public string EMAIL { set { _dicData["EMAIL"] = value; } }
        public string POSTFACH { set { _dicData["POSTFACH"] = value; } }
        public int MANDANTENNR { set { _dicData["MANDANTENNR"] = value; } }


        /// <summary>
        /// Set to a new dictionary by the constructor, so it is never null on a constructed
        /// instance.
        /// </summary>
        private Dictionary<string, object> _dicData = null;

        /// <summary>
        /// Seeds four keys. For example, new Mandant(42, 0, f) leaves Data holding MANDANTENNR =
        /// 42, KANZLEI = 0, FIBU = (int)f and SKTOLEN = 4; SKTOLEN has no setter and can only be
        /// changed through Data.
        /// </summary>
        public Mandant(int nMANDANTENNR, int nKANZLEI, FIBUState nFIBU)
        {
            _dicData = new Dictionary<string, object>();

            _dicData["MANDANTENNR"] = nMANDANTENNR;
            _dicData["KANZLEI"] = nKANZLEI;
            // The enum is stored as its integer value, so readers of Data find an int under FIBU,
            // the same type the FIBU setter stores.
            _dicData["FIBU"] = (int)nFIBU;
            _dicData["SKTOLEN"] = 4;
        }

        /// <summary>
        /// Passes 0 as the firm number, which selects the client branch everywhere below:
        /// "MANDANTEN:" ARO patterns and "Mandant" in all log lines.
        /// </summary>
        public static StringResult KillMandant(int nMandNr, FIBU fibu, bool bShowProgress, bool bWithArchiv = true)
        {
            return KillMandant(nMandNr, 0, fibu, bShowProgress, bWithArchiv);
        }

        /// <summary>
        /// Deletes a firm by calling the shared path with the firm number as both numbers.
        /// </summary>
        public static StringResult KillKanzlei(int nKanzlei, FIBU fibu, bool bShowProgress, bool bWithArchiv = true)
        {
            // The firm number also fills the client-number slot. For KillKanzlei(7, ...) the SQL
            // filters use MANDANTENNR = 7 and KANZLEI = 7, and the ARO pattern becomes
            // "KANZLEI:00000007:%".
            int nMandNr = nKanzlei;
            return KillMandant(nMandNr, nKanzlei, fibu, bShowProgress, bWithArchiv);
        }


        /// <summary>
        /// Starts with an empty result; an empty Result means the deletion finished without a
        /// reported failure.
        /// </summary>
        private static StringResult KillMandant(int nMandNr, int nKanzlei, FIBU fibu, bool bShowProgress, bool bWithArchiv = true)
        {
            StringResult retVal = new StringResult(string.Empty);

            if (bShowProgress)
            {
                // Only the dialog caption depends on the firm number; the work done is identical
                // in both cases.
                string sCaption = "Lösche Mandant";
                if (nKanzlei > 0)
                    sCaption = "Lösche Kanzlei";
                // The lambda writes into the captured local retVal through DeleteMandant's out
                // parameter, so the value returned below is whatever DeleteMandant last assigned
                // once the action has run.
                BusyIndicator.ShowDlgFuzzyWait(new System.Action(() => DeleteMandant(nMandNr, nKanzlei, fibu, out retVal, bWithArchiv)), sCaption);
            }
            else DeleteMandant(nMandNr, nKanzlei, fibu, out retVal, bWithArchiv);

            return retVal;
        }

        /// <summary>
        /// The caller uses the out parameter; every return statement returns that same retVal, so
        /// the return value and the out value always agree.
        /// </summary>
        private static StringResult DeleteMandant(int nMandNr, int nKanzlei, FIBU fibu, out StringResult retVal, bool bWithArchiv)
        {
            bool bError = false;
            // Supplies the two connection strings used below: ConnStrUD for almost every step,
            // ConnStrUADMS only for UAK profile deactivation.
            CSystemContext sysContext = new CSystemContext(false);

            retVal = new StringResult(string.Empty);
            string sTemp = System.IO.Path.GetTempPath();

            // One uniquely named file per run, such as "<temp>\<32 hex digits>.txt". LogToFile
            // creates it on the first message, so a run without any logged message leaves no file
            // behind.
            string sFile = System.IO.Path.Combine(sTemp, string.Format("{0}.txt", System.Guid.NewGuid().ToString("N")));

            // Reused for the result of each step before ProcessResult reads it.
            BoolResult boolRes = null;

            using (OdbcConnection con = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                WorkflowManager wfm = new WorkflowManager(sysContext);
                JobManager jmgr = new JobManager(sysContext.Data.DBContext);


                // bUseX records whether a server of that kind is registered, bXCheck turns false
                // only when it is registered but does not answer, and bXExists records whether
                // there is anything to delete.
                bool bUseJob = false;
                bool bUseWorkflow = false;
                bool bJobExists = false;
                bool bWorkflowExists = false;

                bool bJobCheck = true;
                bool bWorkflowCheck = true;

                // A registered approve server means workflows are in use; with none registered,
                // the workflow checks and deletions below are skipped.
                ServerInfo[] wfSrvs = Server.GetAllByType(WCFServerType.WCFApproveServer, con);
                if (wfSrvs.Length == 0)
                    bUseWorkflow = false;
                else
                    bUseWorkflow = true;

                ServerInfo[] jobSrvs = Server.GetAllByType(WCFServerType.WCFJobServer, con);
                if (jobSrvs.Length == 0)
                    bUseJob = false;
                else
                    bUseJob = true;

                if (bUseJob)
                {
                    // A registered but unreachable job server makes bJobCheck false, which aborts
                    // the whole run below before anything is deleted.
                    if (!jmgr.IsAlive)
                    {
                        bJobCheck = false;
                    }
                    else
                    {
                        bJobCheck = true;
                        // Only Result is read; an error carried in bres is not looked at, and a
                        // false Result simply skips job deletion.
                        BoolResult bres = jmgr.HasJobs(nMandNr, nKanzlei);
                        bJobExists = bres.Result;
                    }
                }

                if (bUseWorkflow)
                {
                    if (!wfm.CheckWorkflowService())
                    {
                        bWorkflowCheck = false;
                    }
                    else
                    {
                        bWorkflowCheck = true;
                        BoolResult bres = wfm.HasWorkflows(nMandNr, nKanzlei);
                        bWorkflowExists = bres.Result;
                    }
                }

                // Aborts before any deletion so that jobs are not left behind for a client whose
                // other data is gone. Numbers are padded to eight digits, e.g. 42 becomes
                // "00000042".
                if (bUseJob && !bJobCheck)
                {
                    retVal = BuildDefaultStringResult(sFile);
                    string sMsg = string.Empty;
                    if (nKanzlei > 0)
                        sMsg = string.Format("Der JobServer ist nicht im Zugriff, die Anzahl der Jobs für die Kanzlei {0} kann nicht ermittelt werden.", nKanzlei.ToString("00000000"));
                    else
                        sMsg = string.Format("Der JobServer ist nicht im Zugriff, die Anzahl der Jobs für den Mandanten {0} kann nicht ermittelt werden.", nMandNr.ToString("00000000"));
                    LogToFile(sFile, sMsg);

                    return retVal;
                }

                // Same abort rule as for the job server, applied to the workflow server.
                if (bUseWorkflow && !bWorkflowCheck)
                {
                    retVal = BuildDefaultStringResult(sFile);
                    string sMsg = string.Empty;
                    if (nKanzlei > 0)
                        sMsg = string.Format("Der WorkflowServer ist nicht im Zugriff, die Anzahl der Workflows für die Kanzlei {0} kann nicht ermittelt werden.", nKanzlei.ToString("00000000"));
                    else
                        sMsg = string.Format("Der WorkflowServer ist nicht im Zugriff, die Anzahl der Workflows für den Mandanten {0} kann nicht ermittelt werden.", nMandNr.ToString("00000000"));
                    LogToFile(sFile, sMsg);

                    return retVal;
                }

                // A false result from the job deletion ends the run right away. An exception,
                // however, is only written to the error file; retVal stays as it was and the run
                // continues.
                try
                {
                    if (bUseJob & bJobExists)
                    {
                        BoolResult delRes = jmgr.DeleteJobsByMandant(nMandNr, nKanzlei);
                        if (!delRes.Result)
                        {
                            retVal = BuildDefaultStringResult(sFile);
                            string sMsg = string.Empty;
                            if (nKanzlei > 0)
                                sMsg = string.Format("Kanzlei: {0} - Fehler beim Löschen der Jobinstancen.\nDetails: {1}", nKanzlei.ToString("00000000"), delRes.Error.ErrorMsg);
                            else
                                sMsg = string.Format("Mandant: {0} - Fehler beim Löschen der Jobinstancen.\nDetails: {1}", nMandNr.ToString("00000000"), delRes.Error.ErrorMsg);
                            LogToFile(sFile, sMsg);

                            return retVal;
                        }
                    }
                }
                catch (Exception e)
                {
                    string sMsg = string.Empty;
                    if (nKanzlei > 0)
                        sMsg = string.Format("Fehler beim Löschen der Jobs fürdie Kanzlei {0}.\nDetails: {1}", nKanzlei.ToString("00000000"), e.ToString());
                    else
                        sMsg = string.Format("Fehler beim Löschen der Jobs für den Mandant {0}.\nDetails: {1}", nMandNr.ToString("00000000"), e.ToString());
                    LogToFile(sFile, sMsg);
                }

                // A failed workflow deletion does not stop the run; ProcessResult marks retVal,
                // and the bError update after the next step picks that up.
                try
                {
                    if (bUseWorkflow & bWorkflowExists)
                    {
                        BoolResult wfRes = wfm.DeleteByMandant(nMandNr, nKanzlei);
                        retVal = ProcessResult(nMandNr, nKanzlei, retVal, wfRes, sFile);
                    }
                }
                catch (Exception e)
                {
                    string sMsg = string.Empty;
                    if (nKanzlei > 0)
                        sMsg = string.Format("Fehler beim Löschen der Workflows für die Kanzlei {0}.\nDetails: {1}", nMandNr.ToString("00000000"), e.ToString());
                    else
                        sMsg = string.Format("Fehler beim Löschen der Workflows für den Mandant {0}.\nDetails: {1}", nMandNr.ToString("00000000"), e.ToString());
                    LogToFile(sFile, sMsg);
                }

                // Every step below follows one pattern: run the helper, let ProcessResult mark
                // retVal on failure, then latch bError. ProcessResult never clears a failure, so
                // once retVal.Result is non-empty bError becomes true and stays true.
                boolRes = LoadAndClearMandantStacks(nMandNr, nKanzlei, sysContext, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                // Runs after the stacks are cleared, since LoadAndClearMandantStacks reads user
                // records and their MBF value.
                boolRes = CUserLastMandants.DeleteById(nMandNr, nKanzlei, fibu, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                boolRes = SysMandKasse.Delete(nMandNr, nKanzlei, fibu, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                // This call reports through a CManageError, where null means success, so it is
                // handled inline; its message goes to the file without the client or firm prefix
                // that ProcessResult adds.
                CManageError merr = MandPref.DeleteAll(nMandNr, nKanzlei, con);
                if (merr != null)
                {
                    retVal = BuildDefaultStringResult(sFile);
                    LogToFile(sFile, merr.ErrorMsg);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);
                }

                // Only the first number is passed here; for a firm it equals the firm number
                // anyway, because KillKanzlei passes it in both slots.
                boolRes = ArchivFileLinks.DeleteByMandant(nMandNr, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                boolRes = WorkflowExternUser.DeleteByMandant(nMandNr, nKanzlei, fibu, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                boolRes = MandBankKonten.DeleteByMandant(nMandNr, nKanzlei, fibu, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                boolRes = UADirWatcher.DeleteByMandant(nMandNr, nKanzlei, fibu, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                boolRes = CMandantContextData.DeletePersistedData(nMandNr, nKanzlei, fibu, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                boolRes = CWiedervorlage.DeleteByMandant(nMandNr, nKanzlei, fibu, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);


                boolRes = CWiedervorlage.DeleteByMandantFromArc(nMandNr, nKanzlei, fibu, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);


                boolRes = ZUGPFeRDIndex.DeleteByMandant(nMandNr, nKanzlei, fibu, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                boolRes = ZV.DeleteByMandant(nMandNr, nKanzlei, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                boolRes = ZV.DeleteByMandantFromArc(nMandNr, nKanzlei, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                // This helper takes the FIBU as a plain integer, hence the cast.
                boolRes = UKNR.DeleteByMandant(nMandNr, nKanzlei, (int)fibu, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);



                boolRes = UAManagement.Wawi.Wareneingang.DeleteByMandantFromArc(nMandNr, nKanzlei, fibu, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                // Archive data is only removed when bWithArchiv is set; this and every later
                // bWithArchiv block leave archive tables untouched otherwise.
                if (bWithArchiv)
                {
                    boolRes = JobArchiv.DeleteByMandantFromArc(nMandNr, nKanzlei, fibu, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);
                }

                // Unlike its neighbours, this call takes the FIBU from the system context instead
                // of the fibu argument, and passes 0 as its third number.
                boolRes = Mask.DeleteByMandant(nMandNr, nKanzlei, 0, sysContext.Data.Fibu, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);


                boolRes = CSV2OrderProfilesMandant.DeleteByMandant(nMandNr, nKanzlei, fibu, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                boolRes = SysExtWe.DeleteByMandant(nMandNr, nKanzlei, fibu, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                boolRes = CVorgang.DeleteByMandant(nMandNr, nKanzlei, sysContext, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                // workflow
                if (wfm.CheckWorkflowService())
                {
                    // Runs whenever the workflow service answers at this point, independent of
                    // bUseWorkflow and bWorkflowExists from above.
                    boolRes = wfm.DeleteTrackingRecords(nMandNr, nKanzlei);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);
                    
                    if (bWithArchiv)
                    {
                        boolRes = wfm.DeleteWorkflowHistoryByMandantFromArc(nMandNr, nKanzlei);
                        retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                        if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);
                    }
                }

                // LIKE pattern for all ARO-based helpers; % matches any remainder. For client 42
                // it is "MANDANTEN:00000042:%", for firm 7 it is "KANZLEI:00000007:%".
                string sARO = string.Empty;
                if (nKanzlei > 0)
                    sARO = string.Format("KANZLEI:{0}:%", nKanzlei.ToString("00000000"));
                else
                    sARO = string.Format("MANDANTEN:{0}:%", nMandNr.ToString("00000000"));


                // Removes SYS_DMS_PRUEF rows whose ARO matches the pattern.
                boolRes = DeleteRPDataByARO(sARO, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                // Filters on client and firm number only, without FIBU.
                boolRes = ClearSYS_CSV_PROFILES(nMandNr, nKanzlei, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                // The helpers from here to ClearSYS_SUCHTAB find their rows through
                // SYS_SUCHTAB.UID_THIS, so they must run while those SYS_SUCHTAB rows still exist;
                // ClearSYS_SUCHTAB therefore comes last.
                if (bWithArchiv)
                {
                    boolRes = ClearSys_ARC_DOC_Deleted(sARO, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                    boolRes = ClearSys_ARC_DOCK_LOCKS(sARO, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);
                }

                // Runs with or without archive deletion; without it, SYS_SUCHTAB rows are kept, so
                // the subquery still finds them.
                boolRes = ClearSYS_OUTSOURCED_DOCS(sARO, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                boolRes = ClearSYS_PUBLISHED_DOCS(sARO, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                if (bWithArchiv)
                {
                    boolRes = ClearSYS_PUBLISHED_DOCS_ARC(sARO, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                    // Must precede the positions delete: its subquery joins
                    // SYS_XRECH_POSITIONS_ARC to find position IDs, which would find nothing once
                    // those rows are gone.
                    boolRes = ClearSYS_XRECH_ANNO_ARC(sARO, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                    boolRes = ClearSYS_XRECH_POSITIONS_ARC(sARO, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                    boolRes = ClearKoSITValidationIndex_ARC(sARO, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                    boolRes = ClearSYS_XRECH_POSITIONHEADER_ARC(sARO, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                    boolRes = ClearChainedDocs_ARC(sARO, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                    boolRes = ClearSYS_BU_MAIN_ARC(sARO, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                    boolRes = ClearSYS_BU_SPLIT_ARC(sARO, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                    boolRes = ClearSYS_BU_WK_ARC(sARO, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                    boolRes = ClearSYS_DOKUMENTE(sARO, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                    // Last SYS_SUCHTAB-dependent step: once these rows are removed, none of the
                    // subqueries above would match anything.
                    boolRes = ClearSYS_SUCHTAB(sARO, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);
                }



                // Gate before the steps that remove the client's own rows. After any failure the
                // method returns here, leaving shelves, rights, accounts, the MANDANTEN row and
                // the UAK profiles in place.
                if (bError)
                {
                    // Replaces retVal with the fixed message and the error file path; the details
                    // are only in the file.
                    retVal = BuildDefaultStringResult(sFile);
                    return retVal;
                }
                else
                {
                    if (bWithArchiv)
                    {
                        // Shelves, folders, fields and group rights are archive structures, so
                        // they also depend on bWithArchiv.
                        boolRes = ClearRegale(nMandNr, nKanzlei, con);
                        retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                        if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                        boolRes = ClearOrdner(sARO, con);
                        retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                        if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                        boolRes = ClearFelder(sARO, con);
                        retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                        if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                        boolRes = ClearGruppenrechte(sARO, con);
                        retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                        if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);
                    }

                    // Rights are removed before the accounts and the MANDANTEN row itself, which
                    // is deleted last among the client tables.
                    boolRes = ClearMandantGroupRights(nMandNr, nKanzlei, fibu, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                    boolRes = ClearKostenstellen460Table(nMandNr, nKanzlei, fibu, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                    boolRes = ClearKontoTableWithSchlagworter(nMandNr, nKanzlei, fibu, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                    boolRes = ClearLieferantenTable(nMandNr, nKanzlei, fibu, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                    // Removes the client or firm row; all client-bound tables above have already
                    // been cleared by now.
                    boolRes = ClearMandantTable(nMandNr, nKanzlei, fibu, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                    // Users whose MBF equals the number get MBF 0; the firm number plays no part
                    // in this update.
                    boolRes = ClearMBFForMandant(nMandNr, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                    // BETRIEBNR 0 is passed, so only rows with that value are removed.
                    boolRes = Clear_MAND_WF_Table(nMandNr, nKanzlei, fibu, 0, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);

                    boolRes = Clear_SYS_GMI_MANDANT_COMPANIES_Table(nMandNr, nKanzlei, fibu, 0, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);


                    // Runs only if SYS_WIADOK_DATA exists. An exception from the check or the
                    // delete is dropped, and a failure reported through boolRes reaches bError
                    // only via retVal at the next bError update.
                    try
                    {
                        BoolResult tableRes = CDbFunctions.CheckTableExists("SYS_WIADOK_DATA", sysContext.Data.DBContext.DbType, con);
                        if (tableRes.Result)
                        {
                            boolRes = ClearWIADOK_DATAForMandant(nMandNr, nKanzlei, fibu, con);
                            retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                        }
                    }
                    catch (Exception)
                    {
                    }


                    boolRes = DeletePoppyData(nMandNr, nKanzlei, fibu, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);


                    boolRes = ClearSYS_KI_TAGS(nMandNr, nKanzlei, fibu, con);
                    retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                    if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);
                }
            }

            // Reached only if the first block did not return early. UAK profiles live in the
            // database behind ConnStrUADMS, so a second connection is opened.
            using (OdbcConnection con = new OdbcConnection(sysContext.Data.DBContext.ConnStrUADMS))
            {
                con.Open();
                boolRes = DeactivateUAKProfiles(nMandNr, nKanzlei, fibu, con);
                retVal = ProcessResult(nMandNr, nKanzlei, retVal, boolRes, sFile);
                if (!bError) bError = !string.IsNullOrWhiteSpace(retVal.Result);
            }

            // bError may have been set by the UAK step; in that case the fixed message and file
            // path replace retVal, otherwise retVal is returned as it stands.
            if (bError)
            {
                retVal = BuildDefaultStringResult(sFile);
                return retVal;
            }
            else

                return retVal;
        }

        /// <summary>
        /// Deletes archived e-invoice positions whose UID is among the SYS_SUCHTAB UID_THIS values
        /// matching sARO.
        /// </summary>
        private static BoolResult ClearSYS_XRECH_POSITIONS_ARC( string sARO, OdbcConnection con )
        {
            BoolResult boolRes = new BoolResult(true);

            CDbFunctions.OpenDatabaseConnectionIfClosed(con);

            try
            {
                OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_XRECH_POSITIONS_ARC where UID in (\r\n                 SELECT UID_THIS FROM SYS_SUCHTAB where ARO like ? )", con);
                // ODBC placeholders are positional: parameter names are ignored, and AddWithValue
                // calls must follow the order of the ? marks.
                cmd.Parameters.AddWithValue("", sARO);
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                boolRes.Result = false;
                return new BoolResult(false, "Fehler beim Löschen der Mandantenbezogenen KoSIT-Daten aus der Archiv Tabelle (SYS_KOSIT_VALIDATION_INDEX_ARC).\nDetails: " + e.ToString());
            }

            return new BoolResult(true);
        }

        /// <summary>
        /// Deletes archived position headers whose ID is among the matching SYS_SUCHTAB UID_THIS
        /// values.
        /// </summary>
        private static BoolResult ClearSYS_XRECH_POSITIONHEADER_ARC(string sARO, OdbcConnection con)
        {
            BoolResult boolRes = new BoolResult(true);

            CDbFunctions.OpenDatabaseConnectionIfClosed(con);

            try
            {
                OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_XRECH_POSITIONHEADER_ARC where ID in (\r\n                 SELECT UID_THIS FROM SYS_SUCHTAB where ARO like ? )", con);
                cmd.Parameters.AddWithValue("", sARO);
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                boolRes.Result = false;
                return new BoolResult(false, "Fehler beim Löschen der Mandantenbezogenen KoSIT-Daten aus der Archiv Tabelle (SYS_KOSIT_VALIDATION_INDEX_ARC).\nDetails: " + e.ToString());
            }

            return new BoolResult(true);
        }

        /// <summary>
        /// Deletes archived validation index rows whose HEFT_ID is among the matching SYS_SUCHTAB
        /// UID_THIS values.
        /// </summary>
        private static BoolResult ClearKoSITValidationIndex_ARC(string sARO, OdbcConnection con)
        {
            BoolResult boolRes = new BoolResult(true);

            CDbFunctions.OpenDatabaseConnectionIfClosed(con);

            try
            {
                OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_KOSIT_VALIDATION_INDEX_ARC where HEFT_ID in (\r\n                 SELECT UID_THIS FROM SYS_SUCHTAB where ARO like ? )", con);
                cmd.Parameters.AddWithValue("", sARO);
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                boolRes.Result = false;
                return new BoolResult(false, "Fehler beim Löschen der Mandantenbezogenen KoSIT-Daten aus der Archiv Tabelle (SYS_KOSIT_VALIDATION_INDEX_ARC).\nDetails: " + e.ToString());
            }

            return new BoolResult(true);
        }

        /// <summary>
        /// Finds annotation rows through the position rows of matching documents.
        /// </summary>
        private static BoolResult ClearSYS_XRECH_ANNO_ARC( string sARO, OdbcConnection con )
        {
            BoolResult boolRes = new BoolResult( true );

            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                // With the LEFT JOIN, documents without positions yield a NULL ID, and IN never
                // matches NULL, so those documents add no rows to the delete.
                OdbcCommand cmd = new OdbcCommand(@"delete from SYS_XRECH_ANNO_ARC where SYS_XRECH_ANNO_ARC.X_RECH_POSITION_ID in 
(
select SYS_XRECH_POSITIONS_ARC.ID from SYS_SUCHTAB 
left join SYS_XRECH_POSITIONS_ARC on SYS_SUCHTAB.UID_THIS = SYS_XRECH_POSITIONS_ARC.UID
where SYS_SUCHTAB.ARO like ?
)", con );
                cmd.Parameters.AddWithValue( "", sARO );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
				boolRes.Result = false;
				return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen E-Rechnungs-Anmerkungen aus der Archiv Tabelle (SYS_ERECH_ANNO_ARC).\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// Deletes archived document chain links whose PREDECESSOR is a matching document; links
        /// where a matching document appears only on the other side are not selected by this
        /// statement.
        /// </summary>
        private static BoolResult ClearChainedDocs_ARC( string sARO, OdbcConnection con )
        {
            BoolResult boolRes = new BoolResult( true );

            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( @"DELETE FROM SYS_CHAIN_DOCUMENTS_ARC where PREDECESSOR in (
                 SELECT UID_THIS FROM SYS_SUCHTAB where ARO like ?
)", con );
                cmd.Parameters.AddWithValue( "", sARO );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
				boolRes.Result = false;
				return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen verlinkten Dokumente aus der Archiv Tabelle (SYS_CHAIN_DOCUMENTS_ARC).\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// Reads every UAK profile, decodes each stored payload with CryptIni.ReadKeyData and
        /// deactivates those belonging to this client or firm. Per-profile failures are collected
        /// and returned together, joined by newlines; an exception stops the loop with one error,
        /// and profiles already deactivated stay deactivated.
        /// </summary>
        private static BoolResult DeactivateUAKProfiles(int nMandNr, int nKanzlei, FIBU fibu, OdbcConnection con)
        {
			List<string> errors = new List<string>();
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            try
            {
                UAKDataInfo[] uakDataInfos = UAKProfiles.GetAll(con);

                foreach (UAKDataInfo dataInfo in uakDataInfos)
                {
                    CryptIni.KEY_DATA_SS500 uakContent = null;
                    
                    using (MemoryStream mms1 = new MemoryStream(dataInfo.Data))
                    {
                        uakContent = CryptIni.ReadKeyData(mms1);
                    }
                    // Both numbers must match exactly. For KillMandant(42) only profiles with
                    // client 42 and firm 0 match; for KillKanzlei(7) only those with 7 and 7.
                    if (uakContent.nMandNr == nMandNr && uakContent.nKanzleiNr == nKanzlei)
                    {
                        BoolResult r1 = UAKProfiles.DeactivateByMandantDeletion(uakContent.sUAK_ID, nMandNr, nKanzlei, con);
						if (!r1.Result)
						{
							// When no error object is returned, the message names the profile by
							// its stored ID.
							if(r1.Error != null)
								errors.Add(r1.Error.ErrorMsg);
							else
								errors.Add("Fehler bim Deaktivieren des UAK-Profils mit der ID: "+dataInfo.ID);
						}
                    }
                }
            }
            catch (Exception e)
            {
                return new BoolResult(false, "Fehler beim Deaktivieren der Mandantenbezogenen UAKProfile.\nDetails: " + e.ToString());
            }
			if (errors.Count > 0)
			{
				return new BoolResult(false, "Fehler beim Deaktivieren der Mandantenbezogenen UAKProfile.\nDetails: " + string.Join("\n", errors));
			}

            return new BoolResult(true);
        }

        /// <summary>
        /// Removes KI tags for the client or firm and FIBU; the using block disposes the command
        /// after execution.
        /// </summary>
        private static BoolResult ClearSYS_KI_TAGS( int nMandNr, int nKanzlei, FIBU fibu, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                using( OdbcCommand cmd = new OdbcCommand( "delete from SYS_KI_TAGS where  MANDNR=? and KANZLEI=? and FIBU=?", con ) )
                {
                    cmd.Parameters.AddWithValue( "", nMandNr );
                    cmd.Parameters.AddWithValue( "", nKanzlei );
                    cmd.Parameters.AddWithValue( "", (int)fibu );

                    cmd.ExecuteNonQuery();
                }
            }
            catch( Exception e )
            {
                return new BoolResult( false, "Fehler beim Bereinigen der Mandantenbezogenen SYS_KI_TAGS Tabelle.\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// Called only when SYS_WIADOK_DATA exists; removes the settings rows for client, firm and
        /// FIBU.
        /// </summary>
        private static BoolResult ClearWIADOK_DATAForMandant( int nMandNr, int nKanzlei, FIBU fibu, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( "", con );

                cmd.CommandText = "delete from SYS_WIADOK_DATA where  MANDANTENNR=? AND KANZLEI=?  and FIBU=?";

                cmd.Parameters.AddWithValue( "", nMandNr );
                cmd.Parameters.AddWithValue( "", nKanzlei );
                cmd.Parameters.AddWithValue( "", (int)fibu );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                if( nKanzlei > 0 )
                    return new BoolResult( false, "Fehler beim Löschen der Kanzleibezogenen WIADOK Einstellungen.\nDetails: " + e.ToString() );
                return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen WIADOK Einstellungen.\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// nBetriebNr is matched exactly; the only caller passes 0.
        /// </summary>
        private static BoolResult Clear_MAND_WF_Table( int nMandNr, int nKanzlei, FIBU fibu, int nBetriebNr, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( "", con );

                cmd.CommandText = "delete from MAND_WF where \r\n\tMANDANTENNR=? and KANZLEI=?  and FIBU=? and BETRIEBNR = ? ";

                cmd.Parameters.AddWithValue( "", nMandNr );
                cmd.Parameters.AddWithValue( "", nKanzlei );
                cmd.Parameters.AddWithValue( "", (int)fibu );
                cmd.Parameters.AddWithValue( "", nBetriebNr );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                if( nKanzlei > 0 )
                    return new BoolResult( false, "Fehler beim Löschen der Kanzleibezogenen WorkFlow-Rechten.\nDetails: " + e.ToString() );
                return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen WorkFlow-Rechten.\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// Clears the client-number link on user records; because it takes just one number, the
        /// same update serves clients and firms.
        /// </summary>
        private static BoolResult ClearMBFForMandant( int nMandNr, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( "", con );

                cmd.CommandText = "update BENUTZER set MBF=0 where MBF=?";

                cmd.Parameters.AddWithValue( "", nMandNr );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                return new BoolResult( false, "Fehler beim Aktualisieren der Benutzer Tabelle des Benutzer ist Mandant Flags.\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// Placeholders are ordered MandNr, Kanzlei, BetriebNr, Fibu, which differs from the
        /// argument order, so the parameters are added in that SQL order.
        /// </summary>
        private static BoolResult Clear_SYS_GMI_MANDANT_COMPANIES_Table( int nMandNr, int nKanzlei, FIBU fibu, int nBetriebNr, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( "", con );

                cmd.CommandText = "delete from SYS_GMI_MANDANT_COMPANIES where MandNr=? and Kanzlei=?  and BetriebNr=? and Fibu=?";

                cmd.Parameters.AddWithValue( "", nMandNr );
                cmd.Parameters.AddWithValue( "", nKanzlei );
                cmd.Parameters.AddWithValue( "", nBetriebNr );
                cmd.Parameters.AddWithValue( "", (int)fibu );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                if( nKanzlei > 0 )
                    return new BoolResult( false, "Fehler beim Löschen der Kanzleibezogenen GetMyInvoice Daten.\nDetails: " + e.ToString() );
                return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen GetMyInvoice Daten.\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// Keywords are found through the cost-centre rows, so they are deleted first; the second
        /// statement then removes the cost centres. The two run one after another, so if the second
        /// fails the keywords are already gone.
        /// </summary>
        private static BoolResult ClearKostenstellen460Table( int nMandNr, int nKanzlei, FIBU fibu, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( "", con );

                // Rows with a NULL ID are excluded from the subquery.
                cmd.CommandText = "delete from SYS_SCHLAGWOERTER where ID_GRUPPE in (\r\n\tselect ID FROM SYS_KOSTENSTELLEN_460 where MANDNR=? AND KANZLEI=?  and FIBU=? and ID IS NOT NULL\r\n)";
                cmd.Parameters.AddWithValue( "", nMandNr );
                cmd.Parameters.AddWithValue( "", nKanzlei );
                cmd.Parameters.AddWithValue( "", (int)fibu );
                cmd.ExecuteNonQuery();

                cmd = new OdbcCommand( "DELETE FROM SYS_KOSTENSTELLEN_460 where MANDNR=? AND KANZLEI=? and FIBU=?", con );
                cmd.Parameters.AddWithValue( "", nMandNr );
                cmd.Parameters.AddWithValue( "", nKanzlei );
                cmd.Parameters.AddWithValue( "", (int)fibu );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                if( nKanzlei > 0 )
                    return new BoolResult( false, "Fehler beim Löschen der Kanzleibezogenen Kostenstellen.\nDetails: " + e.ToString() );
                return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen Kostenstellen.\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// Removes the supplier rows and, before that, their account and booking suggestions, but
        /// only suggestions no other client still references.
        /// </summary>
        private static BoolResult ClearLieferantenTable( int nMandNr, int nKanzlei, FIBU fibu, OdbcConnection con )
        {
            List<string> lVorschlgUIDs = new List<string>();

            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( @"select * from LIEFERANTEN 
where (MANDNR=? and KANZLEI=? and FIBU=? and VORSCHLAG_UID IS NOT NULL)", con );
                cmd.Parameters.AddWithValue( "", nMandNr );
                cmd.Parameters.AddWithValue( "", nKanzlei );
                cmd.Parameters.AddWithValue( "", (int)fibu );

                using( OdbcDataReader reader = cmd.ExecuteReader() )
                {
                    while( reader.Read() )
                    {
                        // One entry per supplier row, so a UID used by several rows of this client
                        // appears more than once.
                        lVorschlgUIDs.Add( reader["VORSCHLAG_UID"].ToString() );
                    }
                }

                List<string> lDelVorschlgUIDs = new List<string>();
                if( lVorschlgUIDs.Count > 0 )
                {
                    foreach( string sUID in lVorschlgUIDs )
                    {
                        // A UID counts as shared if any row with another MANDNR and the same FIBU
                        // uses it, whatever its KANZLEI. Example: UID A used by clients 42 and 43
                        // is kept; UID B used only by 42 is deleted.
                        cmd = new OdbcCommand( @"select * from LIEFERANTEN 
where (MANDNR <> ? and FIBU=? and VORSCHLAG_UID=?)", con );
                        cmd.Parameters.AddWithValue( "", nMandNr );
                        cmd.Parameters.AddWithValue( "", (int)fibu );
                        cmd.Parameters.AddWithValue( "", sUID );

                        using( OdbcDataReader reader = cmd.ExecuteReader() )
                        {
                            // No matching row means no other client uses this UID, so its
                            // suggestions can go.
                            if( !reader.Read() )
                            {
                                lDelVorschlgUIDs.Add( sUID );
                            }
                        }
                    }

                    if( lDelVorschlgUIDs.Count > 0 )
                    {
                        foreach( string sUID in lDelVorschlgUIDs )
                        {
                            // The same UID is removed from both suggestion tables.
                            cmd = new OdbcCommand( @"delete from SYS_KONTEN_VORSCHLAG where UID=?", con );
                            cmd.Parameters.AddWithValue( "", sUID );
                            cmd.ExecuteNonQuery();

                            cmd = new OdbcCommand( @"delete from SYS_BU_VORSCHLAG where UID=?", con );
                            cmd.Parameters.AddWithValue( "", sUID );
                            cmd.ExecuteNonQuery();
                        }
                    }
                }

                // Supplier rows go last, after their suggestion UIDs have been read above.
                cmd = new OdbcCommand( @"delete from LIEFERANTEN where (MANDNR=? and KANZLEI=? and FIBU=?)", con );
                cmd.Parameters.AddWithValue( "", nMandNr );
                cmd.Parameters.AddWithValue( "", nKanzlei );
                cmd.Parameters.AddWithValue( "", (int)fibu );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                if( nKanzlei > 0 )
                    return new BoolResult( false, "Fehler beim Löschen der Kanzleibezogenen Personenkonten/Kontenvorschläge.\nDetails: " + e.ToString() );
                return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen Personenkonten/Kontenvorschläge.\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// Keywords are tied to accounts through ID_GRUPPE = V_ID, so they are deleted while the
        /// KONTEN rows still exist, then the accounts themselves.
        /// </summary>
        private static BoolResult ClearKontoTableWithSchlagworter( int nMandNr, int nKanzlei, FIBU fibu, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( "", con );

                cmd.CommandText = "delete from SYS_SCHLAGWOERTER where ID_GRUPPE in (\r\n\tselect V_ID from KONTEN where MANDNR=? AND KANZLEI=?  and FIBU=? and V_ID IS NOT NULL\r\n)";
                cmd.Parameters.AddWithValue( "", nMandNr );
                cmd.Parameters.AddWithValue( "", nKanzlei );
                cmd.Parameters.AddWithValue( "", (int)fibu );
                cmd.ExecuteNonQuery();

                cmd = new OdbcCommand( "DELETE FROM KONTEN where MANDNR=? AND KANZLEI=? and  FIBU=?", con );
                cmd.Parameters.AddWithValue( "", nMandNr );
                cmd.Parameters.AddWithValue( "", nKanzlei );
                cmd.Parameters.AddWithValue( "", (int)fibu );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                if( nKanzlei > 0 )
                    return new BoolResult( false, "Fehler beim Löschen der Kanzleibezogenen Konten/Schlagwörter.\nDetails: " + e.ToString() );
                return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen Konten/Schlagwörter.\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// Removes the MANDANTEN row keyed by client, firm and FIBU.
        /// </summary>
        private static BoolResult ClearMandantTable( int nMandNr, int nKanzlei, FIBU fibu, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( "DELETE FROM MANDANTEN where MANDANTENNR=? AND KANZLEI=? and FIBU=?", con );
                cmd.Parameters.AddWithValue( "", nMandNr );
                cmd.Parameters.AddWithValue( "", nKanzlei );
                cmd.Parameters.AddWithValue( "", (int)fibu );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                if( nKanzlei > 0 )
                    return new BoolResult( false, "Fehler beim Löschen der Kanzlei (MANDANTEN).\nDetails: " + e.ToString() );
                return new BoolResult( false, "Fehler beim Löschen des Mandanten (MANDANTEN).\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// This table names the client column MANDANT, not MANDANTENNR.
        /// </summary>
        private static BoolResult ClearMandantGroupRights( int nMandNr, int nKanzlei, FIBU fibu, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( "DELETE FROM MANDANTENRECHTE where MANDANT=? AND KANZLEI=? and FIBU=?", con );
                cmd.Parameters.AddWithValue( "", nMandNr );
                cmd.Parameters.AddWithValue( "", nKanzlei );
                cmd.Parameters.AddWithValue( "", (int)fibu );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                if( nKanzlei > 0 )
                    return new BoolResult( false, "Fehler beim Löschen der Kanzleibezogenen Rechte.\nDetails: " + e.ToString() );
                return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen Rechte.\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// Matches client and firm number only; profiles of every FIBU are removed.
        /// </summary>
        private static BoolResult ClearSYS_CSV_PROFILES( int nMandNr, int nKanzlei, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( "DELETE FROM SYS_CSV_PROFILES where MAND_NR=? AND KANZLEI_NR=?", con );
                cmd.Parameters.AddWithValue( "", nMandNr );
                cmd.Parameters.AddWithValue( "", nKanzlei );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                if( nKanzlei > 0 )
                    return new BoolResult( false, "Fehler beim Löschen der Kanzleibezogenen CSV-Profile.\nDetails: " + e.ToString() );
                return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen CSV-Profile.\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// On success retVal is returned unchanged, so an earlier failure survives later successes.
        /// On failure it is replaced and one line is appended, e.g. "Mandant 00000042:
        /// &lt;message&gt;". It reads res.Error.ErrorMsg, so a failed result must carry an error
        /// object.
        /// </summary>
        private static StringResult ProcessResult( int nMandNr, int nKanzlei, StringResult retVal, BoolResult res, string sPath2ErrorFile )
        {
            if( !res.Result )
            {
                retVal = BuildDefaultStringResult( sPath2ErrorFile );

                if( nKanzlei > 0 )
                    LogToFile( sPath2ErrorFile, string.Format( "Kanzlei {0}: {1}", nKanzlei.ToString( "00000000" ), res.Error.ErrorMsg ) );
                else
                    LogToFile( sPath2ErrorFile, string.Format( "Mandant {0}: {1}", nMandNr.ToString( "00000000" ), res.Error.ErrorMsg ) );
            }

            return retVal;
        }

        /// <summary>
        /// Every failure yields the same fixed text in Result; the error object only carries the
        /// log file path, where the individual messages are.
        /// </summary>
        private static StringResult BuildDefaultStringResult( string sPath2ErrorFile )
        {
            StringResult retVal = new StringResult( string.Empty );
            retVal.Result = "Es ist ein Problem beim Löschen aufgetreten.";
            retVal.Error = new CManageError( sPath2ErrorFile );

            return retVal;
        }

        /// <summary>
        /// FileMode.Append creates the file when missing and writes at its end otherwise. Each call
        /// opens and closes the file, so lines from all steps collect in one file in call order.
        /// </summary>
        private static void LogToFile( string sLogFile, string sMessage )
        {
            using( FileStream fs = new FileStream( sLogFile, FileMode.Append ) )
            {
                using( StreamWriter sw = new StreamWriter( fs, Encoding.Default ) )
                {
                    sw.WriteLine( sMessage );
                }
            }
        }

        /// <summary>
        /// Deletes archived goods-receipt rows whose RECH_HEFT_ID is among the matching SYS_SUCHTAB
        /// UID_THIS values.
        /// </summary>
        private static BoolResult ClearSYS_BU_WK_ARC( string sARO, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( @"DELETE FROM SYS_BU_WK_ARC where RECH_HEFT_ID in (
                 SELECT UID_THIS FROM SYS_SUCHTAB where ARO like ?
)", con );
                cmd.Parameters.AddWithValue( "", sARO );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                return new BoolResult( false, "Fehler beim Löschen der Wareneingänge aus der Archiv Tabelle (SYS_BU_WK_ARC).\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// Deletes archived split booking rows by HEFT_ID through the same SYS_SUCHTAB subquery.
        /// </summary>
        private static BoolResult ClearSYS_BU_SPLIT_ARC( string sARO, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( @"DELETE FROM SYS_BU_SPLIT_ARC where HEFT_ID in (
                 SELECT UID_THIS FROM SYS_SUCHTAB where ARO like ?
)", con );
                cmd.Parameters.AddWithValue( "", sARO );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen Aufteilungsbuchungsdaten aus der Archiv Tabelle (SYS_BU_SPLIT_ARC).\nDetails: " + e.ToString() );
            }
            return new BoolResult( true );
        }

        /// <summary>
        /// Deletes archived main booking rows by HEFT_ID through the same SYS_SUCHTAB subquery.
        /// </summary>
        private static BoolResult ClearSYS_BU_MAIN_ARC( string sARO, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( @"DELETE FROM SYS_BU_MAIN_ARC where HEFT_ID in (
                 SELECT UID_THIS FROM SYS_SUCHTAB where ARO like ?
)", con );
                cmd.Parameters.AddWithValue( "", sARO );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen Hauptrechnungsdaten aus der Archiv Tabelle (SYS_BU_MAIN_ARC).\nDetails: " + e.ToString() );
            }
            return new BoolResult( true );
        }

        /// <summary>
        /// Matches the ARO column of GRUPPENRECHTE directly against the pattern, without going
        /// through SYS_SUCHTAB.
        /// </summary>
        private static BoolResult ClearGruppenrechte( string sARO, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( "DELETE FROM GRUPPENRECHTE where ARO like ?", con );
                cmd.Parameters.AddWithValue( "", sARO );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen Gruppenrechte.\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// Matches FELDER rows by their own ARO column against the pattern.
        /// </summary>
        private static BoolResult ClearFelder( string sARO, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( "DELETE FROM FELDER where ARO like ?", con );
                cmd.Parameters.AddWithValue( "", sARO );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen Felder.\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// Matches ORDNER rows by their own ARO column against the pattern.
        /// </summary>
        private static BoolResult ClearOrdner( string sARO, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( "DELETE FROM ORDNER where ARO like ?", con );
                cmd.Parameters.AddWithValue( "", sARO );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen Ordner.\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// Builds its own key without the ":%" suffix and compares with equality, so only the exact
        /// value, e.g. "MANDANTEN:00000042", is removed.
        /// </summary>
        private static BoolResult ClearRegale( int nMandNr, int nKanzlei, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                string sARO = string.Empty;
                if( nKanzlei > 0 )
                    sARO = string.Format( "KANZLEI:{0}", nKanzlei.ToString( "00000000" ) );
                else
                    sARO = string.Format( "MANDANTEN:{0}", nMandNr.ToString( "00000000" ) );


                OdbcCommand cmd = new OdbcCommand( "DELETE FROM REGALE where AR = ?", con );
                cmd.Parameters.AddWithValue( "", sARO );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen Regale.\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// Removes the index rows that the other archive helpers look up, so it runs after all of
        /// them.
        /// </summary>
        private static BoolResult ClearSYS_SUCHTAB( string sARO, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( "DELETE FROM SYS_SUCHTAB where ARO like ?", con );
                cmd.Parameters.AddWithValue( "", sARO );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen Heftungen aus der Archiv Tabelle (SYS_SUCHTAB).\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// Deletes document entries whose HEFT_ID is a matching SYS_SUCHTAB UID_THIS.
        /// </summary>
        private static BoolResult ClearSYS_DOKUMENTE( string sARO, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( @"DELETE FROM SYS_DOKUMENTE where HEFT_ID in (
                 SELECT UID_THIS FROM SYS_SUCHTAB where ARO like ?
)", con );
                cmd.Parameters.AddWithValue( "", sARO );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen Dokumentverzeigerungen aus der Archiv Tabelle (SYS_DOKUMENTE).\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// Deletes archived published-document links whose DOC_UID is a matching SYS_SUCHTAB
        /// UID_THIS.
        /// </summary>
        private static BoolResult ClearSYS_PUBLISHED_DOCS_ARC( string sARO, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( @"DELETE FROM SYS_PUBLISHED_DOCS_ARC where DOC_UID in (
                 SELECT UID_THIS FROM SYS_SUCHTAB where ARO like ?
)", con );
                cmd.Parameters.AddWithValue( "", sARO );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen DeepLinks aus der Archiv Tabelle (SYS_PUBLISHED_DOCS_ARC).\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// Same selection as the archive variant, applied to the live SYS_PUBLISHED_DOCS table; it
        /// runs with or without bWithArchiv.
        /// </summary>
        private static BoolResult ClearSYS_PUBLISHED_DOCS( string sARO, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( @"DELETE FROM SYS_PUBLISHED_DOCS where DOC_UID in (
                 SELECT UID_THIS FROM SYS_SUCHTAB where ARO like ?
)", con );
                cmd.Parameters.AddWithValue( "", sARO );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen DeepLinks (SYS_PUBLISHED_DOCS).\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        private static BoolResult ClearSYS_DMS_PRUEF( string sARO, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( "DELETE FROM SYS_DMS_PRUEF where ARO like ?", con );
                cmd.Parameters.AddWithValue( "", sARO );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                return new BoolResult( false, e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// Deletes outsourced-document rows whose LOCK_DOC_UID is a matching SYS_SUCHTAB UID_THIS.
        /// </summary>
        private static BoolResult ClearSYS_OUTSOURCED_DOCS( string sARO, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( @"DELETE FROM SYS_OUTSOURCED_DOCS where LOCK_DOC_UID in (
                 SELECT UID_THIS FROM SYS_SUCHTAB where ARO like ?
)", con );
                cmd.Parameters.AddWithValue( "", sARO );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen ausgelagerten Dokumente (SYS_OUTSOURCED_DOCS).\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// Deletes document locks whose DOC_UID is a matching SYS_SUCHTAB UID_THIS.
        /// </summary>
        private static BoolResult ClearSys_ARC_DOCK_LOCKS( string sARO, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( @"DELETE FROM SYS_ARC_DOC_LOCKS where DOC_UID in (
                 SELECT UID_THIS FROM SYS_SUCHTAB where ARO like ?)
                 ", con );
                cmd.Parameters.AddWithValue( "", sARO );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen gesperrten Dokumente (SYS_ARC_DOC_LOCKS).\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// Deletes rows of documents marked as deleted whose UID_THIS appears in the matching
        /// SYS_SUCHTAB rows.
        /// </summary>
        private static BoolResult ClearSys_ARC_DOC_Deleted( string sARO, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( @"DELETE FROM SYS_ARC_DOC_DELETED where UID_THIS in (
                 SELECT UID_THIS FROM SYS_SUCHTAB where ARO like ?)
                 ", con );
                cmd.Parameters.AddWithValue( "", sARO );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen als gelöscht markierten Dokumente.\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        private static string[] GetUID_THISFromARO( string sARO, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            List<string> lUID = new List<string>();

            OdbcCommand cmd = new OdbcCommand( "", con );
            cmd.CommandText = "SELECT UID_THIS , ARO FROM SYS_SUCHTAB where ARO like ?";
            cmd.Parameters.AddWithValue( "", sARO );

            using( OdbcDataReader reader = cmd.ExecuteReader() )
            {
                while( reader.Read() )
                {
                    lUID.Add( reader["UID_THIS"].ToString() );
                }
            }

            return lUID.ToArray();
        }

        /// <summary>
        /// Deletes the capture stacks of this client or firm in two ways. Stacks of users who can
        /// be logged in are loaded and deleted through a stack manager acting as that user; stacks
        /// of users linked to another client through MBF are emptied through the system stack and
        /// then removed as rows. Any exception ends the method with one error; stacks already
        /// deleted stay deleted.
        /// </summary>
        private static BoolResult LoadAndClearMandantStacks( int nMandNr, int nKanzlei, CSystemContext sysContext, OdbcConnection con )
        {
            BoolResult boolRes = new BoolResult( true );

            List<string> lUserIDs = new List<string>();
            List<StapelInfo> users2Handle = new List<StapelInfo>();

            try
            {
                StapelInfos infos = Stapel.GetByMandant( nMandNr, nKanzlei, con );
                foreach( StapelInfo info in infos.Result )
                {
                    // The key "USER_ID;MODUL" lets only the first stack of each user and module
                    // pair through; the stack manager below then loads all of that user's stacks
                    // for that module.
                    if( lUserIDs.Contains( info.USER_ID + ";" + info.MODUL ) )
                        continue;

                    if( !lUserIDs.Contains( info.USER_ID + ";" + info.MODUL ) )
                        lUserIDs.Add( info.USER_ID + ";" + info.MODUL );

                    UserInfo user = User.GetById( info.USER_ID, con );
                    // Users that cannot be loaded or come back with an error are skipped without a
                    // message.
                    if( user != null && user.Error == null )
                    {
                        LicenseModel lc = LicenseModel.UARCCapturing;

                        // A user whose MBF points to a different client is not logged in; that
                        // stack is set aside for the system-stack path below.
                        if( user.MBF > 0 && user.MBF != nMandNr )
                        {
                            users2Handle.Add( info );
                            continue;
                        }

                        CUserContext userCtx = new CUserContext();
                        // The user's stored password and InstallationSessionId go into Build. If
                        // Build does not return SUCCESSFUL, this user's stacks are left and no error
                        // is reported.
                        CUserContext.Result userRes = userCtx.Build( sysContext, InstallationSessionId, info.USER_ID, user.PASSWORT, lc );

                        if( userRes == CUserContext.Result.SUCCESSFUL )
                        {
                            CMandantContext mndCtx = new CMandantContext();
                            // Builds the client context for the number being deleted, passing 0 as
                            // its last argument.
                            mndCtx.BuildDataContext( sysContext, userCtx, nMandNr, nKanzlei, 0 );

                            CStackManager stackMgr = new CStackManager( sysContext, userCtx, mndCtx, (UniarchModul)info.MODUL );
                            stackMgr.LoadStacksInitial( con );
                            foreach( CStack stack in stackMgr.ItemCollection )
                            {
                                // Loads the folder and document structure if needed, so the loops
                                // below see every document.
                                if( !stack.IsStructLoaded )
                                    stack.Reload();

                                foreach( CFolder folder in stack.ItemCollection )
                                {
                                    foreach( CCapUDDocument dc in folder.ItemCollection )
                                    {
                                        // Each document is made writable, unlocked and un-fixed
                                        // before the stack is deleted.
                                        dc.ReadOnly = false;
                                        dc.GesperrtStatus = EditingState.NONE;
                                        dc.SetDocFix( false );
                                    }
                                }

                                stack.Delete( con );
                            }
                        }
                    }
                }

                if( users2Handle.Count > 0 )
                {
                    // Folder ID mapped to module; Add throws on a duplicate ID, which would end
                    // the method through the catch.
                    Dictionary<string, int> folders = new Dictionary<string, int>();
                    foreach( StapelInfo i in users2Handle )
                    {
                        OdbcCommand cmd = new OdbcCommand( "", con );
                        cmd.CommandText = "select ID from SYS_MAPPEN where STAPEL_ID=?";
                        cmd.Parameters.AddWithValue( "", i.ID );

                        using( OdbcDataReader reader = cmd.ExecuteReader() )
                        {
                            while( reader.Read() )
                            {
                                folders.Add( reader["ID"].ToString(), i.MODUL );
                            }
                        }
                    }

                    // A system stack for the Catalog module is registered and made active, so
                    // folders can be loaded and deleted through it without logging in as their
                    // owners.
                    CSystemStackManager sss_Mgr = new CSystemStackManager( sysContext, InstallationSessionId, UniarchModul.Catalog );
                    CStack sss = sss_Mgr.GetSystemStack( false );

                    sss_Mgr.Add( sss, true );
                    sss.IsStructLoaded = true;
                    sss_Mgr.ActiveStackUid = sss.Guid;

                    foreach( KeyValuePair<string, int> kvp in folders )
                    {
                        OdbcCommand cmd = new OdbcCommand( "", con );
                        // Moves the folder onto the system stack in SYS_MAPPEN first, so
                        // ReloadFolderFromDB on that stack can find it.
                        cmd.CommandText = "update SYS_MAPPEN set STAPEL_ID=? where ID=?";

                        cmd.Parameters.AddWithValue( "", sss.Guid );
                        cmd.Parameters.AddWithValue( "", kvp.Key );

                        cmd.ExecuteNonQuery();
                        CFolder folder = sss.ReloadFolderFromDB( kvp.Key );
                        // If the folder cannot be reloaded it is not deleted, though its
                        // SYS_MAPPEN row already points to the system stack.
                        if( folder != null )
                        {
                            foreach( CCapUDDocument dc in folder.ItemCollection )
                            {
                                dc.ReadOnly = false;
                                dc.GesperrtStatus = EditingState.NONE;
                                dc.SetDocFix( false );
                            }
                            folder.Delete( con );
                        }
                    }

                    // After their folders are handled, the set-aside stack rows themselves are
                    // removed.
                    foreach( StapelInfo i in users2Handle )
                    {
                        Stapel.Delete( i, con );
                    }
                }
            }
            catch( Exception e )
            {
                // The message names the firm or client variant depending on nKanzlei.
                boolRes.Result = false;
                if( nKanzlei > 0 )
                    boolRes.Error = new CManageError( "Fehler beim Bereinigen der Kanzleistapel.\nDetails: " + e.ToString() );
                else
                    boolRes.Error = new CManageError( "Fehler beim Bereinigen der Mandantenstapel.\nDetails: " + e.ToString() );
            }

            return boolRes;
        }

        /// <summary>
        /// Removes process data rows of SYS_DMS_PRUEF whose ARO matches the pattern.
        /// </summary>
        private static BoolResult DeleteRPDataByARO( string sARO, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                OdbcCommand cmd = new OdbcCommand( "DELETE FROM SYS_DMS_PRUEF where ARO like ?", con );
                cmd.Parameters.AddWithValue( "", sARO );
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                return new BoolResult( false, "Fehler beim Löschen der Mandantenbezogenen Vorgangsdaten (SYS_DMS_PRUEF).\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }

        /// <summary>
        /// Job definitions are kept but detached: client number set to NULL and client name
        /// emptied; mail mappings and message log rows are deleted. The three statements run in
        /// order, so a failure leaves the earlier ones applied and skips the rest.
        /// </summary>
        private static BoolResult DeletePoppyData( int nMandNr, int nKanzlei, FIBU fibu, OdbcConnection con )
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed( con );

            try
            {
                using( OdbcCommand cmd = new OdbcCommand( "UPDATE SYS_JOB_DEF SET JOB_MAND_NR = NULL, JOB_MAND_NAME = '' where JOB_MAND_NR = ? and JOB_KANZLEI = ? and JOB_FIBU = ?", con ) )
                {
                    cmd.Parameters.AddWithValue( "", nMandNr );
                    cmd.Parameters.AddWithValue( "", nKanzlei );
                    cmd.Parameters.AddWithValue( "", (int)fibu );
                    cmd.ExecuteNonQuery();
                }

                using( OdbcCommand cmd = new OdbcCommand( "DELETE FROM SYS_POP3_MAIL_MAPPING where JOB_MAND_NR = ? and JOB_KANZLEI = ? and JOB_FIBU = ?", con ) )
                {
                    cmd.Parameters.AddWithValue( "", nMandNr );
                    cmd.Parameters.AddWithValue( "", nKanzlei );
                    cmd.Parameters.AddWithValue( "", (int)fibu );
                    cmd.ExecuteNonQuery();
                }

                // The message log names its columns MAND_NR, KANZLEI and FIBU instead of the JOB_
                // prefixed names used above.
                using( OdbcCommand cmd = new OdbcCommand( "DELETE FROM SYS_POP3_MESSAGE_LOG where MAND_NR = ? and KANZLEI = ? and FIBU = ?", con ) )
                {
                    cmd.Parameters.AddWithValue( "", nMandNr );
                    cmd.Parameters.AddWithValue( "", nKanzlei );
                    cmd.Parameters.AddWithValue( "", (int)fibu );
                    cmd.ExecuteNonQuery();
                }
            }
            catch( Exception e )
            {
                return new BoolResult( false, "Fehler beim Bereinigen der Mandantenbezogenen Poppy-Tabellen (SYS_JOB_DEF, SYS_POP3_MAIL_MAPPING, SYS_POP3_MESSAGE_LOG).\nDetails: " + e.ToString() );
            }

            return new BoolResult( true );
        }
    }
}
