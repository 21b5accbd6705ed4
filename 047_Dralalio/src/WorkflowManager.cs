/*
 * Wraps calls to a remote approval workflow service and reads workflow job details from an ODBC
 * database. Each service method gets a proxy through GetApproveService, checks it with IsAlive,
 * makes a single call, closes it with Disconnect, and returns errors inside the result object
 * instead of throwing them. GetJobInfo1 reads a view-manager field list with
 * GetViewManagerFieldsFromString, then collects label/value pairs for a job from accounting or
 * document-index data. CanAddInfo filters those pairs so that fields marked as hidden are left
 * out. The shared _sysContext supplies the connection string, database type, accounting system and
 * culture used throughout.
 */
using Infragistics.Win.UltraWinGrid;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.ServiceModel;
using System.Windows.Forms;
using Dralalio.ApproveService;
using Dralalio.Context;
using Dralalio.UACommon;
using Dralalio.UACommon.ExtendedDocIndex;
using Dralalio.UACommonUD;
using UAManagement;
using UAManagement.Archiv;
using UAManagement.Fibu;
using UAManagement.Server;
using common_cs;

namespace Dralalio
{
    public partial class WorkflowManager
    {
        /// <summary>
        /// Holds the proxy most recently created by GetApproveService(out string). The service
        /// methods here use their own local proxy instead.
        /// </summary>
        private IApproveService _ApproveService;

        /// <summary>
        /// Source of the database connection string (ConnStrUD), the database type, the accounting
        /// system (Fibu) and the culture used to format dates.
        /// </summary>
        private CSystemContext _sysContext;
        /// <summary>
        /// Gets the configurable redirect e-mail settings from the workflow service. If anything
        /// fails, including the IsAlive probe, the result is a fresh WorkflowConfigurableEMail
        /// whose Error is set.
        /// </summary>
        public WorkflowConfigurableEMail GetConfigurableRedirectEMailData()
        {
            IApproveService service = null;
            WorkflowConfigurableEMail retVal = new WorkflowConfigurableEMail();

            try
            {
                string sError;
                service = GetApproveService(out sError);

                // IsAlive is called only as a probe. Any failure is rethrown with a German
                // "service not available" message that keeps the original as the inner exception,
                // so the outer catch records both.
                try
                {
                    service.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }


                retVal = service.GetConfigurableRedirectEMailData();

                // Disconnect is reached only when the service call returns normally.
                Disconnect(service);
            }
            catch (Exception ex)
            {
                // ToString keeps the exception type, the message, the stack and the inner
                // exception text, so the IsAlive wrapper and its cause both end up in Error.
                retVal.Error = new CManageError(ex.ToString());
            }
            finally
            {
            }
            return retVal;
        }


        /// <summary>
        /// Setzt die konfigurierbaren E-Mail-Daten zurück
        /// </summary>
        /// <returns>Ergebnis des Workflow-Service</returns>
        public BoolResult ResetConfigurableEMailData(bool bIsAnfrage)
        {
            IApproveService service = null;
            BoolResult retVal;

            // Result starts as true, but a successful call replaces the whole object with the
            // service's own BoolResult.
            retVal = new BoolResult();
            retVal.Result = true;
            try
            {
                string sError;
                service = GetApproveService(out sError);

                try
                {
                    service.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }


                retVal = service.ResetConfigurableEMailData(bIsAnfrage);

                Disconnect(service);
            }
            catch (Exception ex)
            {
                // On failure, Result is false and Error holds the exception text.
                retVal.Result = false;
                retVal.Error = new CManageError(ex.ToString());
            }
            finally
            {
            }
            return retVal;
        }
        /// <summary>
        /// Saves subject and message text for either the inquiry or the redirect e-mail, chosen by
        /// bIsAnfrage. It uses the same proxy, probe, call and disconnect pattern, and on any
        /// exception it returns Result false with Error set.
        /// </summary>
        public BoolResult SaveConfigurableEMailData(string sSubject, string sMessage, bool bIsAnfrage)
        {
            IApproveService service = null;
            BoolResult retVal;

            retVal = new BoolResult();
            retVal.Result = true;
            try
            {
                string sError;
                service = GetApproveService(out sError);

                try
                {
                    service.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }


                retVal = service.SaveConfigurableEMailData(sSubject, sMessage, bIsAnfrage);

                Disconnect(service);
            }
            catch (Exception ex)
            {
                retVal.Result = false;
                retVal.Error = new CManageError(ex.ToString());
            }
            finally
            {
            }
            return retVal;
        }

