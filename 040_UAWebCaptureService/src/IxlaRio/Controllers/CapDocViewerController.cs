using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.Http;
using UAManagement;
using UAManagement.UADatabase.Model;
using UAWebCommon;
using UAWebCommon.DocAccess;
using UAWebCommon.Helpers;
using UAWebCommon.Models;
using UAWebCommon.Models.RequestInfos;
using Dralalio.BS.BSContext;
using Dralalio.Utilities;

namespace IxlaRio.Controllers
{
    /// <summary>
    /// Handles CaptureDocViewer API calls
    /// </summary>
    [RoutePrefix("api/cap/CapDocViewer")]
    [Authorize(Roles = "members")]
    public class CapDocViewerController : ApiController
    {
        /// <summary>
        /// Retrieves a list of available custom stamps.
        /// </summary>
        /// <returns>Returns a list of CustomStampInfo objects if available. Otherwise null.</returns>
        [HttpGet]
        [Route("GetCustomStampInfos")]
        public CustomStampInfo[] GetCustomStampInfos()
        {
            return CustomStampInfo.GetCustomStampInfos();
        }

        /// <summary>
        /// Processes an image with the given <see cref="ImageProcessRequest">request</see> and saves the new image on the page.
        /// </summary>
        /// <param name="imgProcessRequest">Request (incl. all operations) for the image processing</param>
        /// <returns>Returns a status code whether the image could be processed.</returns>
        [HttpPost]
        [Route("ProcessImageAndPersist")]
        public IHttpActionResult ProcessImageAndPersist(ImageProcessRequest imgProcessRequest)
        {
            var docAccess = WebDocAccess.GetCapWebDocAccessByPageUID(User, imgProcessRequest.pageUID, OAuthSettings.GetSecretIDBase64());
            docAccess.ProcessImageAndPersist(imgProcessRequest.pageUID, imgProcessRequest.operationStack);
            return Ok();
        }

        /// <summary>
        /// Processes an image with the given <see cref="ImageProcessRequest">request</see> and returns the processed image.
        /// </summary>
        /// <param name="imgProcessRequest">Request (incl. all operations) for the image processing</param>
        /// <returns>Returns the processed image if the image could be processed. Otherwise null.</returns>
        [HttpPost]
        [Route("ProcessImage")]
        public FILE_ITEM_BASE64 ProcessImage(ImageProcessRequest imgProcessRequest)
        {
            var docAccess = WebDocAccess.GetCapWebDocAccessByPageUID(User, imgProcessRequest.pageUID, OAuthSettings.GetSecretIDBase64());
            return docAccess.ProcessImage(imgProcessRequest.pageUID, imgProcessRequest.operationStack);
        }

        /// <summary>
        /// Converts an image of a given document to PDF and returns it as a stream.
        /// </summary>
        /// <param name="docUID">Unique id of a document.</param>
        /// <returns>Returns the <see cref="HttpResponseMessage"/> with the PDF document.</returns>
        [HttpGet]
        [Route("GetDocumentAsPdf")]
        public HttpResponseMessage GetDocumentAsPdf(string docUID)
        {
            var docAccess = WebDocAccess.GetCapWebDocAccess(User, docUID, OAuthSettings.GetSecretIDBase64());
            return docAccess.ConvertDocToPdf();
        }

        /// <summary>
        /// Given a page's unique identity, retrieves a corresponding image for the specified document as base64 from a page.
        /// </summary>
        /// <param name="docUID">Unique id of a document.</param>
        /// <param name="pageUID">Unique id of a page.</param>
        /// <returns>Returns the requested image data as base64</returns>
        [HttpGet]
        [Route("GetDocumentImage")]
        public FILE_ITEM_BASE64 GetDocumentImage(string docUID, string pageUID)
        {
            WebDocAccess docAccess = WebDocAccess.GetCapWebDocAccess(User, docUID, OAuthSettings.GetSecretIDBase64());

            if (docAccess == null)
            {
                return new FILE_ITEM_BASE64();
            }

            return docAccess.GetDocumentPageItems(pageUID, true, false, false, false).DOC;
        }

