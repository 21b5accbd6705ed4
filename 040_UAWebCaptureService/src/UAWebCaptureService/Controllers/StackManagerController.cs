/*
 * Serves HTTP endpoints under api/cap/stack through which a web client reads and changes stacks
 * and the folders, documents and pages inside them. Every action except the two stack filter
 * actions builds a new CapStackAccess over the global BaseSystemContext, checks the current user
 * with its Authorize method, and then hands the work to it. Results are wrapped in an
 * ObservableResult and returned with status 200, with Error carrying failures that CapStackAccess
 * reports as values. In most actions an exception whose message is exactly NOT_AUTHORIZED becomes
 * a 401, and any other exception becomes a 500. No state is kept between requests, so each action
 * stands alone and needs no particular call order.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Web.Http;
using System.Threading.Tasks;
using System.Net.Http;
using UAWebCommon;
using UAWebCommon.Helpers;
using UAWebCommon.Models;
using UAWebCommon.Models.TreeNodes;
using Dralalio.UACommonUD;
using UAManagement;
using System.Drawing.Imaging;
using System.Data.Odbc;
using System.Net.Http.Headers;
using UAManagement.Capture;

// Using MultipartFileStreamProvider in Self Host
// http://stackoverflow.com/questions/15556345/unsupportedmediatype-while-file-upload-using-multipartfilestreamprovider-in-asp

namespace UAWebCaptureService.Controllers
{
    /// <summary>
    /// Every action needs an authenticated caller in the members role before its body runs. Where
    /// an action calls CapStackAccess.Authorize, that check comes on top of this role check. The
    /// controller has no fields, so each request works only with objects it creates itself.
    /// </summary>
    [RoutePrefix("api/cap/stack")]
    [Authorize(Roles = "members")]
    public class StackManagerController : ApiController
    {
        
        /// <summary>
        /// Returns the tree nodes for the stack named in info.STAPEL_ID. The bound request body
        /// goes unchanged to CapStackAccess.GetRealTreeNodes, and only after Authorize has returned
        /// true for that same stack ID.
        /// </summary>
        [HttpPost]
        [Route("getrealnodedata")]
        public IHttpActionResult GetRealTreeNodes(StackNodeRequestInfo info)
        {
            // A new access object is built from the process-wide BaseSystemContext on each call.
            // The same object serves both the authorization check and the data call below.
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, info.STAPEL_ID, OAuthSettings.GetSecretIDBase64()))
            {
                // The 401 response echoes the request's own Authorization header as its
                // WWW-Authenticate challenge. Every action that calls Authorize returns this same
                // response when the check fails.
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            // Starts empty; ResultObjectCollection is filled only when the call below returns
            // normally.
            ObservableResult<RealTreeNode> resObs = new ObservableResult<RealTreeNode>(false);

            try
            {
                resObs.ResultObjectCollection = c.GetRealTreeNodes(info);
                resObs.Error = null;
            }
            catch (Exception ex)
            {
                // An exception carrying the exact message NOT_AUTHORIZED is reported as 401
                // instead of 500. The match is a plain case-sensitive string comparison, so any
                // other text, even one that differs only in case, produces a 500.
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    // Any other exception is returned as a 500 that wraps the exception object
                    // itself.
                    return InternalServerError(ex);
                }
            }

            
            // On success the wrapper is serialized with status 200 and Error left null.
            return Ok(resObs);
        }
        

        /// <summary>
        /// Authorizes against sStackID and returns the strings from GetDummyStack. The stack ID is
        /// used only for the check and is not passed to the data call.
        /// </summary>
        [HttpGet]
        [Route("getdummystack")]
        public IHttpActionResult GetDummyStack(string sStackID)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<string> resObs = new ObservableResult<string>(false);

            try
            {
                resObs.ResultObjectCollection = c.GetDummyStack();
                resObs.Error = null;
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }
            
            return Ok(resObs);
        }

        /// <summary>
        /// Returns strings for one node, chosen by nNodeType: 2 reads through
        /// GetDummyStackRangeFolder and 1 through GetDummyStackRangeDoc, both keyed by sID.
        /// </summary>
        [HttpGet]
        [Route("getdummystackrange")]
        public IHttpActionResult GetDummyStackRange(string sStackID, string sID, int nNodeType)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<string> resObs = new ObservableResult<string>(false);

            try
            {
                // Any other nNodeType, for example 0 or 3, runs neither branch. No exception is
                // raised, and the response is 200 with the wrapper exactly as constructed above.
                if (nNodeType == 2)
                {
                    resObs.ResultObjectCollection = c.GetDummyStackRangeFolder(sID);
                    resObs.Error = null;
                }
                else if (nNodeType == 1)
                {
                    resObs.ResultObjectCollection = c.GetDummyStackRangeDoc(sID);
                    resObs.Error = null;
                }
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        /// <summary>
        /// Lists the stacks that match the posted StackInfoRequest. This action uses the Authorize
        /// overload that takes only the user name and secret, because no stack ID is part of this
        /// request.
        /// </summary>
        [HttpPost]
        [Route("getstacks")]
        public IHttpActionResult GetStacks(StackInfoRequest infoRequest)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            // GetStacks returns a result object rather than the list itself, so its Result is
            // unwrapped into ResultObjectCollection below.
            ObservableResult<StapelInfo> resObs = new ObservableResult<StapelInfo>(false);

            try
            {
                var res = c.GetStacks(infoRequest);
                // GetStacks reports failure through res.Error instead of throwing. That failure
                // becomes a 500 that carries only ErrorMsg, so the rest of the error object never
                // reaches the client.
                if (res.Error != null)
                {
                    return InternalServerError(new Exception(res.Error.ErrorMsg));
                }
                resObs.ResultObjectCollection = res.Result;
                resObs.Error = null;
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }


        /// <summary>
        /// Returns the description of one page as a single ResultObject, not a collection. sPageID
        /// is passed on as given, and the stack ID serves only for authorization.
        /// </summary>
        [HttpGet]
        [Route("getpagedescriptions")]
        public IHttpActionResult GetPageDescriptions(string sStackID, string sPageID)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<UAWebCommon.CPageDescriptionInfo> resObs = new ObservableResult<UAWebCommon.CPageDescriptionInfo>();

            try
            {
                resObs.ResultObject = c.GetPageDescriptionInfo(sPageID);
                resObs.Error = null;

            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        /// <summary>
        /// Same flow as GetPageDescriptions, for the single document identified by sDocID.
        /// </summary>
        [HttpGet]
        [Route("getdocdescriptions")]
        public IHttpActionResult GetDocDescriptions(string sStackID, string sDocID)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<UAWebCommon.CDocumentDescriptionInfo> resObs = new ObservableResult<UAWebCommon.CDocumentDescriptionInfo>();

            try
            {
                resObs.ResultObject = c.GetDocDescriptionInfo(sDocID);
                resObs.Error = null;

            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        /// <summary>
        /// Here the stack ID is used twice: for the authorization check and as the key of the
        /// description that is read.
        /// </summary>
        [HttpGet]
        [Route("getstackdescriptions")]
        public IHttpActionResult GetStackDescriptions(string sStackID)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<UAWebCommon.CStackDescriptionInfo> resObs = new ObservableResult<UAWebCommon.CStackDescriptionInfo>();

            try
            {
                resObs.ResultObject = c.GetStackDescriptionInfo(sStackID);
                resObs.Error = null;

            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        /// <summary>
        /// Same flow as the page and document variants, for the single folder identified by
        /// sFolderID.
        /// </summary>
        [HttpGet]
        [Route("getfolderdescriptions")]
        public IHttpActionResult GetFolderDescriptions(string sStackID, string sFolderID)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<UAWebCommon.CFolderDescriptionInfo> resObs = new ObservableResult<UAWebCommon.CFolderDescriptionInfo>();

            try
            {
                resObs.ResultObject = c.GetFolderDescriptionInfo(sFolderID);
                resObs.Error = null;

            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }
        
        /// <summary>
        /// Accepts a multipart upload and stores its file parts in a temporary folder unique to
        /// this request. It then passes those files to AddNewFiles under node sDestID and returns
        /// the tree nodes it yields. This action maps every exception to 500; there is no
        /// NOT_AUTHORIZED branch here.
        /// </summary>
        [HttpPost]
        [Route("uploadfiles")]
        public async Task<IHttpActionResult> UploadFiles(string sStapelID, string sDestID, string sARO,
            int addFileDestination)
        {
            var capStackAccess = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);
            // Authorize the user
            if (!capStackAccess.Authorize(User.Identity.Name, sStapelID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }
            ObservableResult<ITreeNode> obsRes = new ObservableResult<ITreeNode>(false);


            // Only multipart bodies are processed. Any other content ends in the 500 at the bottom
            // of this method, before anything is written to disk.
            if (Request.Content.IsMimeMultipartContent())
            {

                // A fresh GUID subfolder under the configured FILE_TMP_FOLDER keeps concurrent
                // uploads from mixing their files. It also lets the whole upload be removed in one
                // recursive delete later.
                string sTempPath = Path.Combine(MachineSettings.GetValue<string>("FILE_TMP_FOLDER"), Guid.NewGuid().ToString());
                if (!Directory.Exists(sTempPath))
                {
                    try
                    {
                        // Creation is checked again afterwards. If the folder still does not
                        // exist, or if creating it throws, the request ends with a 500 before the
                        // body is read.
                        Directory.CreateDirectory(sTempPath);
                        if (!Directory.Exists(sTempPath))
                        {
                            return InternalServerError(new Exception("Der Temp-Pfad konnte nicht erzeugt werden!"));
                        }
                    }
                    catch (Exception ex)
                    {
                        return InternalServerError(ex);
                    }
                }

                // The custom provider is rooted at sTempPath. After the awaited read, each
                // FileData entry's LocalFileName gives the path of one stored file part on disk.
                var streamProvider = new CustomMultipartFormDataStreamProvider(sTempPath);
                    await Request.Content.ReadAsMultipartAsync(streamProvider);
                
                var FileDataList = new List<FileInfo>();

                // Only paths are collected here; the files themselves stay in the temp folder
                // until the finally block below.
                foreach (MultipartFileData fd in streamProvider.FileData)
                {
                    FileDataList.Add(new FileInfo(fd.LocalFileName));
                }

                try
                {
                    // The integer from the query is cast to NodeType without a range check,
                    // because C# accepts any int in an enum cast. The list is in the order the
                    // provider stored the parts.
                    obsRes.ResultObjectCollection = capStackAccess.AddNewFiles(sDestID, FileDataList, (NodeType)addFileDestination);
                    obsRes.Error = null;
                }
                catch (Exception ex)
                {
                    return InternalServerError(ex);
                }
                finally
                {
                    // The temp folder and every file in it are deleted recursively once
                    // AddNewFiles returns or throws. AddNewFiles must therefore have finished
                    // reading the files before it returns.
                    Directory.Delete(sTempPath, true);
                }
                
            }
            else
            {
                // A request that is not multipart is answered with a 500 and a fixed message.
                return InternalServerError(new Exception("Input-Stream nicht korrekt!"));
            }

            return Ok(obsRes);
        }

        /// <summary>
        /// Sets up to four state flags on every document in sArrDocID with one call. Each nullable
        /// bool is encoded as an int: null becomes -1, false becomes 0 and true becomes 1, so -1
        /// stands for a flag the caller did not send.
        /// </summary>
        [HttpPost]
        [Route("setDocStateMulti")]
        public IHttpActionResult SetDocStateMulti(string sStackID, bool? bNewStateArc, bool? bNewStateFibu, bool? bNewStateDms, bool? bNewStateGesp, string[] sArrDocID)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<string> resObs = new ObservableResult<string>(false);

            try
            {
                int arc = Convert.ToInt32(bNewStateArc);
                int fibu = Convert.ToInt32(bNewStateFibu);
                int dms = Convert.ToInt32(bNewStateDms);
                int gesp = Convert.ToInt32(bNewStateGesp);

                // Worked example: bNewStateArc=true, bNewStateFibu=null, bNewStateDms=false and
                // bNewStateGesp=null give arc=1, fibu=-1, dms=0 and gesp=-1.
                if (bNewStateArc == null)
                {
                    arc = -1;
                }
                else 
                {
                    arc = Convert.ToInt32(bNewStateArc);
                }

                if (bNewStateFibu == null)
                {
                    fibu = -1;
                }
                else 
                {
                    fibu = Convert.ToInt32(bNewStateFibu);
                }

                if (bNewStateDms == null)
                {
                    dms = -1;
                }
                else 
                {
                    dms = Convert.ToInt32(bNewStateDms);
                }

                if (bNewStateGesp == null)
                {
                    gesp = -1;
                }
                else 
                {
                    gesp = Convert.ToInt32(bNewStateGesp);
                }

                // The arguments go in the order gesp, fibu, dms, arc, which differs from the order
                // of this action's own parameters. Keep this mapping in mind when either signature
                // changes.
                resObs.ResultObjectCollection = c.EditDocumentStateMultiple(sArrDocID, gesp, fibu, dms, arc);
                resObs.Error = null;

            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }
        
        /// <summary>
        /// Rotates the listed pages in direction nDirection and saves them. Once RotateAndSavePages
        /// returns, the boolean result is true in both branches, so callers tell success from
        /// failure only by Error.
        /// </summary>
        [HttpPost]
        [Route("rotateandsavepages")]
        public IHttpActionResult RotateAndSavePages(string sStackID, int nDirection, string[] arrPageUIDs)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<bool> resObs = new ObservableResult<bool>();

            try
            {
                // The base system context is passed again as an argument, even though c was built
                // from that same context.
                StringArrayResult stringArray = c.RotateAndSavePages(arrPageUIDs, nDirection, MachineSettings.GetGlobalSettings().BaseSystemContext);
                // A reported error is copied into the reply and still returned with status 200,
                // not turned into a 500.
                if (stringArray.Error != null)
                {
                    resObs.ResultObject = true;
                    resObs.Error = stringArray.Error;
                }
                else
                {
                    resObs.ResultObject = true;
                    resObs.Error = null;
                }
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        /// <summary>
        /// Renames one node whose kind arrives as text in sNodeType. The text picks RenamePage,
        /// RenameDocument or RenameFolder, and the boolean from the chosen call becomes the result.
        /// </summary>
        [HttpGet]
        [Route("renamenode")]
        public IHttpActionResult RenameNode(string sStackID, string sUID, string sNewName, string sNodeType)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<bool> resObs = new ObservableResult<bool>();

            try
            {
                // Matching is exact and case-sensitive, so SEITE, HEFTUNG and MAPPE are the only
                // values that lead to a rename.
                switch (sNodeType)
                {
                    case "SEITE":
                        resObs.ResultObject = c.RenamePage(sUID, sNewName);
                        resObs.Error = null;
                        break;
                    case "HEFTUNG":
                        resObs.ResultObject = c.RenameDocument(sUID, sNewName);
                        resObs.Error = null;
                        break;
                    case "MAPPE":
                        resObs.ResultObject = c.RenameFolder(sUID, sNewName);
                        resObs.Error = null;
                        break;
                    // Any other text renames nothing and returns false with no Error. The client
                    // therefore cannot tell an unknown type from a failed rename by Error alone.
                    default:
                        resObs.ResultObject = false;
                        resObs.Error = null;
                        break;
                }

            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        /// <summary>
        /// Deletes each page in turn and reports the UIDs for which DeletePage returned true. A
        /// page that returns false is left out and the loop continues. An exception ends the
        /// request with 401 or 500, even though earlier pages have already been passed to
        /// DeletePage.
        /// </summary>
        [HttpPost]
        [Route("deletemultiplepagenodes")]
        public IHttpActionResult DeleteMultiplePageNodes(string sStackID, string[] sArrPageUID)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<string> resObs = new ObservableResult<string>(false);

            List<string> deletedStacks = new List<string>();

            try
            {
                // Worked example: for input [p1, p2, p3] where DeletePage(p2) returns false, the
                // response collection is [p1, p3].
                foreach (var sPageUID in sArrPageUID)
                {
                    if (c.DeletePage(sPageUID))
                    {
                        deletedStacks.Add(sPageUID);
                    }
                }

                resObs.ResultObjectCollection = deletedStacks.ToArray();
                resObs.Error = null;
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        /// <summary>
        /// Returns, as a collection, the DOUBLETTE entries that CheckForDoublettes yields for
        /// document sDocID.
        /// </summary>
        [HttpGet]
        [Route("checkfordoublettes")]
        public IHttpActionResult CheckForDoublettes(string sStackID, string sDocID)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<DOUBLETTE> resObs = new ObservableResult<DOUBLETTE>(false);

            try
            {
                resObs.ResultObjectCollection = c.CheckForDoublettes(sDocID);

                resObs.Error = null;
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        /// <summary>
        /// Returns the single boolean that CheckInvoiceNumber yields for document sDocID.
        /// </summary>
        [HttpGet]
        [Route("checkinvoicenumber")]
        public IHttpActionResult CheckInvoiceNumber(string sStackID, string sDocID)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<bool> resObs = new ObservableResult<bool>();

            try
            {
                resObs.ResultObject = c.CheckInvoiceNumber(sDocID);
                resObs.Error = null;
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        /// <summary>
        /// Single-page form of DeleteMultiplePageNodes: the boolean from DeletePage is returned
        /// directly as the result.
        /// </summary>
        [HttpGet]
        [Route("deletepagenode")]
        public IHttpActionResult DeletePageNode(string sStackID, string sPageUID)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<bool> resObs = new ObservableResult<bool>();

            try
            {
                resObs.ResultObject = c.DeletePage(sPageUID);
                resObs.Error = null;
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        /// <summary>
        /// Deletes documents in the given order. Unlike the page and folder variants, it stops at
        /// the first document whose result carries an Error.
        /// </summary>
        [HttpPost]
        [Route("deletemultipledocnodes")]
        public IHttpActionResult DeleteMultipleDocNodes(string sStackID, string[] sArrDocUID)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<string> resObs = new ObservableResult<string>(false);
            List<string> deletedStacks = new List<string>();

            try
            {
                foreach (var sDocUID in sArrDocUID)
                {
                    var res = c.DeleteDocument(sDocUID);

                    if (res.Error == null)
                    {
                        deletedStacks.Add(sDocUID);
                    }
                    else
                    {
                        // The reply then holds that error and a null collection, so IDs deleted
                        // earlier in this loop are not reported. Example: for [d1, d2, d3] where
                        // d2 fails, d1 was deleted without error, d3 is never tried, and the
                        // client sees only d2's error, with status 200.
                        resObs.Error = res.Error;
                        resObs.ResultObjectCollection = null;
                        return Ok(resObs);
                    }
                }

                resObs.ResultObjectCollection = deletedStacks.ToArray();
                resObs.Error = null;
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        /// <summary>
        /// Deletes one document and carries DeleteDocument's outcome into the reply. No error gives
        /// true; an error gives false with the error copied across. Both cases return status 200.
        /// </summary>
        [HttpGet]
        [Route("deletedocnode")]
        public IHttpActionResult DeleteDocNode(string sStackID, string sDocUID)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<bool> resObs = new ObservableResult<bool>();

            try
            {
                var res = c.DeleteDocument(sDocUID);
                if (res.Error == null)
                {
                    resObs.Error = null;
                    resObs.ResultObject = true;
                }
                else
                {
                    resObs.Error = res.Error;
                    resObs.ResultObject = false;
                }
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        
        /// <summary>
        /// Folder counterpart of DeleteMultiplePageNodes. A folder for which DeleteFolder returns
        /// false is skipped, only confirmed UIDs are returned, and the loop does not stop early.
        /// </summary>
        [HttpPost]
        [Route("deletemultiplefoldernodes")]
        public IHttpActionResult DeleteMultipleFolderNodes(string sStackID, string[] sArrFolderUID)
        {

            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<string> resObs = new ObservableResult<string>(false);

            List<string> deletedStacks = new List<string>();

            try
            {
                foreach (var sFolderUID in sArrFolderUID)
                {
                    if (c.DeleteFolder(sFolderUID))
                    {
                        deletedStacks.Add(sFolderUID);
                    }
                }

                resObs.ResultObjectCollection = deletedStacks.ToArray();
                resObs.Error = null;
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        /// <summary>
        /// Deletes one folder and returns DeleteFolder's boolean as the result.
        /// </summary>
        [HttpGet]
        [Route("deletefoldernode")]
        public IHttpActionResult DeleteFolderNode(string sStackID, string sFolderUID)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<bool> resObs = new ObservableResult<bool>();

            try
            {
                resObs.ResultObject = c.DeleteFolder(sFolderUID);
                resObs.Error = null;
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }


        /// <summary>
        /// Passes the listed page IDs to PageOcr and returns the strings it yields. The stack ID
        /// serves only for authorization.
        /// </summary>
        [HttpPost]
        [Route("startocr")]
        public IHttpActionResult StartOcr(string sStackID, string[] sArrPageID)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<string> resObs = new ObservableResult<string>(false);

            try
            {
                resObs.ResultObjectCollection = c.PageOcr(sArrPageID);
                resObs.Error = null;

            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }
        

        /// <summary>
        /// Starts archiving for the tree node IDs in listTreeNodes of type nNodeType, passing
        /// nMandNr, nKanzlei, nBetriebsNr and nCompleteMessageType through unchanged. Success
        /// returns an empty 200 result; every failure detected here is returned as a 500 rather
        /// than in Error.
        /// </summary>
        [HttpPost]
        [Route("startarchivedocuments")]
        public IHttpActionResult StartArchiveDocuments(string[] listTreeNodes, int nNodeType, string sStackID, int nMandNr, int nKanzlei, int nBetriebsNr, int nCompleteMessageType)
        {
            
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<string> resObs = new ObservableResult<string>(false);

            // Both fields are cleared up front because no branch below fills them, so a successful
            // call returns this empty wrapper.
            resObs.ResultObjectCollection = null;
            resObs.Error = null;

            // Parameter is the credential text after the scheme in the caller's Authorization
            // header. It is forwarded to DoArchiveDocuments together with hostAuth from the JSON
            // settings.
            var auth = Request.Headers.Authorization;
            var paramAuth = auth.Parameter;

            try
            {
                string hostAuth = EnvClassHelper.GetJsonSettings().hostAuth;

                // sStackID is not passed on here; it is used only by the Authorize check above.
                StringResult[] bArcStarted = c.DoArchiveDocuments(listTreeNodes, nNodeType, 0, nMandNr, nKanzlei, nBetriebsNr, paramAuth, hostAuth, nCompleteMessageType);


                // A null array counts as an unexpected failure and becomes a 500 with a fixed
                // message.
                if (bArcStarted == null)
                {
                    return InternalServerError(new Exception("Bei der Archivierung trat ein unerwarteter Fehler auf!"));
                }
                else if (bArcStarted[0] != null && bArcStarted[0].Error != null)
                {
                    // Otherwise only the first element is inspected: if it exists and carries an
                    // Error, its message becomes the 500. Errors in later elements are not looked
                    // at.
                    return InternalServerError(new Exception(bArcStarted[0].Error.ErrorMsg));
                }
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        /// <summary>
        /// Counterpart of StartOcr: passes the page IDs to DeletePageOCR and returns the strings it
        /// yields.
        /// </summary>
        [HttpPost]
        [Route("delocr")]
        public IHttpActionResult DeleteOCR(string sStackID, string[] sArrPageID)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }


            ObservableResult<string> resObs = new ObservableResult<string>(false);

            try
            {
                resObs.ResultObjectCollection = c.DeletePageOCR(sArrPageID);
                resObs.Error = null;
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        /// <summary>
        /// This overload shares the name GetAttachments but is bound to route addattachmenttodoc.
        /// It attaches sAttachmentName to document sDocID and returns the single string from
        /// AddAttachmentToDoc; the two overloads are told apart by their routes.
        /// </summary>
        [HttpGet]
        [Route("addattachmenttodoc")]
        public IHttpActionResult GetAttachments(string sAttachmentName, string sDocID, string sStackID)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<string> resObs = new ObservableResult<string>();

            try
            {
                resObs.ResultObject = c.AddAttachmentToDoc(sAttachmentName, sDocID);
                resObs.Error = null;
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        /// <summary>
        /// Lists attachments through a call that takes no argument; the stack ID only gates access.
        /// </summary>
        [HttpGet]
        [Route("getattachments")]
        public IHttpActionResult GetAttachments(string sStackID)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<string> resObs = new ObservableResult<string>(false);

            try
            {
                resObs.ResultObjectCollection = c.GetAttachments();
                resObs.Error = null;

            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        /// <summary>
        /// Stores page sPageID as an attachment named sAttachmentName and returns
        /// SavePageAsAttachment's boolean.
        /// </summary>
        [HttpGet]
        [Route("saveasattachment")]
        public IHttpActionResult SaveAsAttachment(string sStackID, string sPageID, string sAttachmentName)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<bool> resObs = new ObservableResult<bool>();

            try
            {
                resObs.ResultObject = c.SavePageAsAttachment(sPageID, sAttachmentName);
                resObs.Error = null;
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        /// <summary>
        /// Splits each listed document in turn and continues past failures. Each distinct result ID
        /// from a successful split is returned once, and all failures are gathered into one text
        /// returned in Error beside those IDs.
        /// </summary>
        [HttpPost]
        [Route("splitdocuments")]
        public IHttpActionResult SplitDocuments(string sStackID, int nMandNr, int nKanzlei, string[] sArrDocID)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<string> resObs = new ObservableResult<string>(false);

            try
            {
                #region New
                // An empty string here means no document has failed so far; the check below
                // depends on this.
                string resultErrorMessages = string.Empty;
                List<string> docIds = new List<string>();

                foreach (var docId in sArrDocID)
                {
                    // Every call passes nMandNr, nKanzlei and the CAP_WEB module value unchanged,
                    // so only the document ID varies between iterations.
                    StringResult resSplitDoc = c.SplitDocument(docId, nMandNr, nKanzlei, common_cs.UniarchModul.CAP_WEB);

                    if (resSplitDoc.Error != null)
                    {
                        // The header line is added only before the first error. The final text is
                        // one header followed by one message per failed document, each ending in a
                        // newline.
                        if (string.IsNullOrWhiteSpace(resultErrorMessages))
                        {
                            resultErrorMessages = "Einige Heftungen konnten nicht aufgehoben werden:\n\n";
                        }
                        resultErrorMessages += resSplitDoc.Error.ErrorMsg + "\n";
                    }
                    else
                    {
                        // Duplicates are dropped. Example: for documents A, B and C, where A and C
                        // both yield X and B fails, the collection is [X] and Error holds the
                        // header plus B's message.
                        if (!docIds.Contains(resSplitDoc.Result))
                        {
                            docIds.Add(resSplitDoc.Result);
                        }
                    }

                }


                // Both branches return the same collection and differ only in whether Error is
                // set, so partial success still comes back with status 200.
                if (!string.IsNullOrWhiteSpace(resultErrorMessages))
                {
                    resObs.Error = new CManageError(resultErrorMessages);
                    resObs.ResultObjectCollection = docIds.ToArray() ;
                }
                else
                {
                    resObs.Error = null;
                    resObs.ResultObjectCollection = docIds.ToArray();
                }

                #endregion
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        /// <summary>
        /// Creates a folder and returns its string array as one ResultObject, because the wrapper's
        /// type argument is string[]; it is not returned as a collection.
        /// </summary>
        [HttpGet]
        [Route("createfolder")]
        public IHttpActionResult CreateFolder(string sStackID)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<string[]> resObs = new ObservableResult<string[]>();

            try
            {
                // An Error in the result becomes a 500 carrying only its message.
                var StringArr = c.CreateFolder();
                if (StringArr.Error != null)
                {
                    return InternalServerError(new Exception(StringArr.Error.ErrorMsg));
                }
                else
                {
                    resObs.Error = null;
                    resObs.ResultObject = StringArr.Result;
                }
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        /// <summary>
        /// Calls AppendPagesToPreviousDoc with the listed document IDs, nMandNr and the CAP_WEB
        /// module value.
        /// </summary>
        [HttpPost]
        [Route("appendPagesToPreviousDoc")]  
        public IHttpActionResult AppendPagesToPreviousDoc(string sStackID, int nMandNr, string [] sArrDocID)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<UAManagement.Jobs.CStartAutoJobResult> resObs = new ObservableResult<UAManagement.Jobs.CStartAutoJobResult>(false);

            try
            {
                // The wrapper created above is replaced by the one CapStackAccess returns. Its
                // results and Error, including any failure it reports, go to the client unchanged
                // with status 200.
                resObs = c.AppendPagesToPreviousDoc(sArrDocID, nMandNr, common_cs.UniarchModul.CAP_WEB);

            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        /// <summary>
        /// Passes arrPageUIDs and the CAP_WEB module value to MergeDocument. A reported Error
        /// becomes a 500; otherwise the BoolResult's value is returned.
        /// </summary>
        [HttpPost]
        [Route("mergedocument")]
        public IHttpActionResult MergeDocument(string sStackID, string[] arrPageUIDs)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<bool> resObs = new ObservableResult<bool>();

            try
            {

                // Unlike DeleteDocNode, an Error here is not carried in the reply but turned into
                // a 500.
                BoolResult resMerge = c.MergeDocument(arrPageUIDs, common_cs.UniarchModul.CAP_WEB);

                if (resMerge.Error != null)
                {
                    return InternalServerError(new Exception(resMerge.Error.ErrorMsg));
                }
                else
                {
                    resObs.Error = null;
                    resObs.ResultObject = resMerge.Result;

                }
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        
        /// <summary>
        /// Calls RemoveBlankPages for the listed documents under nMandNr and returns the string
        /// array it yields.
        /// </summary>
        [HttpPost]
        [Route("removeblankpages")]
        public IHttpActionResult RemoveBlankPages(string sStackID, int nMandNr, string [] docIDs)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<string> resObs = new ObservableResult<string>(false);

            try
            {
                StringArrayResult resRemove = c.RemoveBlankPages(docIDs, nMandNr);

                // Unlike MergeDocument, a reported Error is returned with status 200 and a null
                // collection, not as a 500.
                if (resRemove.Error != null)
                {
                    resObs.Error = resRemove.Error;
                    resObs.ResultObjectCollection = null;
                }
                else
                {
                    resObs.ResultObjectCollection = resRemove.Result;
                    resObs.Error = null;
                }
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        /// <summary>
        /// Moves one node as described by MovingParameters and NodeType. For pages, it afterwards
        /// deletes the source document if the move left that document without pages.
        /// </summary>
        [HttpPost]
        [Route("movesingle")]
        public IHttpActionResult MoveSingleNode(string sStackID, MovingSingleRequest movingSingleRequest)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<bool> resObs = new ObservableResult<bool>();
            try
            {
                // The move result is stored before the cleanup below, so a move that returns false
                // still runs the page cleanup.
                resObs.ResultObject = c.MoveNode(movingSingleRequest.MovingParameters, movingSingleRequest.NodeType);
                resObs.Error = null;

                // Cleanup applies only when NodeType is SEITE, and in that case SourceNodeParentID
                // is used as a document ID.
                if (movingSingleRequest.NodeType == NodeType.SEITE)
                {
                    // DB Verbindung holen
                    using (OdbcConnection conn = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
                    {
                        // A separate ODBC connection on the same connection string is opened only
                        // for the page lookup, and the using block closes it.
                        conn.Open();

                        // Wenn die Datei aus einem Dokument verschoben wurde und alle Seiten des Dokumentes aufgebraucht sind, dann das Dokument löschen
                        string[] sArrPageIds = Document.GetPageIDs(movingSingleRequest.MovingParameters.SourceNodeParentID, conn);

                        // A null array is treated the same as an empty one. DeleteDocument's
                        // result is not inspected, so a failed cleanup does not change the
                        // response.
                        if (sArrPageIds == null || sArrPageIds.Length == 0)
                        {
                            c.DeleteDocument(movingSingleRequest.MovingParameters.SourceNodeParentID);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }

            return Ok(resObs);
        }

        /// <summary>
        /// Moves several nodes of one NodeType. It first adjusts source positions for the earlier
        /// moves in the same request, then runs every move in order, and for pages finally deletes
        /// any source document left without pages.
        /// </summary>
        [HttpPost]
        [Route("movemulti")]
        public IHttpActionResult MoveMultiNode(string sStackID, MovingMultiRequest movingMultiRequest)
        {
            var c = new CapStackAccess(MachineSettings.GetGlobalSettings().BaseSystemContext);

            // Authorize the user
            if (!c.Authorize(User.Identity.Name, sStackID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
            }

            ObservableResult<bool> resObs = new ObservableResult<bool>();

            
            try
            {
                bool isFirst = true;
                int moveCounter = 0;
                            
                // Reading element 0 means that an empty or null MovingParameters throws here, and
                // the catch turns that into a 500.
                string nodeTarget = movingMultiRequest.MovingParameters[0].TargetNodeID;

                // This pass only rewrites SourcePos values in place; nothing moves until the next
                // loop. Each entry is compared only with the entry directly before it, whose
                // SourcePos may already have been changed in the previous step.
                for (int i = 0; i < movingMultiRequest.MovingParameters.Length; i++)
                {
                    if (!isFirst)
                    {
                        // The first iteration only clears isFirst, so entry 0 keeps its position.
                        // From then on moveCounter always points at i - 1.
                        moveCounter = i - 1;

                        // An entry is adjusted only when it shares its source parent with the
                        // previous entry; otherwise it is left as is.
                        if (movingMultiRequest.MovingParameters[moveCounter].SourceNodeParentID == movingMultiRequest.MovingParameters[i].SourceNodeParentID)
                        {
                            // In this branch the previous entry leaves its parent, so an item
                            // behind it slides up by one. Example: items at 3 and 5 move out of
                            // the same document; after the first move the second item sits at 4,
                            // so its SourcePos becomes 4.
                            if (movingMultiRequest.MovingParameters[moveCounter].SourceNodeParentID !=
                                movingMultiRequest.MovingParameters[moveCounter].TargetNodeID)
                            {
                                if (movingMultiRequest.MovingParameters[moveCounter].SourcePos <
                                    movingMultiRequest.MovingParameters[i].SourcePos)
                                {
                                    movingMultiRequest.MovingParameters[i].SourcePos = movingMultiRequest.MovingParameters[i].SourcePos - 1;
                                }
                            }
                            else
                            {
                                // In this branch the previous entry moves within the same parent.
                                // If its target position lies beyond the current item, the item
                                // slides up. Example: previous 2→6 with the current item at 4
                                // makes the current item 3.
                                if (movingMultiRequest.MovingParameters[moveCounter].TargetPos >
                                    movingMultiRequest.MovingParameters[i].SourcePos)
                                {
                                    movingMultiRequest.MovingParameters[i].SourcePos = movingMultiRequest.MovingParameters[i].SourcePos - 1;
                                }
                                else if (movingMultiRequest.MovingParameters[moveCounter].SourcePos > movingMultiRequest.MovingParameters[i].SourcePos)
                                {
                                    // If the previous entry came from after the current item and
                                    // was reinserted at or before it, the item slides down.
                                    // Example: previous 6→1 with the current item at 4 makes the
                                    // current item 5.
                                    movingMultiRequest.MovingParameters[i].SourcePos = movingMultiRequest.MovingParameters[i].SourcePos + 1;
                                }
                            }
                        }
                        
                    }
                    else
                    {
                        isFirst = false;
                    }
                }

                // Every move is attempted even after one fails; bAllMoved only records whether all
                // of them returned true.
                bool bAllMoved = true;
                foreach (MovingParameters mp in movingMultiRequest.MovingParameters)
                {
                    if (!c.MoveNode(mp, movingMultiRequest.NodeType))
                    {
                        bAllMoved = false;
                    }
                }

                // Page cleanup works as in MoveSingleNode, but each distinct source document is
                // checked once, over one shared connection.
                if (movingMultiRequest.NodeType == NodeType.SEITE)
                {
                    // SourceParent ParentID holen der Dokumente
                    List<string> SourceParentIDs = new List<string>();

                    // The Contains check keeps duplicates out, so a document that lost several
                    // pages is looked up and possibly deleted only once.
                    foreach (MovingParameters mp in movingMultiRequest.MovingParameters)
                    {
                        if (!SourceParentIDs.Contains(mp.SourceNodeParentID))
                        {
                            SourceParentIDs.Add(mp.SourceNodeParentID);
                        }
                    }

                    if (SourceParentIDs.Count > 0)
                    {
                        // DB Verbindung holen
                        using (OdbcConnection conn = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
                        {
                            conn.Open();

                            foreach (string sParentID in SourceParentIDs)
                            {

                                // Wenn die Datei aus einem Dokument verschoben wurde und alle Seiten des Dokumentes aufgebraucht sind, dann das Dokument löschen
                                string[] sArrPageIds = Document.GetPageIDs(sParentID, conn);

                                // Each source document left without pages is deleted. As in
                                // MoveSingleNode, DeleteDocument's result is not inspected.
                                if (sArrPageIds == null || sArrPageIds.Length == 0)
                                {
                                    c.DeleteDocument(sParentID);
                                }

                            }

                        }
                    }
                }

                // The reply says only whether every move returned true; the cleanup outcome is not
                // part of it.
                resObs.ResultObject = bAllMoved;
                resObs.Error = null;
                return Ok(resObs);
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }
                else
                {
                    return InternalServerError(ex);
                }
            }
        }


        /// <summary>
        /// Loads the current user's saved stack filter and returns its four states as ints. No
        /// CapStackAccess check runs here, only the controller's role requirement, and every
        /// exception becomes a 500.
        /// </summary>
        [HttpGet]
        [Route("getstackfilter")]
        public IHttpActionResult GetStackFilter()
        {
            ObservableResult<CStackFilterWebInfo> obsResult = new ObservableResult<CStackFilterWebInfo>(true);

            UAManagement.Context.CBaseSystemContext sysContext = MachineSettings.GetGlobalSettings().BaseSystemContext;
            try
            {
                // The filter is built with NONE and LightOff states, the user name and 0, then
                // LoadFromDB runs on it. The properties read afterwards are what the client
                // receives.
                StackFilter stackFilter = new StackFilter(ArchivingState.NONE, ExportingState.NONE, StackFilterEditingState.NONE, StackFilterLightState.LightOff, User.Identity.Name, 0, sysContext);

                // Load Stackfilter Settings
                BoolResult boolResult = stackFilter.LoadFromDB();

                // A load error is returned as a 500 carrying only its message.
                if (boolResult.Error != null)
                {
                    return InternalServerError(new Exception(boolResult.Error.ErrorMsg));
                }

                CStackFilterWebInfo stackFilterWebInfo = new CStackFilterWebInfo();
                // Each enum travels as its underlying int. SetStackFilter casts these numbers back
                // to the same enums, so the two methods must stay in step.
                stackFilterWebInfo.ARCHIVING_STATE = (int)stackFilter.ArchivingState;
                stackFilterWebInfo.EDITING_STATE = (int)stackFilter.EditingState;
                stackFilterWebInfo.EXPORTING_STATE = (int)stackFilter.ExportingState;
                stackFilterWebInfo.SIGNALLIGHT_STATE = (int)stackFilter.SignalLightState;

                obsResult.Error = null;
                obsResult.ResultObject = stackFilterWebInfo;

            }
            catch (Exception e)
            {
                return InternalServerError(e);
            }


            return Ok(obsResult);
        }

        /// <summary>
        /// Saves the four posted filter states for the current user. The user name comes from the
        /// authenticated identity, not from the body, so the filter is always saved under the
        /// caller's own name.
        /// </summary>
        [HttpPost]
        [Route("setstackfilter")]
        public IHttpActionResult SetStackFilter(CStackFilterWebInfo stackFilterWebInfo)
        {
            ObservableResult<bool> obsResult = new ObservableResult<bool>(true);

            UAManagement.Context.CBaseSystemContext sysContext = MachineSettings.GetGlobalSettings().BaseSystemContext;
            try
            {
                // Casting ints to these enums does not validate them, because C# accepts any int
                // value. Unknown numbers therefore reach SaveToDB as they are.
                StackFilter stackFilter = new StackFilter((ArchivingState)stackFilterWebInfo.ARCHIVING_STATE, (ExportingState)stackFilterWebInfo.EXPORTING_STATE, (StackFilterEditingState)stackFilterWebInfo.EDITING_STATE, (StackFilterLightState)stackFilterWebInfo.SIGNALLIGHT_STATE, User.Identity.Name, 0, sysContext);

                // Save Stackfilter Settings
                BoolResult boolResult = stackFilter.SaveToDB();

                // A save error becomes a 500 with its message; on success the reply is simply
                // true.
                if (boolResult.Error != null)
                {
                    return InternalServerError(new Exception(boolResult.Error.ErrorMsg));
                }

                obsResult.ResultObject = true;
                obsResult.Error = null;

            }
            catch (Exception e)
            {
                return InternalServerError(e);
            }


            return Ok(obsResult);
        }
        
    }
}