        /// <summary>
        /// Inquiry counterpart of GetConfigurableRedirectEMailData, with the same error handling.
        /// </summary>
        public WorkflowConfigurableEMail GetConfigurableInquiryEMailData()
        {
            IApproveService service = null;
            WorkflowConfigurableEMail retVal = new WorkflowConfigurableEMail();

            try
            {
                string sError;
                service = GetApproveService(out sError);

                try
                {
                    service.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }


                retVal = service.GetConfigurableInquiryEMailData();

                Disconnect(service);
            }
            catch (Exception ex)
            {
                retVal.Error = new CManageError(ex.ToString());
            }
            finally
            {
            }
            return retVal;
        }

        /// <summary>
        /// Escalation variant of GetBackTo. It forwards the instance ID, the user short code and
        /// the escalation description to GetBackToExt, with the third argument fixed to true.
        /// </summary>
        public BoolResult GetBackToByEscalation(string sWFInstanceID, string sKuerzel, string sEscalationDescription)
        {
            IApproveService service = null;
            BoolResult retVal;

            retVal = new BoolResult();
            retVal.Result = true;
            try
            {
                string sError;
                service = GetApproveService(out sError);

                try
                {
                    service.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }


                retVal = service.GetBackToExt(sWFInstanceID, sKuerzel, true, sEscalationDescription);
                Disconnect(service);
            }
            catch (Exception ex)
            {
                retVal.Result = false;
                retVal.Error = new CManageError(ex.ToString());
            }
            finally
            {
            }
            return retVal;

        }

        /// <summary>
        /// Calls the service's GetBackTo for a workflow instance and a short code. Failures come
        /// back as Result false with the exception text in Error.
        /// </summary>
        public BoolResult GetBackTo(string sWFInstanceID, string sKuerzel)
        {
            IApproveService service = null;
            BoolResult retVal;

            retVal = new BoolResult();
            retVal.Result = true;
            try
            {
                string sError;
                service = GetApproveService(out sError);

                try
                {
                    service.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }


                retVal = service.GetBackTo(sWFInstanceID, sKuerzel);
                Disconnect(service);
            }
            catch (Exception ex)
            {
                retVal.Result = false;
                retVal.Error = new CManageError(ex.ToString());
            }
            finally
            {
            }
            return retVal;

        }