        /// <summary>
        /// Given a page, returns the corresponding thumbnail image for the specified document.
        /// </summary>
        /// <param name="docUID">Unique id of a document.</param>
        /// <param name="pageUID">Unique id of a page.</param>
        /// <returns>Returns the requested thumbnail image as base64 if it exists, otherwise null.</returns>
        [HttpGet]
        [Route("GetThumb")]
        public FILE_ITEM_BASE64 GetThumb(string docUID, int pageUID)
        {
            //Due to compatibility with UAObjViewer the parameter 'pageUID' is used as 'pageFrom'
            WebDocAccess docAccess = WebDocAccess.GetCapWebDocAccess(User, docUID, OAuthSettings.GetSecretIDBase64());

            if (docAccess == null)
            {
                return new FILE_ITEM_BASE64();
            }

            return docAccess.GetDocumentPageItems(pageUID, false, false, true, false).THUMB;
        }

        /// <summary>
        /// Given a document's unique identity, returns the total number of its pages.
        /// </summary>
        /// <param name="docUID">Unique id of a document.</param>
        /// <returns>Returns the total number of pages if the page count could be retrieved, otherwise '-1'.</returns>
        [HttpGet]
        [Route("GetDocumentPageCount")]
        public int GetDocumentPageCount(string docUID)
        {
            var webDocAccess = WebDocAccess.GetCapWebDocAccess(User, docUID, OAuthSettings.GetSecretIDBase64());
            if (webDocAccess == null)
            {
                return -1;
            }

            return webDocAccess.GetAllPageCount();
        }

        /// <summary>
        /// Retrieves a stream response for a given document.
        /// </summary>
        /// <param name="docUID">Unique id of a document.</param>
        /// <param name="pageUID">Unique id of a page.</param>
        /// <returns>Returns the <see cref="HttpResponseMessage"/>.</returns>
        [HttpGet]
        [Route("StreamDocItem")]
        public HttpResponseMessage StreamDocItem(string docUID, string pageUID)
        {
            WebDocAccess docAccess = WebDocAccess.GetCapWebDocAccess(User, docUID, OAuthSettings.GetSecretIDBase64());

            if (docAccess == null)
            {
                throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = new StringContent("An error occurred, please try again or contact the administrator."),
                    ReasonPhrase = "Critical Exception"
                });
            }

            var response = Request.CreateResponse();

