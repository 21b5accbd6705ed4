/*
 * Fetches invited workflow jobs and related status flags from the approve service, and builds
 * display details for a job from the database. The service wrappers obtain a proxy, make one call
 * and disconnect, and turn errors into empty or false results instead of exceptions.
 * GetAROCompatibility classifies a set of SYS_SUCHTAB rows by their ARO values.
 * GetJobInfoFromSysSuchTab and GetJobInfo both return label-to-text dictionaries with entries such
 * as Lieferant, Betrag, Rechnungsdatum and Rechnungsnummer. The first reads a SYS_SUCHTAB row and
 * the second reads the document index behind a workflow instance. Both use the caller's ODBC
 * connection, open it if needed and leave it open.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using common_cs;
using Dralalio.Common;
using Dralalio.Context;

using UAManagement;
using System.Data.Common;
using Dralalio.ApproveService;
using Dralalio;
using System.Data;
using UAManagement.Archiv;

namespace Dralalio
{
    public partial class WorkflowManager
    {
        /// <summary>
        /// Returns the invited job entries for sKuerzel and nModul as strings. An unavailable
        /// workflow service, a proxy error message or any exception from the call all produce an
        /// empty array, so an empty array can mean either no jobs or a failure.
        /// </summary>
        public string[] GetInvitedJobsList(string sKuerzel, int nModul)
        {
            List<string> InvitedJobs = new List<string>();

            // CheckWorkflowService is checked before any proxy is requested, so an unavailable
            // service never reaches GetApproveService.
            if (!CheckWorkflowService())
                return InvitedJobs.ToArray();

            string sErrorMessage;

            // GetApproveService reports problems through sErrorMessage. Only a non-blank message
            // is treated as failure, so a null or whitespace message lets the call go ahead.
            var proxyApprove = GetApproveService(out sErrorMessage);

            if (!string.IsNullOrWhiteSpace(sErrorMessage))
            {

                return InvitedJobs.ToArray();
            }

            try
            {
                // The service result is copied into the local list. If the call throws, the list
                // is still empty and that empty array is returned.
                InvitedJobs.AddRange(proxyApprove.GetInvitedJobsList(sKuerzel, nModul));
                Disconnect(proxyApprove);
            }
            catch (Exception)
            {
                return InvitedJobs.ToArray();
            }

            return InvitedJobs.ToArray();
        }

        /// <summary>
        /// This is the filtered variant and returns the service's WorkflowSearchResult for sFilter.
        /// Every failure path returns a new default WorkflowSearchResult rather than null. On
        /// success the service's own value is returned as it is.
        /// </summary>
        public WorkflowSearchResult GetInvitedJobsList(string sKuerzel, int nModul, string sFilter)
        {
            WorkflowSearchResult WfResult = null;

            if (!CheckWorkflowService())
                return new WorkflowSearchResult();

            string sErrorMessage;

            var proxyApprove = GetApproveService(out sErrorMessage);

            if (!string.IsNullOrWhiteSpace(sErrorMessage))
            {
                return new WorkflowSearchResult();
            }

            try
            {
                WfResult = proxyApprove.GetInvitedJobsListWithFilter(sKuerzel, nModul, sFilter);
                Disconnect(proxyApprove);
            }
            catch (Exception)
            {
                return new WorkflowSearchResult();
            }

            return WfResult;
        }

        /// <summary>
        /// Reads the ARO value of each UID_THIS from SYS_SUCHTAB and classifies the set. The result
        /// is mixed when some values pass CHelpers.IsRechnung and some don't. Otherwise it is equal
        /// or not-equal within whichever group is present, and NONE when no rows were found. UIDs
        /// without a row are skipped. For example, ARO values A, A, B that all fail IsRechnung give
        /// NO_RECHNUNG_ARO_NOT_EQUALS, and an empty arUID_THIS gives NONE.
        /// </summary>
        public AROResult GetAROCompatibility(string[] arUID_THIS)
        {
            List<string> List_ARO = new List<string>();

            foreach (var sUID_THIS in arUID_THIS)
            {
                // A new connection is opened and disposed for each UID, so n UIDs cost n
                // connection opens and n queries.
                using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    var cmdSelect = new OdbcCommand("", con);
                    cmdSelect.CommandText = "select ARO from SYS_SUCHTAB where UID_THIS = ?";
                    cmdSelect.Parameters.AddWithValue("", sUID_THIS);
                    using (var reader = cmdSelect.ExecuteReader())
                    {
                        // Only the first matching row is used. ToString turns a DBNull ARO into an
                        // empty string, which is still added to the list.
                        if (reader.Read())
                            List_ARO.Add(reader["ARO"].ToString());
                    }
                }
            }

            // Both arrays keep the read order, so index 0 is the first value found within each
            // group.
            string[] arIS_RECHNUNG = List_ARO.Where(c => CHelpers.IsRechnung(c)).ToArray();
            string[] arNO_RECHNUNG = List_ARO.Where(c => !CHelpers.IsRechnung(c)).ToArray();
            AROResult retStatus;
            if (arIS_RECHNUNG.Length > 0 && arNO_RECHNUNG.Length > 0)
                retStatus = AROResult.IS_RECHNUNG_AND_NO_RECHNUNG_MIXED;
            else if (arIS_RECHNUNG.Length > 0 && arNO_RECHNUNG.Length == 0)
            {
                // Looks for any value after the first that differs from the first one; a null or
                // empty result means the group counts as equal. A group with a single element
                // always counts as equal.
                string sNotEq = arIS_RECHNUNG.Skip(1).Where(c => !c.Equals(arIS_RECHNUNG[0])).FirstOrDefault();
                if (string.IsNullOrEmpty(sNotEq))
                    retStatus = AROResult.IS_RECHUNG_ARO_EQUALS;
                else
                    retStatus = AROResult.IS_RECHNUNG_ARO_NOT_EQUALS;

            }
            else if (arIS_RECHNUNG.Length == 0 && arNO_RECHNUNG.Length > 0)
            {
                // Same comparison as above, applied to the values that fail IsRechnung.
                string sNotEq = arNO_RECHNUNG.Skip(1).Where(c => !c.Equals(arNO_RECHNUNG[0])).FirstOrDefault();
                if (string.IsNullOrEmpty(sNotEq))
                    retStatus = AROResult.NO_RECHNUNG_ARO_EQUALS;
                else
                    retStatus = AROResult.NO_RECHNUNG_ARO_NOT_EQUALS;
            }
            else
                retStatus = AROResult.NONE;

            return retStatus;
        }



        /// <summary>
        /// Calls IsWEPruefungActivated on the service for the workflow instance. The initial true
        /// result is only a starting value. A proxy error gives Result false with a CManageError
        /// built from the message, and an exception gives false with the exception text. Unlike the
        /// job-list methods, this method does not call CheckWorkflowService first.
        /// </summary>
        public UAManagement.BoolResult IsWEPruefungActivated(string sWFInstanceID)
        {
            UAManagement.BoolResult boolResult = new UAManagement.BoolResult(true, null);
            string sErrorMessage;

            ApproveService.IApproveService proxyApprove = GetApproveService(out sErrorMessage);

            if (!string.IsNullOrWhiteSpace(sErrorMessage))
            {
                boolResult.Result = false;
                boolResult.Error = new CManageError(sErrorMessage);
                return boolResult;
            }

            try
            {
                // On success the service's BoolResult replaces the local one entirely.
                boolResult = proxyApprove.IsWEPruefungActivated(sWFInstanceID);
                Disconnect(proxyApprove);
            }
            catch (Exception e)
            {
                return new UAManagement.BoolResult(false, e.ToString());
            }

            return boolResult;
        }


        /// <summary>
        /// Follows the same pattern as IsWEPruefungActivated, but calls IsPostBack on the service
        /// for the instance id.
        /// </summary>
        public UAManagement.BoolResult IsPostBack(string sWFInstanceID)
        {
            UAManagement.BoolResult boolResult = new UAManagement.BoolResult(true, null);
            string sErrorMessage;

            ApproveService.IApproveService proxyApprove = GetApproveService(out sErrorMessage);

            if (!string.IsNullOrWhiteSpace(sErrorMessage))
            {
                boolResult.Result = false;
                boolResult.Error = new CManageError(sErrorMessage);
                return boolResult;
            }

            try
            {
                boolResult = proxyApprove.IsPostBack(sWFInstanceID);
                Disconnect(proxyApprove);
            }
            catch (Exception e)
            {
                return new UAManagement.BoolResult(false, e.ToString());
            }

            return boolResult;
        }



        /// <summary>
        /// Returns the filtered post-back job list. Failures return an explicitly empty result with
        /// FilteredWorkflowIds set to an empty array and UnFilteredCount set to 0, so both can be
        /// read without null checks. No proxy error message is checked here; only exceptions from
        /// the call lead to the empty result.
        /// </summary>
        public WorkflowSearchResult GetInvitedPostBackJobsList(string sKuerzel, int nModul, string sFilter)
        {
            WorkflowSearchResult WfResult = null;

            if (!CheckWorkflowService())
            {
                return new WorkflowSearchResult() { FilteredWorkflowIds = new string[0], UnFilteredCount = 0 };
            }

            var proxyApprove = GetApproveService();

            try
            {
                WfResult = proxyApprove.GetInvitedPostBackJobsListWithFilter(sKuerzel, nModul, sFilter);
                Disconnect(proxyApprove);
            }
            catch (Exception)
            {
                return new WorkflowSearchResult() { FilteredWorkflowIds = new string[0], UnFilteredCount = 0 };
            }

            return WfResult;
        }


        /// <summary>
        /// Returns the invited jobs as CJobInfo objects instead of strings. An unavailable service
        /// or any exception gives an empty array.
        /// </summary>
        public ApproveService.CJobInfo[] GetInvitedJobs(string sKuerzel, int nModul)
        {
            List<ApproveService.CJobInfo> InvitedJobs = new List<ApproveService.CJobInfo>();

            if (!CheckWorkflowService())
                return InvitedJobs.ToArray();

            var proxyApprove = GetApproveService();

            try
            {
                InvitedJobs.AddRange(proxyApprove.GetInvitedJobs(sKuerzel, nModul));
                Disconnect(proxyApprove);
            }
            catch (Exception)
            {
                return InvitedJobs.ToArray();
            }

            return InvitedJobs.ToArray();
        }

        /// <summary>
        /// Reports whether the reader's current result set has a column with exactly this name. The
        /// == comparison is ordinal and case-sensitive, so KONTO_BEZ_ and konto_bez_ differ. It
        /// guards reads of optional columns, because indexing a reader by a missing name throws.
        /// </summary>
        private static bool ColumnExists(IDataReader reader, string columnName)
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (reader.GetName(i) == columnName)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Builds display details for the SYS_SUCHTAB row with sUID_THIS. For an ARO that passes
        /// CHelpers.IsRechnung it fills Lieferant, Betrag, Rechnungsnummer and Rechnungsdatum from
        /// columns chosen by sysContext.Data.Fibu. For any other ARO it copies each non-null column
        /// named in the folder's field list. No row, a null field list or any exception returns
        /// whatever was collected so far, often an empty dictionary.
        /// </summary>
        public static Dictionary<string, string> GetJobInfoFromSysSuchTab(string sUID_THIS, CSystemContext sysContext, OdbcConnection con)
        {
            // The caller's connection is opened if needed and never closed here, so the caller
            // keeps ownership of it.
            if (con.State != System.Data.ConnectionState.Open)
                con.Open();
            Dictionary<string, string> dicInfo = new Dictionary<string, string>();
            string sKonto_Bez = string.Empty;
            string sKonto = string.Empty;
            var cmdSelect = new OdbcCommand("", con);
            cmdSelect.CommandText = "select * from SYS_SUCHTAB where UID_THIS=?";
            cmdSelect.Parameters.AddWithValue("", sUID_THIS);
            try
            {
                using (OdbcDataReader readSelect = cmdSelect.ExecuteReader())
                {
                    if (readSelect.Read())
                    {
                        string sArchivTyp = readSelect["ARO"].ToString();
                        if (CHelpers.IsRechnung(sArchivTyp))
                        {
                            // Lieferant is added only when KONTO_BEZ_ exists, is not null and is
                            // not blank. It reads as the KONTO_BEZ_ text followed by KONTO in
                            // parentheses, with empty parentheses when KONTO is null.
                            if (ColumnExists(readSelect, "KONTO_BEZ_") && readSelect["KONTO_BEZ_"] != System.DBNull.Value)
                            {
                                if (readSelect["KONTO_BEZ_"] != System.DBNull.Value)
                                    sKonto_Bez = readSelect["KONTO_BEZ_"].ToString();
                                if (readSelect["KONTO"] != System.DBNull.Value)
                                    sKonto = readSelect["KONTO"].ToString();
                                if (!string.IsNullOrWhiteSpace(sKonto_Bez))
                                    dicInfo.Add("Lieferant", sKonto_Bez + " (" + sKonto + ")");
                            }
                            string sUmsatz = string.Empty;
                            string sWaehrung = string.Empty;
                            double dUmsatz = 0.0;
                            // Each Fibu branch reads the amount, currency and invoice number from
                            // its own column names. A Fibu value that matches none of the branches
                            // leaves the amount and currency empty, so no Betrag is written.
                            if (sysContext.Data.Fibu == Context.FIBU.DATEV)
                            {
                                // Here UMSATZ is read without a null check or ColumnExists. A
                                // DBNull becomes an empty string through ToString, while a missing
                                // column throws and the outer catch returns the partial
                                // dictionary.
                                sUmsatz = readSelect["UMSATZ"].ToString();

                                if (ColumnExists(readSelect, "W_HRUNG") && readSelect["W_HRUNG"] != System.DBNull.Value)
                                {
                                    if (readSelect["W_HRUNG"] != System.DBNull.Value)
                                        sWaehrung = readSelect["W_HRUNG"].ToString();
                                }

                                if (readSelect["BELEGFELD1"] != System.DBNull.Value)
                                    dicInfo.Add("Rechnungsnummer", readSelect["BELEGFELD1"].ToString());
                            }
                            else if (sysContext.Data.Fibu == Context.FIBU.SAGE50)
                            {
                                if (readSelect["BRUTTO"] != System.DBNull.Value)
                                    sUmsatz = readSelect["BRUTTO"].ToString();

                                // SAGE50 adds Betrag straight away, even when it is empty. The
                                // later block only overwrites it when a currency is also present.
                                dicInfo.Add("Betrag", sUmsatz);

                                if (ColumnExists(readSelect, "WKZ") && readSelect["WKZ"] != System.DBNull.Value)
                                {
                                    if (readSelect["WKZ"] != System.DBNull.Value)
                                        sWaehrung = readSelect["WKZ"].ToString();
                                }
                                if (ColumnExists(readSelect, "BELEG_2") && readSelect["BELEG_2"] != System.DBNull.Value)
                                    dicInfo.Add("Rechnungsnummer", readSelect["BELEG_2"].ToString());
                            }
                            else if (sysContext.Data.Fibu == Context.FIBU.SAGE50_FAE)
                            {
                                if (readSelect["UMSATZ"] != System.DBNull.Value)
                                    sUmsatz = readSelect["UMSATZ"].ToString();

                                if (ColumnExists(readSelect, "W_HRUNG") && readSelect["W_HRUNG"] != System.DBNull.Value)
                                {
                                    if (readSelect["W_HRUNG"] != System.DBNull.Value)
                                        sWaehrung = readSelect["W_HRUNG"].ToString();
                                }
                                if (ColumnExists(readSelect, "BELEGFELD_1") && readSelect["BELEGFELD_1"] != System.DBNull.Value)
                                    dicInfo.Add("Rechnungsnummer", readSelect["BELEGFELD_1"].ToString());
                            }
                            else if (sysContext.Data.Fibu == Context.FIBU.DATEV_PRD || sysContext.Data.Fibu == Context.FIBU.LEXWARE)
                            {
                                if (readSelect["UMSATZ"] != System.DBNull.Value)
                                    sUmsatz = readSelect["UMSATZ"].ToString();

                                if (ColumnExists(readSelect, "W_HRUNG") && readSelect["W_HRUNG"] != System.DBNull.Value)
                                {
                                    if (readSelect["W_HRUNG"] != System.DBNull.Value)
                                        sWaehrung = readSelect["W_HRUNG"].ToString();
                                }

                                if (ColumnExists(readSelect, "BELEGFELD_1") && readSelect["BELEGFELD_1"] != System.DBNull.Value)
                                    dicInfo.Add("Rechnungsnummer", readSelect["BELEGFELD_1"].ToString());
                            }

                            // A DATUM that fails to parse ends up as DateTime.MinValue, because
                            // TryParse sets its out value on failure, and is shown as 01.01.01.
                            // Dates use the de-DE format of day, month and two-digit year
                            // separated by dots.
                            if (ColumnExists(readSelect, "DATUM") && readSelect["DATUM"] != System.DBNull.Value)
                            {
                                CultureInfo ci = new CultureInfo("de-DE");
                                DateTime dtBelegdatum = new DateTime(1900, 1, 1);
                                if (readSelect["DATUM"] != System.DBNull.Value)
                                    DateTime.TryParse(readSelect["DATUM"].ToString(), out dtBelegdatum);
                                dicInfo.Add("Rechnungsdatum", dtBelegdatum.ToString("dd.MM.yy", ci));
                            }

                            // Betrag is set through the indexer, which adds or overwrites, so this
                            // works whether or not the SAGE50 branch already added it. A value
                            // that parses as negative loses its first character, which is the
                            // minus sign in a value such as -150,00. With EUR as the currency that
                            // value becomes 150,00 EUR.
                            if (string.IsNullOrEmpty(sUmsatz) == false && string.IsNullOrEmpty(sWaehrung) == false)
                            {
                                if (double.TryParse(sUmsatz, out dUmsatz))
                                {
                                    if (dUmsatz < 0)
                                    {
                                        sUmsatz = sUmsatz.Substring(1);
                                    }
                                }
                                dicInfo["Betrag"] = sUmsatz;
                                dicInfo["Betrag"] += " " + sWaehrung;
                            }
                        }
                        else
                        {
                            // For ARO values that fail IsRechnung, the field list of the ARO
                            // folder decides which columns are copied, each under its own field
                            // name. Fields without a matching column or with a null value are
                            // skipped.
                            UAManagement.Archiv.FeldInfo[] arFieldInfo =
                           UAManagement.Archiv.Feld.GetByOrdner(sArchivTyp, con, false, false);
                            if (arFieldInfo == null)
                                return dicInfo;

                            foreach (UAManagement.Archiv.FeldInfo feldinfo in arFieldInfo)
                            {
                                if (ColumnExists(readSelect, feldinfo.Name))
                                {
                                    if (readSelect[feldinfo.Name] != System.DBNull.Value)
                                        dicInfo.Add(feldinfo.Name, readSelect[feldinfo.Name].ToString());
                                }
                            }

                            return dicInfo;
                        }
                    }
                    // This is reached for Rechnung rows or when no row was found. The using block
                    // also disposes the reader.
                    if (readSelect != null && !readSelect.IsClosed)
                        readSelect.Close();
                }
            }
            catch (Exception)
            {
                return dicInfo;
            }
            return dicInfo;
        }

        /// <summary>
        /// Builds the same kind of display dictionary for a workflow instance, taken from its
        /// document index instead of SYS_SUCHTAB. It reads MANDNR, KANZLEI, BETRIEBNR and FOLDERID
        /// from SYS_DMS_JOBS, then finds the SYS_DMS_HEFT ID for that folder. It then loads a
        /// UDDocIndex from that ID and reads KONTO, BKZ and the index fields. It returns null when
        /// the job or the folder link is missing. Database exceptions are not caught and reach the
        /// caller.
        /// </summary>
        public static Dictionary<string, string> GetJobInfo(string sWFInstanceId, CSystemContext sysContext, OdbcConnection con)
        {
            if (con.State != System.Data.ConnectionState.Open)
                con.Open();
            var cmdSelect = new OdbcCommand("", con);
            cmdSelect.CommandText = "select MANDNR, KANZLEI, BETRIEBNR, FOLDERID from SYS_DMS_JOBS where ID=?";
            cmdSelect.Parameters.AddWithValue("", sWFInstanceId);
            // One command object is reused for all queries, and each reader is closed before the
            // next ExecuteReader. Parameters.Clear runs before each new query text because the ?
            // placeholders bind by position, so leftover values would bind to the wrong
            // placeholders.
            var readSelect = cmdSelect.ExecuteReader();
            int nMnr = 0;
            int nKzl = 0;
            int nBltnr = 0;
            string sFolderID = string.Empty;
            if (readSelect.Read())
            {
                // These unboxing casts need the columns to come back as Int32; any other type,
                // including DBNull, throws InvalidCastException.
                nMnr = (int)readSelect["MANDNR"];
                nKzl = (int)readSelect["KANZLEI"];
                nBltnr = (int)readSelect["BETRIEBNR"];
                sFolderID = readSelect["FOLDERID"].ToString();
            }

            if (readSelect != null && !readSelect.IsClosed)
                readSelect.Close();

            if (string.IsNullOrEmpty(sFolderID))
                return null;

            string sDocIndexId = string.Empty;
            cmdSelect.Parameters.Clear();
            cmdSelect.CommandText = "select ID from SYS_DMS_HEFT where MAPPEN_ID=?";
            cmdSelect.Parameters.AddWithValue("", sFolderID);
            readSelect = cmdSelect.ExecuteReader();
            if (readSelect.Read())
                sDocIndexId = readSelect["ID"].ToString();

            if (readSelect != null && !readSelect.IsClosed)
                readSelect.Close();
            if (string.IsNullOrEmpty(sDocIndexId))
                return null;

            UDDocIndex docIndex = new UDDocIndex(sysContext);
            docIndex.LoadFromDB(sDocIndexId);
            Dictionary<string, string> dicInfo = new Dictionary<string, string>();
            // The supplier name comes from LIEFERANTEN, keyed by the job's MANDNR, KANZLEI and
            // BETRIEBNR, the numeric Fibu value and KONTO. With no matching row, Lieferant still
            // appears as empty text followed by the account in parentheses, for example "
            // (70001)".
            if (docIndex.Sys_bu_MainRow.KONTO > 0)
            {
                string sLieferantName = string.Empty;
                cmdSelect.Parameters.Clear();
                cmdSelect.CommandText = "select BEZEICHNUNG from LIEFERANTEN where MANDNR=? AND KANZLEI=? AND BETRIEBNR=? AND FIBU=? AND NR=?";
                cmdSelect.Parameters.AddWithValue("", nMnr);
                cmdSelect.Parameters.AddWithValue("", nKzl);
                cmdSelect.Parameters.AddWithValue("", nBltnr);
                cmdSelect.Parameters.AddWithValue("", (int)sysContext.Data.Fibu);
                cmdSelect.Parameters.AddWithValue("", docIndex.Sys_bu_MainRow.KONTO);
                readSelect = cmdSelect.ExecuteReader();
                if (readSelect.Read())
                {
                    sLieferantName = readSelect["BEZEICHNUNG"].ToString();
                }

                if (readSelect != null && !readSelect.IsClosed)
                    readSelect.Close();
                dicInfo.Add("Lieferant", sLieferantName + " (" + docIndex.Sys_bu_MainRow.KONTO.ToString() + ")");
            }

            // Betrag is added only when the Umsatz index field is non-empty. A value that parses
            // as negative has its first character dropped, so -80,00 becomes 80,00, while dUmsatz
            // keeps the signed value for the Gutschrift checks below.
            if (docIndex.IndexFields.ContainsKey("Umsatz"))
            {
                string sRechnungsbetrag = string.Empty;
                docIndex.IndexFields.TryGetValue("Umsatz", out sRechnungsbetrag);
                double dUmsatz = 0;
                if (!string.IsNullOrEmpty(sRechnungsbetrag))
                {
                    if (double.TryParse(sRechnungsbetrag, out dUmsatz))
                    {
                        if (dUmsatz < 0)
                        {
                            sRechnungsbetrag = sRechnungsbetrag.Substring(1);
                        }
                    }
                    dicInfo.Add("Betrag", sRechnungsbetrag);
                    string sAdditionalInfo = "";
                    // Outside SAGE50 the label depends on which PersonenKonto.GetById lookup finds
                    // KONTO. A hit with 2 as the sixth argument marks positive amounts as
                    // (Gutschrift); otherwise a hit with 1 marks negative amounts. An amount that
                    // failed to parse leaves dUmsatz at 0, so neither check adds a label. SAGE50
                    // takes the label from BKZ instead, and only 2, 4, 6 and 8 give one.
                    if (docIndex.Sys_bu_MainRow.KONTO > 0)
                    {
                        if (sysContext.Data.Fibu != Context.FIBU.SAGE50)
                        {
                            UAManagement.Fibu.PersonenKontoInfo pkDebInfo = UAManagement.Fibu.PersonenKonto.GetById(nMnr, nKzl, (int)sysContext.Data.Fibu, nBltnr, docIndex.Sys_bu_MainRow.KONTO, 2, con, false);
                            if (pkDebInfo != null)
                            {
                                if (dUmsatz > 0)
                                {
                                    sAdditionalInfo = "(Gutschrift)";
                                }
                            }
                            else
                            {
                                UAManagement.Fibu.PersonenKontoInfo pkKrdInfo = UAManagement.Fibu.PersonenKonto.GetById(nMnr, nKzl, (int)sysContext.Data.Fibu, nBltnr, docIndex.Sys_bu_MainRow.KONTO, 1, con, false);
                                if (pkKrdInfo != null)
                                {
                                    if (dUmsatz < 0)
                                    {
                                        sAdditionalInfo = "(Gutschrift)";
                                    }
                                }
                            }
                        }
                        else
                        {
                            switch (docIndex.Sys_bu_MainRow.BKZ)
                            {
                                case 2:
                                    sAdditionalInfo = "(Gutschrift)";
                                    break;
                                case 4:
                                    sAdditionalInfo = "(Stornogutschrift)";
                                    break;
                                case 6:
                                    sAdditionalInfo = "(SV-Gutschrift)";
                                    break;
                                case 8:
                                    sAdditionalInfo = "(SV-Storno-Gutschrift)";
                                    break;
                            }
                        }

                    }

                    // The currency and label are appended only when a Währung key exists;
                    // otherwise Betrag holds just the number. With an empty label the text ends in
                    // a space, as in "80,00 EUR ".
                    if (docIndex.IndexFields.ContainsKey("Währung"))
                    {
                        string sCurrency = string.Empty;
                        docIndex.IndexFields.TryGetValue("Währung", out sCurrency);
                        dicInfo["Betrag"] += " " + sCurrency + " " + sAdditionalInfo;
                    }
                }
            }

            // As in GetJobInfoFromSysSuchTab, an unparsable date becomes DateTime.MinValue and is
            // shown as 01.01.01.
            if (docIndex.IndexFields.ContainsKey("Datum"))
            {
                string sRechnungsdatum = string.Empty;
                docIndex.IndexFields.TryGetValue("Datum", out sRechnungsdatum);
                if (!string.IsNullOrEmpty(sRechnungsdatum))
                {
                    CultureInfo ci = new CultureInfo("de-DE");
                    DateTime dtRechnungsdatum = DateTime.MinValue;
                    DateTime.TryParse(sRechnungsdatum, out dtRechnungsdatum);
                    dicInfo.Add("Rechnungsdatum", dtRechnungsdatum.ToString("dd.MM.yy", ci));

                }
            }
            // The invoice number comes from Belegfeld 1 for the DATEV variants and SAGE50_FAE, and
            // from Beleg/2 for SAGE50. Any other Fibu, including LEXWARE, gets no Rechnungsnummer.
            switch (sysContext.Data.Fibu)
            {
                case Context.FIBU.DATEV_PRD:
                case Context.FIBU.DATEV:
                case Context.FIBU.DATEV_RE:
                case Context.FIBU.SAGE50_FAE:
                case Context.FIBU.DATEV_ONLINE:
                    if (docIndex.IndexFields.ContainsKey("Belegfeld 1"))
                    {
                        string sRechnungsnr = string.Empty;
                        docIndex.IndexFields.TryGetValue("Belegfeld 1", out sRechnungsnr);
                        if (!string.IsNullOrEmpty(sRechnungsnr))
                            dicInfo.Add("Rechnungsnummer", sRechnungsnr);
                    }
                    break;
                case Context.FIBU.SAGE50:
                    if (docIndex.IndexFields.ContainsKey("Beleg/2"))
                    {
                        string sRechnungsnr = string.Empty;
                        docIndex.IndexFields.TryGetValue("Beleg/2", out sRechnungsnr);
                        if (!string.IsNullOrEmpty(sRechnungsnr))
                            dicInfo.Add("Rechnungsnummer", sRechnungsnr);
                    }
                    break;
                default:
                    break;
            }
            return dicInfo;
        }

    }
}
