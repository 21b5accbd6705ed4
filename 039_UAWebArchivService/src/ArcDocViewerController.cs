/*
 * Serves archived documents to a web viewer and stores each user's viewer preferences. Every
 * document endpoint gets an archive access object, calls Authorize with the current user, the
 * docUID and a secret, and only then reads pages, thumbnails, counts, streams, page ranges or a
 * PDF. The later calls take no docUID, so Authorize and the read must use the same access object.
 * The preference endpoints open an ODBC connection per request and read or write named user
 * settings keyed by the identity name.
 */
using System;
using System.Data.Odbc;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using UAWebCommon.DocAccess;
using UAWebCommon.Helpers;
using UAWebCommon.Models;

namespace UAWebArchivService
{
    /// <summary>
    /// The class-level Authorize attribute admits users in either role to every action here, before
    /// any per-document check runs.
    /// </summary>
    [RoutePrefix("api/arc/DocViewer")]
    [Authorize(Roles="members, deep_link_arc_view")]
    public class ArcDocViewerController : ApiController
    {
        [HttpGet]
        [Route("GetDocumentImage")]
        public FILE_ITEM_BASE64 GetDocumentImage(string docUID, int pageIndex)
        {
            // A fresh access object is created per request, so authorization state is never shared
            // between calls.
            var docAccess = WebDocAccess.GetArcWebDocAccess();
            // A denied user gets a default, empty FILE_ITEM_BASE64 in a normal response, not an
            // error status.
            if (!docAccess.Authorize(User, docUID, OAuthSettings.GetSecretIDBase64()))
                return new FILE_ITEM_BASE64();

            // The flags request the page's document file, the part this endpoint returns.
            var retVal = docAccess.GetDocumentPageItems(pageIndex, true, false, false, false);
            return retVal.DOC;
        }

        [HttpGet]
        [Route("GetThumb")]
        public FILE_ITEM_BASE64 GetThumb(string docUID, int pageIndex)
        {
            var docAccess = WebDocAccess.GetArcWebDocAccess();
            if (!docAccess.Authorize(User, docUID, OAuthSettings.GetSecretIDBase64()))
                return new FILE_ITEM_BASE64();

            // Compared with GetDocumentImage, only the fourth flag is set, and the THUMB member of
            // the result is returned instead of DOC.
            var retVal = docAccess.GetDocumentPageItems(pageIndex, false, false, true, false);
            return retVal.THUMB;
        }

        [HttpGet]
        [Route("GetDocumentPageCount")]
        public int GetDocumentPageCount(string docUID)
        {
            var docAccess = WebDocAccess.GetArcWebDocAccess();
            // -1 is the denial value; a real page count is read from the authorized access object.
            if (!docAccess.Authorize(User, docUID, OAuthSettings.GetSecretIDBase64()))
                return -1;

            return docAccess.GetAllPageCount();
        }

        [HttpGet]
        [Route("StreamDocItem")]
        public System.Net.Http.HttpResponseMessage StreamDocItem(string docUID, int pageNumber)
        {
            var docAccess = WebDocAccess.GetArcWebDocAccess();
            // Unlike the object-returning endpoints, denial here becomes a 500 with a generic
            // message. Throwing HttpResponseException makes Web API send that response as it
            // stands.
            if (!docAccess.Authorize(User, docUID, OAuthSettings.GetSecretIDBase64()))
            {
                var resp = new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = new StringContent("An error occurred, please try again or contact the administrator."),
                    ReasonPhrase = "Critical Exception"
                };
                throw new HttpResponseException(resp);
            }
            // The response is created from the current request and handed to StreamDocItem, which
            // returns the message that is actually sent.
            var retVal = Request.CreateResponse();
            return docAccess.StreamDocItem(pageNumber, retVal);
        }

        [HttpGet]
        [Route("GetDocument")]
        public DOC_BASE64 GetDocument(string docUID, int docPageFrom, int docPageCount, int thumpPageFrom, int thumpPageCount)
        {
            var retVal = new DOC_BASE64();

            var docAccess = WebDocAccess.GetArcWebDocAccess();
            if (!docAccess.Authorize(User, docUID, OAuthSettings.GetSecretIDBase64()))
                return new DOC_BASE64();

            retVal = docAccess.GetDocument(docPageFrom, docPageCount, thumpPageFrom, thumpPageCount);

            return retVal;
        }

