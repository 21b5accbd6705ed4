/*
 * Web API controller for an integrated document viewer on workflow documents, open only to callers
 * in the "members" role. Most actions first build a WebDocAccess for the calling user from a
 * document UID or a page UID plus the base64 secret from OAuthSettings. They then hand page
 * images, thumbnails, PDF output, annotations, OCR and image processing to that object. Edit-lock
 * and page-deletion actions combine the same access lookup with UAManagement calls that use the
 * global system context. PDF print options and the standard view mode are stored as per-user
 * settings under fixed keys over an ODBC connection opened for each request.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using UAManagement;
using UAManagement.Helpers;

using UAWebCommon;
using UAWebCommon.DocAccess;
using UAWebCommon.Helpers;

using UAManagement.Context;
using System.Data.Odbc;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;
using UAWebCommon.Models;

namespace UAWebWorkflowService.Controller
{
    /// <summary>
    /// API für integrierten DocViewer
    /// </summary>
    [RoutePrefix("api/wf/WFDocViewer")]
    [Authorize(Roles = "members")]
    public class WFDocViewerController : ApiController
    {
        /// <summary>
        /// Abfrage des Seitenbildes eines Dokuments
        /// </summary>
        /// <param name="docUID"></param>
        /// <param name="pageUID"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("GetDocumentImage")]
        public FILE_ITEM_BASE64 GetDocumentImage(string docUID, string pageUID)
        {
            // Access is resolved from the document UID; the page is then picked by its UID. Of the
            // four flags only the first is set, and only the DOC member of the page item is
            // returned.
            var wda = WebDocAccess.GetWFWebDocAccess(User, docUID, OAuthSettings.GetSecretIDBase64());

            var docPageItem = wda.GetDocumentPageItems(pageUID, true, false, false, false);
            return docPageItem.DOC;
        }

        /// <summary>
        /// pageUID is an int here, so the call below resolves to a different GetDocumentPageItems
        /// overload than the string one used by GetDocumentImage. Only the fourth flag is set, and
        /// only THUMB is returned.
        /// </summary>
        [HttpGet]
        [Route("GetThumb")]
        public FILE_ITEM_BASE64 GetThumb(string docUID, int pageUID)
        {
            var wda = WebDocAccess.GetWFWebDocAccess(User, docUID, OAuthSettings.GetSecretIDBase64());

            var docPageItem = wda.GetDocumentPageItems(pageUID, false, false, true, false);
            return docPageItem.THUMB;
        }

        [HttpGet]
        [Route("GetDocumentPageCount")]
        public int GetDocumentPageCount(string docUID)
        {
            WebDocAccess wda = WebDocAccess.GetWFWebDocAccess(User, docUID, OAuthSettings.GetSecretIDBase64());
            // The count comes from WebDocAccess.GetAllPageCount on the access object for this
            // document.
            return wda.GetAllPageCount();
        }

        [HttpGet]
        [Route("StreamDocItem")]
        public HttpResponseMessage StreamDocItem(string docUID, string pageUID)
        {
            var wda = WebDocAccess.GetWFWebDocAccess(User, docUID, OAuthSettings.GetSecretIDBase64());
            // An empty response bound to the current request is passed to
            // WebDocAccess.StreamDocItem, and whatever message that call returns becomes this
            // action's response.
            var response = Request.CreateResponse();
            return wda.StreamDocItem(pageUID, response);
        }



        [HttpGet]
        [Route("GetDocument")]
        public DOC_BASE64 GetDocument(string docUID, int docPageFrom, int docPageCount, int thumpPageFrom, int thumpPageCount)
        {
            WebDocAccess wda = WebDocAccess.GetWFWebDocAccess(User, docUID, OAuthSettings.GetSecretIDBase64());
            // Two ranges go through unchanged and unchecked: docPageFrom/docPageCount and
            // thumpPageFrom/thumpPageCount, which select the pages and the thumbnails returned in
            // the DOC_BASE64.
            return wda.GetDocument(docPageFrom, docPageCount, thumpPageFrom, thumpPageCount);
        }


        [HttpGet]
        [Route("GetDocumentAsPdf")]
        public HttpResponseMessage GetDocumentAsPdf(string docUID)
        {
            var wda = WebDocAccess.GetWFWebDocAccess(User, docUID, OAuthSettings.GetSecretIDBase64());
            // The HttpResponseMessage built by ConvertDocToPdf is returned as is, so its headers
            // and content come from WebDocAccess.
            return wda.ConvertDocToPdf();
        }

        [HttpGet]
        [Route("GetPageByPageUid")]
        public DOC_PAGE_BASE64 GetPage(string docUid, string pageUid)
        {
            var wda = WebDocAccess.GetWFWebDocAccess(User, docUid, OAuthSettings.GetSecretIDBase64());
            // Unlike GetDocumentImage, this returns the whole DOC_PAGE_BASE64 and sets the first
            // and fifth flags.
            return wda.GetDocumentPageItems(pageUid, true, false, false, true);
        }

        [HttpPost]
        [Route("RenderAnnotationByPageUid")]
        public string RenderAnnotationByPageUid(CPageAnnotationData annoData)
        {
            // Access is resolved from the page UID alone, so the request needs no document UID.
            // When no access object comes back, the caller gets an empty string instead of
            // rendered output.
            var wda = WebDocAccess.GetWFWebDocAccessByPageUID(User, annoData.pageUid, OAuthSettings.GetSecretIDBase64());
            if (wda == null)
            {
                return "";
            }
            return wda.RenderAnnotationByPageUid(annoData.pageUid, annoData.jsonAnnotations);
        }


        [HttpGet]
        [Route("GetCustomStampInfos")]
        public CustomStampInfo[] GetCustomStampInfos()
        {
            // No document access is checked and no user is involved; the list comes straight from
            // CustomStampInfo.
            var infos = CustomStampInfo.GetCustomStampInfos();
            return infos;
        }

        [HttpGet]
        [Route("GetNewAnnotation")]
        public string GetNewAnnotation(string docUID, int selectedPageIndex, string annoType, double posX, double posY, double width, double height)
        {
            var wda = WebDocAccess.GetWFWebDocAccess(User, docUID, OAuthSettings.GetSecretIDBase64());
            // The descriptor takes the request values unchanged, with percentMetric set to false
            // for these coordinates.
            var anno = new AnnotationDescriptor
            {
                annoType = annoType,
                posX = posX,
                posY = posY,
                width = width,
                height = height,
                percentMetric = false
            };

            // selectedPageIndex is a page index, not a page UID. The single descriptor is wrapped
            // in a one-element array, and the string produced by CreateAnnotation is returned.
            return wda.CreateAnnotation(selectedPageIndex, new[] { anno });
        }

        [HttpPut]
        [Route("SaveNewAnnotation")]
        public IHttpActionResult SaveAnnotations(PageAnnotationData annoData)
        {
            var wda = WebDocAccess.GetWFWebDocAccess(User, annoData.docUID, OAuthSettings.GetSecretIDBase64());
            // A true result from SaveAnnotations becomes 200 with no body. False becomes a 500
            // that carries no error detail.
            if (wda.SaveAnnotations(annoData.selectedPageIndex, annoData.jsonAnnotations))
            {
                return Ok();
            }
            return InternalServerError();
        }

        [HttpPost]
        [Route("ExtractOCRTextFromPage")]
        public OcrTextExtractionResult ExtractOCRTextFromPage(ImageZone zone)
        {
            // The page to read is identified by zone.PageUID, which is also used to resolve
            // access.
            var wda = WebDocAccess.GetWFWebDocAccessByPageUID(User, zone.PageUID, OAuthSettings.GetSecretIDBase64());
            return wda.ExtractOCRTextFromPage(zone);
        }

        [HttpPost]
        [Route("ProcessImage")]
        public FILE_ITEM_BASE64 ProcessImage(UAWebCommon.Models.ImageProcessRequest imgProcessRequest)
        {
            var wda = WebDocAccess.GetWFWebDocAccessByPageUID(User, imgProcessRequest.pageUID, OAuthSettings.GetSecretIDBase64());
            // The operation stack is passed unchanged, and the processed image is returned to the
            // caller.
            return wda.ProcessImage(imgProcessRequest.pageUID, imgProcessRequest.operationStack);
        }

        [HttpPost]
        [Route("ProcessImageAndPersist")]
        public IHttpActionResult ProcessImageAndPersist(UAWebCommon.Models.ImageProcessRequest imgProcessRequest)
        {
            var wda = WebDocAccess.GetWFWebDocAccessByPageUID(User, imgProcessRequest.pageUID, OAuthSettings.GetSecretIDBase64());
            // Any result from ProcessImageAndPersist is discarded. A call that returns without
            // throwing answers 200 with no body.
            wda.ProcessImageAndPersist(imgProcessRequest.pageUID, imgProcessRequest.operationStack);
            return Ok();
        }

        [HttpGet]
        [Route("resetDocEditLockedStateWorkflowForAllByUser")]
        public IHttpActionResult ResetDocEditLockedStateWorkflowForAllByUser()
        {
            // This resets the locks held under the caller's user name across all documents, so no
            // document access check is involved.
            CBaseSystemContext baseSystemContext = MachineSettings.GetGlobalSettings().BaseSystemContext;

            try{
                using (var dbConnectionUD = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
                {
                    dbConnectionUD.Open();
                    var mResult = UAManagement.Capture.Document.ResetDocEditLockedStateWorkflowForAllByUser(User.Identity.Name, dbConnectionUD);
                    // A returned error object is turned into a 500 carrying its ErrorMsg.
                    // Exceptions from opening the connection or from the call go to the catch
                    // below. Only a clean run reaches Ok(true).
                    if(mResult.Error != null){
                        return InternalServerError(new Exception(mResult.Error.ErrorMsg));
                    }
                }
            } catch(Exception e){  
                return InternalServerError(e);
            }
            return Ok(true);
        }


        [HttpGet]
        [Route("setdoceditlockedstate")]
        public IHttpActionResult SetDocEditLockedState(string sDocID, int nNewDocEditLockedType){
            CBaseSystemContext baseSystemContext = MachineSettings.GetGlobalSettings().BaseSystemContext;
            
            // das Ergebnisobjekt wird hier früh deklariert, sollten jeder Zweig der If-Anweisung
            // dan mit einem &Dokument nicht zugreifbar endet, muss' dieser Error gerückgegeben 
            // werden können, daher das trügerische Result true;
            var mResult = new ObservableResult<bool>(true);

            // prüfen ob User Berechtigung für dieses Dokument hat
            var wda = WebDocAccess.GetWFWebDocAccess(User, sDocID, OAuthSettings.GetSecretIDBase64());
            if (wda != null)
            {
                var boolResult = new BoolResult(); 
                using (var dbConnectionUD = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
                {
                    dbConnectionUD.Open();
                    // nNewDocEditLockedType is cast to DocEditLockedType without checking that it
                    // names a defined member, since a C# enum cast accepts any int. The connection
                    // is closed before the result is copied out.
                    boolResult = UAManagement.Capture.Document.SetDocEditLockedState(sDocID, User.Identity.Name, (DocEditLockedType)nNewDocEditLockedType, dbConnectionUD);
                }
                // Both branches answer HTTP 200. Callers must inspect ResultObject and Error in
                // the ObservableResult to learn whether the lock changed.
                mResult.ResultObject = boolResult.Result;
                mResult.Error = boolResult.Error;
                return Ok(mResult);
            }
            else
            {
                // Without access the body reports false with a German error text, still under
                // status 200. CheckDocEditLockedState answers 401 in the same situation.
                mResult.ResultObject = false;
                mResult.Error = new UAManagement.CManageError("Keine Zugriffsberechtigung auf dieses Dokument.");
                return Ok(mResult);
            }
        }

        [HttpGet]
        [Route("checkdoceditlockedstate")]
        public IHttpActionResult CheckDocEditLockedState(string sDocID){
            CBaseSystemContext baseSystemContext = MachineSettings.GetGlobalSettings().BaseSystemContext;

            // prüfen ob User Berechtigung für dieses Dokument hat
            var wda = WebDocAccess.GetWFWebDocAccess(User, sDocID, OAuthSettings.GetSecretIDBase64());
            if (wda != null)
            {
                try
                {
                    // This call receives the system context itself rather than an open connection.
                    // The enum result is sent as its integer value.
                    DocEditLockedState result = UAManagement.Capture.Document.CheckDocEditLockedState(sDocID, User.Identity.Name, baseSystemContext ) ;

                    return Ok((int)result);
                }
                catch (Exception e)
                {
                    return InternalServerError(e);
                }
            }
            else
            {
                // No access object for this user and document yields 401 with a generic message.
                return ResponseMessage(Request.CreateErrorResponse( HttpStatusCode.Unauthorized, new Exception("Unautorisierter Server-Zugriff")));
            }
        }

        [HttpGet]
        [Route("deletepagefromworkflowbyid")]
        public IHttpActionResult DeletePageFromWorflowByID(string sWfID, string sPageUID){
            CBaseSystemContext baseSystemContext = MachineSettings.GetGlobalSettings().BaseSystemContext;
            var mResult = new ObservableResult<string>(true);

            // Access is decided by the page UID only. sWfID is not part of this check and is used
            // only by the delete call.
            var wda = WebDocAccess.GetWFWebDocAccessByPageUID(User, sPageUID, OAuthSettings.GetSecretIDBase64());
            if (wda != null)
            {
                try
                {
                    // A workflow manager is built per request from the global system context.
                    Dralalio.WorkflowManagerBase workflowManager = new Dralalio.WorkflowManagerBase(baseSystemContext);

                    // The deletion runs only when the page passes CheckWfPageIsDeletableByUser. If
                    // it fails, the check result itself is returned with status 200, so the
                    // response body differs in type between the two branches.
                    var checkResult = wda.CheckWfPageIsDeletableByUser(sPageUID);
                    if (checkResult.Result)
                    {
                        var deletResult = workflowManager.DeleteFile(User.Identity.Name, sWfID, sPageUID);
                        mResult.Error = deletResult.Error;
                        mResult.ResultObject = sPageUID;
                        // The object returned by DeleteFile is sent back directly as the response
                        // body.
                        return Ok(deletResult);
                    }
                    return Ok(checkResult);
                }
                catch (Exception e){
                    return InternalServerError(e);
                }
            }
            else
            {
                return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("Unautorisierter Server-Zugriff")));
            }
        }

        [HttpGet]
        [Route("checkwfpageisdeleteableforuser")]
        public IHttpActionResult CheckWfPageIsDeleteableForUser(string sPageID)
        {
            var mResult = new ObservableResult<bool>(true);

            var wda = WebDocAccess.GetWFWebDocAccessByPageUID(User, sPageID, OAuthSettings.GetSecretIDBase64());
            if (wda != null)
            {
                try
                {
                    // This is the same deletability check that DeletePageFromWorflowByID runs
                    // before deleting, here wrapped into an ObservableResult<bool>.
                    var boolResult = wda.CheckWfPageIsDeletableByUser(sPageID);
                    mResult.Error = boolResult.Error;
                    mResult.ResultObject = boolResult.Result;
                    return Ok(mResult);
                }
                catch (Exception e)
                {
                    return InternalServerError(e);
                }
            }
            else
            {
                // Missing access answers 401, as in the other lock and delete checks.
                return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("Unautorisierter Server-Zugriff")));
            }
        }

        [HttpPut]
        [Route("SetPdfPrintOptions")]
        public IHttpActionResult SetPdfPrintOptions(PdfPrintOption printOptions)
        {
            // Each nullable flag is written only when the request supplies it, as "1" for true and
            // "0" for false. A null flag keeps the stored value. For example, anno true, index
            // null and dms false writes ANNO "1" and DMS "0" and leaves INDEX untouched.
            using (OdbcConnection dbConnectionUD = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                dbConnectionUD.Open();
                if (printOptions.pdfPrintAnno != null)
                {
                    UAManagement.FENSAREX.User.SaveUserSettingExt(User.Identity.Name, "CAP_WEB_PDF_OPTION_ANNO", printOptions.pdfPrintAnno.Value ? "1" : "0", "", dbConnectionUD);
                }
                if(printOptions.pdfPrintIndex != null)
                {
                    UAManagement.FENSAREX.User.SaveUserSettingExt(User.Identity.Name, "CAP_WEB_PDF_OPTION_INDEX", printOptions.pdfPrintIndex.Value ? "1" : "0", "", dbConnectionUD);
                }
                if(printOptions.pdfPrintDMS != null)
                {
                    UAManagement.FENSAREX.User.SaveUserSettingExt(User.Identity.Name, "CAP_WEB_PDF_OPTION_DMS", printOptions.pdfPrintDMS.Value ? "1" : "0", "", dbConnectionUD);
                }
            }

            return Ok();
        }

        [HttpGet]
        [Route("GetPdfPrintOptions")]
        public PdfPrintOption GetPdfPrintOptions()
        {
            // All three loads reuse the same out variables, so each flag must be read right after
            // its own load. A flag is true only when the stored text is exactly "1"; any other
            // value, including a missing one, gives false.
            PdfPrintOption printOptions = new PdfPrintOption();
            using (OdbcConnection dbConnectionUD = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                dbConnectionUD.Open();
                String sUserSetting;
                String sUserSettingDesc;
                UAManagement.FENSAREX.User.LoadUserSetting(User.Identity.Name, "CAP_WEB_PDF_OPTION_ANNO", out sUserSetting, out sUserSettingDesc, dbConnectionUD);
                printOptions.pdfPrintAnno = sUserSetting == "1";
                UAManagement.FENSAREX.User.LoadUserSetting(User.Identity.Name, "CAP_WEB_PDF_OPTION_INDEX", out sUserSetting, out sUserSettingDesc, dbConnectionUD);
                printOptions.pdfPrintIndex = sUserSetting == "1";
                UAManagement.FENSAREX.User.LoadUserSetting(User.Identity.Name, "CAP_WEB_PDF_OPTION_DMS", out sUserSetting, out sUserSettingDesc, dbConnectionUD);
                printOptions.pdfPrintDMS = sUserSetting == "1";
                
            }

            return printOptions;
        }

        [HttpPut]
        [Route("SetStdViewMode")]
        public IHttpActionResult SetStdViewMode(int zoomMode)
        {
            using (OdbcConnection dbConnectionUD = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                dbConnectionUD.Open();
                // The mode is stored as its decimal text without checking it against
                // STD_ZOOM_MODE, so GetStdViewMode parses that number back.
                UAManagement.FENSAREX.User.SaveUserSettingExt(User.Identity.Name, "WF_EXTERN_STD_VIEW_MODE", ((int)zoomMode).ToString(), "", dbConnectionUD);
            }

            return Ok();
        }

        [HttpGet]
        [Route("GetStdViewMode")]
        public STD_ZOOM_MODE GetStdViewMode()
        {
            using (OdbcConnection dbConnectionUD = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                dbConnectionUD.Open();
                String sUserSetting;
                String sUserSettingDesc;
                // Enum.TryParse accepts both member names and numeric text. A null or empty
                // setting fails to parse and takes the fallback below.
                UAManagement.FENSAREX.User.LoadUserSetting(User.Identity.Name, "WF_EXTERN_STD_VIEW_MODE", out sUserSetting, out sUserSettingDesc, dbConnectionUD);
                STD_ZOOM_MODE zoomMode ;
                // Enum.TryParse also accepts numbers outside the defined members, so only text
                // that does not parse falls back to FIT_WIDTH.
                if (!Enum.TryParse(sUserSetting, out zoomMode))
                {
                    zoomMode = STD_ZOOM_MODE.FIT_WIDTH;
                }
                return zoomMode;
            }
        }
    }

    
}