        /// <summary>
        /// Ließt die String repräsentation des FieldInfo arrays ein 
        /// </summary>
        /// <param name="sValueString"></param>
        /// <param name="mainVieFields"></param>
        /// <param name="splitVieFields"></param>
        /// <param name="bShowSplit"></param>
        /// <returns></returns>
        public bool GetViewManagerFieldsFromString(string sValueString, out WFD_FieldInfo[] mainVieFields, out WFD_FieldInfo[] splitVieFields, out bool bShowSplit)
        {
            List<WFD_FieldInfo> mainVieFields_L = new List<WFD_FieldInfo>();
            List<WFD_FieldInfo> splitVieFields_L = new List<WFD_FieldInfo>();

            // Expected layout: "<main rows>§_§<split rows>§§§<flag>", with rows ending in "#" and
            // columns separated by ";". For example,
            // "KONTO;Konto;1;0;3;0;0;0;0#§_§DATUM;Datum;0;0;0;0;0;0;0§§§1" gives one main field
            // KONTO (HideValue true, EXT_ART 3), one split field DATUM, and bShowSplit true.
            string sDelimiter1 = "§_§";
            string sDelimiter2 = "§§§";
            string sDelimiterRows = "#";
            string sDelimiterColumns = ";";

            // The outputs start empty, so if the first section does not split into exactly two
            // parts, both arrays come back empty.
            mainVieFields = new WFD_FieldInfo[0];
            splitVieFields = new WFD_FieldInfo[0];
            bShowSplit = false;

            string[] arrMain = sValueString.Split(new string[] { sDelimiter2 }, StringSplitOptions.None);
            string[] arrMainViewItems = arrMain[0].Split(new string[] { sDelimiter1 }, StringSplitOptions.None);

            // Only an exact main/split pair is parsed. Any other count skips both field lists.
            if (arrMainViewItems.Length == 2)
            {
                string[] arrRows = arrMainViewItems[0].Split(new string[] { sDelimiterRows }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var row in arrRows)
                {
                    // RemoveEmptyEntries drops empty columns. A row with an empty label, for
                    // example, ends up with 8 columns and is skipped by the check below.
                    string[] arrColumns = row.Split(new string[] { sDelimiterColumns }, StringSplitOptions.RemoveEmptyEntries);

                    // Column order: name, label, hide, read-only, EXT_ART, then the dialog, add,
                    // edit and delete flags. Only "1" counts as true.
                    if (arrColumns.Length == 9)
                    {
                        WFD_FieldInfo fi = new WFD_FieldInfo();
                        fi.Name = arrColumns[0];
                        fi.Label = arrColumns[1];
                        fi.HideValue = arrColumns[2] == "1";
                        fi.ReadOnly = arrColumns[3] == "1";
                        int intvalue = 0;
                        // A non-numeric EXT_ART column leaves the value at 0.
                        int.TryParse(arrColumns[4], out intvalue);
                        fi.EXT_ART = intvalue;
                        fi.ShowDialog = arrColumns[5] == "1";
                        fi.ShowAdd = arrColumns[6] == "1";
                        fi.ShowEdit = arrColumns[7] == "1";
                        fi.ShowDel = arrColumns[8] == "1";

                        mainVieFields_L.Add(fi);
                    }
                }
                mainVieFields = mainVieFields_L.ToArray();

                // The split rows use exactly the same column layout and rules as the main rows.
                arrRows = arrMainViewItems[1].Split(new string[] { sDelimiterRows }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var row in arrRows)
                {
                    string[] arrColumns = row.Split(new string[] { sDelimiterColumns }, StringSplitOptions.RemoveEmptyEntries);
                    if (arrColumns.Length == 9)
                    {
                        WFD_FieldInfo fi = new WFD_FieldInfo();
                        fi.Name = arrColumns[0];
                        fi.Label = arrColumns[1];
                        fi.HideValue = arrColumns[2] == "1";
                        fi.ReadOnly = arrColumns[3] == "1";
                        int intvalue = 0;
                        int.TryParse(arrColumns[4], out intvalue);
                        fi.EXT_ART = intvalue;
                        fi.ShowDialog = arrColumns[5] == "1";
                        fi.ShowAdd = arrColumns[6] == "1";
                        fi.ShowEdit = arrColumns[7] == "1";
                        fi.ShowDel = arrColumns[8] == "1";

                        splitVieFields_L.Add(fi);
                    }
                }
                splitVieFields = splitVieFields_L.ToArray();
            }

            // The text after "§§§" must be exactly "1" to turn the split view on.
            bShowSplit = arrMain[1] == "1";

            // Returns true whenever parsing finishes. Rows that do not fit are dropped without any
            // error.
            return true;
        }



        /// <summary>
        /// Decides whether a field may appear in the job info. It returns true when no view fields
        /// are configured, when the field is not listed, or when it is listed but not hidden. It
        /// returns false only for a listed field with HideValue set.
        /// </summary>
        private bool CanAddInfo(WFD_FieldInfo[] mainViewFields, string sFieldName)
        {
            if (mainViewFields.Length == 0)
                return true;

            // Only the stored name is upper-cased, so callers must pass sFieldName in upper case,
            // as GetJobInfo1 does.
            var val = mainViewFields.Where(c => c.Name.ToUpper() == sFieldName).FirstOrDefault();
            if (val == null)
                return true;

            if (!val.HideValue)
                return true;

            return false;
        }

