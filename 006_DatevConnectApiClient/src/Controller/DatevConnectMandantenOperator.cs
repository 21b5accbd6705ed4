/*
 * Keeps a local company table, reached over ODBC, in step with the accounting clients that the
 * DATEVconnect service returns. GetAllDatevMandanten fetches the client list, and each save method
 * passes every client through GetLastDatevWirtJahr to get its client number and account length
 * before writing through DatevCompany. GetNewDatevUnternehmenAndSave inserts only unknown clients
 * and deletes stored rows that DATEV no longer returns, while GetAllDatevUnternehmenAndSave writes
 * every client and deletes nothing. Every method reports through a BoolResult carrying a
 * CManageError, and a failing fiscal-year lookup is gathered into one message instead of stopping
 * the run. The API wrapper and the ODBC connection are created once in the constructor and shared
 * by all calls.
 */
using DatevConnectApiClient.Client;
using DatevConnectApiClient.Models;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Net;
using UAManagement;

namespace DatevConnectApiClient.Controller
{
    /// <summary>
    /// enthält Methoden für alle Mandanten-Operationen inkl. der Auftrags-/Zuordnungsdatei für den Datev-Rechnungswesen-Export 
    /// </summary>
    public class DatevConnectMandantenOperator
    {
        /// <summary>
        /// Shared API wrapper; the methods below use its MandApi for the client list and its
        /// WirtschaftsjahreApi for fiscal years.
        /// </summary>
        ClientApiList _clientApiList;
        /// <summary>
        /// Created but not opened by the constructor; it is only passed on to the DatevCompany
        /// read, write and delete calls.
        /// </summary>
        OdbcConnection _OdbcCon;

        /// <summary>
        /// Constructor für die Klasse zur Erledigung der Mandanten-Operationen
        /// </summary>
        /// <param name="clientApiClient"></param>
        public DatevConnectMandantenOperator(DatevApiClient clientApiClient, string sOdbcConString)
        {
            _clientApiList = new ClientApiList(clientApiClient);// Client Objekt für alle API-Instanzen erzeugen
            _OdbcCon = new OdbcConnection(sOdbcConString);
        }

        /// <summary>
        /// Akutalisiert und setzt kompletten Liste von Mandanten-Datenobjekten ab
        /// Wird von anderen Methoden genutzt und sollte nicht einzeln aufgerufen werden
        /// </summary>
        /// <param name="listAccountingClients"></param>
        /// <returns></returns>
        public BoolResult GetAllDatevMandanten(out List<AccountingClient> listAccountingClients)
        {
            BoolResult result = new BoolResult();
            listAccountingClients = new List<AccountingClient>();
            ApiResponse<List<AccountingClient>> accountingClientResponse = _clientApiList.MandApi.AccountingClientsGet();
            // Status 503 is checked on the full response first, so an unreachable service gets a
            // fixed message instead of one built from the response.
            if (accountingClientResponse.CompleteResponse.StatusCode == HttpStatusCode.ServiceUnavailable)
            {
                result.Error = new UAManagement.CManageError("Der DATEVconnect-Dienst ist nicht erreichbar!");
                result.Result = false;
                return result;
            }

            if (accountingClientResponse.StatusCode == ((int)HttpStatusCode.OK))
            {
                // An empty client list counts as an error, so a successful result always carries
                // at least one client.
                if (accountingClientResponse.Data.Count > 0)
                {
                    result.Error = null;
                    result.Result = true;
                    listAccountingClients = accountingClientResponse.Data;
                    return result;
                }
                else
                {
                    result.Error = new CManageError("Der DATEVconnect-Dienst konnte keine Mandanten zurückgeben!");
                    result.Result = false;
                    return result;
                }
            }
            else
            {
                // Any status other than 200 or 503 gets its error text built from the full HTTP
                // response.
                result.Error = new CManageError(DatevConnectApiClientController.BuildErrorMessageFromResponse(accountingClientResponse.CompleteResponse));
                result.Result = false;
                return result;
            }
        }

