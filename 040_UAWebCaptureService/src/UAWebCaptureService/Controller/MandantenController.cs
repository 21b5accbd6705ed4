/*
 * Serves the api/cap/mandanten endpoints, open only to the members role: the enabled user-defined
 * fields of a Mandant, the Mandanten the caller may see for the Fibu, field-length limits for
 * postings, and reading and saving full Mandant info. Each action gets the global MachineSettings,
 * opens an ODBC connection from the UD connection string and calls into UAManagement or Dralalio
 * types. The first two actions check the caller through MandAccess, using the user name and the
 * OAuth secret. The last three return 200 OK even on failure and report it through the
 * ObservableResult Error, so clients must check Error.
 */
using System;
using System.Data.Odbc;
using System.Linq;
using System.Net.Http.Headers;
using System.Web.Http;
using Dralalio;
using Dralalio.Context;
using Dralalio.UACommonUD;
using UAManagement;
using UAManagement.Context;
using UAManagement.Fibu;
using UAManagement.Helpers;
using System.Collections.Generic;
using UAWebCommon.Models;
using UAWebCaptureService.Models;
using UAWebCommon;
using UAWebCommon.Helpers;

namespace UAWebCaptureService.Controller
{
    /// <summary>
    /// Column description held in public fields; width is kept as a string, and the debugger
    /// display shows every field except width.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("header = {header} key = {key} hidden = {hidden} dataType = {dataType} ")]
    public class DynamicColumnDefinition
    {
        public string key;
        public string header;
        public bool hidden;
        public string width;
        public string dataType;
    }

    public class SaveIndexResult
    {
        public DocState DocumentState { get; set; }
        public BoolResult Result { get; set; }
    }

    [RoutePrefix("api/cap/mandanten")]
    [Authorize(Roles = "members")]
    public class MandantenController : ApiController
    {
        [HttpGet]
        [Route("getactivefields")]
        public IHttpActionResult GetActiveFields(int mandNr, int kanzlei)
        {
            MachineSettings machineSettings = MachineSettings.GetGlobalSettings();

            CUDFeldContext cUDFeldContext = null;

            // The check runs before any database work; on failure, the 401 challenge repeats the
            // Authorization header the request arrived with.
            var authorizer = new MandAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);
            bool authorized = authorizer.Authorize(User.Identity.Name, OAuthSettings.GetSecretIDBase64());

            if (!authorized)
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            // The connection is open only while CUDFeldContext is built with the "UDAKTIV_"
            // prefix; the enabled items are read after the using block has closed it.
            using (var conMand = new OdbcConnection(machineSettings.BaseSystemContext.ConContext.ConnStrUD))
            {
                conMand.Open();
                cUDFeldContext = new CUDFeldContext("UDAKTIV_", mandNr, kanzlei, machineSettings.BaseSystemContext, conMand);
            }

            // Each enabled entry becomes one key/value pair; the response is a bare array rather
            // than an ObservableResult, and is empty when nothing is enabled.
            var feldList = new List<StringKeyValuePaarInfo>();
            foreach (var item in cUDFeldContext.GetPublicDicEnabledItems())
            {
                feldList.Add(new StringKeyValuePaarInfo() { DicKey = item.Key, DicValue = item.Value });
            }

            return Ok(feldList.ToArray());
        }


        [HttpGet]
        [Route("getbyuserfibu")]
        public IHttpActionResult GetMandByUserFibu()
        {
            var authorizer = new MandAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);
            bool authorized = authorizer.Authorize(User.Identity.Name, OAuthSettings.GetSecretIDBase64());

            if (!authorized)
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<MandatBasisInfo> results = new ObservableResult<MandatBasisInfo>(false);

            try
            {
                MandatBasisInfos mandats = authorizer.GetAllByUserFibu();

                // Error and collection are copied as they are, so an error reported inside mandats
                // still goes out with 200 OK.
                results.Error = mandats.Error;
                
                results.ResultObjectCollection = mandats.Result;
                
            }
            catch (System.Exception ex)
            {
                // Only an exception whose message is exactly "NOT_AUTHORIZED" becomes 401; any
                // other exception becomes 500.
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }

                return InternalServerError(ex);
            }

            return Ok(results);

        }

        [HttpGet]
        [Route("getfibufieldslensettings")]
        public IHttpActionResult GetFibuFieldsLenSettings(int nMandNr, int nKanzlei)
        {
            MachineSettings actulSettings = MachineSettings.GetGlobalSettings();

            ObservableResult<FibuFieldsLenSettings> results = new ObservableResult<FibuFieldsLenSettings>(true);
            results.Error = null;
            results.ResultObject = null;
            
            // These defaults (BuLen 4, each Kost length 254) apply when the Fibu is not DATEV and
            // when DATEV runs without the extension.
            FibuFieldsLenSettings fibuFieldsLenSettings = new FibuFieldsLenSettings(){ BuLen = 4, Kost1Len = 254, Kost2Len = 254, KostMengeLen = 254 };

            // Reads FIBUEXTENSION from the MODUS section of the unides ini, passing an empty
            // string as the default value.
            var ExtensionApp = CHelpFunctions.GetValueFromUnidesIni("MODUS", "FIBUEXTENSION", "", actulSettings.BaseSystemContext.Dirs.UnidesIniPath);
            if (actulSettings.BaseSystemContext.ConContext.Fibu == FIBU.DATEV)
            {
                try
                {
                    using (var conMand = new OdbcConnection(actulSettings.BaseSystemContext.ConContext.ConnStrUD))
                    {
                        conMand.Open();

                        // The shorter limits need both conditions. For example, a system value of
                        // 1 with the ini value "datevpro" matches, because of ToUpper, and yields
                        // Kost1 36, Kost2 36 and KostMenge 17. A value of 1 with an empty ini
                        // value keeps the 254 defaults.
                        if (SystemContextVarHelper.GetINT_WERTFromKey("DATEV_FieldsExtensionOn", conMand) == 1 && ExtensionApp.ToUpper() == "DATEVPRO")
                        {
                            results.Error = null;
                            fibuFieldsLenSettings = new FibuFieldsLenSettings()
                            {
                                BuLen = 4,
                                Kost1Len = 36,
                                Kost2Len = 36,
                                KostMengeLen = 17
                            };
                            results.ResultObject = fibuFieldsLenSettings;
                            return Ok(results);
                        }
                        results.Error = null;
                        results.ResultObject = fibuFieldsLenSettings;

                        return Ok(results);
                    }
                }
                catch (System.Exception ex)
                {
                    // A failure opening the connection or reading the value returns 200 with the
                    // exception text in Error and no settings.
                    results.Error = new CManageError(ex.ToString());
                    results.ResultObject = null;
                    return Ok(results);
                }
            }

            // A non-DATEV Fibu never touches the database and always gets the defaults.
            results.Error = null;
            results.ResultObject = fibuFieldsLenSettings;
            
            return Ok(results);
        }


        [HttpGet]
        [Route("getfullmandantinfo")]
        public IHttpActionResult GetFullMandantInfo(int nMandNr, int nKanzlei)
        {
            MachineSettings actulSettings = MachineSettings.GetGlobalSettings();

            ObservableResult<MandantInfo> results = new ObservableResult<MandantInfo>(true);
            results.Error = null;
            results.ResultObject = null;

            try
            {
                using (var conMand = new OdbcConnection(actulSettings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    conMand.Open();

                    // The Fibu enum is passed as an int together with the caller's name, so the
                    // same numbers can give different results for different users.
                    MandantInfo mandInfo = UAManagement.Fibu.Mandant.GetMandById2User(nMandNr, nKanzlei, (int)actulSettings.BaseSystemContext.ConContext.Fibu, User.Identity.Name, conMand);
                    
                    // There are three outcomes. A null result is a success with no object, an
                    // error set on mandInfo is passed on without the object, and otherwise
                    // mandInfo itself is returned.
                    if (mandInfo != null)
                    {
                        if (mandInfo.Error != null)
                        {
                            results.Error = mandInfo.Error;
                            results.ResultObject = null;
                            return Ok(results);
                        }

                        results.Error = null;
                        results.ResultObject = mandInfo;
                        return Ok(results);
                    }
                    results.Error = null;
                    results.ResultObject = null;
                    return Ok(results);
                }
            }
            catch (System.Exception ex)
            {
                results.Error = new CManageError(ex.ToString());
                results.ResultObject = null;
                return Ok(results);

            }
        }

        [HttpPost]
        [Route("savefullmandantinfo")]
        public IHttpActionResult SaveFullMandantInfo(MandantInfo mandInfoToSave)
        {
            MachineSettings actulSettings = MachineSettings.GetGlobalSettings();

            ObservableResult<bool> results = new ObservableResult<bool>(true);
            
            try
            {
                using (var conMand = new OdbcConnection(actulSettings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    conMand.Open();

                    // Update takes the info by ref, so when it returns false, the Error it sets on
                    // mandInfoToSave is what the client receives.
                    if (UAManagement.Fibu.Mandant.Update(ref mandInfoToSave, conMand))
                    {
                        results.Error = null;
                        results.ResultObject = true;
                        return Ok(results);
                    }
                    else
                    {
                        results.Error = mandInfoToSave.Error;
                        results.ResultObject = false;
                        return Ok(results);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // An exception also yields ResultObject false, so only Error tells a thrown
                // failure apart from a rejected update.
                results.Error = new CManageError(ex.ToString());
                results.ResultObject = false;
                return Ok(results);

            }
        }
    }


}
