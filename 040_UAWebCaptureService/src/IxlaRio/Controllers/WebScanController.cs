using System.Web.Http;
using UAWebCommon.DocAccess;
using UAWebCommon.Helpers;

namespace IxlaRio.Controllers
{
    /// <summary>
    /// Handles CaptureWebScanApp API calls
    /// </summary>
    [RoutePrefix("api/cap/WebScan")]
    [Authorize(Roles = "web_scan_app_confirmed")]
    public class WebScanController : ApiController
    {
        /// <summary>
        /// Extract data from image (OCR)
        /// </summary>
        /// <param name="imgData">Object that contains the information of the image and the extraction</param>
        [HttpPost]
        [Route("ExtractDataImage")]
        public ExtractDataImageResult ExtractDataImage(ExtractDataImage imgData)
        {
            var capWebDocAccessor = new CapPageUnionAccessor(MachineSettings.GetGlobalSettings().BaseSystemContext);

            var docAccess = new WebDocAccess(capWebDocAccessor);

            return docAccess.ExtractDataImage(imgData);
        }
    }
}
