/*
 * Exposes job-server, auto-job and upload operations as Web API actions under api/job/main, each
 * wrapping its outcome in an ObservableResult inside a 200 response. The JobAccess actions build a
 * fresh JobAccess per request from the global system context, the OAuth secret and the caller's
 * identity name, then copy its BoolResult or output into the response. The auto-job and stack
 * actions skip JobAccess and call the CStack helpers directly with the same context, and one
 * action reads the UD database over ODBC itself. No state is kept between calls besides the global
 * machine settings, which are read again on each request.
 */
using common_cs.WFItemManager;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web.Http;
using UAManagement;
using UAManagement.Capture;
using UAManagement.Context;
using UAManagement.DownloadableContent;
using UAManagement.Jobs;
using UAManagement.Server;
using UAWebCommon;
using UAWebCommon.JobAccess;
using UAWebCommon.Models;
using UAWebCommon.Models.RequestInfos;

namespace UAWebJobService.Controller
{
    /// <summary>
    /// Every action needs an authenticated user in the members role, and that user's identity name
    /// is what gets passed to JobAccess and the CStack helpers as the acting user.
    /// </summary>
    [RoutePrefix("api/job/main")]
    [Authorize(Roles = "members")]
    public class JobServiceController : ApiController
    {
        /// <summary>
        /// Returns the jobs JobAccess reports as sendable for module nJobModul; on a false result
        /// the collection is cleared and the error copied, on success the array goes out with Error
        /// null.
        /// </summary>
        [HttpGet]
        [Route("getsendablejobs")]
        public IHttpActionResult GetSendableJobs(int nJobModul)
        {
            // Both the settings read and the JobAccess construction sit outside the try here, so
            // an exception from either is not mapped to 401/500 by the catch below and falls to
            // Web API's default handling, unlike the other actions, which build JobAccess inside
            // their try.
            CBaseSystemContext ctx = UAWebCommon.Helpers.MachineSettings.GetGlobalSettings().BaseSystemContext;

            ObservableResult<WFItem> retVal = new ObservableResult<WFItem>(false);

            JobAccess jAcc = new JobAccess(UAWebCommon.Helpers.OAuthSettings.GetSecretIDBase64(), this.User.Identity.Name, ctx);

            try
            {
                WFItem[] arrWfItem;

                // arrWfItem is only read when res.Result is true, so whatever the call leaves in
                // it on failure never reaches the client.
                BoolResult res = jAcc.GetSendableJobs(nJobModul, out arrWfItem);

                if (!res.Result)
                {
                    retVal.ResultObjectCollection = null;
                    retVal.Error = res.Error;
                }
                else
                {
                    retVal.ResultObjectCollection = arrWfItem;
                    retVal.Error = null;
                }
            }
            catch (Exception ex)
            {
                // Like the other actions, only "NOT_AUTHORIZED" gives 401; every other exception
                // gives 500.
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    // The caller's own Authorization header is echoed back as the challenge; the
                    // match is on the exact message text, so any other wording or casing falls
                    // through to 500.
                    return Unauthorized(new AuthenticationHeaderValue[]
                    {
                        Request.Headers.Authorization
                    });
                }

                return InternalServerError(ex);
            }


            return Ok<ObservableResult<WFItem>>(retVal);
        }

        /// <summary>
        /// Hands the destination stack, module and job ids to JobAccess.PickUpJobs and returns its
        /// PickUpJobResult unchanged; retVal.Error is never set here, so failure details can only
        /// travel inside that object.
        /// </summary>
        [HttpPost]
        [Route("pickUpJobs")]
        public IHttpActionResult PickUpJobs(int nMandNr, int nKanzlei, int nFibu,  string sDestStackID, int nModul, string[] sArrJobIds)        
        {
            ObservableResult<PickUpJobResult> retVal = new ObservableResult<PickUpJobResult>(false);

            CBaseSystemContext baseContext = UAWebCommon.Helpers.MachineSettings.GetGlobalSettings().BaseSystemContext;
            
            try
            {
                JobAccess jAcc = new JobAccess(UAWebCommon.Helpers.OAuthSettings.GetSecretIDBase64(), this.User.Identity.Name, baseContext);

                retVal.ResultObject = jAcc.PickUpJobs(nMandNr, nKanzlei, nFibu,  sDestStackID, nModul, sArrJobIds);
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[]
                    {
                        Request.Headers.Authorization
                    });
                }