        [HttpGet]
        [Route("GetDocumentAsPdf")]
        public HttpResponseMessage GetDocumentAsPdf(string docUID)
        {
            var docAccess = WebDocAccess.GetArcWebDocAccess();
            if (!docAccess.Authorize(User, docUID, OAuthSettings.GetSecretIDBase64()))
            {
                // Denial on the PDF export is reported as 405 Method Not Allowed.
                return new HttpResponseMessage(HttpStatusCode.MethodNotAllowed);
            }
            return docAccess.ConvertDocToPdf();
        }

        [HttpPut]
        [Route("SetPdfPrintOptions")]
        public IHttpActionResult SetPdfPrintOptions(PdfPrintOption printOptions)
        {
            // The connection string comes from global machine settings. The using block closes the
            // connection after the writes.
            using (var con = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();
                // A null option means the setting is left unchanged, so a partial PUT updates only
                // the fields it sends. For example, a body with only pdfPrintAnno true writes "1"
                // to the ANNO setting and leaves the INDEX and DMS settings as stored.
                if (printOptions.pdfPrintAnno != null)
                    UAManagement.FENSAREX.User.SaveUserSettingExt(base.User.Identity.Name, "UV_WEB_PDF_OPTION_ANNO", (bool)printOptions.pdfPrintAnno ? "1" : "0", "", con);
                if (printOptions.pdfPrintIndex != null)
                    UAManagement.FENSAREX.User.SaveUserSettingExt(base.User.Identity.Name, "UV_WEB_PDF_OPTION_INDEX", (bool)printOptions.pdfPrintIndex ? "1" : "0", "", con);
                if (printOptions.pdfPrintDMS != null)
                    UAManagement.FENSAREX.User.SaveUserSettingExt(base.User.Identity.Name, "UV_WEB_PDF_OPTION_DMS", (bool)printOptions.pdfPrintDMS ? "1" : "0", "", con);
            }

            return Ok();
        }

        [HttpGet]
        [Route("GetPdfPrintOptions")]
        public PdfPrintOption GetPdfPrintOptions()
        {
            var retVal = new PdfPrintOption();

            using (var con = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();

                String stdValue, DBText;
                // Any stored text other than "1", including an absent setting, reads back as
                // false.
                UAManagement.FENSAREX.User.LoadUserSetting(base.User.Identity.Name, "UV_WEB_PDF_OPTION_ANNO", out stdValue, out DBText, con);
                retVal.pdfPrintAnno = stdValue == "1";

                UAManagement.FENSAREX.User.LoadUserSetting(base.User.Identity.Name, "UV_WEB_PDF_OPTION_INDEX", out stdValue, out DBText, con);
                retVal.pdfPrintIndex = stdValue == "1";
    
                UAManagement.FENSAREX.User.LoadUserSetting(base.User.Identity.Name, "UV_WEB_PDF_OPTION_DMS", out stdValue, out DBText, con);
                retVal.pdfPrintDMS = stdValue == "1";
            }
            return retVal;
        }

        [HttpPut]
        [Route("SetStdViewMode")]
        public IHttpActionResult SetStdViewMode(int zoomMode)
        {
            using (var con = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();
                // The zoom mode is stored as its integer text, so 2 is saved as "2", which
                // GetStdViewMode parses back into STD_ZOOM_MODE.
                UAManagement.FENSAREX.User.SaveUserSettingExt(base.User.Identity.Name, "UV_EXTERN_STD_VIEW_MODE", zoomMode.ToString(), "", con);
            }

            return Ok();
        }

        [HttpGet]
        [Route("GetStdViewMode")]
        public STD_ZOOM_MODE GetStdViewMode()
        {
            using (var con = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();

                string stdValue, dbText;
                UAManagement.FENSAREX.User.LoadUserSetting(base.User.Identity.Name, "UV_EXTERN_STD_VIEW_MODE", out stdValue, out dbText, con);
                // Enum.TryParse also accepts any numeric string, so a stored number outside the
                // defined members is returned as that raw value; only unparsable or absent text
                // falls back to FIT_WIDTH.
                if (!Enum.TryParse(stdValue, out STD_ZOOM_MODE zoom))
                    zoom = STD_ZOOM_MODE.FIT_WIDTH;

                // The return happens inside the using block, so the connection is disposed after
                // the value is produced.
                return zoom;
            }
        }
    }
}
