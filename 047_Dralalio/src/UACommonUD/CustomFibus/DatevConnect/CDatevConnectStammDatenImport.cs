/*
 * Pushes master data from the accounting side to the DATEV connect API through the controller
 * passed in. For debtor and creditor accounts, each method fetches the existing record by account
 * number or starts a new one. It then converts the local account to a PersonenKontoInfo, lets the
 * operator fill the record from it and sends the record back. Any failing step stops the chain,
 * and the failure is written to the error log and reported as false. Cost centres follow the same
 * get, fill and set order but raise exceptions instead, and general-ledger accounts are not
 * transferred here.
 */
using UAManagement;
using UAManagement.Fibu;

using UAManagement;
using UAManagement.Fibu;
namespace Dralalio.UACommonUD.CustomFibus.DatevConnect
{
    
    /// <summary>
    /// Stellt Besonderheiten für den Import der Stammdaten in DATEV Unternehmen Online dar.
    /// Implementiert die Schnittstellen IStammDatenImport, IStammDatenImportV2 und IStammDatenImportV3.
    /// </summary>
    public class CDatevConnectStammDatenImport : IStammDatenImportV3, IStammDatenImportV2, IStammDatenImport
    {
        /// <summary>
        /// Prefix for error texts used when a step fails without supplying its own error; the
        /// method name is appended to it.
        /// </summary>
        private string _sUnknownErr = "Unbekannter Fehler in der Methode";
        /// <summary>
        /// Supplies the StammDatenOperator for every API call and the client context used for error
        /// logging.
        /// </summary>
        private DatevConnectApiClient.Controller.DatevConnectApiClientController _DatevApiController = null;

        /// <summary>
        /// Stellt Besonderheiten für den Import der Stammdaten in DATEV Unternehmen Online dar.
        /// </summary>
        /// <param name="usedDatevApiController">Controller zum kommunizieren mit den API-Endpunkten.</param>
        public CDatevConnectStammDatenImport(DatevConnectApiClient.Controller.DatevConnectApiClientController usedDatevApiController)
        {
            _DatevApiController = usedDatevApiController;
        }

        #region IStammdatenImport Members

        #endregion

        #region IStammDatenImportV2 Members

        /// <summary>
        /// Returns true only if fetching, converting, building and saving all succeed. Each step
        /// runs only while bRetVal is still true, so error holds the first failure.
        /// </summary>
        public bool SetDebitorKonto(Dralalio.UACommonUD.Konten.CPersonenkonto pk)
        {
            try
            {
                CManageError error = null;
                bool bRetVal = true;

                DatevConnectApiClient.Models.Debitor dtvDebitor;
                BoolResult result = _DatevApiController.StammDatenOperator.GetDatevDebitor(pk.Nr, out dtvDebitor);
                if (!result.Result)
                {
                    error = result.Error;
                    bRetVal = false;
                }

                if (bRetVal)
                {
                    // When no debtor exists under this number, a new one is created and then
                    // filled.
                    if (null == dtvDebitor)
                    {
                        dtvDebitor = new DatevConnectApiClient.Models.Debitor();
                    }

                    PersonenKontoInfo PkInfo = Dralalio.UACommonUD.Konten.CPersonenkonto.ConvertToPersonenKontoInfo(pk);
                    if (null == PkInfo)
                    {
                        error = new CManageError(_sUnknownErr + " ConvertToPersonenKontoInfo");
                        bRetVal = false;
                    }

                    if (bRetVal)
                    {
                        // The record is passed by ref so the builder fills the fetched object in
                        // place; the saved record is keyed by PkInfo.NR.
                        BoolResult buildResult = _DatevApiController.StammDatenOperator.BuildDatevDebitorFromPerKontoInfo(PkInfo, ref dtvDebitor);
                        if (!buildResult.Result)
                        {
                            error = buildResult.Error;
                            bRetVal = false;
                        }

                        if (bRetVal)
                        {
                            BoolResult setResult = _DatevApiController.StammDatenOperator.SetDatevDebitor(dtvDebitor, PkInfo.NR);
                            if (!setResult.Result)
                            {
                                error = setResult.Error;
                                bRetVal = false;
                            }
                        }
                    }
                }

                // Failures are logged to the database with the context's Fibu, client and office
                // numbers; the entry uses request type GetPersonenKonten whichever step failed.
                if (!bRetVal)
                {
                    string sErrMsg = error == null? _sUnknownErr + " SetDebitorKonto" : error.ErrorMsg;
                    using (System.Data.Odbc.OdbcConnection con = new System.Data.Odbc.OdbcConnection(_DatevApiController.MandContext.Data.SystemContext.Data.DBContext.ConnStrUD))
                    {
                        DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.WriteErrorEntry(sErrMsg, (int)_DatevApiController.MandContext.Data.SystemContext.Data.Fibu, _DatevApiController.MandContext.Data.MandantNr, _DatevApiController.MandContext.Data.Kanzlei, DatevConnectApiClient.Management.Logging.DtvConnectMessageTypes.Error, DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.GetPersonenKonten, con);
                    }
                }

                return bRetVal;
            }
            catch
            {
                // Exceptions are rethrown unchanged, so they are not logged here and reach the
                // caller as they are.
                throw;
            }
        }