        /// <summary>
        /// Builds display label/value pairs for a workflow job. The SYS_DMS_JOBS source module
        /// decides where the data comes from: e_None reads accounting index data, and
        /// e_DocManagement reads document-folder index fields. It returns an empty dictionary if
        /// the connection cannot be opened. It returns null when the job has no folder or booklet,
        /// and it returns the pairs collected so far if an exception occurs.
        /// </summary>
        public Dictionary<string, string> GetJobInfo1(CJobInfo jobInfo, OdbcConnection con)
        {
            string sWFID = jobInfo.WF_INSTANCEID;
            string sKuerzel = jobInfo.Kuerzel;

            // For a comma-separated list such as "AB,CD", only the first code "AB" is used to look
            // up the step.
            if (jobInfo.Kuerzel.Contains(","))
            {
                string[] arr = jobInfo.Kuerzel.Split(',');
                sKuerzel = arr[0];
            }

            string sSYSID = "";
            WFD_FieldInfo[] mainViewFields = new WFD_FieldInfo[0];
            // An already open connection is reused, and a failed open ends the method with an
            // empty dictionary.
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
            }
            catch (Exception)
            {
                return new Dictionary<string, string>();
            }
            OdbcCommand com = new OdbcCommand("", con);
            // Finds the SYS_ID of the data field whose ART marks it as the view-manager
            // configuration. The step value is looked up with this ID.
            com.CommandText = "select SYS_ID from WFDATAFIELDS where ART=?";
            com.Parameters.AddWithValue("", (int)WFS_ART.e_ViewManager);

            using (OdbcDataReader sdr = com.ExecuteReader())
            {
                if (sdr.Read())
                {
                    sSYSID = sdr["SYS_ID"].ToString();
                }
            }

            string sViewValue = "";
            // Without such a data field, mainViewFields stays empty and CanAddInfo lets every
            // field through.
            if (!string.IsNullOrWhiteSpace(sSYSID))
            {
                com = new OdbcCommand("", con);
                com.CommandText = "select DF_VALUE from WFSTEPS where WF_ID=? and KUERZEL=? and DF_ID=?";
                com.Parameters.AddWithValue("", sWFID);
                com.Parameters.AddWithValue("", sKuerzel);
                com.Parameters.AddWithValue("", sSYSID);

                using (OdbcDataReader sdr = com.ExecuteReader())
                {
                    if (sdr.Read())
                    {
                        sViewValue = sdr["DF_VALUE"].ToString();
                    }
                }
                // Only the main view fields are used for filtering here. The split list and the
                // flag are discarded.
                if (!string.IsNullOrWhiteSpace(sViewValue))
                    GetViewManagerFieldsFromString(sViewValue, out mainViewFields, out _, out _);
            }


            UniarchModul sourceModul = UniarchModul.e_None;
            Dictionary<string, string> retVal = new Dictionary<string, string>();

            com = new OdbcCommand("", con);
            // The source module of the job chooses the branch below. If no row is found, it stays
            // e_None.
            com.CommandText = "select SOURCEMODUL from SYS_DMS_JOBS where ID=?";
            com.Parameters.AddWithValue("", sWFID);

            using (var sdr = com.ExecuteReader())
            {
                if (sdr.Read())
                {
                    // The column is unboxed as int before the enum cast, so it must arrive from
                    // the driver as a 32-bit integer.
                    sourceModul = (UniarchModul)(int)sdr["SOURCEMODUL"];
                }
            }

