/*
 * Moves master data between the local accounting records and the DATEVconnect API for one client
 * and fiscal year, and writes booking batches. Debtors, creditors, general ledger accounts and
 * cost centers are fetched, converted into local info objects and back, then sent as updates.
 * Number helpers pad local account and cost center numbers into DATEV identifiers and cut DATEV
 * numbers back into local ones, so the Build methods and the Get and Set methods must use the same
 * digit-length setting. Most API methods follow one pattern: check the fiscal year, call the
 * endpoint, sort the HTTP status into an outcome, write failures to the log table over the ODBC
 * connection, and return a result object. Cost center calls first resolve and check a cost system
 * through GetKostSystem.
 */
using DatevConnectApiClient;
using DatevConnectApiClient.Management;
using DatevConnectApiClient.Management.Logging;
using UAManagement;
using DatevConnectApiClient.Client;
using DatevConnectApiClient.Controller;
using DatevConnectApiClient.Models;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using UAManagement.Fibu;

namespace DatevConnectApiClient.Management
{
    /// <summary>
    /// Holds the settings for one client and fiscal year, fixed at construction, and uses them on
    /// every request. No state changes between calls apart from the objects callers pass in, which
    /// several methods change in place.
    /// </summary>
    public class DatevConnectStammdatenOperator
    {
        #region Fields
        /// <summary>
        /// Only passed to DatevConnectLoggingHelper as the target for error entries; this class
        /// neither queries it nor opens it itself.
        /// </summary>
        private OdbcConnection _OdbcCon;
        /// <summary>
        /// Gives access to the API groups used here: business partners, general ledger accounts,
        /// cost centers, cost systems and booking batches, all sharing the client handed to the
        /// constructor.
        /// </summary>
        private AccountingApiList _accountingApiList;
        /// <summary>
        /// Client identifier sent as the first path value of every DATEVconnect request made here.
        /// </summary>
        private string _sDatevClientID = string.Empty;
        /// <summary>
        /// Fiscal year sent with most requests. When it is blank, nearly every API method stops
        /// before any network call, logs and returns a failure. WriteDatevBuchungsstapel and
        /// GetKostenstellenAsIntern send a fiscal year given by the caller instead.
        /// </summary>
        private string _sDatevFiscalYearID = string.Empty;
        /// <summary>
        /// Together with _nFibu and _nKanzlei this number tags every log entry, and it is copied
        /// into each PersonenKontoInfo built from DATEV data.
        /// </summary>
        private int _nMandNr;
        private int _nFibu;
        private int _nKanzlei;
        /// <summary>
        /// Only copied into PersonenKontoInfo objects built from DATEV debtors and creditors; it is
        /// not used in any request.
        /// </summary>
        private int _nBetriebNr;
        /// <summary>
        /// Digit count of a local general ledger account number. It sets how many zeros
        /// BuildDatevSKToID appends to reach eight digits, how many digits BuildKtoFromAccountNr
        /// keeps, and how many trailing characters the ledger overload of GetKontosAsIntern strips.
        /// </summary>
        private int _nSktoLength;
        /// <summary>
        /// Chooses the cost center ID length limit in BuildDatevKstID: 36 characters when set,
        /// otherwise 8.
        /// </summary>
        private bool _bDatevFieldExtensionsActive;
        /// <summary>
        /// Configured cost system for the first cost center kind. GetKostSystem uses only its last
        /// character as the DATEV cost system ID.
        /// </summary>
        private string _sDatevKost1_KostSystem = string.Empty;
        /// <summary>
        /// Same as the field above, for the second cost center kind.
        /// </summary>
        private string _sDatevKost2_KostSystem = string.Empty;
        #endregion

        #region Constructor
        /// <summary>
        /// Stores the values as given without checks. The ODBC connection string only has to be
        /// valid once a log entry is written, and a null fiscal year ID counts as blank for the
        /// guards later on.
        /// </summary>
        public DatevConnectStammdatenOperator(DatevConnectApiClient.Client.DatevApiClient accountingApiClient,
                                              int nMandNr,
                                              int nFibu,
                                              int nKanzlei,
                                              int nBetriebNr,
                                              string sDatevClientID,
                                              string sDatevFiscalYearID,
                                              int nSktoLength,
                                              bool bDatevFieldExtensionsActive,
                                              string sDatevKost1_KostSystem,
                                              string sDatevKost2_KostSystem,
                                              string sOdbcConString)
        {
            // The connection object is created here but not opened; the logging helper receives it
            // on every error entry.
            _OdbcCon = new OdbcConnection(sOdbcConString);
            // All API groups go through this one wrapper around the caller's client, so every
            // request made here uses that client's configuration.
            _accountingApiList = new AccountingApiList(accountingApiClient);
            _nMandNr = nMandNr;
            _nFibu = nFibu;
            _nKanzlei = nKanzlei;
            _nBetriebNr = nBetriebNr;
            _sDatevClientID = sDatevClientID;
            _sDatevFiscalYearID = sDatevFiscalYearID;
            _nSktoLength = nSktoLength;
            _bDatevFieldExtensionsActive = bDatevFieldExtensionsActive;
            _sDatevKost1_KostSystem = sDatevKost1_KostSystem;
            _sDatevKost2_KostSystem = sDatevKost2_KostSystem;
        }
        #endregion

        #region Contacts

        #region Public Methods
        /// <summary>
        /// BP-Konto-Werte auf den DATEV-Wert berechnen.
        /// </summary>
        public string BuildDatevKtoID(long lnKtoNr)
        {
            // Pads the decimal digits of the number with trailing zeros up to nine characters. For
            // example, 12345 becomes "123450000". BuildKtoFromAccountNr reverses this by keeping
            // only the leading digits.
            string sDatevKtoID = "";

            string lstrNr = lnKtoNr.ToString();
            int nLen = lstrNr.Length;
            // The loop runs 9 minus the digit count times. Each pass assigns both variables, so
            // the result holds the last padded string: four digits get five zeros and eight digits
            // get one.
            for (int n = nLen; n < 9; n++)
            {
                sDatevKtoID = lstrNr = lstrNr + "0";
            }

            return sDatevKtoID;
        }

        /// <summary>
        /// Kostenstelle auf den DATEV-Wert berechnen.
        /// </summary>
        private string BuildDatevKstID(string sKostenstelle)
        {
            string sDatevKstID = "";
            // Default limit for a cost center ID. The field extension flag below raises it to 36.
            int nMaxLength = 8;
            if (_bDatevFieldExtensionsActive)
                nMaxLength = 36;
            // Values shorter than the limit pass through unchanged. Values of exactly the limit or
            // longer are cut to their first nMaxLength characters; with extensions off,
            // "ABCDEFGHIJ" becomes "ABCDEFGH". The argument must not be null, since reading Length
            // would throw.
            if (sKostenstelle.Length < nMaxLength)
            {
                sDatevKstID = sKostenstelle;
            }
            else
            { 
                sDatevKstID = sKostenstelle.Substring(0, nMaxLength);
            }
            return sDatevKstID;
        }

        /// <summary>
        /// Sachkonto-Werte auf DATEV-Wert berechnen.
        /// </summary>
        public string BuildDatevSKToID(long lnNr)
        {
            // Appends 8 minus _nSktoLength zeros to the decimal digits. With _nSktoLength 4, the
            // number 1200 becomes "12000000". With _nSktoLength 8 or more the loop never runs and
            // the digits are returned unchanged. The ledger overload of GetKontosAsIntern reverses
            // this by stripping the same number of trailing characters.
            string strReturn = lnNr.ToString();
            int nSaknrLength = _nSktoLength;
            int nLength = 8 - nSaknrLength;
            for (int n = 0; n < nLength; n++)
            {
                strReturn = strReturn + "0";
            }

            return strReturn;
        }

        /// <summary>
        /// Kontonummer aus AccountNr (SachkontoNr + PersonenkontoNr) von DATEV ermitteln.
        /// </summary>
        /// <param name="nDatevAccountNr"></param>
        /// <returns></returns>
        public long BuildKtoFromAccountNr(int nDatevAccountNr)
        {
            // The personal account number keeps one digit more than a ledger account number, which
            // matches the nine-digit form BuildDatevKtoID produces.
            int nSaknrLength = _nSktoLength;
            long lnKtoNr = 0;
            // Remove keeps only the first _nSktoLength + 1 digits. With _nSktoLength 4, 123450000
            // becomes "12345", then 12345, which reverses BuildDatevKtoID(12345). A number with
            // fewer digits than that makes Remove throw ArgumentOutOfRangeException. If parsing
            // fails, the result stays 0.
            Int64.TryParse(nDatevAccountNr.ToString().Remove(nSaknrLength + 1), out lnKtoNr);
            return lnKtoNr;
        }