        #endregion

        #region IStammDatenImportV3 Members

        public void SetKostenstelle(int nMandNr, int nKanzlei, int nBetriebNr, UDKostenStelleInfo kostenstelle)
        {
            try
            {
                // Failures here throw an exception carrying the API's error text instead of being
                // logged and returned as false.
                DatevConnectApiClient.Models.CostCenter dtvCostCenter = new DatevConnectApiClient.Models.CostCenter();
                // The cost centre number and its kind (Art, cast to int) identify the record both
                // when reading and when writing.
                BoolResult result = _DatevApiController.StammDatenOperator.GetDatevKostenstelle(kostenstelle.Kostenstelle, (int)kostenstelle.Art, out dtvCostCenter);
                if (!result.Result)
                {
                    throw new System.Exception(result.Error.ErrorMsg);
                }
                
                if(null == dtvCostCenter)
                {
                    dtvCostCenter = new DatevConnectApiClient.Models.CostCenter();
                }

                // Both the short and the long name receive the description.
                dtvCostCenter.Id = kostenstelle.Kostenstelle;
                dtvCostCenter.LongName = kostenstelle.Beschreibung;
                dtvCostCenter.ShortName = kostenstelle.Beschreibung;

                BoolResult setResult = _DatevApiController.StammDatenOperator.SetDatevKostenstelle(dtvCostCenter, (int)kostenstelle.Art);
                if (!setResult.Result)
                {
                    throw new System.Exception(setResult.Error.ErrorMsg);
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region IStammDatenImport Members

        /// <summary>
        /// Follows the same sequence as SetDebitorKonto, using the creditor model and builder; it
        /// logs any failed step and returns false.
        /// </summary>
        public bool SetKreditorKonto(Dralalio.UACommonUD.Konten.CPersonenkonto pk)
        {
            try
            {
                CManageError error = null;
                bool bRetVal = true;

                DatevConnectApiClient.Models.Creditor dtvCreditor;
                BoolResult result = _DatevApiController.StammDatenOperator.GetDatevCreditor(pk.Nr, out dtvCreditor);
                if (!result.Result)
                {
                    error = result.Error;
                    bRetVal = false;
                }

                if (bRetVal)
                {
                    if (null == dtvCreditor)
                    {
                        dtvCreditor = new DatevConnectApiClient.Models.Creditor();
                    }

                    PersonenKontoInfo PkInfo = Dralalio.UACommonUD.Konten.CPersonenkonto.ConvertToPersonenKontoInfo(pk);
                    if (null == PkInfo)
                    {
                        error = new CManageError(_sUnknownErr + " ConvertToPersonenKontoInfo");
                        bRetVal = false;
                    }

                    if (bRetVal)
                    {
                        BoolResult buildResult = _DatevApiController.StammDatenOperator.BuildDatevCreditorFromPersKontoInfo(PkInfo, ref dtvCreditor);
                        if (!buildResult.Result)
                        {
                            error = buildResult.Error;
                            bRetVal = false;
                        }

                        if (bRetVal)
                        {
                            BoolResult setResult = _DatevApiController.StammDatenOperator.SetDatevKreditor(dtvCreditor, PkInfo.NR);
                            if (!setResult.Result)
                            {
                                error = setResult.Error;
                                bRetVal = false;
                            }
                        }
                    }
                }

                if (!bRetVal)
                {
                    string sErrMsg = error == null ? _sUnknownErr + " SetKreditorKonto" : error.ErrorMsg;
                    using (System.Data.Odbc.OdbcConnection con = new System.Data.Odbc.OdbcConnection(_DatevApiController.MandContext.Data.SystemContext.Data.DBContext.ConnStrUD))
                    {
                        DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.WriteErrorEntry(sErrMsg, (int)_DatevApiController.MandContext.Data.SystemContext.Data.Fibu, _DatevApiController.MandContext.Data.MandantNr, _DatevApiController.MandContext.Data.Kanzlei, DatevConnectApiClient.Management.Logging.DtvConnectMessageTypes.Error, DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.GetPersonenKonten, con);
                    }
                }

                return bRetVal;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Always returns false without contacting the API.
        /// </summary>
        public bool SetSachkonto(Dralalio.UACommonUD.Konten.CSachkonto sk)
        {
            // Nicht eindeutig, daher anderes Vorgehen. Direkt im Plugin.
            return false;
        }

        #endregion
    }
}