            try
            {
                // Accounting branch: it reads client, office and company numbers and the folder
                // ID, then resolves the booklet (SYS_DMS_HEFT) whose MAPPEN_ID matches the folder.
                if (sourceModul == UniarchModul.e_None)
                {
                    com = new OdbcCommand("", con);
                    com.CommandText = "select MANDNR, KANZLEI, BETRIEBNR, FOLDERID from SYS_DMS_JOBS where ID=?";
                    com.Parameters.AddWithValue("", sWFID);

                    var odr = com.ExecuteReader();

                    int nMandnr = 0, nKanzlei = 0, nBetriebsnr = 0;
                    string sFolderID = string.Empty, sHEFTID = string.Empty;

                    if (odr.Read())
                    {
                        nMandnr = (int)odr["MANDNR"];
                        nKanzlei = (int)odr["KANZLEI"];
                        nBetriebsnr = (int)odr["BETRIEBNR"];
                        sFolderID = odr["FOLDERID"].ToString();
                    }
                    if (odr != null && !odr.IsClosed) odr.Close();

                    // A job without a folder ID, or a folder without a booklet (below), returns
                    // null rather than an empty dictionary.
                    if (string.IsNullOrEmpty(sFolderID))
                        return null;

                    com.Parameters.Clear();
                    com.CommandText = "select ID from SYS_DMS_HEFT where MAPPEN_ID=?";
                    com.Parameters.AddWithValue("", sFolderID);

                    odr = com.ExecuteReader();
                    if (odr.Read())
                        sHEFTID = odr["ID"].ToString();
                    if (odr != null && !odr.IsClosed) odr.Close();

                    if (string.IsNullOrEmpty(sHEFTID))
                        return null;

                    // Loads the index data for the booklet. The flags are passed as shown, and
                    // GetInfoData supplies the key/value pairs searched below by upper-cased key.
                    CapIndexCollection ci = new CapIndexCollection(_sysContext.Data.GetBaseSystemContext(), sHEFTID, false, false, false, false, false, true, true, false, false, false, false, false, false, false);
                    ci.Load();
                    var kvp = ci.DocIndex.GetInfoData();

                    // With an account number set, the supplier name is looked up for the current
                    // accounting system. The entry is shown as "Name (12345)", or as " (12345)"
                    // when no supplier row exists.
                    if (ci.FibuMainIndex.Data.KONTO > 0)
                    {
                        {
                            string sInfo = string.Empty;
                            com.Parameters.Clear();
                            com.CommandText = "select BEZEICHNUNG from LIEFERANTEN where MANDNR=? AND KANZLEI=? AND BETRIEBNR=? AND FIBU=? AND NR=?";
                            com.Parameters.AddWithValue("", nMandnr);
                            com.Parameters.AddWithValue("", nKanzlei);
                            com.Parameters.AddWithValue("", nBetriebsnr);
                            com.Parameters.AddWithValue("", (int)_sysContext.Data.GetBaseSystemContext().ConContext.Fibu);
                            com.Parameters.AddWithValue("", ci.FibuMainIndex.Data.KONTO);

                            odr = com.ExecuteReader();
                            if (odr.Read())
                            {
                                sInfo = odr["BEZEICHNUNG"].ToString();
                            }
                            if (odr != null && !odr.IsClosed) odr.Close();

                            if (CanAddInfo(mainViewFields, "KONTO"))
                                retVal.Add("Lieferant", sInfo + " (" + ci.FibuMainIndex.Data.KONTO.ToString() + ")");
                        }
                    }

                    // The key that holds the amount, and how the amount is shown, depend on the
                    // configured accounting system.
                    switch (_sysContext.Data.GetBaseSystemContext().ConContext.Fibu)
                    {
                        case FIBU.FIBU_BMD_M_DB:
                        case FIBU.FIBU_BMD_S_DB:
                        case FIBU.FIBU_BMD_D_DB:
                        case FIBU.FIBU_BMD_WIENER_TAFEL:
                        case FIBU.FIBU_BMD_INTERNET:
                            var cu = kvp.Where(c => c.DicKey.ToUpper() == "UMSATZ").FirstOrDefault();
                            if (cu != null)
                            {
                                string sValue = cu.DicValue;
                                double dValue = 0;
                                if (!string.IsNullOrEmpty(sValue))
                                {
                                    if (double.TryParse(sValue, out dValue))
                                    {
                                        // A negative amount loses its first character, so
                                        // "-119.00" is shown as "119.00". If the text does not
                                        // parse, dValue stays 0 and the text is kept as it is.
                                        if (dValue < 0)
                                        {
                                            sValue = sValue.Substring(1);
                                        }
                                    }

                                    if (CanAddInfo(mainViewFields, "UMSATZ"))
                                        retVal.Add("Betrag", sValue);

                                    // The credit-note marker depends on the sign and the account:
                                    // an account found with type 2 marks positive amounts, and
                                    // otherwise an account found with type 1 marks negative
                                    // amounts. When dValue is 0, no marker is added.
                                    string gutschrift = "";
                                    if (ci.FibuMainIndex.Data.KONTO > 0)
                                    {
                                        var kontoInfo = PersonenKonto.GetById(nMandnr, nKanzlei, (int)_sysContext.Data.Fibu, nBetriebsnr, ci.FibuMainIndex.Data.KONTO, 2, con, false);
                                        if (kontoInfo != null)
                                        {

                                            if (dValue > 0)
                                            {
                                                gutschrift = "(Gutschrift)";
                                            }
                                        }
                                        else
                                        {
                                            kontoInfo = PersonenKonto.GetById(nMandnr, nKanzlei, (int)_sysContext.Data.Fibu, nBetriebsnr, ci.FibuMainIndex.Data.KONTO, 1, con, false);
                                            if (kontoInfo != null)
                                            {
                                                if (dValue < 0)
                                                {
                                                    gutschrift = "(Gutschrift)";
                                                }
                                            }
                                        }
                                    }

                                    var cu1 = kvp.Where(c => c.DicKey.ToUpper() == "WÄHRUNG").FirstOrDefault();
                                    if (cu1 != null)
                                    {
                                        string sValue1 = cu1.DicValue;

                                        // This is guarded by the same check that added "Betrag",
                                        // so the key exists. The result looks like "119.00 EUR
                                        // (Gutschrift)", or keeps a trailing space when there is
                                        // no marker.
                                        if (CanAddInfo(mainViewFields, "UMSATZ"))
                                            retVal["Betrag"] = retVal["Betrag"] + " " + sValue1 + " " + gutschrift;
                                    }
                                }
                            }
                            break;
                        // For Lexware the gross amount key BRUTTO is used with the currency key
                        // WKZ, and no credit-note marker is added.
                        case FIBU.FIBU_LEXWARE:
                            var cu4 = kvp.Where(c => c.DicKey.ToUpper() == "BRUTTO").FirstOrDefault();
                            if (cu4 != null)
                            {
                                string sValue = cu4.DicValue;
                                double dValue = 0;
                                if (!string.IsNullOrEmpty(sValue))
                                {
                                    if (double.TryParse(sValue, out dValue))
                                    {
                                        if (dValue < 0)
                                        {
                                            sValue = sValue.Substring(1);
                                        }
                                    }

                                    if (CanAddInfo(mainViewFields, "BRUTTO"))
                                        retVal.Add("Betrag", sValue);

                                    var cu5 = kvp.Where(c => c.DicKey.ToUpper() == "WKZ").FirstOrDefault();
                                    if (cu5 != null)
                                    {
                                        string sValue1 = cu5.DicValue;

                                        if (CanAddInfo(mainViewFields, "BRUTTO"))
                                            retVal["Betrag"] = retVal["Betrag"] + " " + sValue1;
                                    }
                                }
                            }
                            break;
                    }

                    // The invoice date is written as dd.MM.yy in the context's current culture.
                    var cu2 = kvp.Where(c => c.DicKey.ToUpper() == "DATUM").FirstOrDefault();
                    if (cu2 != null)
                    {
                        string sValue = cu2.DicValue;
                        if (!string.IsNullOrEmpty(sValue))
                        {
                            DateTime dt = new DateTime(1900, 01, 01);
                            DateTime.TryParse(sValue, out dt);
                            if (CanAddInfo(mainViewFields, "DATUM"))
                                retVal.Add("Rechnungsdatum", dt.ToString("dd.MM.yy", _sysContext.Data.GetBaseSystemContext().CurrentCultureInfo));
                        }
                    }

                    // The invoice number comes from "BELEGFELD 1" for the BMD variants and from
                    // "BELEG/2" for Lexware. Other systems add no number.
                    switch (_sysContext.Data.GetBaseSystemContext().ConContext.Fibu)
                    {
                        case FIBU.FIBU_BMD_M_DB:
                        case FIBU.FIBU_BMD_S_DB:
                        case FIBU.FIBU_BMD_D_DB:
                        case FIBU.FIBU_BMD_WIENER_TAFEL:
                        case FIBU.FIBU_BMD_INTERNET:
                            var ci3 = kvp.Where(c => c.DicKey.ToUpper() == "BELEGFELD 1").FirstOrDefault();
                            if (ci3 != null)
                            {
                                string sValue = ci3.DicValue;
                                if (!string.IsNullOrEmpty(sValue))
                                {
                                    if (CanAddInfo(mainViewFields, "BELEGFELD 1"))
                                        retVal.Add("Rechnungsnummer", sValue);
                                }
                            }
                            break;
                        case FIBU.FIBU_LEXWARE:
                            var ci2 = kvp.Where(c => c.DicKey.ToUpper() == "BELEG/2").FirstOrDefault();
                            if (ci2 != null)
                            {
                                string sValue = ci2.DicValue;
                                if (!string.IsNullOrEmpty(sValue))
                                {
                                    if (CanAddInfo(mainViewFields, "BELEG/2"))
                                        retVal.Add("Rechnungsnummer", sValue);
                                }
                            }
                            break;
                    }

                    // Cost-centre values are added only when they are non-empty and not hidden.
                    var ci1 = kvp.Where(c => c.DicKey.ToUpper() == "KOST 1").FirstOrDefault();
                    if (ci1 != null)
                    {
                        string sValue = ci1.DicValue;
                        if (!string.IsNullOrEmpty(sValue))
                        {
                            if (CanAddInfo(mainViewFields, "KOST 1"))
                                retVal.Add("Kost 1", sValue);
                        }
                    }

                    var ci4 = kvp.Where(c => c.DicKey.ToUpper() == "KOST 2").FirstOrDefault();
                    if (ci4 != null)
                    {
                        string sValue = ci4.DicValue;
                        if (!string.IsNullOrEmpty(sValue))
                        {
                            if (CanAddInfo(mainViewFields, "KOST 2"))
                                retVal.Add("Kost 2", sValue);
                        }
                    }

                    return retVal;
                }

                // Document-management branch: a single join gets the booklet ID and its target
                // folder (ZIELARO) for the job.
                if (sourceModul == UniarchModul.e_DocManagement)
                {
                    string sARO = string.Empty, sHEFTID = string.Empty;

                    com = new OdbcCommand("", con);
                    com.CommandText = @"select SYS_DMS_HEFT.ID, SYS_DMS_HEFT.ZIELARO from SYS_DMS_JOBS 
join SYS_DMS_HEFT on SYS_DMS_JOBS.FolderID = sys_dms_heft.MAPPEN_ID
where SYS_DMS_JOBS.ID =?";

                    com.Parameters.AddWithValue("", sWFID);
                    using (var sdr = com.ExecuteReader())
                    {
                        if (sdr.Read())
                        {
                            sARO = sdr["ZIELARO"].ToString();
                            sHEFTID = sdr["ID"].ToString();
                        }
                    }

                    // Field definitions of the target folder give each index key its type. Without
                    // them, the still-empty dictionary is returned.
                    var arrFelder = Feld.GetByOrdner(sARO, con, false, true);
                    if (arrFelder == null)
                        return retVal;

                    CapIndexCollection ci = new CapIndexCollection(_sysContext.Data.GetBaseSystemContext(), sHEFTID, false, false, false, false, false, true, false, false, false, false, false, false, false, false);
                    ci.Load();
                    var kvp = ci.DocIndex.GetInfoData();

                    foreach (var kvp1 in kvp)
                    {
                        // SingleOrDefault throws if two definitions share a name. That exception,
                        // and a duplicate key in Add, end in the outer catch, which returns the
                        // pairs collected so far.
                        var feld = arrFelder.Where(c => ((CManageInfo)c).Name == kvp1.DicKey).SingleOrDefault();

                        // The SYS_ARO entry is shown as "Ordner", using the folder description
                        // resolved from its value.
                        if (kvp1.DicKey == "SYS_ARO")
                        {
                            string sOrdner = CHelpers.GetARODescriptionFromInterARO(kvp1.DicValue, con);
                            retVal.Add("Ordner", sOrdner);
                        }
                        else
                        {
                            // Values of fields with ART 14 are parsed with DateTime.TryParse and
                            // written as dd.MM.yy. All other values are copied unchanged.
                            if (feld != null && feld.ART == 14)
                            {
                                DateTime dt = new DateTime(1900, 01, 01);
                                DateTime.TryParse(kvp1.DicValue, out dt);

                                retVal.Add(kvp1.DicKey, dt.ToString("dd.MM.yy", _sysContext.Data.GetBaseSystemContext().CurrentCultureInfo));
                            }
                            else
                            {
                                retVal.Add(kvp1.DicKey, kvp1.DicValue);
                            }
                        }
                    }


                    return retVal;
                }
            }
            catch (Exception)
            {
                return retVal;
            }
            // Source modules other than e_None and e_DocManagement get an empty dictionary.
            return retVal;
        }
        /// <summary>
        /// Opens its own connection for the overload that takes a connection, and closes it
        /// afterwards. If the open fails, an empty CWFInstanceInfo is returned.
        /// </summary>
        public CWFInstanceInfo GetWFInstanceInfo(string sWFInstanceID)
        {
            CWFInstanceInfo retVal = new CWFInstanceInfo();
            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            { con.Open(); }
            catch
            { return retVal; }

            retVal = GetWFInstanceInfo(sWFInstanceID, con);

            if (con.State == ConnectionState.Open) con.Close();
            return retVal;
        }