            return docAccess.StreamDocItem(pageUID, response);
        }


        /// <summary>
        /// Returns the document with all page specific informations for the given pages.
        /// </summary>
        /// <param name="docUID">Unique id of a document.</param>
        /// <param name="docPageFrom">Document page index the current doc item results should start.</param>
        /// <param name="docPageCount">Document pages amount for the current doc item results.</param>
        /// <param name="thumpPageFrom">Thumb page index the current doc item results should start.</param>
        /// <param name="thumpPageCount">Thumb pages amount for the current doc item results.</param>
        /// <returns>Returns the document information.</returns>
        [HttpGet]
        [Route("GetDocument")]
        public DOC_BASE64 GetDocument(string docUID, int docPageFrom, int docPageCount, int thumpPageFrom, int thumpPageCount)
        {
            WebDocAccess docAccess = WebDocAccess.GetCapWebDocAccess(User, docUID, OAuthSettings.GetSecretIDBase64());

            if (docAccess == null)
            {
                return new DOC_BASE64();
            }

            return docAccess.GetDocument(docPageFrom, docPageCount, thumpPageFrom, thumpPageCount);
        }

        /// <summary>
        /// Retrieves a page given an uid.
        /// </summary>
        /// <param name="pageUid"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("GetPageByPageUid")]
        public DOC_PAGE_BASE64 GetPage(string pageUid)
        {
            WebDocAccess docAccess = WebDocAccess.GetCapWebDocAccessByPageUID(User, pageUid, OAuthSettings.GetSecretIDBase64());

            if (docAccess == null)
            {
                return new DOC_PAGE_BASE64();
            }

            return docAccess.GetDocumentPageItems(pageUid, true, false, true, true);
        }

        /// <summary>
        /// Creates a new annotation in the annotation layer of a page and returns all intersecting annotations within provided properties. 
        /// Calling this method doesn't do a database save, so SaveAnnotation methods is needed for that purpose!
        /// </summary>
        /// <param name="docUID">Unique id of a document.</param>
        /// <param name="selectedPageIndex">Page index of the page the new annotation should be created on.</param>
        /// <param name="annoType">Annotation type which should be created.</param>
        /// <param name="posX">Annotation x position in percentage of image width.</param>
        /// <param name="posY">Annotation y position in percentage of image height.</param>
        /// <param name="width">Annotation width in percentage of image width.</param>
        /// <param name="height">Annotation height in percentage of image height.</param>
        /// <returns></returns>
        [HttpGet]
        [Route("GetNewAnnotation")]
        public string GetNewAnnotation(string docUID, int selectedPageIndex, string annoType, double posX, double posY, double width, double height)
        {
            WebDocAccess docAccess = WebDocAccess.GetCapWebDocAccess(User, docUID, OAuthSettings.GetSecretIDBase64());

            if (docAccess == null)
            {
                return "";
            }

            AnnotationDescriptor anno = new AnnotationDescriptor();
            anno.annoType = annoType;
            anno.posX = posX;
            anno.posY = posY;
            anno.width = width;
            anno.height = height;

            return docAccess.CreateAnnotation(selectedPageIndex, new AnnotationDescriptor[] { anno });
        }

        /// <summary>
        /// Creates a new annotation in the annotation layer of a page and returns all intersecting annotations within provided properties. 
        /// Calling this method doesn't do a database save, so SaveAnnotation methods is needed for that purpose!
        /// </summary>
        /// <param name="pageUID">Unique id of a page.</param>
        /// <param name="annoType">Annotation type which should be created.</param>
        /// <param name="posX">Annotation x position in percentage of image width.</param>
        /// <param name="posY">Annotation y position in percentage of image height.</param>
        /// <param name="width">Annotation width in percentage of image width.</param>
        /// <param name="height">Annotation height in percentage of image height.</param>
        /// <returns></returns>
        [HttpGet]
        [Route("GetNewAnnotationByPageUid")]
        public string GetNewAnnotationByPageUID(string pageUID, string annoType, double posX, double posY, double width, double height)
        {
            WebDocAccess docAccess = WebDocAccess.GetCapWebDocAccessByPageUID(User, pageUID, OAuthSettings.GetSecretIDBase64());

            if (docAccess == null)
            {
                return "";
            }

            AnnotationDescriptor anno = new AnnotationDescriptor();
            anno.annoType = annoType;
            anno.posX = posX;
            anno.posY = posY;
            anno.width = width;
            anno.height = height;
            anno.percentMetric = false;

            return docAccess.CreateAnnotation(pageUID, new AnnotationDescriptor[] { anno });
        }

        /// <summary>
        /// Saves all the annotations for a given page.
        /// </summary>
        /// <param name="annoData">Object that contains the annotation information</param>
        [HttpPut]
        [Route("SaveNewAnnotation")]
        public IHttpActionResult SaveAnnotations(PageAnnotationData annoData)
        {
            WebDocAccess docAccess = WebDocAccess.GetCapWebDocAccess(User, annoData.docUID, OAuthSettings.GetSecretIDBase64());

            bool anySaved = docAccess.SaveAnnotations(annoData.selectedPageIndex, annoData.jsonAnnotations);

            if (anySaved)
                return Ok();
            else
                return InternalServerError();
        }

        /// <summary>
        /// Generates rendered annotation for a page
        /// </summary>
        /// <param name="pageUID">Unique id of a page.</param>
        /// <param name="jsonAnnotation">Annotation information as JSON</param>
        [HttpPost]
        [Route("RenderAnnotationByPageUid")]
        public string RenderAnnotationByPageUid(string pageUID, string jsonAnnotation)
        {
            WebDocAccess docAccess = WebDocAccess.GetCapWebDocAccessByPageUID(User, pageUID, OAuthSettings.GetSecretIDBase64());

            if(docAccess == null)
                return "";

            return docAccess.RenderAnnotationByPageUid(pageUID, jsonAnnotation);
        }

        /// <summary>
        /// Saves all the annotations for a given page.
        /// </summary>
        /// <param name="annoData">Object that contains the annotation information</param>
        [HttpPut]
        [Route("SaveNewAnnotationByPageUid")]
        public IHttpActionResult SaveAnnotations(CPageAnnotationData annoData)
        {
            WebDocAccess docAccess = WebDocAccess.GetCapWebDocAccessByPageUID(User, annoData.pageUid, OAuthSettings.GetSecretIDBase64());

            if (docAccess == null)
                return Unauthorized();

            bool anySaved = docAccess.SaveAnnotations(annoData.pageUid, annoData.jsonAnnotations);

            if (anySaved)
                return Ok();
            else
                return InternalServerError();
        }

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

        /// <summary>
        /// Extracts the whole text from an OCR result on a certain image.
        /// </summary>
        /// <param name="zone"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("ExtractOCRTextFromPage")]
        public OcrTextExtractionResult ExtractOCRTextFromPage(ImageZone zone)
        {
            WebDocAccess docAccess = WebDocAccess.GetCapWebDocAccessByPageUID(User, zone.PageUID, OAuthSettings.GetSecretIDBase64());

            if (docAccess == null)
                return null;

            return docAccess.ExtractOCRTextFromPage(zone);
        }

        /// <summary>
        /// Packs pages to a ZIP file depending on the request
        /// </summary>
        /// <param name="downloadAsZipRequest">ZIP file informations</param>
        /// <returns>Returns the <see cref="HttpResponseMessage"/> with the ZIP file.</returns>
       [HttpPost]
        [ZipFileName]
        [Route("DownloadPagesAsZip")]
        public HttpResponseMessage DownloadPagesAsZip(DownloadPagesAsZipRequest downloadAsZipRequest)
        {
            var response = new HttpResponseMessage(HttpStatusCode.OK);
            var capWebDocAccessor = new CapPageUnionAccessor(MachineSettings.GetGlobalSettings().BaseSystemContext);

            var docAccess = new WebDocAccess(capWebDocAccessor);
            docAccess.Authorize(User, OAuthSettings.GetSecretIDBase64());

            if (downloadAsZipRequest.EXPORT_TYPE == ExportType.Data || downloadAsZipRequest.EXPORT_TYPE == ExportType.EmbeddedData)
            {
                downloadAsZipRequest.HAS_ANNOBRANDING = false;
                downloadAsZipRequest.HAS_HOLDSTRUCTURE = false;
            }

            StringResult result = docAccess.GetZipFilesWithPages(downloadAsZipRequest);

            if(result.Error != null)
            {
                response = new HttpResponseMessage(HttpStatusCode.InternalServerError);
                response.Content = new StringContent(result.Error.ErrorMsg.ToString());
                return response;
            }

            var sZipFilePath = result.Result;
            var sZipFileName = Path.GetFileName(sZipFilePath);  


            Stream fileStream = null;

            try
            {
                response.Content = new PushStreamContent(async (outputStream, content, context) =>
                {
                    try
                    {
                        int iBufferSize = 65536;
                        var arrbyBuffer = new byte[iBufferSize];

                        using (fileStream = new FileStream(@sZipFilePath, FileMode.Open, FileAccess.Read))
                        {
                            var length = (int)fileStream.Length;
                            var bytesRead = 1;
                            while (length > 0 && bytesRead > 0)
                            {
                                bytesRead = fileStream.Read(arrbyBuffer, 0, Math.Min(length, arrbyBuffer.Length));
                                await outputStream.WriteAsync(arrbyBuffer, 0, bytesRead);
                                length -= bytesRead;
                            }

                        }
                    }
                    finally
                    {
                        outputStream.Close();
                        Directory.Delete(Path.GetDirectoryName(sZipFilePath), true);
                    }
                });

                response.Content.Headers.Add("ZipFileName", sZipFileName);
                response.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                response.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
                {
                    FileName = sZipFileName
                };

                return response;
            }
            catch (Exception e)
            {
                if(e.Message == "NOT_AUTHORIZED")
                {
                    response = new HttpResponseMessage(HttpStatusCode.Unauthorized);
                    response.Content = new StringContent(e.ToString());
                } else
                {
                    response = new HttpResponseMessage(HttpStatusCode.InternalServerError);
                    response.Content = new StringContent(e.ToString());
                }
                return response; 
            }
        }
         
        /// <summary>
        /// Packs documents to a ZIP file with according to type of export, pages & annotations if neccessary.
        /// </summary>
        /// <param name="downloadAsZipRequest">ZIP file informations</param>
        /// <returns>Returns the <see cref="HttpResponseMessage"/> with the ZIP file.</returns>
        [HttpPost]
        [ZipFileName]
        [Route("DownloadDocumentsAsZip")]
        public HttpResponseMessage DownloadDocumentsAsZip(DownloadDocumentsAsZipRequestInfo downloadAsZipRequest)
        {
            var response = new HttpResponseMessage(HttpStatusCode.OK);
            var capWebDocAccessor = new CapPageUnionAccessor(MachineSettings.GetGlobalSettings().BaseSystemContext);

            var docAccess = new WebDocAccess(capWebDocAccessor);
            docAccess.Authorize(User, OAuthSettings.GetSecretIDBase64());

            if (downloadAsZipRequest.EXPORT_TYPE == ExportType.Data || downloadAsZipRequest.EXPORT_TYPE == ExportType.EmbeddedData)
            {
                downloadAsZipRequest.HAS_ANNOBRANDING = false;
                downloadAsZipRequest.HAS_HOLDSTRUCTURE = false;
            }

            StringResult result = docAccess.GetZipFileWithDocuments(downloadAsZipRequest);

            if (result.Error != null)
            {
                response = new HttpResponseMessage(HttpStatusCode.InternalServerError);
                response.Content = new StringContent(result.Error.ErrorMsg.ToString());
                return response;
            }

            var sZipFilePath = result.Result;
            var sZipFileName = Path.GetFileName(sZipFilePath);


            Stream fileStream = null;

            try
            {
                response.Content = new PushStreamContent(async (outputStream, content, context) =>
                {
                    try
                    {
                        int iBufferSize = 65536;
                        var arrbyBuffer = new byte[iBufferSize];

                        using (fileStream = new FileStream(@sZipFilePath, FileMode.Open, FileAccess.Read))
                        {
                            var length = (int)fileStream.Length;
                            var bytesRead = 1;
                            while (length > 0 && bytesRead > 0)
                            {
                                bytesRead = fileStream.Read(arrbyBuffer, 0, Math.Min(length, arrbyBuffer.Length));
                                await outputStream.WriteAsync(arrbyBuffer, 0, bytesRead);
                                length -= bytesRead;
                            }

                        }
                    }
                    finally
                    {
                        outputStream.Close();
                        Directory.Delete(Path.GetDirectoryName(sZipFilePath), true);
                    }
                });

                response.Content.Headers.Add("ZipFileName", sZipFileName);
                response.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                response.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
                {
                    FileName = sZipFileName
                };

                return response;
            }
            catch (Exception e)
            {
                if (e.Message == "NOT_AUTHORIZED")
                {
                    response = new HttpResponseMessage(HttpStatusCode.Unauthorized);
                    response.Content = new StringContent(e.ToString());
                }
                else
                {
                    response = new HttpResponseMessage(HttpStatusCode.InternalServerError);
                    response.Content = new StringContent(e.ToString());
                }
                return response;
            }
        }

        /// <summary>
        /// sets standard viewing mode for capture pages (zoomed image or whole document visible)
        /// </summary>
        /// <param name="zoomMode"></param>
        /// <returns></returns>
        [HttpPut]
        [Route("SetStdViewMode")]
        public IHttpActionResult SetStdViewMode(int zoomMode)
        {
            using (var conn = new System.Data.Odbc.OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                conn.Open();
                UAManagement.FENSAREX.User.SaveUserSettingExt(this.User.Identity.Name, "CAP_EXTERN_STD_VIEW_MODE", zoomMode.ToString(), "", conn);
            }
            return Ok();
        }
        /// <summary>
        /// returns standard viewing mode for capture pages (zoomed image or whole document visible)
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("GetStdViewMode")]
        public STD_ZOOM_MODE GetStdViewMode()
        {
            using (var conn = new System.Data.Odbc.OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                conn.Open();
                string settingWert;
                string benutzer;
                UAManagement.FENSAREX.User.LoadUserSetting(this.User.Identity.Name, "CAP_EXTERN_STD_VIEW_MODE", out settingWert, out benutzer, conn);

                if (!Enum.TryParse(settingWert, out STD_ZOOM_MODE std_zoom_mode))
                {
                    std_zoom_mode = UAWebCommon.Models.STD_ZOOM_MODE.FIT_WIDTH;
                }

                return std_zoom_mode;
            }
        }
    }
}
