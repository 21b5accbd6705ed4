/*
 * Connects the application to a DATEVconnect service and keeps the selected client (Mandant) in
 * step with it. InitDatevApiClientController reads connection data from the system context,
 * decrypts the password and builds the REST clients. It then probes the service with an echo call,
 * loads the DATEV client list and, when a Mandant context exists, builds the master-data operator
 * and subscribes to Mandant changes. SyncMandanten later resolves the current Mandant to a DATEV
 * client ID and fiscal year and rebuilds the master-data operator. Failures come back as
 * BoolResult objects whose messages BuildErrorMessageFromResponse formats from HTTP responses.
 */
using DatevConnectApiClient.Client;
using DatevConnectApiClient.ApiLibrary;
using DatevConnectApiClient.Management;
using DatevConnectApiClient.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Dralalio.Context;
using UAManagement;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace DatevConnectApiClient.Controller
{
    public class DatevConnectApiClientController
    {
        #region Private Felder

        //.DATEVconnect-API
        private DatevConnectAuthSettings _datevAuthSettings;
        private string _sFullServerAdress = "";
        /// <summary>
        /// Client for the "accounting/v1" area; both operators send their requests through it.
        /// </summary>
        private DatevApiClient _reweApiClient;
        /// <summary>
        /// Client for the "diagnostics/v1" area; it is used only by the echo API that HasConnection
        /// calls.
        /// </summary>
        private DatevApiClient _diagnosticsApiClient;

        //DATEVconnect-API-Bereiche
        private List<AccountingClient> _listAllDatevMands;
        /// <summary>
        /// Holds the connection settings (IP, port, user, encrypted password) and the database
        /// connection string that the operators receive.
        /// </summary>
        private CSystemContext _ActSysContext;
        /// <summary>
        /// Null when the second constructor is used; then Init skips the master-data operator and
        /// SyncMandanten returns an error.
        /// </summary>
        private CMandantContext _ActMandContext;

        /// <summary>
        /// Created in InitDatevApiClientController after the connection check passes;
        /// GetMandsFromDatev and SyncMandanten need it to be set.
        /// </summary>
        private DatevConnectMandantenOperator _DatevConnectMandOperator;
        /// <summary>
        /// Rebuilt by SyncMandanten each time the client ID or fiscal year is resolved, so callers
        /// holding an older instance keep the old values.
        /// </summary>
        private DatevConnectStammdatenOperator _DatevConnectStammOperator;

        /// <summary>
        /// Filled by InitApis; only EchoApi is assigned there.
        /// </summary>
        private ApiList _ApiList;

        //Aktuelles Wirtschaftsjahr:
        private string _sWirtJahr = "";

        #endregion Private Felder


        #region Public Felder

        //.DATEVconnect-API-Bereiche
        public List<AccountingClient> DatevMandantenListe
        {
            // Null until GetMandsFromDatev has run; afterwards it is the list that operator call
            // returned.
            get { return _listAllDatevMands; }
        }

        //Kontexte und "Operator-Klassen", die für Programmteilbereiche übergeben werden müssen
        public CSystemContext SysContext
        {
            get { return _ActSysContext; }
        }

        public CMandantContext MandContext
        {
            get { return _ActMandContext; }
        }

        public DatevConnectMandantenOperator MandantenOperator
        {
            get { return _DatevConnectMandOperator; }
            set { _DatevConnectMandOperator = value; }
        }

        public DatevConnectStammdatenOperator StammDatenOperator
        {
            get { return _DatevConnectStammOperator; }
            set { _DatevConnectStammOperator = value; }
        }

        /// <summary>
        /// Read when Init builds the master-data operator; SyncMandanten overwrites it with the
        /// resolved fiscal-year ID, or clears it when that lookup fails.
        /// </summary>
        public string WirtschaftsJahr
        {
            get { return _sWirtJahr; }
            set
            {
                _sWirtJahr = value;
            }
        }

        public ApiList ApiList
        {
            get { return _ApiList; }
        }

        /// <summary>
        /// Prüft ob eine Verbindung mit dem DATEVconnect-Dienst
        /// auf gebaut werden kann!
        /// Settings.DATEVconnect-Einstellungen müssen dazu IM VOR-
        /// HINEIN bereits vorhanden sein!
        /// </summary>
        public BoolResult HasConnection
        {
            // Each read sends a live echo request, so this costs a network round trip and should
            // not be polled casually.
            get
            {
                BoolResult br = new BoolResult();

                if (_ApiList != null && _ApiList.EchoApi != null)
                {
                    ApiResponse<Models.Echo> apiResponse = _ApiList.EchoApi.EchoGet();

                    // Both 200 and 204 count as reachable; any other status, including a transport
                    // failure, turns into a formatted error message.
                    if (apiResponse.CompleteResponse.StatusCode != HttpStatusCode.OK &&
                        apiResponse.CompleteResponse.StatusCode != HttpStatusCode.NoContent)
                    {
                        br.Result = false;
                        br.Error = new CManageError(BuildErrorMessageFromResponse(apiResponse.CompleteResponse));

                        return br;
                    }
                    else
                    {
                        //===
                        br.Result = true;
                        br.Error = null;

                        return br;
                    }
                }
                else
                {
                // Reached when InitApis has not run yet, so no echo API exists.
                br.Result = false;
                br.Error = new CManageError("Die DATEv" +
                                               "connect-Diagnose-Schnittstelle konnte nicht bereitgestellt werden!");
                return br;
                }
            }
        }

        #endregion Public Felder

        #region Konstruktoren

        /// <summary>
        /// Replaces the process-wide ServicePointManager certificate callback, so it affects every
        /// HttpWebRequest in the application, not only DATEV calls.
        /// </summary>
        public DatevConnectApiClientController(CSystemContext systemContext, CMandantContext mandantContext, bool bAcceptUntrustedCert = false)
        {
            _ActSysContext = systemContext;
            _ActMandContext = mandantContext;

            //Trust-Probleme mit selbst-signierten Zertifikaten optional ignorieren
            ServicePointManager.ServerCertificateValidationCallback =
                (sender, certificate, chain, sslPolicyErrors) =>
                        sslPolicyErrors == SslPolicyErrors.RemoteCertificateChainErrors
                                ? bAcceptUntrustedCert && IsDatevServerRequest(sender)
                                : sslPolicyErrors == SslPolicyErrors.None ? true : false;
        }

        /// <summary>
        /// Variant without a Mandant context: Init then only connects and loads the client list,
        /// and SyncMandanten reports an uninitialised context.
        /// </summary>
        public DatevConnectApiClientController(CSystemContext systemContext, bool bAcceptUntrustedCert = false)
        {
            _ActSysContext = systemContext;
            _ActMandContext = null;

            //Trust-Probleme mit selbst-signierten Zertifikaten optional ignorieren
            ServicePointManager.ServerCertificateValidationCallback =
                                            (sender, certificate, chain, sslPolicyErrors) =>
                                sslPolicyErrors == SslPolicyErrors.RemoteCertificateChainErrors
                                            ? bAcceptUntrustedCert && IsDatevServerRequest(sender)
                                            : sslPolicyErrors == SslPolicyErrors.None ? true : false;
        }

        #endregion Konstruktoren


        //===

        /// <summary>
        /// Initialisiert den DATEVconnect ApiClientController. Um das zu tun, wird
        /// eine funktionierende Verbindung zum DATEVconnect-Dienst vorausgesetzt.
        /// Als erstes werden alle Mandanten abgefragt, die DATEVconnect "beim 
        /// DATEVconnect-Dienst registriert hat". Ist das erfolgreich, wird die
        /// eigentlich Programmprozedur ausgelöst. Zusätzlich wird der aktuelle
        /// Mandantenkontext an die DATEVconnect-API-Programm-
        /// struktur übergeben. 
        /// </summary>
        /// <returns>
        /// Ein Objekt, dass angibt, ob die globalen Controller-
        /// Klassen korrekt initialisiert wurden.
        /// </returns>
        public BoolResult InitDatevApiClientController()
        {
            BoolResult br = new BoolResult();

            // These four values come from the system settings; each is checked in turn and the
            // first missing one ends the method with its own message.
            string sMandantenIP = _ActSysContext.Data.DATEV_CONNECT_IP_ADDRESS;
            int iPort = _ActSysContext.Data.DATEV_CONNECT_PORT;
            string sUser = _ActSysContext.Data.DATEV_CONNECT_USER;
            string sEncryptedPwd = _ActSysContext.Data.DATEV_CONNECT_PWD;
            
            //===

            if (string.IsNullOrWhiteSpace(sMandantenIP))
            {
                return br = new BoolResult(false, "Die IP-Addresse für den DATEVconnect-Dienst wurde nicht " +
                                                  "angegeben!");
            }
            if (string.IsNullOrWhiteSpace(sUser))
            {
                return br = new BoolResult(false, "Der Benutzername für den DATEVconnect-Dienst wurde nicht " +
                                                  "angegeben!");
            }
            if (string.IsNullOrWhiteSpace(sEncryptedPwd))
            {
                return br = new BoolResult(false, "Das Passwort für den DATEVconnect-Dienst wurde nicht " +
                                                  "angegeben!");
            }
            // A port of zero or below counts as not configured.
            if (iPort <= 0)
            {
                return br = new BoolResult(false, "Der Port für den DATEVconnect-Dienst wurde nicht " +
                                                  "angegeben!");
            }

            // The stored password is kept encrypted and is decrypted here with Blowfish only to
            // fill the in-memory auth settings.
            UAManagement.Helpers.Blowfish bf = new UAManagement.Helpers.Blowfish("<BLOWFISH_KEY>");

            _datevAuthSettings = new DatevConnectAuthSettings()
            {
                IP_ADDRESS = sMandantenIP,
                PORT = iPort,
                USER = sUser,
                PWD = bf.Decrypt(sEncryptedPwd)
            }; 

            _sFullServerAdress = "https://" + sMandantenIP + ":"
                                            + iPort.ToString() + "/datev/api/";

            //Die DatevApiClients generieren:
            InitApis();

            //Prüfen, ob der initialisierte Datev-Server erreichbar ist:
            var retAuth = HasConnection;
            // InitApis must run before this check, because HasConnection needs the echo API and
            // reports an error without it.
            if(!retAuth.Result)
            {
                br.Error = retAuth.Error;
                br.Result = retAuth.Result;

                return br;
            }

            //Mandantenoperator:
            _DatevConnectMandOperator = new DatevConnectMandantenOperator(_reweApiClient, _ActSysContext.Data.DBContext.ConnStrUD);


            //Mandanten vom Server holen
            BoolResult retAllMands = GetMandsFromDatev();
            // Failure here is detected by a non-null Error rather than by Result, and the
            // operator's BoolResult is passed back unchanged.
            if (retAllMands.Error != null)
            {
                br = retAllMands;
                return br;
            }

            //===

            if (_ActMandContext != null)
            {
                //Controller-Klassen initialisieren, die den Mandanten-Kontext erfordern:
                //Stammdatenoperator:
                _DatevConnectStammOperator = new DatevConnectStammdatenOperator(
                                                                       _reweApiClient,
                                                                       _ActMandContext.Data.MandantNr,
                                         (int)_ActSysContext.Data.Fibu,
                                                                       _ActMandContext.Data.Kanzlei,
                                                                       _ActMandContext.Data.GlbBetriebNr,
                                                                       _ActMandContext.Data.DATEV_CLIENT_ID,
                                                                       _sWirtJahr,
                                                                       _ActMandContext.Data.SKTOLEN,
                                                                       _ActSysContext.Data.DATEV_FieldsExtensionOn,
                                                                         _ActMandContext.Data.DTV_KOST1_KOSTsystem,
                                                                         _ActMandContext.Data.DTV_KOST2_KOSTsystem,
                                                                       _ActSysContext.Data.DBContext.ConnStrUD);

                //Event-Handler für aktuellen Mand-Kontext
                _ActMandContext.MandantChanged += _ActMandContext_MandantChanged;
            }

            //===

            br.Error = null;
            br.Result = true;

            return br;
        }

        public BoolResult GetMandsFromDatev()
        {
            // The operator fills _listAllDatevMands through the out parameter; SyncMandanten
            // searches this list, so it must run first.
            return _DatevConnectMandOperator.GetAllDatevMandanten(out _listAllDatevMands);
        }

        /// <summary>
        /// Synchronisiert den Mandanten, der plus/A-Buchhaltung mit der DATEV hat:
        /// </summary>
        /// <returns></returns>
        public BoolResult SyncMandanten()
        {
            BoolResult retVal = new BoolResult();
            
            // Also needs Init to have run, since the lookups below read _listAllDatevMands and use
            // the Mandanten operator.
            if(_ActMandContext == null || _ActMandContext.Data == null)
            {
                retVal.Error = new CManageError("Der MandantenContext ist nicht initialisiert!");
                retVal.Result = false;

                return retVal;
            }

            //===

            //Prüfen, ob der Mandant, den der Anwender auf plusA aktuell gewählt hat, ein Ziel-Mandant oder der 
            //einfache Mandant ist. FALLS Ziel-Mandant: Es muss vorher der Name des Ziel-Mandanten mit dem der
            //Mandantenliste von der DATEV verglichen werden! Denn es ist vorkommend, dass in plusA bereits andere 
            //Zielmandanten ABGELAUFEN sind, die einfach nur synchronisiert weden würden. Dann würde der Name des
            //Mandanten, wie er in der DATEV oder generell als angelegter Dateiordner existiert, mit dem noch falschen
            //Namen (aus der AID-Tabelle) verglichen!

            if (_ActMandContext.Data.DATEV_INTERN_MANDNR > 0)
            {
                // Number is converted to int for the comparison, so "010050" also matches 10050;
                // if several clients match, the first one is taken.
                var dtvMand = _listAllDatevMands.Where(singleClient => ((Convert.ToInt32(singleClient.Number) ==
                                                    _ActMandContext.Data.DATEV_INTERN_MANDNR))).FirstOrDefault();

                if(dtvMand == null)
                {
                    retVal.Error =
                        new CManageError("Die für diesen Mandanten hinterlegte Unternehmensnummer konnte nicht im DATEV-System gefunden werden!");
                    retVal.Result = false;

                    return retVal;
                }

                //Immer die ID des aktuellen Mandanten für den Request setzen:
                if (dtvMand.Id != _ActMandContext.Data.DATEV_CLIENT_ID)
                {
                    _ActMandContext.Data.DATEV_CLIENT_ID = dtvMand.Id;
                }
            }
            else
            {
                var dtvMand = _listAllDatevMands.Where(singleClient => ((Convert.ToInt32(singleClient.Number) ==
                                                    _ActMandContext.Data.MandantNr))).FirstOrDefault();

                if (dtvMand == null)
                {
                    retVal.Error = new CManageError("Der aktuelle Mandant exisiert nicht als Unternehmen im DATEV-System!");
                    retVal.Result = false;

                    return retVal;
                }

                //===

                //Immer die ID des aktuellen Mandanten für den Request setzen:
                if (dtvMand.Id != _ActMandContext.Data.DATEV_CLIENT_ID)
                {
                    _ActMandContext.Data.DATEV_CLIENT_ID = dtvMand.Id;
                }
            }


            //das aktuelle Wirtschaftsjahr für den aktuellen Mandanten holen und bestimmen:
            FiscalYear frstWirtJahr;
            // The fiscal year is looked up for the just-updated client ID; the returned
            // FiscalYear's Id becomes the working year.
            var retLastWirtJahr = _DatevConnectMandOperator.GetLastDatevWirtJahr(out frstWirtJahr, _ActMandContext.Data.DATEV_CLIENT_ID, null);
            if (retLastWirtJahr.Error != null)
            {
                // On failure the year is cleared but the previous master-data operator stays in
                // place.
                _sWirtJahr = string.Empty;

                retVal.Error = retLastWirtJahr.Error;
                retVal.Result = retLastWirtJahr.Result;

                return retVal;
            }

            _sWirtJahr = frstWirtJahr.Id;
            // Rebuilt with the same arguments as in Init, but now with the resolved client ID and
            // fiscal year.
            _DatevConnectStammOperator = new DatevConnectStammdatenOperator(
                                                                   _reweApiClient,
                                                                   _ActMandContext.Data.MandantNr,
                                     (int)_ActSysContext.Data.Fibu,
                                                                   _ActMandContext.Data.Kanzlei,
                                                                   _ActMandContext.Data.GlbBetriebNr,
                                                                   _ActMandContext.Data.DATEV_CLIENT_ID,
                                                                   _sWirtJahr,
                                                                   _ActMandContext.Data.SKTOLEN,
                                                                   _ActSysContext.Data.DATEV_FieldsExtensionOn,
                                                                     _ActMandContext.Data.DTV_KOST1_KOSTsystem,
                                                                     _ActMandContext.Data.DTV_KOST2_KOSTsystem,
                                                                   _ActSysContext.Data.DBContext.ConnStrUD);

            //===

            retVal.Error = null;
            retVal.Result = true;

            return retVal;
        }

        /// <summary>
        /// Runs on whichever thread raises MandantChanged and does nothing when DATEVconnect is
        /// switched off in the system settings.
        /// </summary>
        private void _ActMandContext_MandantChanged(object sender, EventArgs e)
        {
            if (_ActSysContext.Data.DATEV_CONNECT_ISACTIVE)
            { 
                BoolResult brResult = SyncMandanten();


                if (brResult.Error != null)
                {
                    // Errors are shown to the user directly, because an event handler has no
                    // caller to return a BoolResult to.
                    MessageBox.Show(brResult.Error.ErrorMsg, "DATEVconnect", MessageBoxButtons.OK, MessageBoxIcon.Error);             
                }
            }
        }


        #region Hilfsmethoden

        /// <summary>
        /// Decides whether the certificate callback may accept chain errors: the sender must be an
        /// HttpWebRequest whose port equals the configured port and whose host matches the
        /// configured IP text case-insensitively; anything else, including missing auth settings,
        /// yields false.
        /// </summary>
        private bool IsDatevServerRequest(object sender)
        {
            HttpWebRequest request = sender as HttpWebRequest;
            return request != null && _datevAuthSettings != null && request.RequestUri != null
                   && request.RequestUri.Port == _datevAuthSettings.PORT
                   && string.Equals(request.RequestUri.Host, _datevAuthSettings.IP_ADDRESS, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Requires _sFullServerAdress and _datevAuthSettings to be set, so it is called only from
        /// InitDatevApiClientController after both are built.
        /// </summary>
        private void InitApis()
        {
            //===
            // Die aktuell unterstützten Client-Obj.:
            // -diagnostics
            // -reweConnect
            // 
            // Beschreibung und Randparamter nach: https://developer.datev.de/datev-connect/referenceguide/german
            //===

            //2 Clients müssen initialisiert werden
            _diagnosticsApiClient = new DatevApiClient(_sFullServerAdress + "diagnostics/v1", _datevAuthSettings.USER, _datevAuthSettings.PWD);
            // Both clients use the same decrypted user and password, and each call replaces the
            // previous clients and API list.
            _reweApiClient = new DatevApiClient(_sFullServerAdress + "accounting/v1", _datevAuthSettings.USER, _datevAuthSettings.PWD);

            _ApiList = new ApiList();    //ApiListe

            _ApiList.EchoApi = new DatevEchoApi(_diagnosticsApiClient);
        }


        /// <summary>
        /// Hilfsmethode, die einen String erzeugt,
        /// der die ResponsMessage inhaltlich als Fehler
        /// für die JOB-Tabelle auf bereitet!
        /// </summary>
        /// <param name="completeResponse"></param>
        /// <returns></returns>
        public static string BuildErrorMessageFromResponse(RestSharp.IRestResponse completeResponse)
        {
            // The result string is built in three parts: a header with status code and
            // description, then either the parsed DATEV error body or the transport exception
            // message.
            ErrorMessage errorMessage = null;
            string sErrorMsg = "";

            try
            {
                // A null response yields an empty string, not an error text.
                if (completeResponse != null)
                {
                    // Example: a 401 with description "Unauthorized" gives "Statuscode: 401" and
                    // "Statusbeschreibung: Unauthorized" lines after the header.
                    int iStatCode = (int)completeResponse.StatusCode;
                    string sStatDesc = completeResponse.StatusDescription;

                    sErrorMsg = "Bei der Kommunikation mit dem DATEVconnect-Dienst trat ein Fehler auf:\n\n";
                    sErrorMsg += "Statuscode: " + iStatCode.ToString() + "\n";
                    sErrorMsg += "Statusbeschreibung: " + sStatDesc + "\n";

                    // A non-empty body is taken to be DATEV error JSON; the exception message is
                    // used only when the body is empty.
                    if (!string.IsNullOrWhiteSpace(completeResponse.Content))
                    {
                        //Weitere Informationen:
                        errorMessage = JsonConvert.DeserializeObject<DatevConnectApiClient.Models.ErrorMessage>(completeResponse.Content);
                        if (errorMessage != null)
                        {
                            // The description is appended right after the last status line, and
                            // each additional message ends with its own line break.
                            sErrorMsg += errorMessage.ErrorDescription;

                            if (errorMessage.AdditionalMessages != null)
                            {
                                sErrorMsg += "\nZusätzliche Informationen:\n";
                                foreach (var singleMsg in errorMessage.AdditionalMessages)
                                {
                                    sErrorMsg += singleMsg.Description + "\n";
                                }
                            }
                        }
                    }
                    else
                    {
                        if(completeResponse.ErrorException != null)
                        {
                            //Falls definiert, else: Nichts weiter!
                            sErrorMsg += "\nZusätzliche Informationen:\n";
                            sErrorMsg += completeResponse.ErrorException.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A body that is not valid error JSON replaces everything built so far with the
                // exception text, so the status lines are lost in that case.
                sErrorMsg = "Das Deserialisieren des Fehler-Objekts ist fehlgeschlagen! \n" + ex.ToString();
            }

            return sErrorMsg;
        }
        #endregion Hilfsmethoden
    }
}