        /// <summary>
        /// Lists the group names (GRPBEN.GRPNAME) assigned to a user short code, with one entry per
        /// row and duplicates kept. On a query error it returns the names read so far, and the
        /// reader is closed in every case.
        /// </summary>
        protected List<string> GetGroupsFromKuerzel(string sKuerzel, OdbcConnection con)
        {
            List<string> retVal = new List<string>();
            OdbcCommand com = new OdbcCommand("", con);
            com.CommandText = @"Select GRPNAME from GRPBEN where BENKUERZEL=?";
            com.Parameters.AddWithValue("", sKuerzel);

            OdbcDataReader odr = null;
            try
            {
                odr = com.ExecuteReader();
                while (odr.Read())
                {
                    retVal.Add(odr["GRPNAME"].ToString());
                }
            }
            catch (Exception)
            {
                return retVal;
            }
            finally
            {
                if (odr != null) if (!odr.IsClosed) odr.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Static convenience overload that discards the error text from the two-argument overload.
        /// </summary>
        public static IApproveService GetApproveService(ServerInfo servInfo)
        {
            string sError = string.Empty;
            return WorkflowManager.GetApproveService(servInfo, out sError);
        }
        /// <summary>
        /// Closes a proxy created from a client channel. Null is ignored.
        /// </summary>
        public static void Disconnect(IApproveService uas)
        {
            if (uas == null) return;

            // Close ends the channel in an orderly way before Dispose. If it fails with a timeout,
            // fault or communication error, the channel is aborted instead, and other exception
            // types propagate to the caller.
            try
            {
                ((IClientChannel)uas).Close();

                ((IDisposable)uas).Dispose();
                uas = null;
            }
            catch (TimeoutException)
            {
                ((IClientChannel)uas).Abort();
            }
            catch (FaultException)
            {
                ((IClientChannel)uas).Abort();
            }
            catch (CommunicationException)
            {
                ((IClientChannel)uas).Abort();
            }
        }
        /// <summary>
        /// Throws a German error saying the workflow server is unavailable or has the wrong version
        /// when the proxy is null.
        /// </summary>
        protected static void CheckServiceIsNull(IApproveService service)
        {
            if (service == null)
                throw new Exception("WorkflowServer steht nicht zur Verfügung oder hat die falsche Version.");
        }



        /// <summary>
        /// Instance convenience overload that discards the error text.
        /// </summary>
        public IApproveService GetApproveService()
        {
            string sError = string.Empty;
            return GetApproveService(out sError);
        }

        /// <summary>
        /// Looks up the address data of the approval WCF server with the UD connection string and
        /// database type, then creates the proxy through the static overload.
        /// </summary>
        public IApproveService GetApproveService(out string sError)
        {
            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            con.Open();

            ServerInfo servInfo = UAWCF.GetServerInfo(_sysContext.Data.DBContext.ConnStrUD, WCFServerType.WCFApproveServer, _sysContext.Data.DBContext.DbType);
            con.Close();
            sError = string.Empty;
            var retVal = GetApproveService(servInfo, out sError);

            // The new proxy is also stored in _ApproveService, replacing any earlier one, and the
            // same reference is returned.
            _ApproveService = retVal;
            return _ApproveService;
        }
    }
}