                return InternalServerError(ex);
            }
            
            return Ok<ObservableResult<PickUpJobResult>>(retVal);
        }

        /// <summary>
        /// The request body is passed straight to JobAccess.SendJob; Error and Result are copied
        /// across without checking either, so a false ResultObject may arrive with a null Error.
        /// </summary>
        [HttpPost]
        [Route("sendjob")]
        public IHttpActionResult SendJob(SendJobRequestInfo jobRequestInfo)
        {
            ObservableResult<bool> retVal = new ObservableResult<bool>(true);

            CBaseSystemContext baseContext = UAWebCommon.Helpers.MachineSettings.GetGlobalSettings().BaseSystemContext;

            try
            {
                JobAccess jAcc = new JobAccess(UAWebCommon.Helpers.OAuthSettings.GetSecretIDBase64(), this.User.Identity.Name, baseContext);

                BoolResult result = jAcc.SendJob(jobRequestInfo);

                retVal.Error = result.Error;
                retVal.ResultObject = result.Result;
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[]
                    {
                        Request.Headers.Authorization
                    });
                }

                return InternalServerError(ex);
            }

            return Ok<ObservableResult<bool>>(retVal);
        }

        /// <summary>
        /// sArrJobIds goes to JobAccess.DeleteJobs unchecked, so how a null or empty array is
        /// treated depends entirely on that call; as with SendJob, Error and Result are copied
        /// independently.
        /// </summary>
        [HttpPost]
        [Route("deleteJobs")]
        public IHttpActionResult DeleteJobs(int nModul, string[] sArrJobIds)
        {
            ObservableResult<bool> retVal = new ObservableResult<bool>(true);

            CBaseSystemContext baseContext = UAWebCommon.Helpers.MachineSettings.GetGlobalSettings().BaseSystemContext;

            try
            {
                JobAccess jAcc = new JobAccess(UAWebCommon.Helpers.OAuthSettings.GetSecretIDBase64(), this.User.Identity.Name, baseContext);

                BoolResult result = jAcc.DeleteJobs(nModul, sArrJobIds);

                retVal.Error = result.Error;
                retVal.ResultObject = result.Result;
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[]
                    {
                        Request.Headers.Authorization
                    });
                }

                return InternalServerError(ex);
            }

            return Ok<ObservableResult<bool>>(retVal);
        }

        /// <summary>
        /// Besides the token's identity name used to build JobAccess, this action also passes the
        /// client-supplied sFullUserName through to ResendJobs.
        /// </summary>
        [HttpPost]
        [Route("resendJobs")]
        public IHttpActionResult ResendJobs(int nModul, string sFullUserName, string[] sArrJobIds)
        {
            ObservableResult<bool> retVal = new ObservableResult<bool>(true);

            CBaseSystemContext baseContext = UAWebCommon.Helpers.MachineSettings.GetGlobalSettings().BaseSystemContext;

            try
            {
                JobAccess jAcc = new JobAccess(UAWebCommon.Helpers.OAuthSettings.GetSecretIDBase64(), this.User.Identity.Name, baseContext);

                BoolResult result = jAcc.ResendJobs(nModul, sFullUserName, sArrJobIds);

                retVal.Error = result.Error;
                retVal.ResultObject = result.Result;
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[]
                    {
                        Request.Headers.Authorization
                    });
                }

                return InternalServerError(ex);
            }

            return Ok<ObservableResult<bool>>(retVal);
        }

        /// <summary>
        /// sArrJobInfos is forwarded as is with the module number; the response mirrors the
        /// BoolResult the same way as the delete and resend actions.
        /// </summary>
        [HttpPost]
        [Route("abortJobs")]
        public IHttpActionResult AbortJobs(int nModul,string[] sArrJobInfos)
        {
            ObservableResult<bool> retVal = new ObservableResult<bool>(true);

            CBaseSystemContext baseContext = UAWebCommon.Helpers.MachineSettings.GetGlobalSettings().BaseSystemContext;

            try
            {
                JobAccess jAcc = new JobAccess(UAWebCommon.Helpers.OAuthSettings.GetSecretIDBase64(), this.User.Identity.Name, baseContext);

                BoolResult result = jAcc.AbortJobs(nModul,sArrJobInfos);

                retVal.Error = result.Error;
                retVal.ResultObject = result.Result;
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[]
                    {
                        Request.Headers.Authorization
                    });
                }

                return InternalServerError(ex);
            }

            return Ok<ObservableResult<bool>>(retVal);
        }

        /// <summary>
        /// A connection problem reported by CheckJobServerConnection arrives as ResultObject false
        /// with its Error, but one that is thrown instead gives a 500 response rather than false.
        /// </summary>
        [HttpGet]
        [Route("testJobServerConnection")]
        public IHttpActionResult testJobServerConnection()
        {
            ObservableResult<bool> retVal = new ObservableResult<bool>(true);

            CBaseSystemContext baseContext = UAWebCommon.Helpers.MachineSettings.GetGlobalSettings().BaseSystemContext;

            try
            {
                JobAccess jAcc = new JobAccess(UAWebCommon.Helpers.OAuthSettings.GetSecretIDBase64(), this.User.Identity.Name, baseContext);

                BoolResult result = jAcc.CheckJobServerConnection();

                retVal.Error = result.Error;
                retVal.ResultObject = result.Result;
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[]
                    {
                        Request.Headers.Authorization
                    });
                }

                return InternalServerError(ex);
            }

            return Ok<ObservableResult<bool>>(retVal);
        }

        


       


        #region AutoJobs

        /// <summary>
        /// Reads working auto-jobs for sStackID straight from the UD database over ODBC via
        /// ConContext.ConnStrUD instead of going through JobAccess; the using block closes the
        /// connection on every path, including exceptions.
        /// </summary>
        [HttpGet]
        [Route("getworkingautojobs")]
        public IHttpActionResult GetWorkingAutoJobs(string sStackID)
        {
            ObservableResult<AutoJobInfo> retVal = new ObservableResult<AutoJobInfo>(false);

            CBaseSystemContext baseContext = UAWebCommon.Helpers.MachineSettings.GetGlobalSettings().BaseSystemContext;

            try
            {
                using(OdbcConnection connUD = new OdbcConnection(baseContext.ConContext.ConnStrUD))
                {
                    connUD.Open();

                    AutoJobInfo[] jobInfos = Dralalio.UACommonUD.CStack.GetWorkingAutoJobsForStack(sStackID, connUD);

                    // Both branches store the array with Error null, so an empty result is an
                    // ordinary 200 with an empty collection; a null array would throw on Length
                    // and end as 500.
                    if (jobInfos.Length > 0)
                    {
                        retVal.ResultObjectCollection = jobInfos;
                        retVal.Error = null;                        
                    }
                    else
                    {
                        retVal.ResultObjectCollection = jobInfos;
                        retVal.Error = null;   
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }

                return InternalServerError(ex);
            }

            return Ok<ObservableResult<AutoJobInfo>>(retVal);            
        }

        /// <summary>
        /// Casting nModul to the module enum keeps out-of-range values as they are, so the number
        /// is not validated here before reaching RefreshWorkingAutoJobs.
        /// </summary>
        [HttpPost][Route("refreshworkingautojobs")]
        public IHttpActionResult RefreshWorkingAutoJobs(string sStackID, int nModul, AutoJobInfo[] autoJobInfos)
        {
            ObservableResult<KeyValuePair<string, string>> retVal = new ObservableResult<KeyValuePair<string, string>>(false);

            CBaseSystemContext baseContext = UAWebCommon.Helpers.MachineSettings.GetGlobalSettings().BaseSystemContext;

            try
            {
                KeyValuePair<string, string>[] kvPairs = Dralalio.UACommonUD.CStack.RefreshWorkingAutoJobs(autoJobInfos, (common_cs.UniarchModul)nModul, baseContext);

                // Outcomes: zero pairs gives error NO_REFRESHED_JOBS; exactly one pair
                // FEHLER/NO_JOB_SERVER_CONNECTION gives that error with the pair still returned;
                // anything else, such as two pairs, gives Error null. Every branch returns inside
                // the try, so nothing follows it.
                if (kvPairs.Length > 0)
                {
                    if (kvPairs.Length == 1)
                    {
                        // Key and value must both match exactly; a single pair keyed FEHLER with
                        // another value takes the success branch with Error null.
                        if (kvPairs[0].Key == "FEHLER" && kvPairs[0].Value == "NO_JOB_SERVER_CONNECTION")
                        {
                            retVal.ResultObjectCollection = kvPairs;
                            retVal.Error = new CManageError("NO_JOB_SERVER_CONNECTION");

                            return Ok<ObservableResult<KeyValuePair<string, string>>>(retVal);
                        }
                        else
                        {
                            retVal.ResultObjectCollection = kvPairs;
                            retVal.Error = null;

                            return Ok<ObservableResult<KeyValuePair<string, string>>>(retVal);
                        }
                    }
                    else
                    {
                        retVal.ResultObjectCollection = kvPairs;
                        retVal.Error = null;

                        return Ok<ObservableResult<KeyValuePair<string, string>>>(retVal);
                    }
                }
                else
                {
                    retVal.ResultObjectCollection = kvPairs;
                    retVal.Error = new CManageError("NO_REFRESHED_JOBS");

                    return Ok<ObservableResult<KeyValuePair<string, string>>>(retVal);
                }
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }

                return InternalServerError(ex);
            }            
        }

        /// <summary>
        /// Starts one ANALYSE auto-job per id, in array order, and returns the results in that same
        /// order. If the call for the third id throws, the first two are already started but the
        /// response is 500 without their results. A null arrIDs throws in foreach and gives 500; an
        /// empty array gives an empty collection with no error.
        /// </summary>
        [HttpPost]
        [Route("startanalysejobs")]
        public IHttpActionResult StartAnalyseJobs(string sStackID, int nMandNr, int nKanzlei, int nModul, int nNodeType, string[] arrIDs)
        {
            ObservableResult<CStartAutoJobResult> retVal = new ObservableResult<CStartAutoJobResult>(false);

            CBaseSystemContext baseContext = UAWebCommon.Helpers.MachineSettings.GetGlobalSettings().BaseSystemContext;

            List<CStartAutoJobResult> autojobs = new List<CStartAutoJobResult>();

            try
            {
                foreach(string id in arrIDs)
                {
                    // Each result is added as returned even if it carries its own Error, while
                    // retVal.Error stays null, so per-id failures must be read from the individual
                    // items.
                    CStartAutoJobResult startJobRes = Dralalio.UACommonUD.CStack.StartAutoJob(sStackID,this.User.Identity.Name,nMandNr,(common_cs.UniarchModul)nModul,id,(NodeType)nNodeType,AutoJobType.ANALYSE,baseContext,null);

                    autojobs.Add(startJobRes);
                }

                retVal.ResultObjectCollection = autojobs.ToArray();
                retVal.Error = null;
            }
            catch (Exception ex)
            {
                
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }

                return InternalServerError(ex);
            }

            return Ok<ObservableResult<CStartAutoJobResult>>(retVal);
        }

        /// <summary>
        /// Same per-id loop and error handling as StartAnalyseJobs, only with AutoJobType.OCR; a
        /// throw part-way leaves earlier jobs started and returns 500.
        /// </summary>
        [HttpPost]
        [Route("startocrjobs")]
        public IHttpActionResult StartOcrJobs(string sStackID, int nMandNr, int nKanzlei, int nModul, int nNodeType, string[] arrIDs)
        {
            ObservableResult<CStartAutoJobResult> retVal = new ObservableResult<CStartAutoJobResult>(false);

            CBaseSystemContext baseContext = UAWebCommon.Helpers.MachineSettings.GetGlobalSettings().BaseSystemContext;

            List<CStartAutoJobResult> autojobs = new List<CStartAutoJobResult>();

            try
            {
                foreach (string id in arrIDs)
                {
                    CStartAutoJobResult startJobRes = Dralalio.UACommonUD.CStack.StartAutoJob(sStackID, this.User.Identity.Name, nMandNr, (common_cs.UniarchModul)nModul, id, (NodeType)nNodeType, AutoJobType.OCR, baseContext, null);

                    autojobs.Add(startJobRes);
                }

                retVal.ResultObjectCollection = autojobs.ToArray();
                retVal.Error = null;
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }

                return InternalServerError(ex);
            }

            return Ok<ObservableResult<CStartAutoJobResult>>(retVal);
        }

        /// <summary>
        /// Same per-id loop as the other start actions, with AutoJobType.ARCHIVE; results keep the
        /// order of arrIDs.
        /// </summary>
        [HttpPost]
        [Route("startarchivejobs")]
        public IHttpActionResult StartArchiveJobs(string sStackID, int nMandNr, int nKanzlei, int nModul, int nNodeType, string[] arrIDs)
        {
            ObservableResult<CStartAutoJobResult> retVal = new ObservableResult<CStartAutoJobResult>(false);

            CBaseSystemContext baseContext = UAWebCommon.Helpers.MachineSettings.GetGlobalSettings().BaseSystemContext;

            List<CStartAutoJobResult> autojobs = new List<CStartAutoJobResult>();

            try
            {
                foreach (string id in arrIDs)
                {
                    CStartAutoJobResult startJobRes = Dralalio.UACommonUD.CStack.StartAutoJob(sStackID, this.User.Identity.Name, nMandNr, (common_cs.UniarchModul)nModul, id, (NodeType)nNodeType, AutoJobType.ARCHIVE, baseContext, null);

                    autojobs.Add(startJobRes);
                }

                retVal.ResultObjectCollection = autojobs.ToArray();
                retVal.Error = null;
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }

                return InternalServerError(ex);
            }

            return Ok<ObservableResult<CStartAutoJobResult>>(retVal);
        }

        /// <summary>
        /// Same per-id loop as the other start actions, with AutoJobType.DAE; nKanzlei is accepted
        /// but this call does not receive it.
        /// </summary>
        [HttpPost]
        [Route("startdataextractionjobs")]
        public IHttpActionResult StartDataExtractionJobs(string sStackID, int nMandNr, int nKanzlei, int nModul, int nNodeType, string[] arrIDs)
        {
            ObservableResult<CStartAutoJobResult> retVal = new ObservableResult<CStartAutoJobResult>(false);

            CBaseSystemContext baseContext = UAWebCommon.Helpers.MachineSettings.GetGlobalSettings().BaseSystemContext;

            List<CStartAutoJobResult> autojobs = new List<CStartAutoJobResult>();

            try
            {
                foreach (string id in arrIDs)
                {
                    CStartAutoJobResult startJobRes = Dralalio.UACommonUD.CStack.StartAutoJob(sStackID, this.User.Identity.Name, nMandNr, (common_cs.UniarchModul)nModul, id, (NodeType)nNodeType, AutoJobType.DAE, baseContext, null);

                    autojobs.Add(startJobRes);
                }

                retVal.ResultObjectCollection = autojobs.ToArray();
                retVal.Error = null;
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }

                return InternalServerError(ex);
            }

            return Ok<ObservableResult<CStartAutoJobResult>>(retVal);
        }

        /// <summary>
        /// Unlike the per-id start actions, this makes one call for all ids together, with
        /// nExportType cast to DownloadableContentType and the per-object results returned through
        /// StartReses.
        /// </summary>
        [HttpPost]
        [Route("startexportjob")]
        public IHttpActionResult StartExportJob(string sStackID, int nMandNr, int nKanzlei, int nModul, int nNodeType, string[] arrIDs, int nExportType)
        {
            ObservableResult<CStartAutoJobResult> retVal = new ObservableResult<CStartAutoJobResult>(false);

            CBaseSystemContext baseContext = UAWebCommon.Helpers.MachineSettings.GetGlobalSettings().BaseSystemContext;

            CStartAutoJobResult[] StartReses = null;

            try
            {
                BoolResult startJobRes = Dralalio.UACommonUD.CStack.StartAutoJobAsDownloadableContentMultipleObjects(sStackID, this.User.Identity.Name, nMandNr, (common_cs.UniarchModul)nModul, arrIDs, (NodeType)nNodeType,(DownloadableContentType)nExportType,baseContext,out StartReses, (object)null);

                // An error is only reported when Result is false and Error is non-null. Example:
                // Result false with Error null takes the else branch and returns StartReses, which
                // may still be null, with no error; Result true with Error set also returns
                // StartReses with Error null.
                if (!startJobRes.Result && startJobRes.Error != null)
                {
                    retVal.Error = startJobRes.Error;
                    retVal.ResultObjectCollection = null;
                }
                else
                {
                    retVal.Error = null;
                    retVal.ResultObjectCollection = StartReses;
                }
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[] { Request.Headers.Authorization });
                }

                return InternalServerError(ex);
            }

            return Ok<ObservableResult<CStartAutoJobResult>>(retVal);
        }
        #endregion

                     

        #region Stack Stuff

        /// <summary>
        /// Saves a multipart upload into a fresh temp folder, then starts an add-file auto-job for
        /// the saved files in the destination stack and container.
        /// </summary>
        [HttpPost]
        [Route("addfilestostack")]
        public async Task<IHttpActionResult> AddFilesToStack(string sDestStackID,int nMandNr,string sDestContainerID,int nDestNodeType)
        {
            ObservableResult<CStartAutoJobResult> obsRes = new ObservableResult<CStartAutoJobResult>(true);

            CBaseSystemContext baseContext = UAWebCommon.Helpers.MachineSettings.GetGlobalSettings().BaseSystemContext;

            try
            {
                // Check if the request contains multipart/form-data.
                if (!Request.Content.IsMimeMultipartContent())
                {
                    // A non-multipart request returns 200 with obsRes untouched, so no Error or
                    // ResultObject is set and the client gets no reason.
                    return Ok<ObservableResult<CStartAutoJobResult>>(obsRes);
                }

                // A new GUID subfolder under FILE_TMP_FOLDER keeps concurrent uploads apart; if
                // the setting were null, Path.Combine would throw and the outer catch would return
                // 500.
                var uploadFolder = Path.Combine(UAWebCommon.Helpers.MachineSettings.GetValue<string>("FILE_TMP_FOLDER"), Guid.NewGuid().ToString());

                if (!Directory.Exists(uploadFolder))
                {
                    try
                    {
                        Directory.CreateDirectory(uploadFolder);

                        // The folder is checked again after CreateDirectory, and a missing folder
                        // is reported as 500 with a fixed message before any file is read.
                        if (!Directory.Exists(uploadFolder))
                        {
                            return InternalServerError(new Exception("Der Temp-Pfad konnte nicht erzeugt werden!"));
                        }
                    }
                    catch (Exception ex)
                    {
                        return InternalServerError(ex);
                    }
                }

                var provider = new UAWebCommon.Helpers.CustomMultipartFormDataStreamProvider(uploadFolder);

                // The provider writes every file part to disk inside uploadFolder before the job
                // is started; LocalFileName below is the path it chose on disk.
                await Request.Content.ReadAsMultipartAsync(provider);

                List<string> paths = new List<string>();

                foreach (MultipartFileData filedata in provider.FileData)
                {
                    paths.Add(filedata.LocalFileName);
                }

                // The job receives the on-disk paths in FileData order and the token's identity
                // name; with no file parts it is still called, with an empty path array.
                CStartAutoJobResult StartRes = Dralalio.UACommonUD.CStack.StartAddFileAutoJob(sDestStackID, this.User.Identity.Name, nMandNr, 0, sDestContainerID, paths.ToArray(), (UAManagement.Capture.NodeType)nDestNodeType, null, baseContext);

                if (StartRes.Error != null)
                {
                    obsRes.Error = StartRes.Error;
                    obsRes.ResultObject = null;                    
                }
                else
                {
                    obsRes.Error = null;
                    obsRes.ResultObject = StartRes;
                }
            }
            catch (Exception ex)
            {
                // This catch has no NOT_AUTHORIZED branch, so every exception in this action,
                // including a failed upload read, becomes 500.
                return InternalServerError(ex);
            }

            return Ok<ObservableResult<CStartAutoJobResult>>(obsRes);            
        }

        #endregion

        /// <summary>
        /// Lists the jobs JobAccess.GetJobsForUser returns for module nUniarchModul.
        /// </summary>
        [HttpGet]
        [Route("getcompletedjobsbyuser")]
        public IHttpActionResult GetCompletedJobsByUser(int nUniarchModul)
        {
            ObservableResult<JSJobInfo> retVal = new ObservableResult<JSJobInfo>(false);

            CBaseSystemContext baseContext = UAWebCommon.Helpers.MachineSettings.GetGlobalSettings().BaseSystemContext;

            try
            {
                JobAccess jAcc = new JobAccess(UAWebCommon.Helpers.OAuthSettings.GetSecretIDBase64(), this.User.Identity.Name, baseContext);

                JSJobInfo[] infos;

                BoolResult jAccRes = jAcc.GetJobsForUser(nUniarchModul,out infos);

                retVal.Error = jAccRes.Error;
                // jAccRes.Result is never examined; Error and infos are copied as they come, so
                // whatever infos holds is returned even when the call reports failure.
                retVal.ResultObjectCollection = infos;
            }
            catch (Exception ex)
            {
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    return Unauthorized(new AuthenticationHeaderValue[]
                    {
                        Request.Headers.Authorization
                    });
                }

                return InternalServerError(ex);
            }

            return Ok<ObservableResult<JSJobInfo>>(retVal);
        }
    }
}