        /// <summary>
        /// Adds DATEV clients that are not yet stored, keeps stored ones as they are, and deletes
        /// stored rows whose ID DATEV no longer returns; the output array holds both the kept and
        /// the new records.
        /// </summary>
        public BoolResult GetNewDatevUnternehmenAndSave(out DatevCompanyInfo[] datevCompanyInfos)
        {
            BoolResult result = new BoolResult();
            result.Result = true;
            result.Error = null;
            datevCompanyInfos = null;
            try
            {
                List<DatevCompanyInfo> allCompanies = new List<DatevCompanyInfo>();
                // erstmal alle Mandanten holen von Datev
                BoolResult retMandanten = GetAllDatevMandanten(out List<AccountingClient> listAccountingClients);
                // If fetching fails, that result is returned unchanged and datevCompanyInfos stays
                // null.
                if (retMandanten.Error != null)
                    return retMandanten;

                if (listAccountingClients.Count > 0)
                {
                    //die bereits gespeicherten Mandanten aus der Datenbank holen
                    List<DatevCompanyInfo> listExisitingCompInfos = DatevCompany.GetAll(_OdbcCon).ToList();
                    // Collects one line per client without a fiscal year, so one failing client
                    // does not stop the others.
                    string sErrors = string.Empty;

                    //alle hohlen, welch der die Datev liefert nicht im ZOrganisationen gibt ->Upsert
                    foreach (var accountingClient in listAccountingClients)
                    {
                        // Stored rows are matched to DATEV clients by comparing DATEV_COMPANY_ID
                        // with the client Id; the first match is used.
                        DatevCompanyInfo searchAccountingClientInCommorg = listExisitingCompInfos.Where(singleInfo => singleInfo.DATEV_COMPANY_ID == accountingClient.Id).FirstOrDefault();
                        if (searchAccountingClientInCommorg == null)
                        {
                            //neues Objekt erzeugen und aktee werte reinspielen
                            DatevCompanyInfo newDatevCompanyInfo = new DatevCompanyInfo();
                            newDatevCompanyInfo.DATEV_COMPANY_ID = accountingClient.Id;
                            // If this conversion throws, the outer catch ends the whole run, so
                            // later clients and all deletions are skipped.
                            newDatevCompanyInfo.DATEV_COMPANY_NR = Convert.ToInt32(accountingClient.Number);
                            newDatevCompanyInfo.DATEV_COMPANY_NAME = accountingClient.Name;

                            //da sich die Suche nach dem Wirtschaftsjahr auf einzelne Mandanten bezieht, muss das auch hier geschehen
                            BoolResult retWirtJahr = GetLastDatevWirtJahr(out FiscalYear fiscalYear, accountingClient.Id);
                            // A new client is stored only when a fiscal year within the search
                            // window was found; otherwise it is neither written nor returned.
                            if (retWirtJahr.Result)
                            {
                                // The client number comes from the fiscal year when it differs
                                // from the client's own number, for example Number "10001" with
                                // ClientNumber 10 gives 10. ClientNumber and AccountLength are
                                // read with .Value, so both must be set, or the exception ends the
                                // run through the outer catch.
                                if (fiscalYear.ClientNumber != Convert.ToInt32(accountingClient.Number))
                                    newDatevCompanyInfo.DATEV_CLIENT_NR = fiscalYear.ClientNumber.Value;
                                else
                                    newDatevCompanyInfo.DATEV_CLIENT_NR = Convert.ToInt32(accountingClient.Number);

                                newDatevCompanyInfo.DATEV_SKTOLEN = fiscalYear.AccountLength.Value;

                                //anlegen
                                DatevCompany.Write(newDatevCompanyInfo, _OdbcCon);

                                // The result of Write is not checked here, so the record is
                                // returned even if saving failed.
                                allCompanies.Add(newDatevCompanyInfo);
                            }
                            else
                            {
                                // The five-year wording refers to the backward search window in
                                // GetLastDatevWirtJahr.
                                sErrors += "Für den Mandanten '" + newDatevCompanyInfo.DATEV_COMPANY_NAME + "' konnte kein Wirtschaftsjahr gefunden werden, das innerhalb der letzten 5 Jahre liegt.\n";
                            }
                        }
                        else//wenn gefunden, dann Mandanten aus dem Cache entfernen ->bleiben übrig, müssen gelöscht werden
                        {
                            // The stored record is returned as read from the database; its values
                            // are not refreshed from DATEV.
                            allCompanies.Add(searchAccountingClientInCommorg);
                            // Removing matched rows leaves listExisitingCompInfos holding exactly
                            // the stored rows that DATEV did not return.
                            listExisitingCompInfos.Remove(searchAccountingClientInCommorg);
                        }
                    }

                    //alle Übrigen, die nicht von Datev geliefert werden sind überflüssig -> können gelöscht werden
                    foreach (var oldCompanyToDelete in listExisitingCompInfos)
                    {
                        // Rows are deleted by DATEV_COMPANY_ID.
                        DatevCompany.DeleteEntry(oldCompanyToDelete.DATEV_COMPANY_ID, _OdbcCon);
                    }

                    // Assigned even when errors were collected, so a false Result can still come
                    // with a filled array.
                    datevCompanyInfos = allCompanies.ToArray();

                    if (!string.IsNullOrWhiteSpace(sErrors))
                    {
                        result.Error = new CManageError(sErrors);
                        result.Result = false;
                    }
                }
                else
                {
                    //wenn es nix gibt
                    datevCompanyInfos = null;
                    return result;
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes the error text, stack trace included, and
                // datevCompanyInfos stays null because it is only assigned after the loops.
                result.Error = new CManageError(ex.ToString());
                result.Result = false;
            }
            return result;
        }

        /// <summary>
        /// Builds a fresh record for every DATEV client and writes all of them, without reading or
        /// deleting stored rows.
        /// </summary>
        public BoolResult GetAllDatevUnternehmenAndSave(out DatevCompanyInfo[] datevCompanyInfos)
        {
            BoolResult result = new BoolResult
            {
                Error = null,
                Result = true
            };

            datevCompanyInfos = null;

            try
            {
                List<DatevCompanyInfo> allCompanies = new List<DatevCompanyInfo>();

                // erstmal alle Mandanten holen von Datev
                BoolResult retMandanten = GetAllDatevMandanten(out List<AccountingClient> listAccountingClients);
                if (retMandanten.Error != null)
                    return retMandanten;

                if (listAccountingClients.Count > 0)
                {
                    string sErrors = string.Empty;

                    // erstmal die Mandanten durchlaufen
                    foreach (AccountingClient accountingClient in listAccountingClients)
                    {
                        DatevCompanyInfo newDatevCompanyInfo = new DatevCompanyInfo();
                        newDatevCompanyInfo.DATEV_COMPANY_ID = accountingClient.Id;
                        newDatevCompanyInfo.DATEV_COMPANY_NR = Convert.ToInt32(accountingClient.Number);
                        newDatevCompanyInfo.DATEV_COMPANY_NAME = accountingClient.Name;

                        BoolResult retWirtJahr = GetLastDatevWirtJahr(out FiscalYear fiscalYear, accountingClient.Id);
                        if (retWirtJahr.Result)
                        {
                            if (fiscalYear.ClientNumber != Convert.ToInt32(accountingClient.Number))
                                newDatevCompanyInfo.DATEV_CLIENT_NR = fiscalYear.ClientNumber.Value;
                            else
                                newDatevCompanyInfo.DATEV_CLIENT_NR = Convert.ToInt32(accountingClient.Number);


                            newDatevCompanyInfo.DATEV_SKTOLEN = fiscalYear.AccountLength.Value;

                            // Only clients with a fiscal year are collected; the rest add a line
                            // to sErrors.
                            allCompanies.Add(newDatevCompanyInfo);
                        }
                        else
                        {
                            sErrors += "Für den Mandanten '" + newDatevCompanyInfo.DATEV_COMPANY_NAME + "' konnte kein Wirtschaftsjahr gefunden werden, das innerhalb der letzten 5 Jahre liegt.\n";
                        }
                    }

                    // jetzt in die Datenbank schreiben
                    foreach (DatevCompanyInfo datevCompanyInfo in allCompanies)
                    {
                        // Writing starts only after every client has been converted, so an
                        // exception during conversion prevents any write. A failed write adds a
                        // line with its reason, and the record stays in the returned array.
                        BoolResult writeRet = DatevCompany.Write(datevCompanyInfo, _OdbcCon);
                        if (writeRet.Error != null)
                        {
                            sErrors += "Der Mandant '" + datevCompanyInfo.DATEV_COMPANY_NAME + "' konnte nicht gespeichert werden. Grund:" + writeRet.Error.ErrorMsg + "\n";
                        }
                    }

                    // Also contains records whose write failed; callers must check Result and
                    // Error as well.
                    datevCompanyInfos = allCompanies.ToArray();

                    if (!string.IsNullOrWhiteSpace(sErrors))
                    {
                        result.Result = false;
                        result.Error = new CManageError(sErrors);
                    }
                }
                else
                    datevCompanyInfos = null;
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Error = new CManageError(ex.ToString());
            }

            return result;
        }


        /// <summary>
        /// Prüft die Wirtschaftsjahrdaten des DATEV-Äquivalents und holt die letzen Wirtschaftsjahre ab bzw. holt die mit der entsprechenden BUPeriode
        /// Bei Wiederspruch innerhalb BU-Periode, wird das letzte passende Wirtschaftsjahr zurückgeliefert
        /// </summary>
        /// <param name="fiscalYear"></param>
        /// <param name="sForBUPeriode"></param>
        public BoolResult GetLastDatevWirtJahr(out FiscalYear fiscalYear, string sClientID, string sForBUPeriode = null)
        {
            fiscalYear = null;

            BoolResult result = new BoolResult();

            string sTempClientID = sClientID;

            // One request per call, so each save method sends one request for each DATEV client.
            ApiResponse<List<FiscalYear>> fiscalYearsResponse = _clientApiList.WirtschaftsjahreApi.GetFiscalYearsByClientID(sTempClientID);
            // A missing response object falls through to the fixed error at the end.
            if (fiscalYearsResponse.CompleteResponse != null)
            {
                if (fiscalYearsResponse.CompleteResponse.StatusCode == HttpStatusCode.ServiceUnavailable)
                {
                    result.Result = false;
                    result.Error = new CManageError("Der DATEVconnect-Dienst ist nicht erreichbar!");
                    return result;
                }

                // 204 No Content is accepted along with 200; Data may then be null, which ends as
                // the "no fiscal year" error below.
                if (fiscalYearsResponse.CompleteResponse.StatusCode == HttpStatusCode.NoContent || fiscalYearsResponse.CompleteResponse.StatusCode == HttpStatusCode.OK)
                {
                    int iBUPeriode = 0;
                    if (!string.IsNullOrWhiteSpace(sForBUPeriode))
                    {
                        // The first two characters are dropped and the rest is parsed as the year,
                        // so a value ending in "2023" after two leading characters gives 2023. If
                        // parsing fails, iBUPeriode stays 0 and nothing matches; a string shorter
                        // than two characters throws here, and this method does not catch it.
                        int.TryParse(sForBUPeriode.Remove(0, 2), out iBUPeriode);

                        if (fiscalYearsResponse.Data != null)
                        {
                            foreach (var singleFY in fiscalYearsResponse.Data)
                            {
                                // The loop does not stop at a match, so the last fiscal year in
                                // Data order that begins in the year wins.
                                if (singleFY.Begin.Value.Year == iBUPeriode)
                                    fiscalYear = singleFY;
                            }
                        }
                    }
                    else
                    {
                        //erstmal nach dem jahr suchen
                        if (fiscalYearsResponse.Data != null && fiscalYearsResponse.Data.Count > 0)
                        {
                            // Without a booking period, the search starts at the current year and
                            // steps back one year per pass.
                            iBUPeriode = DateTime.Now.Year;
                            bool bBreak = false;

                            while (!bBreak)
                            {
                                // Within one pass the last matching entry wins as well.
                                foreach (var singleFY in fiscalYearsResponse.Data)
                                {
                                    if (singleFY.Begin.Value.Year == iBUPeriode)
                                    {
                                        bBreak = true;
                                        fiscalYear = singleFY;
                                    }
                                }

                                if (!bBreak)
                                {
                                    // With current year Y the passes check Y, Y-1, down to Y-5
                                    // (six years); stepping to Y-6 ends the search. Fiscal years
                                    // that begin after Y are never chosen.
                                    iBUPeriode -= 1;

                                    //es wird nur innerhalb der letzten 5 Jahre gesucht
                                    if (iBUPeriode < DateTime.Now.Year - 5)
                                        bBreak = true;
                                }
                            }
                        }
                    }

                    // Success means only that a fiscal year was found; the two error texts tell
                    // apart the search by booking period and the search by recent years.
                    if (fiscalYear != null)
                    {
                        result.Result = true;
                        result.Error = null;
                    }
                    else
                    {
                        result.Result = false;
                        if (!string.IsNullOrWhiteSpace(sForBUPeriode))
                            result.Error = new CManageError("Zu der aktuell eingestellten Buchungsperiode konnte kein Wirtschaftsjahr vom DATEV-System abgerufen werden!");
                        else
                            result.Error = new CManageError("Es konnte kein Wirtschaftsjahr vom DATEV-System abgerufen werden!");
                    }
                }
                else
                {
                    // Any other status gets its error text built from the full HTTP response.
                    result.Error = new CManageError(DatevConnectApiClientController.BuildErrorMessageFromResponse(fiscalYearsResponse.CompleteResponse));
                    result.Result = false;
                }
            }
            else
            {
                result.Result = false;
                result.Error = new CManageError("Das DATEV-System lieferte kein Response-Objekt zurück!");
            }
            return result;
        }
    }
}
