/*
 * Serves appearance settings for the web client: the stylesheet path of the global theme and the
 * main logo as Base64. Both actions start from an empty-string result with no error. When nothing
 * is configured, they fall back to built-in defaults chosen by the Fibu setting of the connection
 * context.
 */
using System;
using System.Data.Odbc;
using System.IO;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Hosting;
using UAWebCommon;
using UAWebCommon.DocAccess;
using UAWebCommon.Helpers;
using UAWebCommon.Models;
using System.Security.Cryptography;
using System.Net.Http.Headers;
using UAManagement;
using UAManagement.Context;
using UAManagement.Helpers;

namespace UAWebManagementService.Controller
{
    [RoutePrefix("api/man/initialsettings")]
    public class InitialSettingsController : ApiController
    {

        [HttpGet, Route("getselectedglobaltheme")]
        public IHttpActionResult GetSelectedGlobalTheme()
        {
            var result = new ObservableResult<string>(true);
            result.Error = null;
            result.ResultObject = string.Empty;

            var mgmtSysContext = MachineSettings.GetGlobalSettings().BaseSystemContext;
            try
            {
                using (var conUD = new OdbcConnection(mgmtSysContext.ConContext.ConnStrUD))
                {
                    conUD.Open();
                    // A blank or whitespace system parameter means no theme was chosen, so a
                    // default stylesheet path under Styles is returned, picked by the Fibu value.
                    // A set value is returned as stored, without checking that the file exists.
                    string sSysParaValue = CHelpFunctions.GetValueFromSysPara("GARLATIX_GLOBAL_THEME", CHelpFunctions.SysParaValueType.CHAR_WERT, conUD);
                    if(string.IsNullOrWhiteSpace(sSysParaValue))
                    {
                        if (mgmtSysContext.ConContext.Fibu != Dralalio.Context.FIBU.fibuDVELOP)
                        { 
                            result.ResultObject = "Styles/Blue/dist/GarlaTix_BLUE.css";
                        }
                        else
                        {
                            result.ResultObject = "Styles/Custom_Add/dist/GarlaTix_Custom_Add.css";
                        }
                    }
                    else
                    {
                        result.ResultObject = sSysParaValue;
                    }
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }

            return Ok(result);
        }
        [HttpGet, Route("getselectedlogo")]
        public IHttpActionResult GetSelectedLogo()
        {
            var result = new ObservableResult<string>(true);
            result.Error = null;
            result.ResultObject = string.Empty;
            

            var mgmtSysContext = MachineSettings.GetGlobalSettings().BaseSystemContext;
            try
            {
                // MainLogo.png in the Content/Settings folder takes precedence. Without it, a
                // default logo file is tried for all but one Fibu value. If that file is missing
                // too, or the Fibu value skips it, the result stays an empty string with no error.
                string sRootStylesPath = MachineSettings.MapPath(@"~/Content/Settings");
                string sFileName = @"MainLogo.png";
                string sFullPath = Path.Combine(sRootStylesPath, sFileName);
                if (File.Exists(sFullPath))
                {
                    // The image is sent as a Base64 string inside the JSON result, not as a binary
                    // response.
                    var asdf = WebDocAccess.ConvertFileToBase64(sFullPath);
                    result.ResultObject = asdf;
                }
                else
                {
                    if (mgmtSysContext.ConContext.Fibu != Dralalio.Context.FIBU.fibuDVELOP)
                    {
                        sFullPath = Path.Combine(sRootStylesPath, @"DefaultLogo_TORDALIO.png");
                        if (File.Exists(sFullPath))
                        {
                            var asdf = WebDocAccess.ConvertFileToBase64(sFullPath);
                            result.ResultObject = asdf;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }

            return Ok(result);
        }
        
    }
}