        /// <summary>
        /// Alle Debitoren des Mandanten aus DATEV holen.
        /// </summary>
        /// <returns></returns>
        public bool GetAllDatevDebitor(out List<Debitor> listDatevDebitor)
        {
            // The out list is set before any check, so every failure path hands back an empty list
            // rather than null.
            listDatevDebitor = new List<Debitor>();
            // Without a fiscal year no request is sent. The reason is only logged, because this
            // method returns a plain bool and not a result object.
            if (String.IsNullOrWhiteSpace(_sDatevFiscalYearID))
            {
                DatevConnectLoggingHelper.WriteErrorEntry("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_DEBI, _OdbcCon);
                return false;
            }

            // Fetches the debtors of the configured client and fiscal year in one call; only the
            // client ID, fiscal year and the "all" value are supplied.
            ApiResponse<List<Debitor>> datevDebitors = _accountingApiList.GeschftspartnerApi.GetDebitorsByClientID(_sDatevClientID, _sDatevFiscalYearID, null, null, null,null, "all");
            // A missing response object means no HTTP status is available; that case goes to the
            // final else branch.
            if (datevDebitors.CompleteResponse != null)
            {
                // 503 is tested first so that it gets its own message. The next branch treats
                // every status other than 200 and 204 as an error and logs the text built from the
                // response.
                if (datevDebitors.CompleteResponse.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable)
                {
                    DatevConnectLoggingHelper.WriteErrorEntry("Der DATEVconnect-Dienst ist nicht erreichbar!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_DEBI, _OdbcCon);
                    return false;
                }
                else if (datevDebitors.CompleteResponse.StatusCode != System.Net.HttpStatusCode.OK && datevDebitors.CompleteResponse.StatusCode != System.Net.HttpStatusCode.NoContent)
                {
                    DatevConnectLoggingHelper.WriteErrorEntry(DatevConnectApiClientController.BuildErrorMessageFromResponse(datevDebitors.CompleteResponse), _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_DEBI, _OdbcCon);
                    return false;
                }
                else if (datevDebitors.Data != null && datevDebitors.Data.Count > 0)
                {
                    listDatevDebitor = datevDebitors.Data;
                    return true;
                }
                else
                {
                    // A 204 answer or an empty list is logged and returns false here.
                    // GetAllDatevCreditor and GetAllDatevSachkonto return true with an error in
                    // the same situation.
                    DatevConnectLoggingHelper.WriteErrorEntry("Das DATEV-System lieferte keine Debitoren zurück!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_DEBI, _OdbcCon);
                    return false;
                }
            }
            else
            {
                DatevConnectLoggingHelper.WriteErrorEntry("Das DATEV-System lieferte kein Response-Objekt zurück!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_DEBI, _OdbcCon);
                return false;
            }
        }

        /// <summary>
        /// Einzelnes Debitor von der DATEV holen.
        /// </summary>
        /// <param name="lnNr">Nummer des Debitors</param>
        /// <param name="datevDebitor">Datevdebitor</param>
        /// <returns>Ergebnisobject von der Operation</returns>
        public BoolResult GetDatevDebitor(long lnNr, out Debitor datevDebitor)
        {
            // The out value is cleared first, so it stays null on every path except a found
            // debtor.
            datevDebitor = null;
            var objBoolResult = new BoolResult();
            // The local account number is padded to the nine-digit DATEV ID, for example 12345
            // becomes "123450000", and the lookup uses that ID.
            string sDatevID = BuildDatevKtoID(lnNr);
            // The guard writes both a log entry and the returned error. Later failures do the
            // same, so callers get the message without reading the log.
            if (String.IsNullOrWhiteSpace(_sDatevFiscalYearID))
            {
                DatevConnectLoggingHelper.WriteErrorEntry("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_DEBI, _OdbcCon);
                objBoolResult.Error = new CManageError("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!");
                objBoolResult.Result = false;
                return objBoolResult;
            }

            // Requests the single debtor by padded ID for the configured client and fiscal year,
            // with the "all" value as the last argument.
            ApiResponse<Debitor> datevDebitors = _accountingApiList.GeschftspartnerApi.GetDebitorByID(_sDatevClientID, _sDatevFiscalYearID, sDatevID, null, "all");
            if (datevDebitors.CompleteResponse != null)
            {
                if (datevDebitors.CompleteResponse.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable)
                {
                    DatevConnectLoggingHelper.WriteErrorEntry("Der DATEVconnect-Dienst ist nicht erreichbar!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_DEBI, _OdbcCon);
                    objBoolResult.Result = false;
                    objBoolResult.Error = new CManageError("Der DATEVconnect-Dienst ist nicht erreichbar!");
                }
                else if (datevDebitors.CompleteResponse.StatusCode != System.Net.HttpStatusCode.OK && datevDebitors.CompleteResponse.StatusCode != System.Net.HttpStatusCode.NoContent && datevDebitors.CompleteResponse.StatusCode != System.Net.HttpStatusCode.NotFound)
                {
                    DatevConnectLoggingHelper.WriteErrorEntry(DatevConnectApiClientController.BuildErrorMessageFromResponse(datevDebitors.CompleteResponse), _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_DEBI, _OdbcCon);
                    objBoolResult.Error = new CManageError(DatevConnectApiClientController.BuildErrorMessageFromResponse(datevDebitors.CompleteResponse));
                    objBoolResult.Result = false;
                }
                else if (datevDebitors.Data != null && datevDebitors.CompleteResponse.StatusCode != System.Net.HttpStatusCode.NotFound)
                {
                    datevDebitor = datevDebitors.Data;
                    objBoolResult.Result = true;
                    objBoolResult.Error = null;
                }
                else
                {
                    // The not-found case sets Result true together with an Error and leaves the
                    // debtor null. Callers have to check Error or the out value, not only Result,
                    // to tell a missing debtor apart from a found one.
                    DatevConnectLoggingHelper.WriteErrorEntry("Der Debitor '" + lnNr.ToString() + "' ist nicht im DATEV-System vorhanden!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_DEBI, _OdbcCon);
                    objBoolResult.Error = new CManageError("Der Debitor '" + lnNr.ToString() + "' ist nicht im DATEV-System vorhanden!");
                    objBoolResult.Result = true;
                }
            }
            else
            {
                DatevConnectLoggingHelper.WriteErrorEntry("Das DATEV-System lieferte kein Response-Objekt zurück!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_DEBI, _OdbcCon);
                objBoolResult.Result = false;
                objBoolResult.Error = new CManageError("Das DATEV-System lieferte kein Response-Objekt zurück!");
            }

            return objBoolResult;
        }

        /// <summary>
        /// Einzelnes Debitor wegschreiben zum DATEV.
        /// </summary>
        /// <param name="debitor">Debitorobject</param>
        /// <param name="lnKtoNr">Kontonummer des Debitors</param>
        /// <returns>Ergebnisobject der Operation</returns>
        public BoolResult SetDatevDebitor(Debitor debitor, long lnKtoNr)
        {
            // Unlike the lookup, the result here starts with no values set. Each branch below sets
            // Result and Error explicitly.
            var objBoolResult = new BoolResult();
            if (String.IsNullOrWhiteSpace(_sDatevFiscalYearID))
            {
                DatevConnectLoggingHelper.WriteErrorEntry("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_DEBI, _OdbcCon);
                objBoolResult.Error = new CManageError("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!");
                objBoolResult.Result = false;
                return objBoolResult;
            }

            // Entfernt wegen internem Datev-Fehler
            debitor.AccountNumber = null;
            // The caller's debtor object is changed in place: its Id is replaced by the padded
            // form of lnKtoNr, for example 4711 becomes "471100000", and the update targets that
            // same ID.
            debitor.Id = BuildDatevKtoID(lnKtoNr);
            // The body is typed as ErrorMessage but is never read; only the HTTP status decides
            // the outcome.
            ApiResponse<ErrorMessage> result = _accountingApiList.GeschftspartnerApi.UpdateSingleDebitorByID(_sDatevClientID, _sDatevFiscalYearID, debitor.Id, debitor);
            if (result.CompleteResponse != null)
            {
                if (result.CompleteResponse.StatusCode == HttpStatusCode.ServiceUnavailable)
                {
                    DatevConnectLoggingHelper.WriteErrorEntry("Der DATEVconnect-Dienst ist nicht erreichbar!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_DEBI, _OdbcCon);
                    objBoolResult.Result = false;
                    objBoolResult.Error = new CManageError("Der DATEVconnect-Dienst ist nicht erreichbar!");
                }
                else if (result.CompleteResponse.StatusCode != System.Net.HttpStatusCode.OK && result.CompleteResponse.StatusCode != System.Net.HttpStatusCode.NoContent)
                {
                    DatevConnectLoggingHelper.WriteErrorEntry(DatevConnectApiClientController.BuildErrorMessageFromResponse(result.CompleteResponse), _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_DEBI, _OdbcCon);
                    objBoolResult.Result = false;
                    objBoolResult.Error = new CManageError(DatevConnectApiClientController.BuildErrorMessageFromResponse(result.CompleteResponse));
                }
                else
                {
                    objBoolResult.Result = true;
                    objBoolResult.Error = null; 
                }
            }
            else
            {
                DatevConnectLoggingHelper.WriteErrorEntry("Das DATEV-System lieferte kein Response-Objekt zurück!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_DEBI, _OdbcCon);
                objBoolResult.Result = false;
                objBoolResult.Error = new CManageError("Das DATEV-System lieferte kein Response-Objekt zurück!");
            }

            return objBoolResult;
        }

        /// <summary>
        /// PersonenkontoInfo auf Debitor-Werte berechnen.
        /// </summary>
        /// <param name="personenKontoInfo">PersonenkontoInfo</param>
        /// <param name="datevDebitor">Datev-Debitor</param>
        /// <returns>Ergebnisobject der Operation</returns>
        public BoolResult BuildDatevDebitorFromPerKontoInfo(PersonenKontoInfo personenKontoInfo, ref Debitor datevDebitor)
        {
            // The result is set only at the end of the try block. Any exception inside, such as a
            // null debtor, a null info object or a VAT ID shorter than two characters, turns into
            // Result false carrying the exception text.
            BoolResult objBoolResult = new BoolResult();
            try
            {
                // Entfernt wegen internem Datev-Fehler
                datevDebitor.AccountNumber = null;
                // Only the debtor mapping copies KUNDENNR into BusinessPartnerNumber. The creditor
                // mapping does not set that field.
                datevDebitor.BusinessPartnerNumber = personenKontoInfo.KUNDENNR;
                datevDebitor.ShortName = personenKontoInfo.BEZEICHNUNG;
                // An activity flag already set by DATEV is kept as it is. Only an unset flag is
                // defaulted to active.
                if (!datevDebitor.IsBusinessPartnerActive.HasValue)
                {
                    datevDebitor.IsBusinessPartnerActive = true;
                }
                // A legal entity type already present is kept; only a blank one is filled with the
                // legal-person value.
                if (string.IsNullOrWhiteSpace(datevDebitor.LegalEntityType))
                {
                    datevDebitor.LegalEntityType = "legal_person";
                }
                // Name rule: FIRMENBEZ when it is not blank, otherwise BEZEICHNUNG. The chosen
                // text goes into both LegalName and Caption. A missing LegalPerson is created
                // first.
                if (datevDebitor.LegalPerson != null)
                {
                    if (String.IsNullOrWhiteSpace(personenKontoInfo.FIRMENBEZ))
                    {
                        datevDebitor.LegalPerson.LegalName = personenKontoInfo.BEZEICHNUNG;
                        datevDebitor.Caption = personenKontoInfo.BEZEICHNUNG;
                    }
                    else
                    {
                        datevDebitor.LegalPerson.LegalName = personenKontoInfo.FIRMENBEZ;
                        datevDebitor.Caption = personenKontoInfo.FIRMENBEZ;
                    }
                }
                else
                {
                    if (String.IsNullOrWhiteSpace(personenKontoInfo.FIRMENBEZ))
                    {
                        datevDebitor.LegalPerson = new DatevLegalPerson();
                        datevDebitor.LegalPerson.LegalName = personenKontoInfo.BEZEICHNUNG;
                        datevDebitor.Caption = personenKontoInfo.BEZEICHNUNG;
                    }
                    else
                    {
                        datevDebitor.LegalPerson = new DatevLegalPerson();
                        datevDebitor.LegalPerson.LegalName = personenKontoInfo.FIRMENBEZ;
                        datevDebitor.Caption = personenKontoInfo.FIRMENBEZ;
                    }
                }
                // Splits the VAT ID after its first two characters: "DE123456789" gives country
                // "DE" and number "123456789". When U_ST_ID is empty, the debtor's existing VAT
                // fields are left as they are.
                if (!string.IsNullOrEmpty(personenKontoInfo.U_ST_ID) && personenKontoInfo.U_ST_ID != "")
                {
                    datevDebitor.EuVatIdCountryCode = personenKontoInfo.U_ST_ID.Substring(0, 2);
                    datevDebitor.EuVatIdNumber = personenKontoInfo.U_ST_ID.Remove(0, 2);
                }

                // If accounting information already exists, the tax number is either replaced or
                // cleared to null. Without it, the block is created only when there is a tax
                // number to store.
                if (datevDebitor.AccountingInformation != null)
                {
                    if (!string.IsNullOrEmpty(personenKontoInfo.STEUERNR) && personenKontoInfo.STEUERNR != "")
                    {
                        datevDebitor.AccountingInformation.TaxNumber = personenKontoInfo.STEUERNR;
                    }
                    else
                    {
                        datevDebitor.AccountingInformation.TaxNumber = null;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(personenKontoInfo.STEUERNR) && personenKontoInfo.STEUERNR != "")
                    {
                        datevDebitor.AccountingInformation = new DatevDebitorAccountingInformation()
                        {
                            TaxNumber = personenKontoInfo.STEUERNR
                        };
                    }
                }

                // Only the first address is overwritten. Its six descriptive fields are cleared
                // and the postal fields are copied over; any further addresses stay untouched.
                if ((datevDebitor.Addresses != null) && datevDebitor.Addresses.Count > 0)
                {
                    datevDebitor.Addresses[0].AdditionalCorrespondenceTitle = null;
                    datevDebitor.Addresses[0].AdditionalDeliveryText1 = null;
                    datevDebitor.Addresses[0].AdditionalDeliveryText2 = null;
                    datevDebitor.Addresses[0].AddressAppendix = null;
                    datevDebitor.Addresses[0].AddressType = null;
                    datevDebitor.Addresses[0].AddressUsageType = null;
                    datevDebitor.Addresses[0].City = personenKontoInfo.ORT;
                    datevDebitor.Addresses[0].CountryCode = personenKontoInfo.LKZ;
                    datevDebitor.Addresses[0].PostOfficeBox = personenKontoInfo.POSTFACH;
                    datevDebitor.Addresses[0].Street = personenKontoInfo.STRASSE;
                    datevDebitor.Addresses[0].PostalCode = personenKontoInfo.PLZ;
                }
                else
                {
                    // Without an address, a list with exactly one new address is created. It gets
                    // a fresh GUID as its ID.
                    datevDebitor.Addresses = new List<DatevAddress>();
                    datevDebitor.Addresses.Add(new DatevAddress()
                    {
                        Id = Guid.NewGuid().ToString(),
                        Street = personenKontoInfo.STRASSE,
                        City = personenKontoInfo.ORT,
                        CountryCode = personenKontoInfo.LKZ,
                        PostalCode = personenKontoInfo.PLZ,
                        PostOfficeBox = personenKontoInfo.POSTFACH
                    });
                }

                // The communication list is always replaced, so existing entries and their IDs are
                // dropped even when all four source fields are empty. The order email, fax, TEL1,
                // TEL2 matters because the reverse mapping reads the first and second phone
                // entries as TEL1 and TEL2.
                List<DatevCommunication> listDatevComm = new List<DatevCommunication>();
                if (!string.IsNullOrEmpty(personenKontoInfo.EMAIL) && personenKontoInfo.EMAIL != "")
                {
                    DatevCommunication datevComm = new DatevCommunication();
                    datevComm.Id = Guid.NewGuid().ToString();
                    datevComm.CommunicationDataContent = personenKontoInfo.EMAIL;
                    datevComm.CommunicationType = "email";
                    listDatevComm.Add(datevComm);
                }
                if (!string.IsNullOrEmpty(personenKontoInfo.FAX) && personenKontoInfo.FAX != "")
                {
                    DatevCommunication datevComm = new DatevCommunication();
                    datevComm.Id = Guid.NewGuid().ToString();
                    datevComm.CommunicationDataContent = personenKontoInfo.FAX;
                    datevComm.CommunicationType = "fax";
                    listDatevComm.Add(datevComm);
                }
                if (!string.IsNullOrEmpty(personenKontoInfo.TEL1) && personenKontoInfo.TEL1 != "")
                {
                    DatevCommunication datevComm = new DatevCommunication();
                    datevComm.Id = Guid.NewGuid().ToString();
                    datevComm.CommunicationDataContent = personenKontoInfo.TEL1;
                    datevComm.CommunicationType = "phone";
                    listDatevComm.Add(datevComm);
                }
                if (!string.IsNullOrEmpty(personenKontoInfo.TEL2) && personenKontoInfo.TEL2 != "")
                {
                    DatevCommunication datevComm = new DatevCommunication();
                    datevComm.Id = Guid.NewGuid().ToString();
                    datevComm.CommunicationDataContent = personenKontoInfo.TEL2;
                    datevComm.CommunicationType = "phone";
                    listDatevComm.Add(datevComm);
                }
                datevDebitor.Communications = listDatevComm;

                List<DatevBank> listdatevBank = new List<DatevBank>();
                // A bank entry is created when the account number and bank code are both filled,
                // or when an IBAN is filled. Both entries take their country code from LKZ.
                if ((!string.IsNullOrWhiteSpace(personenKontoInfo.BANKKONTO) && !string.IsNullOrWhiteSpace(personenKontoInfo.BLZ)) || (!string.IsNullOrWhiteSpace(personenKontoInfo.IBAN)))
                {
                    DatevBank datevBank = new DatevBank();
                    datevBank.Id = Guid.NewGuid().ToString();
                    datevBank.BankAccountNumber = personenKontoInfo.BANKKONTO;
                    datevBank.BankCode = personenKontoInfo.BLZ;
                    datevBank.Bic = personenKontoInfo.BIC1;
                    datevBank.Iban = personenKontoInfo.IBAN;
                    datevBank.CountryCode = personenKontoInfo.LKZ;
                    listdatevBank.Add(datevBank);
                }
                if ((!string.IsNullOrWhiteSpace(personenKontoInfo.BANKKONTO2) && !string.IsNullOrWhiteSpace(personenKontoInfo.BLZ2)) || (!string.IsNullOrWhiteSpace(personenKontoInfo.IBAN2)))
                {
                    DatevBank datevBank = new DatevBank();
                    datevBank.Id = Guid.NewGuid().ToString();
                    datevBank.BankAccountNumber = personenKontoInfo.BANKKONTO2;
                    datevBank.BankCode = personenKontoInfo.BLZ2;
                    datevBank.Bic = personenKontoInfo.BIC2;
                    datevBank.Iban = personenKontoInfo.IBAN2;
                    datevBank.CountryCode = personenKontoInfo.LKZ;
                    listdatevBank.Add(datevBank);
                }
                // Existing banks are replaced only if at least one entry was built. With no local
                // bank data, the banks already at DATEV stay unchanged.
                if (listdatevBank.Count > 0)
                {
                    datevDebitor.Banks = listdatevBank;                    
                }
                objBoolResult.Error = null;
                objBoolResult.Result = true;

            }
            catch (Exception ex)
            {
                objBoolResult.Error = new CManageError(ex.ToString());
                objBoolResult.Result = false;
            }

            return objBoolResult;
        }

        /// <summary>
        /// Debitor-Werte, PersonenkontoInfo auf zurückberechnen.
        /// </summary>
        /// <param name="datevDebitor">Debitorobject</param>
        /// <param name="newPersKontoInfo">PersonenkontoInfo</param>
        /// <returns>Ergebnisobject der Operation</returns>
        public BoolResult BuildPersKontoInfoFromDatevDebitor(Debitor datevDebitor, out PersonenKontoInfo newPersKontoInfo)
        {
            // A fresh info object is handed out even when the mapping later fails, so the out
            // value is never null.
            newPersKontoInfo = new PersonenKontoInfo();
            BoolResult objBoolResult = new BoolResult();
            try
            {
                long datevDebitorKontoNr = 0;
                // The account number is converted to an int and cut by BuildKtoFromAccountNr: with
                // _nSktoLength 4, "123450000" becomes 12345. A conversion or length failure throws
                // and ends in the catch block.
                Int64.TryParse(BuildKtoFromAccountNr(Convert.ToInt32(datevDebitor.AccountNumber)).ToString(), out datevDebitorKontoNr);
                newPersKontoInfo.NR = datevDebitorKontoNr;
                // The debtor mapping sets SA to 1. BuildPersKontoInfoFromDatevCreditor sets 2.
                newPersKontoInfo.SA = 1;
                newPersKontoInfo.KontenVorschlag = new Sys_Konten_VorschlagInfo();
                // Mandant, Fibu, Kanzlei and Betrieb come from this operator's settings and not
                // from the DATEV record.
                newPersKontoInfo.MANDNR = _nMandNr;
                newPersKontoInfo.FIBU = _nFibu;
                newPersKontoInfo.KANZLEI = _nKanzlei;
                newPersKontoInfo.BETRIEBNR = _nBetriebNr;
                // Most string fields turn null into an empty string. PLZ below is copied without
                // that replacement.
                newPersKontoInfo.BEZEICHNUNG = datevDebitor.ShortName == null ? "" : datevDebitor.ShortName;
                // Joins country code and number into one VAT ID, which reverses the split done
                // when building the debtor.
                newPersKontoInfo.U_ST_ID = (datevDebitor.EuVatIdCountryCode == null ? "" : datevDebitor.EuVatIdCountryCode) + (datevDebitor.EuVatIdNumber == null ? "" : datevDebitor.EuVatIdNumber);
                // Without accounting information, STEUERNR is not assigned at all and keeps the
                // info object's default.
                if (datevDebitor.AccountingInformation != null)
                {
                    newPersKontoInfo.STEUERNR = datevDebitor.AccountingInformation.TaxNumber == null ? "" : datevDebitor.AccountingInformation.TaxNumber;
                }
                // Cost assignment fields are always blanked. DATEV data is not used to fill them.
                newPersKontoInfo.KontenVorschlag.KOST1 = "";
                newPersKontoInfo.KontenVorschlag.KOST2 = "";
                newPersKontoInfo.KOST_WERT = "";

                // Only the first two bank entries are read, into the first and second bank fields.
                // Any further entries are ignored.
                if ((datevDebitor.Banks != null) && datevDebitor.Banks.Count > 0)
                {
                    newPersKontoInfo.BANKKONTO = datevDebitor.Banks[0].BankAccountNumber == null ? "" : datevDebitor.Banks[0].BankAccountNumber;
                    newPersKontoInfo.BLZ = datevDebitor.Banks[0].BankCode == null ? "" : datevDebitor.Banks[0].BankCode;
                    newPersKontoInfo.IBAN = datevDebitor.Banks[0].Iban == null ? "" : datevDebitor.Banks[0].Iban;
                    newPersKontoInfo.BIC1 = datevDebitor.Banks[0].Bic == null ? "" : datevDebitor.Banks[0].Bic;
                    if (datevDebitor.Banks.Count > 1)
                    {
                        newPersKontoInfo.BANKKONTO2 = datevDebitor.Banks[1].BankAccountNumber == null ? "" : datevDebitor.Banks[1].BankAccountNumber;
                        newPersKontoInfo.BLZ2 = datevDebitor.Banks[1].BankCode == null ? "" : datevDebitor.Banks[1].BankCode;
                        newPersKontoInfo.IBAN2 = datevDebitor.Banks[1].Iban == null ? "" : datevDebitor.Banks[1].Iban;
                        newPersKontoInfo.BIC2 = datevDebitor.Banks[1].Bic == null ? "" : datevDebitor.Banks[1].Bic;
                    }
                }

                // Only the first address is read. Its country code goes into LAND, while the
                // outbound mapping takes the address country code from LKZ.
                if ((datevDebitor.Addresses != null) && datevDebitor.Addresses.Count > 0)
                {
                    newPersKontoInfo.STRASSE = datevDebitor.Addresses[0].Street == null ? "" : datevDebitor.Addresses[0].Street;
                    // Copied as is, so a missing postal code stays null here.
                    newPersKontoInfo.PLZ = datevDebitor.Addresses[0].PostalCode;
                    newPersKontoInfo.ORT = datevDebitor.Addresses[0].City == null ? "" : datevDebitor.Addresses[0].City;
                    newPersKontoInfo.LAND = datevDebitor.Addresses[0].CountryCode == null ? "" : datevDebitor.Addresses[0].CountryCode;
                    newPersKontoInfo.POSTFACH = datevDebitor.Addresses[0].PostOfficeBox == null ? "" : datevDebitor.Addresses[0].PostOfficeBox;
                }

                if (datevDebitor.Communications != null)
                {
                    // The phone entries are picked by order among phone-type entries only. For the
                    // list [email, phone A, fax, phone B], TEL1 is A, TEL2 is B, and FAX and EMAIL
                    // each take the first entry of their type.
                    DatevCommunication Tel1 = datevDebitor.Communications.Where(a => a.CommunicationType == "phone").ElementAtOrDefault(0);
                    if (Tel1 != null)
                    {
                        newPersKontoInfo.TEL1 = Tel1.CommunicationDataContent == null ? "" : Tel1.CommunicationDataContent;
                    }
                }
                if (datevDebitor.Communications != null)
                {
                    DatevCommunication Tel2 = datevDebitor.Communications.Where(a => a.CommunicationType == "phone").ElementAtOrDefault(1);
                    if (Tel2 != null)
                    {
                        newPersKontoInfo.TEL2 = Tel2.CommunicationDataContent == null ? "" : Tel2.CommunicationDataContent;
                    }
                }
                if (datevDebitor.Communications != null)
                {
                    DatevCommunication Fax = datevDebitor.Communications.Where(a => a.CommunicationType == "fax").ElementAtOrDefault(0);
                    if (Fax != null)
                    {
                        newPersKontoInfo.FAX = Fax.CommunicationDataContent == null ? "" : Fax.CommunicationDataContent;
                    }
                }
                if (datevDebitor.Communications != null)
                {
                    DatevCommunication Mail = datevDebitor.Communications.Where(a => a.CommunicationType == "email").ElementAtOrDefault(0);
                    if (Mail != null)
                    {
                        newPersKontoInfo.EMAIL = Mail.CommunicationDataContent == null ? "" : Mail.CommunicationDataContent;
                    }
                }
                // Fills KUNDENNR from BusinessPartnerNumber, which the debtor mapping sets from
                // KUNDENNR on the way out.
                newPersKontoInfo.KUNDENNR = datevDebitor.BusinessPartnerNumber == null ? "" : datevDebitor.BusinessPartnerNumber;
                // FIRMENBEZ comes from LegalName only. Caption is not read back.
                if (datevDebitor.LegalPerson != null)
                {
                    newPersKontoInfo.FIRMENBEZ = datevDebitor.LegalPerson.LegalName == null ? "" : datevDebitor.LegalPerson.LegalName;
                }
                else
                {
                    newPersKontoInfo.FIRMENBEZ = "";
                }

                objBoolResult.Result = true;
                objBoolResult.Error = null;
            }
            catch (Exception ex)
            {
                objBoolResult.Error = new CManageError(ex.ToString());
                objBoolResult.Result = false;
            }

            return objBoolResult;
        }

        /// <summary>
        /// Alle Kreditoren des Mandanten aus DATEV holen.
        /// </summary>
        /// <returns>Unterschiedliche Werte.</returns>
        public BoolResult GetAllDatevCreditor(out List<Creditor> listDatevCreditor)
        {
            // The out list and result are created before any check, so a failed call still hands
            // back an empty list.
            listDatevCreditor = new List<Creditor>();
            BoolResult objBoolResult = new BoolResult();
            if (String.IsNullOrWhiteSpace(_sDatevFiscalYearID))
            {
                DatevConnectLoggingHelper.WriteErrorEntry("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_KREDI, _OdbcCon);
                objBoolResult.Error = new CManageError("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!");
                objBoolResult.Result = false;
                return objBoolResult;
            }

            // Same request shape as the debtor list, through the creditor endpoint of the business
            // partner API.
            ApiResponse<List<Creditor>> datevCreditors = _accountingApiList.GeschftspartnerApi.GetCreditorsByClientID(_sDatevClientID, _sDatevFiscalYearID, null, null, null,null, "all");
            if (datevCreditors.CompleteResponse != null)
            {
                if (datevCreditors.CompleteResponse.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable)
                {
                    DatevConnectLoggingHelper.WriteErrorEntry("Der DATEVconnect-Dienst ist nicht erreichbar!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_KREDI, _OdbcCon);
                    objBoolResult.Result = false;
                    objBoolResult.Error = new CManageError("Der DATEVconnect-Dienst ist nicht erreichbar!");
                }
                else if (datevCreditors.CompleteResponse.StatusCode != System.Net.HttpStatusCode.OK && datevCreditors.CompleteResponse.StatusCode != System.Net.HttpStatusCode.NoContent)
                {
                    DatevConnectLoggingHelper.WriteErrorEntry(DatevConnectApiClientController.BuildErrorMessageFromResponse(datevCreditors.CompleteResponse), _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_KREDI, _OdbcCon);
                    objBoolResult.Error = new CManageError(DatevConnectApiClientController.BuildErrorMessageFromResponse(datevCreditors.CompleteResponse));
                    objBoolResult.Result = false;
                }
                else if (datevCreditors.Data != null && datevCreditors.Data.Count > 0)
                {
                    listDatevCreditor = datevCreditors.Data;
                    objBoolResult.Result = true;
                    objBoolResult.Error = null;
                }
                else
                {
                    // An empty list or a 204 answer is logged, but Result stays true with the
                    // Error set. The creditor overload of GetKontosAsIntern therefore goes on with
                    // an empty list instead of stopping.
                    DatevConnectLoggingHelper.WriteErrorEntry("Das DATEV-System lieferte keine Kreditoren zurück!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_KREDI, _OdbcCon);
                    objBoolResult.Error = new CManageError("Das DATEV-System lieferte keine Kreditoren zurück!");
                    objBoolResult.Result = true;
                }
            }
            else
            {
                DatevConnectLoggingHelper.WriteErrorEntry("Das DATEV-System lieferte kein Response-Objekt zurück!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_KREDI, _OdbcCon);
                objBoolResult.Result = false;
                objBoolResult.Error = new CManageError("Das DATEV-System lieferte kein Response-Objekt zurück!");
            }

            return objBoolResult;
        }

        /// <summary>
        /// Einzelnes Kreditor von der DATEV holen.
        /// </summary>
        /// <param name="lnNr">Nummer des Kreditors</param>
        /// <param name="datevCreditor">Datevkreditor</param>
        /// <returns>Ergebnisobject von der Operation</returns>
        public BoolResult GetDatevCreditor(long lnNr, out Creditor datevCreditor)
        {
            // The out value starts as null and stays null on every path except a found creditor.
            datevCreditor = null;
            BoolResult objBoolResult = new BoolResult();
            // The lookup uses the nine-digit padded form of the local account number, built the
            // same way as for debtors.
            string sDatevID = BuildDatevKtoID(lnNr);
            if (String.IsNullOrWhiteSpace(_sDatevFiscalYearID))
            {
                DatevConnectLoggingHelper.WriteErrorEntry("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_KREDI, _OdbcCon);
                objBoolResult.Error = new CManageError("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!");
                objBoolResult.Result = false;
                return objBoolResult;
            }

            // Requests the single creditor by padded ID for the configured client and fiscal year.
            ApiResponse<Creditor> datevCreditors = _accountingApiList.GeschftspartnerApi.GetSingleCreditorByID(_sDatevClientID, _sDatevFiscalYearID, sDatevID, null, "all");
            if (datevCreditors.CompleteResponse != null)
            {
                if (datevCreditors.CompleteResponse.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable)
                {
                    DatevConnectLoggingHelper.WriteErrorEntry("Der DATEVconnect-Dienst ist nicht erreichbar!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_KREDI, _OdbcCon);
                    objBoolResult.Result = false;
                    objBoolResult.Error = new CManageError("Der DATEVconnect-Dienst ist nicht erreichbar!");
                }
                else if (datevCreditors.CompleteResponse.StatusCode != System.Net.HttpStatusCode.OK && datevCreditors.CompleteResponse.StatusCode != System.Net.HttpStatusCode.NoContent && datevCreditors.CompleteResponse.StatusCode != System.Net.HttpStatusCode.NotFound)
                {
                    DatevConnectLoggingHelper.WriteErrorEntry(DatevConnectApiClientController.BuildErrorMessageFromResponse(datevCreditors.CompleteResponse), _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_KREDI, _OdbcCon);
                    objBoolResult.Error = new CManageError(DatevConnectApiClientController.BuildErrorMessageFromResponse(datevCreditors.CompleteResponse));
                    objBoolResult.Result = false;
                }
                else if (datevCreditors.Data != null && datevCreditors.CompleteResponse.StatusCode != System.Net.HttpStatusCode.NotFound)
                {
                    datevCreditor = datevCreditors.Data;
                    objBoolResult.Result = true;
                    objBoolResult.Error = null;
                }
                else
                {
                    DatevConnectLoggingHelper.WriteErrorEntry("Der Kreditor '" + lnNr.ToString() + "' ist nicht im DATEV-System vorhanden!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_KREDI, _OdbcCon);
                    objBoolResult.Error = new CManageError("Der Kreditor '" + lnNr.ToString() + "' ist nicht im DATEV-System vorhanden!");
                    // Not found gives Result true with an Error set and the creditor left null, as
                    // in GetDatevDebitor.
                    objBoolResult.Result = true;
                }
            }
            else
            {
                DatevConnectLoggingHelper.WriteErrorEntry("Das DATEV-System lieferte kein Response-Objekt zurück!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_KREDI, _OdbcCon);
                objBoolResult.Result = false;
                objBoolResult.Error = new CManageError("Das DATEV-System lieferte kein Response-Objekt zurück!");
            }

            return objBoolResult;
        }

        /// <summary>
        /// Einzelnes Kreditor schreiben zur DATEV.
        /// </summary>
        /// <param name="creditor">Kreditorobject</param>
        /// <param name="lnKtoNr">Kontonummer des Kreditoren</param>
        /// <returns>Ergebnisobject der Operation</returns>
        public BoolResult SetDatevKreditor(Creditor creditor, long lnKtoNr)
        {
            // Each branch below sets Result and Error explicitly.
            BoolResult objBoolResult = new BoolResult();
            if (String.IsNullOrWhiteSpace(_sDatevFiscalYearID))
            {
                DatevConnectLoggingHelper.WriteErrorEntry("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_KREDI, _OdbcCon);
                objBoolResult.Error = new CManageError("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!");
                objBoolResult.Result = false;
                return objBoolResult;
            }

            // Entfernt wegen internem Datev-Fehler
            creditor.AccountNumber = null;
            // The caller's creditor is changed in place: its Id becomes the padded form of
            // lnKtoNr, and the update is addressed to that ID.
            creditor.Id = BuildDatevKtoID(lnKtoNr);
            // Only the HTTP status of this update is checked; the ErrorMessage body is not read.
            ApiResponse<ErrorMessage> result = _accountingApiList.GeschftspartnerApi.UpdateSingleCreditorByID(_sDatevClientID, _sDatevFiscalYearID, creditor.Id, creditor);
            if (result.CompleteResponse != null)
            {
                if (result.CompleteResponse.StatusCode == HttpStatusCode.ServiceUnavailable)
                {
                    DatevConnectLoggingHelper.WriteErrorEntry("Der DATEVconnect-Dienst ist nicht erreichbar!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_KREDI, _OdbcCon);
                    objBoolResult.Result = false;
                    objBoolResult.Error = new CManageError("Der DATEVconnect-Dienst ist nicht erreichbar!");
                }
                else if (result.CompleteResponse.StatusCode != System.Net.HttpStatusCode.OK && result.CompleteResponse.StatusCode != System.Net.HttpStatusCode.NoContent)
                {
                    DatevConnectLoggingHelper.WriteErrorEntry(DatevConnectApiClientController.BuildErrorMessageFromResponse(result.CompleteResponse), _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_KREDI, _OdbcCon);
                    objBoolResult.Result = false;
                    objBoolResult.Error = new CManageError(DatevConnectApiClientController.BuildErrorMessageFromResponse(result.CompleteResponse));
                }
                else
                {
                    objBoolResult.Result = true;
                    objBoolResult.Error = null;
                }
            }
            else
            {
                DatevConnectLoggingHelper.WriteErrorEntry("Das DATEV-System lieferte kein Response-Objekt zurück!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_KREDI, _OdbcCon);
                objBoolResult.Result = false;
                objBoolResult.Error = new CManageError("Das DATEV-System lieferte kein Response-Objekt zurück!");
            }

            return objBoolResult;
        }

        /// <summary>
        /// PersonenkontoInfo auf Kreditor-Werte berechnen.
        /// </summary>
        /// <param name="personenKontoInfo">PersonenkontoInfo</param>
        /// <param name="datevCreditor">Datev-Kreditor</param>
        /// <returns>Ergebnisobject der Operation</returns>
        public BoolResult BuildDatevCreditorFromPersKontoInfo(PersonenKontoInfo personenKontoInfo, ref Creditor datevCreditor)
        {
            // Result starts true, and only the catch block switches it to false with the exception
            // text. A null creditor, a null info object or a VAT ID shorter than two characters
            // all end there.
            BoolResult objBoolResult = new BoolResult();
            objBoolResult.Result = true;
            objBoolResult.Error = null;
            try
            {
                // Unlike the debtor mapping, this one neither clears AccountNumber nor sets
                // BusinessPartnerNumber.
                datevCreditor.ShortName = personenKontoInfo.BEZEICHNUNG;
                // An activity flag already set is kept; only an unset one is defaulted to active.
                if (!datevCreditor.IsBusinessPartnerActive.HasValue)
                {
                    datevCreditor.IsBusinessPartnerActive = true;
                }
                if (string.IsNullOrWhiteSpace(datevCreditor.LegalEntityType))
                {
                    datevCreditor.LegalEntityType = "legal_person";
                }
                // Same name rule as for debtors, FIRMENBEZ if not blank otherwise BEZEICHNUNG,
                // written to LegalName and Caption. A missing LegalPerson is created first.
                if (string.IsNullOrWhiteSpace(personenKontoInfo.FIRMENBEZ))
                {
                    if (datevCreditor.LegalPerson != null)
                    {
                        datevCreditor.LegalPerson.LegalName = personenKontoInfo.BEZEICHNUNG;
                        datevCreditor.Caption = personenKontoInfo.BEZEICHNUNG;
                    }
                    else
                    {
                        datevCreditor.LegalPerson = new DatevLegalPerson();
                        datevCreditor.LegalPerson.LegalName = personenKontoInfo.BEZEICHNUNG;
                        datevCreditor.Caption = personenKontoInfo.BEZEICHNUNG;
                    }
                }
                else
                {
                    if (datevCreditor.LegalPerson != null)
                    {
                        datevCreditor.LegalPerson.LegalName = personenKontoInfo.FIRMENBEZ;
                        datevCreditor.Caption = personenKontoInfo.FIRMENBEZ;
                    }
                    else
                    {
                        datevCreditor.LegalPerson = new DatevLegalPerson();
                        datevCreditor.LegalPerson.LegalName = personenKontoInfo.FIRMENBEZ;
                        datevCreditor.Caption = personenKontoInfo.FIRMENBEZ;
                    }
                }
                // Splits after the first two characters into country code and number. An empty
                // U_ST_ID leaves the existing VAT fields untouched.
                if (!string.IsNullOrEmpty(personenKontoInfo.U_ST_ID) && personenKontoInfo.U_ST_ID != "")
                {
                    datevCreditor.EuVatIdCountryCode = personenKontoInfo.U_ST_ID.Substring(0, 2);
                    datevCreditor.EuVatIdNumber = personenKontoInfo.U_ST_ID.Remove(0, 2);
                }

                // If accounting information exists, the tax number is replaced or cleared. Without
                // it, the block is created only when a tax number is present.
                if (datevCreditor.AccountingInformation != null)
                {
                    if (!string.IsNullOrEmpty(personenKontoInfo.STEUERNR) && personenKontoInfo.STEUERNR != "")
                    {
                        datevCreditor.AccountingInformation.TaxNumber = personenKontoInfo.STEUERNR;
                    }
                    else
                    {
                        datevCreditor.AccountingInformation.TaxNumber = null;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(personenKontoInfo.STEUERNR) && personenKontoInfo.STEUERNR != "")
                    {
                        datevCreditor.AccountingInformation = new DatevCreditorAccountingInformation()
                        {
                            TaxNumber = personenKontoInfo.STEUERNR
                        };
                    }
                }

                if (personenKontoInfo != null)
                {
                    // Only the first address is updated, with its six descriptive fields cleared.
                    // A creditor without addresses gets a single new address with a fresh GUID.
                    if ((datevCreditor.Addresses != null) && datevCreditor.Addresses.Count > 0)
                    {
                        datevCreditor.Addresses[0].AdditionalCorrespondenceTitle = null;
                        datevCreditor.Addresses[0].AdditionalDeliveryText1 = null;
                        datevCreditor.Addresses[0].AdditionalDeliveryText2 = null;
                        datevCreditor.Addresses[0].AddressAppendix = null;
                        datevCreditor.Addresses[0].AddressType = null;
                        datevCreditor.Addresses[0].AddressUsageType = null;
                        datevCreditor.Addresses[0].City = personenKontoInfo.ORT;
                        datevCreditor.Addresses[0].CountryCode = personenKontoInfo.LKZ;
                        datevCreditor.Addresses[0].PostOfficeBox = personenKontoInfo.POSTFACH;
                        datevCreditor.Addresses[0].Street = personenKontoInfo.STRASSE;
                        datevCreditor.Addresses[0].PostalCode = personenKontoInfo.PLZ;
                    }
                    else
                    {
                        datevCreditor.Addresses = new List<DatevAddress>();
                        datevCreditor.Addresses.Add(new DatevAddress()
                       {
                           Id = Guid.NewGuid().ToString(),
                           Street = personenKontoInfo.STRASSE,
                           City = personenKontoInfo.ORT,
                           CountryCode = personenKontoInfo.LKZ,
                           PostalCode = personenKontoInfo.PLZ,
                           PostOfficeBox = personenKontoInfo.POSTFACH
                       });
                    }

                    // Communications are replaced as a whole, in the order email, fax, TEL1, TEL2.
                    // The reverse mapping relies on that order to tell TEL1 from TEL2.
                    List<DatevCommunication> listDatevComm = new List<DatevCommunication>();
                    if (!string.IsNullOrEmpty(personenKontoInfo.EMAIL) && personenKontoInfo.EMAIL != "")
                    {
                        DatevCommunication datevComm = new DatevCommunication();
                        datevComm.Id = Guid.NewGuid().ToString();
                        datevComm.CommunicationDataContent = personenKontoInfo.EMAIL;
                        datevComm.CommunicationType = "email";
                        listDatevComm.Add(datevComm);
                    }
                    if (!string.IsNullOrEmpty(personenKontoInfo.FAX) && personenKontoInfo.FAX != "")
                    {
                        DatevCommunication datevComm = new DatevCommunication();
                        datevComm.Id = Guid.NewGuid().ToString();
                        datevComm.CommunicationDataContent = personenKontoInfo.FAX;
                        datevComm.CommunicationType = "fax";
                        listDatevComm.Add(datevComm);
                    }
                    if (!string.IsNullOrEmpty(personenKontoInfo.TEL1) && personenKontoInfo.TEL1 != "")
                    {
                        DatevCommunication datevComm = new DatevCommunication();
                        datevComm.Id = Guid.NewGuid().ToString();
                        datevComm.CommunicationDataContent = personenKontoInfo.TEL1;
                        datevComm.CommunicationType = "phone";
                        listDatevComm.Add(datevComm);
                    }
                    if (!string.IsNullOrEmpty(personenKontoInfo.TEL2) && personenKontoInfo.TEL2 != "")
                    {
                        DatevCommunication datevComm = new DatevCommunication();
                        datevComm.Id = Guid.NewGuid().ToString();
                        datevComm.CommunicationDataContent = personenKontoInfo.TEL2;
                        datevComm.CommunicationType = "phone";
                        listDatevComm.Add(datevComm);
                    }
                    datevCreditor.Communications = listDatevComm;
                }

                // A bank entry needs either account number and bank code together, or an IBAN.
                // Both entries use LKZ as their country code.
                List<DatevBank> listdatevBank = new List<DatevBank>();
                if ((!string.IsNullOrWhiteSpace(personenKontoInfo.BANKKONTO) && !string.IsNullOrWhiteSpace(personenKontoInfo.BLZ)) || (!string.IsNullOrWhiteSpace(personenKontoInfo.IBAN)))
                {
                    DatevBank datevBank = new DatevBank();
                    datevBank.Id = Guid.NewGuid().ToString();
                    datevBank.BankAccountNumber = personenKontoInfo.BANKKONTO;
                    datevBank.BankCode = personenKontoInfo.BLZ;
                    datevBank.Bic = personenKontoInfo.BIC1;
                    datevBank.Iban = personenKontoInfo.IBAN;
                    datevBank.CountryCode = personenKontoInfo.LKZ;
                    listdatevBank.Add(datevBank);
                }
                if ((!string.IsNullOrWhiteSpace(personenKontoInfo.BANKKONTO2) && !string.IsNullOrWhiteSpace(personenKontoInfo.BLZ2)) || (!string.IsNullOrWhiteSpace(personenKontoInfo.IBAN2)))
                {
                    DatevBank datevBank = new DatevBank();
                    datevBank.Id = Guid.NewGuid().ToString();
                    datevBank.BankAccountNumber = personenKontoInfo.BANKKONTO2;
                    datevBank.BankCode = personenKontoInfo.BLZ2;
                    datevBank.Bic = personenKontoInfo.BIC2;
                    datevBank.Iban = personenKontoInfo.IBAN2;
                    datevBank.CountryCode = personenKontoInfo.LKZ;
                    listdatevBank.Add(datevBank);
                }
                // When no bank entry could be built, the creditor's existing banks are kept.
                if (listdatevBank.Count > 0)
                {
                    datevCreditor.Banks = listdatevBank;
                }
            }
            catch (Exception ex)
            {
                objBoolResult.Error = new CManageError(ex.ToString());
                objBoolResult.Result = false;
            }

            return objBoolResult;
        }

        /// <summary>
        /// Kreditor-Werte, PersonenkontoInfo auf zurückberechnen.
        /// </summary>
        /// <param name="datevCreditor">Kreditorobject</param>
        /// <param name="newPersKontoInfo">PersonenkontoInfo</param>
        /// <returns>Ergebnisobject der Operation</returns>
        public BoolResult BuildPersKontoInfoFromDatevCreditor(Creditor datevCreditor, out PersonenKontoInfo newPersKontoInfo)
        {
            // A new info object is handed out on every path, including failure.
            newPersKontoInfo = new PersonenKontoInfo();
            BoolResult objBoolResult = new BoolResult();
            try
            {
                long datevCreditorKontoNr = 0;
                // Same account cut as for debtors: the leading _nSktoLength + 1 digits of the
                // DATEV account number become the local number. Failures are caught below.
                Int64.TryParse(BuildKtoFromAccountNr(Convert.ToInt32(datevCreditor.AccountNumber)).ToString(), out datevCreditorKontoNr);
                newPersKontoInfo.NR = datevCreditorKontoNr;
                // The creditor mapping sets SA to 2, where the debtor mapping sets 1.
                newPersKontoInfo.SA = 2;
                newPersKontoInfo.KontenVorschlag = new Sys_Konten_VorschlagInfo();
                newPersKontoInfo.MANDNR = _nMandNr;
                newPersKontoInfo.FIBU = _nFibu;
                newPersKontoInfo.KANZLEI = _nKanzlei;
                newPersKontoInfo.BETRIEBNR = _nBetriebNr;
                newPersKontoInfo.BEZEICHNUNG = datevCreditor.ShortName == null ? "" : datevCreditor.ShortName;
                // Rebuilds the single VAT ID from country code and number, each null part counting
                // as empty.
                newPersKontoInfo.U_ST_ID = (datevCreditor.EuVatIdCountryCode == null ? "" : datevCreditor.EuVatIdCountryCode) + (datevCreditor.EuVatIdNumber == null ? "" : datevCreditor.EuVatIdNumber);
                // STEUERNR stays unassigned when the creditor has no accounting information.
                if (datevCreditor.AccountingInformation != null)
                {
                    newPersKontoInfo.STEUERNR = datevCreditor.AccountingInformation.TaxNumber == null ? "" : datevCreditor.AccountingInformation.TaxNumber;
                }
                // Cost fields are always blanked rather than taken from DATEV.
                newPersKontoInfo.KontenVorschlag.KOST1 = "";
                newPersKontoInfo.KontenVorschlag.KOST2 = "";
                newPersKontoInfo.KOST_WERT = "";

                // The first two banks fill the first and second bank field groups; any later
                // entries are dropped.
                if ((datevCreditor.Banks != null) && datevCreditor.Banks.Count > 0)
                {
                    newPersKontoInfo.BANKKONTO = datevCreditor.Banks[0].BankAccountNumber == null ? "" : datevCreditor.Banks[0].BankAccountNumber;
                    newPersKontoInfo.BLZ = datevCreditor.Banks[0].BankCode == null ? "" : datevCreditor.Banks[0].BankCode;
                    newPersKontoInfo.IBAN = datevCreditor.Banks[0].Iban == null ? "" : datevCreditor.Banks[0].Iban;
                    newPersKontoInfo.BIC1 = datevCreditor.Banks[0].Bic == null ? "" : datevCreditor.Banks[0].Bic;
                    if (datevCreditor.Banks.Count > 1)
                    {
                        newPersKontoInfo.BANKKONTO2 = datevCreditor.Banks[1].BankAccountNumber == null ? "" : datevCreditor.Banks[1].BankAccountNumber;
                        newPersKontoInfo.BLZ2 = datevCreditor.Banks[1].BankCode == null ? "" : datevCreditor.Banks[1].BankCode;
                        newPersKontoInfo.IBAN2 = datevCreditor.Banks[1].Iban == null ? "" : datevCreditor.Banks[1].Iban;
                        newPersKontoInfo.BIC2 = datevCreditor.Banks[1].Bic == null ? "" : datevCreditor.Banks[1].Bic;
                    }
                }

                // Reads the first address only. Its country code goes into LAND, and PLZ may stay
                // null.
                if ((datevCreditor.Addresses != null) && datevCreditor.Addresses.Count > 0)
                {
                    newPersKontoInfo.STRASSE = datevCreditor.Addresses[0].Street == null ? "" : datevCreditor.Addresses[0].Street;
                    newPersKontoInfo.PLZ = datevCreditor.Addresses[0].PostalCode;
                    newPersKontoInfo.ORT = datevCreditor.Addresses[0].City == null ? "" : datevCreditor.Addresses[0].City;
                    newPersKontoInfo.LAND = datevCreditor.Addresses[0].CountryCode == null ? "" : datevCreditor.Addresses[0].CountryCode;
                    newPersKontoInfo.POSTFACH = datevCreditor.Addresses[0].PostOfficeBox == null ? "" : datevCreditor.Addresses[0].PostOfficeBox;
                }

                if (datevCreditor.Communications != null)
                {
                    // The first and second phone-type entries become TEL1 and TEL2, whatever their
                    // position among the other entry types.
                    DatevCommunication Tel1 = datevCreditor.Communications.Where(a => a.CommunicationType == "phone").ElementAtOrDefault(0);
                    if (Tel1 != null)
                    {
                        newPersKontoInfo.TEL1 = Tel1.CommunicationDataContent == null ? "" : Tel1.CommunicationDataContent;
                    }
                }
                if (datevCreditor.Communications != null)
                {
                    DatevCommunication Tel2 = datevCreditor.Communications.Where(a => a.CommunicationType == "phone").ElementAtOrDefault(1);
                    if (Tel2 != null)
                    {
                        newPersKontoInfo.TEL2 = Tel2.CommunicationDataContent == null ? "" : Tel2.CommunicationDataContent;
                    }
                }
                if (datevCreditor.Communications != null)
                {
                    DatevCommunication Fax = datevCreditor.Communications.Where(a => a.CommunicationType == "fax").ElementAtOrDefault(0);
                    if (Fax != null)
                    {
                        newPersKontoInfo.FAX = Fax.CommunicationDataContent == null ? "" : Fax.CommunicationDataContent;
                    }
                }
                if (datevCreditor.Communications != null)
                {
                    DatevCommunication Mail = datevCreditor.Communications.Where(a => a.CommunicationType == "email").ElementAtOrDefault(0);
                    if (Mail != null)
                    {
                        newPersKontoInfo.EMAIL = Mail.CommunicationDataContent == null ? "" : Mail.CommunicationDataContent;
                    }
                }
                // BusinessPartnerNumber is read into KUNDENNR here even though the creditor
                // outbound mapping does not write it.
                newPersKontoInfo.KUNDENNR = datevCreditor.BusinessPartnerNumber == null ? "" : datevCreditor.BusinessPartnerNumber;
                if (datevCreditor.LegalPerson != null)
                {
                    newPersKontoInfo.FIRMENBEZ = datevCreditor.LegalPerson.LegalName == null ? "" : datevCreditor.LegalPerson.LegalName;
                }
                else
                {
                    newPersKontoInfo.FIRMENBEZ = "";
                }

                objBoolResult.Error = null;
                objBoolResult.Result = true;

            }
            catch (Exception ex)
            {
                objBoolResult.Error = new CManageError(ex.ToString());
                objBoolResult.Result = false;
            }

            return objBoolResult;
        }

        /// <summary>
        /// Alle Sachkonten des Mandanten aus DATEV holen.
        /// </summary>
        /// <returns>Unterschiedliche Werte.</returns>
        public BoolResult GetAllDatevSachkonto(out List<GeneralLedgerAccount> listDatevSachkonto)
        {
            // An empty out list is ready before the guard, so a failed call still hands back a
            // usable list.
            listDatevSachkonto = new List<GeneralLedgerAccount>();
            BoolResult objBoolResult = new BoolResult();
            if (String.IsNullOrWhiteSpace(_sDatevFiscalYearID))
            {
                DatevConnectLoggingHelper.WriteErrorEntry("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_SK, _OdbcCon);
                objBoolResult.Error = new CManageError("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!");
                objBoolResult.Result = false;
                return objBoolResult;
            }

            // Fetches the general ledger accounts of the configured client and fiscal year through
            // the ledger API. The optional arguments are left null.
            ApiResponse<List<GeneralLedgerAccount>> datevSachkonten = _accountingApiList.SachkontenStammdatenApi.GetGeneralLedgerAccountsByClientID(_sDatevClientID, _sDatevFiscalYearID,null, null, null);
            if (datevSachkonten.CompleteResponse != null)
            {
                // The status is sorted in the same order as the other list fetches: 503 first,
                // then any status other than 200 or 204, then the data check.
                if (datevSachkonten.CompleteResponse.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable)
                {
                    DatevConnectLoggingHelper.WriteErrorEntry("Der DATEVconnect-Dienst ist nicht erreichbar!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_SK, _OdbcCon);
                    objBoolResult.Result = false;
                    objBoolResult.Error = new CManageError("Der DATEVconnect-Dienst ist nicht erreichbar!");
                }
                else if (datevSachkonten.CompleteResponse.StatusCode != System.Net.HttpStatusCode.OK && datevSachkonten.CompleteResponse.StatusCode != System.Net.HttpStatusCode.NoContent)
                {
                    DatevConnectLoggingHelper.WriteErrorEntry(DatevConnectApiClientController.BuildErrorMessageFromResponse(datevSachkonten.CompleteResponse), _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_SK, _OdbcCon);
                    objBoolResult.Error = new CManageError(DatevConnectApiClientController.BuildErrorMessageFromResponse(datevSachkonten.CompleteResponse));
                    objBoolResult.Result = false;
                }
                else if (datevSachkonten.Data != null && datevSachkonten.Data.Count > 0)
                {
                    listDatevSachkonto = datevSachkonten.Data;
                    objBoolResult.Error = null;
                    objBoolResult.Result = true;
                }
                else
                {
                    // An empty ledger list is logged, but Result stays true with Error set, so the
                    // ledger overload of GetKontosAsIntern continues with no accounts.
                    DatevConnectLoggingHelper.WriteErrorEntry("Das DATEV-System lieferte keine Sachkonten zurück!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_SK, _OdbcCon);
                    objBoolResult.Error = new CManageError("Das DATEV-System lieferte keine Sachkonten zurück!");
                    objBoolResult.Result = true;
                }
            }
            else
            {
                DatevConnectLoggingHelper.WriteErrorEntry("Das DATEV-System lieferte kein Response-Objekt zurück!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_SK, _OdbcCon);
                objBoolResult.Result = false;
                objBoolResult.Error = new CManageError("Das DATEV-System lieferte kein Response-Objekt zurück!");
            }

            return objBoolResult;
        }

        /// <summary>
        /// Einzelnes Sachkonto von der DATEV holen.
        /// </summary>
        /// <param name="lnNr">Nummer des Sachkontos</param>
        /// <param name="datevSachkonto">Datevsachkonto</param>
        /// <returns>Ergebnisobject von der Operation</returns>
        public BoolResult GetDatevSachkonto(long lnNr, out GeneralLedgerAccount datevSachkonto)
        {
            // The out value is null on every path except a found ledger account.
            datevSachkonto = null;

            BoolResult objBoolResult = new BoolResult();
            // The ID is padded to eight digits from _nSktoLength: with _nSktoLength 4, account
            // 1200 is looked up as "12000000".
            string sDatevID = BuildDatevSKToID(lnNr);
            // Unlike the other single lookups, this method writes no log entries. Every outcome is
            // only returned in the result.
            if (String.IsNullOrWhiteSpace(_sDatevFiscalYearID))
            {
                objBoolResult.Error = new CManageError("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!");
                objBoolResult.Result = false;
                return objBoolResult;
            }

            ApiResponse<GeneralLedgerAccount> datevSachkonten = _accountingApiList.SachkontenStammdatenApi.GetGeneralLedgerAccountByID(_sDatevClientID, _sDatevFiscalYearID, sDatevID, null);
            if (datevSachkonten.CompleteResponse != null)
            {
                if (datevSachkonten.CompleteResponse.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable)
                {
                    objBoolResult.Result = false;
                    objBoolResult.Error = new CManageError("Der DATEVconnect-Dienst ist nicht erreichbar!");
                }
                else if (datevSachkonten.CompleteResponse.StatusCode != System.Net.HttpStatusCode.OK && datevSachkonten.CompleteResponse.StatusCode != System.Net.HttpStatusCode.NoContent && datevSachkonten.CompleteResponse.StatusCode != System.Net.HttpStatusCode.NotFound)
                {
                    objBoolResult.Error = new CManageError(DatevConnectApiClientController.BuildErrorMessageFromResponse(datevSachkonten.CompleteResponse));
                    objBoolResult.Result = false;
                }
                else if (datevSachkonten.Data != null && datevSachkonten.CompleteResponse.StatusCode != System.Net.HttpStatusCode.NotFound)
                {
                    datevSachkonto = datevSachkonten.Data;
                    objBoolResult.Error = null;
                    objBoolResult.Result = true;
                }
                else
                {
                    // A missing account gives Result true with an Error and a null out value.
                    // Callers must check Error to find out it does not exist.
                    objBoolResult.Error = new CManageError("Das Sachkonto '" + lnNr.ToString() + "' ist nicht im DATEV-System vorhanden!");
                    objBoolResult.Result = true;
                }
            }
            else
            {
                objBoolResult.Result = false;
                objBoolResult.Error = new CManageError("Das DATEV-System lieferte kein Response-Objekt zurück!");
            }

            return objBoolResult;
        }

        /// <summary>
        /// Einzelnes Kostenstelle von der DATEV holen.
        /// </summary>
        /// <param name="sKostenstelle">Nummer des Kostenstelle</param>
        /// <param name="nKostStellenArt">Kostenstellen-Art</param>
        /// <param name="datevCostCenter">Datevkostenstelle</param>
        /// <returns>Ergebnisobject von der Operation</returns>
        public BoolResult GetDatevKostenstelle(string sKostenstelle, int nKostStellenArt, out CostCenter datevCostCenter) 
        {
            // The out value is null unless the cost center is found.
            datevCostCenter = null;

            BoolResult objBoolResult = new BoolResult();
            if (String.IsNullOrWhiteSpace(_sDatevFiscalYearID))
            {
                DatevConnectLoggingHelper.WriteErrorEntry("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_KST, _OdbcCon);
                objBoolResult.Error = new CManageError("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!");
                objBoolResult.Result = false;
                return objBoolResult;
            }

            string sKostSystem = string.Empty;
            // Resolves the cost system for the requested kind, which may itself call the API to
            // check it. Its failure is logged here, since GetKostSystem does not log, and its
            // result object is returned as is.
            BoolResult objKostSystemResult = GetKostSystem(nKostStellenArt, out sKostSystem);
            if (!objKostSystemResult.Result)
            {
                DatevConnectLoggingHelper.WriteErrorEntry(objKostSystemResult.Error.ErrorMsg, _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_KST, _OdbcCon);
                objBoolResult = objKostSystemResult;
                return objBoolResult;
            }

            // The cost center ID is truncated by BuildDatevKstID to 8 or 36 characters before the
            // lookup, while the not-found message below shows the original value.
            ApiResponse<CostCenter> datevCostCenters = _accountingApiList.KostenstellenApi.GetCostCenterByID(_sDatevClientID, _sDatevFiscalYearID, sKostSystem, BuildDatevKstID(sKostenstelle), null);
            if (datevCostCenters.CompleteResponse != null)
            {
                if (datevCostCenters.CompleteResponse.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable)
                {
                    DatevConnectLoggingHelper.WriteErrorEntry("Der DATEVconnect-Dienst ist nicht erreichbar!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_KST, _OdbcCon);
                    objBoolResult.Result = false;
                    objBoolResult.Error = new CManageError("Der DATEVconnect-Dienst ist nicht erreichbar!");
                }
                else if (datevCostCenters.CompleteResponse.StatusCode != System.Net.HttpStatusCode.OK && datevCostCenters.CompleteResponse.StatusCode != System.Net.HttpStatusCode.NoContent && datevCostCenters.CompleteResponse.StatusCode != System.Net.HttpStatusCode.NotFound)
                {
                    DatevConnectLoggingHelper.WriteErrorEntry(DatevConnectApiClientController.BuildErrorMessageFromResponse(datevCostCenters.CompleteResponse), _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_KST, _OdbcCon);
                    objBoolResult.Error = new CManageError(DatevConnectApiClientController.BuildErrorMessageFromResponse(datevCostCenters.CompleteResponse));
                    objBoolResult.Result = false;
                }
                else if (datevCostCenters.Data != null && datevCostCenters.CompleteResponse.StatusCode != System.Net.HttpStatusCode.NotFound)
                {
                    datevCostCenter = datevCostCenters.Data;
                    objBoolResult.Error = null;
                    objBoolResult.Result = true;
                }
                else
                {
                    DatevConnectLoggingHelper.WriteErrorEntry("Die Kostenstelle '" + sKostenstelle + "' ist nicht im DATEV-System vorhanden!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_KST, _OdbcCon);
                    objBoolResult.Error = new CManageError("Die Kostenstelle '" + sKostenstelle + "' ist nicht im DATEV-System vorhanden!");
                    // Not found gives Result true with the Error set and a null cost center, as in
                    // the other single lookups.
                    objBoolResult.Result = true;
                }
            }
            else
            {
                DatevConnectLoggingHelper.WriteErrorEntry("Das DATEV-System lieferte kein Response-Objekt zurück!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_KST, _OdbcCon);
                objBoolResult.Result = false;
                objBoolResult.Error = new CManageError("Das DATEV-System lieferte kein Response-Objekt zurück!");
            }

            return objBoolResult;
        }

        /// <summary>
        /// Einzelnes Kostenstelle an die DATEV übergeben.
        /// Für Update UND Insert
        /// </summary>
        /// <param name="datevCostcenter">Datevkostenstelle</param>
        /// <param name="nKostenstellenArt">Kostenstellen-Art</param>
        /// <returns>Ergebnisobject von der Operation</returns>
        public BoolResult SetDatevKostenstelle(CostCenter datevCostcenter, int nKostenstellenArt)
        {
            BoolResult objBoolResult = new BoolResult();
            if (String.IsNullOrWhiteSpace(_sDatevFiscalYearID))
            {
                DatevConnectLoggingHelper.WriteErrorEntry("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_KST, _OdbcCon);
                objBoolResult.Error = new CManageError("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!");
                objBoolResult.Result = false;
                return objBoolResult;
            }

            // Truncates the caller's cost center ID in place before anything else, so after the
            // call the object holds the shortened ID even if the request fails later.
            datevCostcenter.Id = BuildDatevKstID(datevCostcenter.Id);
            string sKostSystem = string.Empty;
            // The cost system must resolve and exist at DATEV before the update is sent. Its error
            // is logged here and returned unchanged.
            BoolResult objKostSystemResult = GetKostSystem(nKostenstellenArt, out sKostSystem);
            if (!objKostSystemResult.Result)
            {
                DatevConnectLoggingHelper.WriteErrorEntry(objKostSystemResult.Error.ErrorMsg, _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_KST, _OdbcCon);
                objBoolResult = objKostSystemResult;
                return objBoolResult;
            }

            // Sends the cost center to the resolved cost system under its truncated ID; only the
            // HTTP status of the answer is used.
            ApiResponse<ErrorMessage> result = _accountingApiList.KostenstellenApi.UpdateCostCenterByID(_sDatevClientID, _sDatevFiscalYearID, sKostSystem, datevCostcenter.Id, datevCostcenter);
            if (result.CompleteResponse != null)
            {
                if (result.CompleteResponse.StatusCode == HttpStatusCode.ServiceUnavailable)
                {
                    DatevConnectLoggingHelper.WriteErrorEntry("Der DATEVconnect-Dienst ist nicht erreichbar!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_KST, _OdbcCon);
                    objBoolResult.Result = false;
                    objBoolResult.Error = new CManageError("Der DATEVconnect-Dienst ist nicht erreichbar!");
                }
                else if (result.CompleteResponse.StatusCode != System.Net.HttpStatusCode.OK && result.CompleteResponse.StatusCode != System.Net.HttpStatusCode.NoContent)
                {
                    DatevConnectLoggingHelper.WriteErrorEntry(DatevConnectApiClientController.BuildErrorMessageFromResponse(result.CompleteResponse), _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_KST, _OdbcCon);
                    objBoolResult.Result = false;
                    objBoolResult.Error = new CManageError(DatevConnectApiClientController.BuildErrorMessageFromResponse(result.CompleteResponse));
                }
                else
                {
                    objBoolResult.Result = true;
                    objBoolResult.Error = null;
                }
            }
            else
            {
                DatevConnectLoggingHelper.WriteErrorEntry("Das DATEV-System lieferte kein Response-Objekt zurück!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_KST, _OdbcCon);
                objBoolResult.Result = false;
                objBoolResult.Error = new CManageError("Das DATEV-System lieferte kein Response-Objekt zurück!");
            }

            return objBoolResult;
        }
        
        /// <summary>
        /// Kostenstelle an DatevKostStelle zuweisen.
        /// </summary>
        public BoolResult BuildDatevKostenStelleFromKostenStelleInfo(KostenStelleInfo kostenStelleInfo, out CostCenter datevCostCenter)
        {
            // The out cost center is created before the guard, so callers get an empty object even
            // when the fiscal year is missing.
            datevCostCenter = new CostCenter();
            BoolResult objBoolResult = new BoolResult();
            objBoolResult.Result = true;
            objBoolResult.Error = null;
            // The fiscal year is checked although this method only copies values and sends
            // nothing.
            if (String.IsNullOrWhiteSpace(_sDatevFiscalYearID))
            {
                DatevConnectLoggingHelper.WriteErrorEntry("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.EXPORT_KST, _OdbcCon);
                objBoolResult.Error = new CManageError("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!");
                objBoolResult.Result = false;
                return objBoolResult;
            }

            try
            {
                // The ID is copied without truncation. SetDatevKostenstelle shortens it to the
                // allowed length before sending.
                datevCostCenter.Id = kostenStelleInfo.KOSTENSTELLE;
                datevCostCenter.LongName = kostenStelleInfo.BEZEICHNUNG;
                // BEZEICHNUNG fills both the long and the short name.
                datevCostCenter.ShortName = kostenStelleInfo.BEZEICHNUNG;
            }
            catch (Exception ex)
            {
                objBoolResult.Error = new CManageError(ex.ToString());
                objBoolResult.Result = false;
            }

            return objBoolResult;
        }

        /// <summary>
        /// Alle Kostenstellen des Mandanten aus DATEV holen.
        /// </summary>
        /// <param name="kostenStellenArt">Kostenstellen-Art</param>
        /// <returns>Unterschiedliche Werte.</returns>
        public StringArrayResult GetKostenstellenAsIntern(string sWirtJahr, KostenStellenArt kostenStellenArt, out Dictionary<string, string> datevCostCenters)
        {
            // The dictionary maps cost center ID to long name and stays empty on every failure
            // path.
            datevCostCenters = new Dictionary<string, string>();

            StringArrayResult objStringArrayResult = new StringArrayResult();
            // The guard checks the configured fiscal year, while the list request below uses
            // sWirtJahr from the caller. GetKostSystem also checks the cost system against the
            // configured fiscal year.
            if (String.IsNullOrWhiteSpace(_sDatevFiscalYearID))
            {
                DatevConnectLoggingHelper.WriteErrorEntry("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_KST, _OdbcCon);
                objStringArrayResult.Error = new CManageError("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!");
                objStringArrayResult.Result = null;
                return objStringArrayResult;
            }

            string sKostSystem = string.Empty;
            // The enum is passed as its integer value, and GetKostSystem casts it back.
            BoolResult objKostSystemResult = GetKostSystem((int)kostenStellenArt, out sKostSystem);
            if (!objKostSystemResult.Result)
            {
                DatevConnectLoggingHelper.WriteErrorEntry(objKostSystemResult.Error.ErrorMsg, _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_KST, _OdbcCon);
                objStringArrayResult.Error = objKostSystemResult.Error;
                objStringArrayResult.Result = null;
                return objStringArrayResult;
            }

            // Fetches every cost center of the resolved cost system for the fiscal year given by
            // the caller.
            ApiResponse<List<CostCenter>> datevCostCenters2 = _accountingApiList.KostenstellenApi.GetCostCentersByClientID(_sDatevClientID, sWirtJahr, sKostSystem,null);

            if (datevCostCenters2.CompleteResponse.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable)
            {
                DatevConnectLoggingHelper.WriteErrorEntry("Der DATEVconnect-Dienst ist nicht erreichbar!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_KST, _OdbcCon);
                objStringArrayResult.Result = null;
                objStringArrayResult.Error = new CManageError("Der DATEVconnect-Dienst ist nicht erreichbar!");
            }
            else if (datevCostCenters2.CompleteResponse.StatusCode != System.Net.HttpStatusCode.OK && datevCostCenters2.CompleteResponse.StatusCode != System.Net.HttpStatusCode.NoContent)
            {
                DatevConnectLoggingHelper.WriteErrorEntry(DatevConnectApiClientController.BuildErrorMessageFromResponse(datevCostCenters2.CompleteResponse), _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_KST, _OdbcCon);
                objStringArrayResult.Error = new CManageError(DatevConnectApiClientController.BuildErrorMessageFromResponse(datevCostCenters2.CompleteResponse));
                objStringArrayResult.Result = null;
            }
            else
            {
                List<string> listError = new List<string>();
                if (datevCostCenters2 != null && datevCostCenters2.Data != null && datevCostCenters2.Data.Count > 0)
                {
                    for (int i = 0; i < datevCostCenters2.Data.Count; i++)
                    {
                        // When an ID appears more than once, the first entry is kept and each
                        // later one is logged and skipped, so the dictionary never throws on a
                        // duplicate key.
                        if (datevCostCenters.ContainsKey(datevCostCenters2.Data[i].Id))
                        {
                            DatevConnectLoggingHelper.WriteErrorEntry("Die Kostenstelle '" + datevCostCenters2.Data[i].Id + "' ist doppelt im DATEV-System vorhanden.", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_KST, _OdbcCon);
                            continue;
                        }
                        else
                        {
                            // On this path the returned result object is left as constructed;
                            // neither Result nor Error is assigned.
                            datevCostCenters.Add(datevCostCenters2.Data[i].Id, datevCostCenters2.Data[i].LongName);
                        }
                    }
                }
                else
                {
                    // An empty or missing list is treated as an error, and Result is null.
                    DatevConnectLoggingHelper.WriteErrorEntry("Es sind keine Kostenstellen im DATEV-System vorhanden!", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_KST, _OdbcCon);
                    objStringArrayResult.Error = new CManageError("Es sind keine Kostenstellen im DATEV-System vorhanden!");
                    objStringArrayResult.Result = null;
                }
            }

            return objStringArrayResult;
        }

        /// <summary>
        /// Kost-System zur Kostenstellen-Art ermitteln und im DATEV-System prüfen.
        /// </summary>
        /// <param name="nKostenStellenArt">Kostenstellen-Art</param>
        /// <param name="sKostSystemID">ID des Kost-Systems</param>
        /// <returns>Ergebnisobject der Operation</returns>
        public BoolResult GetKostSystem(int nKostenStellenArt, out string sKostSystemID)
        {
            // The ID starts empty, and Result is preset to true. A kind without a configured cost
            // system therefore comes back as success with an empty ID and no API call.
            sKostSystemID = string.Empty;
            BoolResult objBoolResult = new BoolResult();
            objBoolResult.Result = true;
            objBoolResult.Error = null;
            // Checked like the other methods, but this method writes no log entries. The calling
            // cost center methods log any failure it returns.
            if (String.IsNullOrWhiteSpace(_sDatevFiscalYearID))
            {
                objBoolResult.Error = new CManageError("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!");
                objBoolResult.Result = false;
                return objBoolResult;
            }

            // The integer is cast to KostenStellenArt. Values other than KOST1 and KOST2 match no
            // case and leave the ID empty.
            KostenStellenArt kostenStelleArt = (KostenStellenArt)nKostenStellenArt;
            switch (kostenStelleArt)
            {
                case KostenStellenArt.KOST1:
                    if (!string.IsNullOrEmpty(_sDatevKost1_KostSystem))
                        sKostSystemID = _sDatevKost1_KostSystem.Substring(_sDatevKost1_KostSystem.Length-1);
                    break;
                case KostenStellenArt.KOST2:
                    if (!string.IsNullOrEmpty(_sDatevKost2_KostSystem))
                        sKostSystemID = _sDatevKost2_KostSystem.Substring(_sDatevKost2_KostSystem.Length-1);
                    break;
            }

            // The cost system is checked at DATEV only when an ID was found.
            if (!string.IsNullOrWhiteSpace(sKostSystemID))
            {
                // Fetches the cost system by ID for the configured client and fiscal year, only to
                // confirm that it exists. The returned data is not used.
                ApiResponse<CostSystem> datevCostSystem = _accountingApiList.KostSystemApi.ClientsClientIdFiscalYearsFiscalYearIdCostSystemsCostSystemIdGet(_sDatevClientID, _sDatevFiscalYearID, sKostSystemID, null);
                if (datevCostSystem.CompleteResponse != null)
                {
                    if (datevCostSystem.CompleteResponse.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable)
                    {
                        objBoolResult.Result = false;
                        objBoolResult.Error = new CManageError("Der DATEVconnect-Dienst ist nicht erreichbar!");
                    }
                    else if (datevCostSystem.CompleteResponse.StatusCode != System.Net.HttpStatusCode.OK && datevCostSystem.CompleteResponse.StatusCode != System.Net.HttpStatusCode.NoContent)
                    {
                        // 404 gets its own message naming the enum member, so the user sees which
                        // setting points to a cost system that does not exist.
                        if (datevCostSystem.CompleteResponse.StatusCode == System.Net.HttpStatusCode.NotFound)
                        {
                            objBoolResult.Result = false;
                            objBoolResult.Error = new CManageError("Für das Feld " + kostenStelleArt.ToString() + " wurde ein Kost-System angegeben, dass nicht im DATEV-System vorhanden ist!");
                        }
                        else
                        {
                            objBoolResult.Result = false;
                            objBoolResult.Error = new CManageError(DatevConnectApiClientController.BuildErrorMessageFromResponse(datevCostSystem.CompleteResponse));
                        }
                    }
                    else
                    {
                        // A 200 or 204 answer confirms the cost system, and the caller can use
                        // sKostSystemID.
                        objBoolResult.Result = true;
                        objBoolResult.Error = null;
                    }
                }
                else
                {
                    objBoolResult.Result = false;
                    objBoolResult.Error = new CManageError("Das DATEV-System lieferte kein Response-Objekt zurück!");
                }
            }
           
            return objBoolResult;
        }
        #endregion

        #region Kontos
        /// <summary>
        /// Alle Konten eines Mandant vom DATEV holen.
        /// </summary>
        public StringArrayResult GetKontosAsIntern(out Dictionary<long, string> dictDatevKontos, out List<Creditor> listKontos)
        {
            // Both out values are created first. The list is replaced by the fetch below, and the
            // dictionary collects the account number and caption pairs.
            dictDatevKontos = new Dictionary<long, string>();
            listKontos = new List<Creditor>();
            StringArrayResult objStringArrayResult = new StringArrayResult();

            List<string> listError = new List<string>();
            // A failed creditor fetch is passed on with Result null. An empty fetch has Result
            // true, so the method goes on and returns an empty dictionary.
            BoolResult objAllDatevCreditorResult = GetAllDatevCreditor(out listKontos);
            if (!objAllDatevCreditorResult.Result)
            {
                objStringArrayResult.Error = objAllDatevCreditorResult.Error;
                objStringArrayResult.Result = null;
                return objStringArrayResult;
            }

            if (listKontos != null && listKontos.Count > 0)
            {
                for (int i = 0; i < listKontos.Count; i++)
                {
                    Creditor datevCreditor = (Creditor)listKontos[i];

                    // The key is the local account number cut from the DATEV account number. With
                    // _nSktoLength 4, "123450000" becomes 12345. A number that is too short or not
                    // numeric throws, and this method has no catch block.
                    long nKontoNr = BuildKtoFromAccountNr(Convert.ToInt32(datevCreditor.AccountNumber));
                    // When two creditors give the same local number, the first one's Caption is
                    // kept and each later one is logged and skipped.
                    if (dictDatevKontos.ContainsKey(nKontoNr))
                    {
                        DatevConnectLoggingHelper.WriteErrorEntry("Das Personenkonto '" + nKontoNr.ToString() + "' ist doppelt im DATEV-System vorhanden.", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_KREDI, _OdbcCon);
                        continue;
                    }
                    else
                    {
                        dictDatevKontos.Add(nKontoNr, datevCreditor.Caption);
                    }
                }
            }

            // On success the returned result is left as constructed, with neither Result nor Error
            // assigned.
            return objStringArrayResult;

        }

        /// <summary>
        /// Alle Konten eines Mandant vom DATEV holen.
        /// </summary>
        public StringArrayResult GetKontosAsIntern(out Dictionary<long, string> dictDatevKontos, out List<Debitor> listKontos)
        {
            dictDatevKontos = new Dictionary<long, string>();
            listKontos = new List<Debitor>();
            StringArrayResult objStringArrayResult = new StringArrayResult();

            // GetAllDatevDebitor returns only a bool. On false the dictionary stays empty and the
            // returned result carries no error, so the cause can only be found in the log entry
            // that method wrote.
            if(GetAllDatevDebitor(out listKontos))
            {
                List<string> listError = new List<string>();
                
                if (listKontos != null && listKontos.Count > 0)
                {
                    for (int i = 0; i < listKontos.Count; i++)
                    {
                        Debitor datevDebitor = (Debitor)listKontos[i];

                        // Same key derivation as in the creditor overload: the leading
                        // _nSktoLength + 1 digits of the DATEV account number.
                        long nKontoNr = BuildKtoFromAccountNr(Convert.ToInt32(datevDebitor.AccountNumber));
                        // A repeated local number is logged and skipped, and the first debtor's
                        // Caption stays in the dictionary.
                        if (dictDatevKontos.ContainsKey(nKontoNr))
                        {
                            DatevConnectLoggingHelper.WriteErrorEntry("Das Personenkonto '" + nKontoNr.ToString() + "' ist doppelt im DATEV-System vorhanden.", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_DEBI, _OdbcCon);
                            continue;
                        }
                        else
                        {
                            dictDatevKontos.Add(nKontoNr, datevDebitor.Caption);
                        }
                    }
                }
            }

            return objStringArrayResult;
        }

        /// <summary>
        /// Alle Sachkonten eines Mandant vom DATEV holen.
        /// </summary>
        public StringArrayResult GetKontosAsIntern(out Dictionary<long, string> dictDatevKontos, out List<GeneralLedgerAccount> listKontos)
        {
            dictDatevKontos = new Dictionary<long, string>();
            StringArrayResult objStringArrayResult = new StringArrayResult();
            listKontos = new List<GeneralLedgerAccount>();

            // A failed ledger fetch is passed on with Result null. An empty fetch still has Result
            // true, and processing continues with no accounts.
            BoolResult objAllDatevSachkontoResult = GetAllDatevSachkonto(out listKontos);
            if (!objAllDatevSachkontoResult.Result)
            {
                objStringArrayResult.Error = objAllDatevSachkontoResult.Error;
                objStringArrayResult.Result = null;
                return objStringArrayResult;
            }
            List<string> listError = new List<string>();

            if (listKontos != null && listKontos.Count > 0)
            {
                for (int i = 0; i < listKontos.Count; i++)
                {
                    GeneralLedgerAccount datevSachkonto = (GeneralLedgerAccount)listKontos[i];

                    int nSaknrLength = _nSktoLength;
                    int nMaxLength = 8;
                    // Strips the 8 minus _nSktoLength trailing characters that BuildDatevSKToID
                    // appended: with _nSktoLength 4, "12000000" becomes "1200". The Id must be at
                    // least that many characters long or Remove throws.
                    string sKontoNrNull = datevSachkonto.Id.Remove(datevSachkonto.Id.Length - (nMaxLength - nSaknrLength));
                    long lnKontoNr = 0;
                    // A non-numeric remainder leaves the key at 0, so every such account competes
                    // for that one key and only the first is kept.
                    Int64.TryParse(sKontoNrNull, out lnKontoNr);
                    // A duplicate local number is logged and skipped, and the first account's
                    // caption stays.
                    if (dictDatevKontos.ContainsKey(lnKontoNr))
                    {
                        DatevConnectLoggingHelper.WriteErrorEntry("Das Sachkonto '" + lnKontoNr.ToString() + "' ist doppelt im DATEV-System vorhanden.", _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_SK, _OdbcCon);
                        continue;
                    }
                    else
                    {
                        // A missing caption is stored as an empty string, so the dictionary holds
                        // no null values.
                        dictDatevKontos.Add(lnKontoNr, datevSachkonto.Caption ?? "");
                    }
                }
            }
            if (listError.Count > 0)
            {
                DatevConnectLoggingHelper.WriteErrorEntries(listError.ToArray(), _nFibu, _nMandNr, _nKanzlei, DtvConnectMessageTypes.Error, DtvConnectRequestTypes.IMPORT_SK, _OdbcCon);
                objStringArrayResult.Result = listError.ToArray();
                objStringArrayResult.Error = null;
            }
            else
            {
                objStringArrayResult.Result = null;
                objStringArrayResult.Error = null;
            }
            return objStringArrayResult;
        }
        #endregion

        #region Buchungsstapel
        /// <summary>
        /// Einzelnen Buchungsstapel wegschreiben zum DATEV.
        /// </summary>
        /// <param name="datevBuchungsstapel">Buchungsstapelobject</param>
        /// <returns>Ergebnisobject der Operation</returns>
        public BoolResult WriteDatevBuchungsstapel(AccountingSequence datevBuchungsstapel, string sFiscalYear)
        {
            BoolResult objBoolResult = new BoolResult();
            // This method checks the fiscal year passed in, not the configured one, and that same
            // value is sent with the batch.
            if (String.IsNullOrWhiteSpace(sFiscalYear))
            {
                objBoolResult.Error = new CManageError("Zu dem aktuellen Mandanten ist kein Wirtschaftsjahr vorhanden!");
                objBoolResult.Result = false;
                return objBoolResult;
            }

            try
            {
                // Writes the whole booking batch in one request for the configured client.
                ApiResponse<ErrorMessage> writeAccountingSequence = _accountingApiList.BuchungsstapelApi.WriteAccountingSequence(_sDatevClientID, sFiscalYear, datevBuchungsstapel);
                // If the call returns null, no branch runs and the result object is returned as
                // constructed.
                if (writeAccountingSequence != null)
                {
                    // Only 204 counts as a clean write. 503 is a failure, and every other status,
                    // 200 included, falls to the branch below.
                    if (writeAccountingSequence.CompleteResponse.StatusCode != System.Net.HttpStatusCode.NoContent)
                    {
                        if (writeAccountingSequence.CompleteResponse.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable)
                        {
                            objBoolResult.Result = false;
                            objBoolResult.Error = new CManageError("Der DATEVconnect-Dienst ist nicht erreichbar!");
                        }
                        else
                        {
                            // Any other status returns Result true with the server's message in
                            // Error. Callers must check Error to see whether the batch was
                            // rejected. Nothing in this method is logged.
                            objBoolResult.Result = true;
                            objBoolResult.Error = new CManageError(DatevConnectApiClientController.BuildErrorMessageFromResponse(writeAccountingSequence.CompleteResponse));
                        }
                    }
                    else
                    {
                        objBoolResult.Error = null;
                        objBoolResult.Result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during the request or the status checks, for example a response
                // without a CompleteResponse, comes back as Result false with the exception text
                // behind the fixed prefix.
                objBoolResult.Error = new CManageError("Unerwarteter Fehler:\n\n" + ex.ToString());
                objBoolResult.Result = false;
            }
            return objBoolResult;
        }
        #endregion

        #endregion
    }
}
