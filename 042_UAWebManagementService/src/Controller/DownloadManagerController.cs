/*
 * Exposes Web API endpoints through which a signed-in member manages server-side downloadable
 * content: listing and counting entries, streaming a content file, deleting entries, and reading
 * or writing a per-user auto-download preference. Most actions build a JobAccess from the OAuth
 * secret, the caller's user name and the global system context. They call one JobAccess method and
 * copy its Result and Error into an ObservableResult, which is returned with 200 OK. The two
 * preference actions instead open their own ODBC connection and go through CHelpFunctions with the
 * shared key AUTO_DOWNLOAD_ENABLED. Business failures come back as 200 with a filled Error, while
 * exceptions caught in the actions become error status codes.
 */
using System;
using System.Data.Odbc;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using UAManagement;
using UAManagement.Context;
using UAManagement.DownloadableContent;
using UAManagement.Helpers;
using UAWebCommon;
using UAWebCommon.DocAccess;
using UAWebCommon.Helpers;
using UAWebCommon.JobAccess;
using UAWebCommon.Models;

namespace UAWebManagementService.Controller
{
    /// <summary>
    /// All routes sit under api/man/DownloadManager and need the members role; User.Identity.Name
    /// is what ties each JobAccess call and each preference read or write to the caller.
    /// </summary>
    [RoutePrefix("api/man/DownloadManager")]
    [Authorize(Roles = "members")]
    public class DownloadManagerController : ApiController
    {
        /// <summary>
        /// Deletes the given entries one at a time and stops at the first one JobAccess reports as
        /// failed, returning 200 with that failure's Error and false; entries already deleted
        /// before it are not restored here. An empty array deletes nothing and returns true, while
        /// a null array throws in the foreach and becomes a 500 response.
        /// </summary>
        [HttpPost, Route("DeleteContentEntries")]
        public IHttpActionResult DeleteContentEntries(UAManagement.DownloadableContent.DownloadableContentInfo[] downloadableContentInfos)
        {
            var result = new ObservableResult<bool>(true);
            CBaseSystemContext mgmtSysContext = MachineSettings.GetGlobalSettings().BaseSystemContext;
            var jobAccess = new JobAccess(OAuthSettings.GetSecretIDBase64(), User.Identity.Name, mgmtSysContext);
            try
            {
                foreach (UAManagement.DownloadableContent.DownloadableContentInfo entry in downloadableContentInfos)
                {
                    var res = jobAccess.DeleteDownloadableContentEntryFromServer(entry);
                    if (!res.Result)
                    {
                        result.Error = res.Error;
                        result.ResultObject = res.Result;
                        return Ok(result);
                    }

                }
                result.Error = null;
                result.ResultObject = true;
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            return Ok(result);
        }
        /// <summary>
        /// Clears the caller's unseen flags through JobAccess; the boolean it returns becomes
        /// ResultObject, so a false reaches the client as a 200 response with no Error.
        /// </summary>
        [HttpPut, Route("ResetUnseenFlagsForUser")]
        public IHttpActionResult ResetUnseenFlagsForUser()
        {
            var result = new ObservableResult<bool>(true);
            CBaseSystemContext mgmtSysContext = MachineSettings.GetGlobalSettings().BaseSystemContext;
            var jobAccess = new JobAccess(OAuthSettings.GetSecretIDBase64(), User.Identity.Name, mgmtSysContext);
            try
            {
                bool success = jobAccess.ResetUnseenFlagsForUser();
                result.Error = null;
                result.ResultObject = success;
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            return Ok(result);
        }
        /// <summary>
        /// Web API binds a simple bool parameter such as bNewValue from the query string, not the
        /// body. The value is stored in its ToString form, "True" or "False", under the same key
        /// that GetAutoDownloadEnabledForUser parses.
        /// </summary>
        [HttpPost, Route("SetAutoDownloadEnabledForUser")]
        public IHttpActionResult SetAutoDownloadEnabledForUser(bool bNewValue)
        {
            var result = new ObservableResult<bool>(true);
            CBaseSystemContext mgmtSysContext = MachineSettings.GetGlobalSettings().BaseSystemContext;
            try
            {
                using (OdbcConnection conUD = new OdbcConnection(mgmtSysContext.ConContext.ConnStrUD))
                {
                    conUD.Open();
                    // The helper's Result and Error are passed on unchanged, so a failed write
                    // reaches the client as a 200 with an Error.
                    var success = CHelpFunctions.WriteValueToSysUserPref(User.Identity.Name, "AUTO_DOWNLOAD_ENABLED", bNewValue.ToString(), conUD);
                    result.ResultObject = success.Result;
                    result.Error = success.Error;
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            return Ok(result);
        }
        /// <summary>
        /// Maps the stored preference to a bool in one of three ways. A helper error gives false
        /// along with that error. A blank or missing value gives false with no error. Any other
        /// text is parsed.
        /// </summary>
        [HttpGet, Route("GetAutoDownloadEnabledForUser")]
        public IHttpActionResult GetAutoDownloadEnabledForUser()
        {
            var result = new ObservableResult<bool>(true);
            var mgmtSysContext = MachineSettings.GetGlobalSettings().BaseSystemContext;
            try
            {
                using (var conUD = new OdbcConnection(mgmtSysContext.ConContext.ConnStrUD))
                {
                    conUD.Open();
                    var success = CHelpFunctions.GetValueFromSysUserPref(User.Identity.Name, "AUTO_DOWNLOAD_ENABLED", conUD);
                    if (success.Error != null)
                    {
                        result.ResultObject = false;
                        result.Error = success.Error;
                    }
                    else if(!string.IsNullOrWhiteSpace(success.Result))
                    {
                        var bEnabled = false;
                        // bool.TryParse ignores case, so a stored "True" yields true; text it
                        // cannot parse, such as "yes", leaves bEnabled false and raises no error.
                        bool.TryParse(success.Result, out bEnabled);
                        result.Error = null;
                        result.ResultObject = bEnabled;
                    }
                    else
                    {
                        result.ResultObject = false;
                        result.Error = null;
                    }
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            return Ok(result);
        }
        /// <summary>
        /// ResultObject carries the int count that JobAccess reports for the caller, not a yes/no
        /// flag.
        /// </summary>
        [HttpGet, Route("CheckIfDownloadableContentsExists")]
        public IHttpActionResult CheckIfDownloadableContentsExists()
        {
            var result = new ObservableResult<int>(false);
            CBaseSystemContext mgmtSysContext = MachineSettings.GetGlobalSettings().BaseSystemContext;
            var jobAccess = new JobAccess(OAuthSettings.GetSecretIDBase64(), User.Identity.Name, mgmtSysContext);
            try
            {
                var iCount = jobAccess.CheckIfDownloadableContentsExists(mgmtSysContext);
                result.Error = null;
                result.ResultObject = iCount;
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            return Ok(result);
        }
        /// <summary>
        /// Same shape as CheckIfDownloadableContentsExists, but returns the unseen-downloads count
        /// from JobAccess.
        /// </summary>
        [HttpGet, Route("CheckIfUnseenDownloadsExists")]
        public IHttpActionResult CheckIfUnseenDownloadsExists()
        {
            var result = new ObservableResult<int>(false);
            CBaseSystemContext mgmtSysContext = MachineSettings.GetGlobalSettings().BaseSystemContext;
            var jobAccess = new JobAccess(OAuthSettings.GetSecretIDBase64(), User.Identity.Name, mgmtSysContext);
            try
            {
                var iCount = jobAccess.CheckIfUnseenDownloadsExists(mgmtSysContext);
                result.Error = null;
                result.ResultObject = iCount;
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            return Ok(result);
        }
        /// <summary>
        /// sAutoDownloadPipe is handed to JobAccess untouched. On success the entries it fills in
        /// go into ResultObjectCollection. On failure the collection is set to null and the Error
        /// is passed on with a 200 status.
        /// </summary>
        [HttpPost, Route("GetAutoDownloadReadyContentEntries")]
        public IHttpActionResult GetAutoDownloadReadyContentEntries(string[] sAutoDownloadPipe)
        {
            var result = new ObservableResult<DownloadableContentInfo>(false);
            var mgmtSysContext = MachineSettings.GetGlobalSettings().BaseSystemContext;
            var jobAccess = new JobAccess(OAuthSettings.GetSecretIDBase64(), User.Identity.Name, mgmtSysContext);
            try
            {
                DownloadableContentInfo[] downloadableContentInfos = null;
                var succes = jobAccess.GetAutoDownloadReadyContentEntries(out downloadableContentInfos, sAutoDownloadPipe);
                if (succes.Result)
                {
                    result.ResultObjectCollection = downloadableContentInfos;
                    result.Error = null;
                }
                else
                {
                    result.Error = succes.Error;
                    result.ResultObjectCollection = null;
                }
            }
            catch(Exception ex)
            {
                return InternalServerError(ex);
            }
            return Ok(result);
        }
        /// <summary>
        /// Uses the same success and failure mapping as GetAutoDownloadReadyContentEntries, but the
        /// list holds the caller's entries and is looked up with the system context.
        /// </summary>
        [HttpGet, Route("GetDownloadableContentEntriesforUser")]
        public IHttpActionResult GetDownloadableContentEntriesforUser()
        {
            var result = new ObservableResult<DownloadableContentInfo>(false);
            var mgmtSysContext = MachineSettings.GetGlobalSettings().BaseSystemContext;
            var jobAccess = new JobAccess(OAuthSettings.GetSecretIDBase64(), User.Identity.Name, mgmtSysContext);
            try
            {
                DownloadableContentInfo[] downloadableContentInfos = null;
                var succes = jobAccess.GetDownloadableContentEntriesForUser(out downloadableContentInfos, mgmtSysContext);
                if (succes.Result)
                {
                    result.ResultObjectCollection = downloadableContentInfos;
                    result.Error = null;
                }
                else
                {
                    result.Error = succes.Error;
                    result.ResultObjectCollection = null;
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            return Ok(result);
        }
        /// <summary>
        /// Fetches the file for the given entries synchronously, then returns a response whose body
        /// PushStreamContent writes later, after this method has returned. Because of that split,
        /// only failures from GetDownloadableContentFilesFromServer or from the header setup reach
        /// the catch below. Anything thrown inside the lambda happens while the response is already
        /// being sent.
        /// </summary>
        [HttpPost, Route("StartContentDownload")]
        [ZipFileName]
        public HttpResponseMessage StartContentDownload(DownloadableContentInfo[] downloadableContentInfos)
        {
            Stream fileStream = null;
            CBaseSystemContext mgmtSysContext = MachineSettings.GetGlobalSettings().BaseSystemContext;
            var jobAccess = new JobAccess(OAuthSettings.GetSecretIDBase64(), User.Identity.Name, mgmtSysContext);
            var result = new HttpResponseMessage();
            try
            {
                var dfiResult = jobAccess.GetDownloadableContentFilesFromServer(downloadableContentInfos);

                result.Content = new PushStreamContent(async (outputStream, content, context) =>
                {
                    try
                    {
                        var buffer = new byte[65536];
                        using (fileStream = dfiResult.FileByteStream)
                        {
                            // Rewinds the stream so the copy starts at byte 0 wherever its
                            // position was left.
                            fileStream.Seek(0, SeekOrigin.Begin);
                            // Each pass sends at most 64 KiB, and the loop ends when the declared
                            // length is used up or Read returns 0. For a 150,000-byte file it
                            // reads 65,536, then 65,536, then 18,928 bytes.
                            var length = (int)fileStream.Length;
                            // Starts at 1 only so the while condition holds on the first pass.
                            var bytesRead = 1;
                            while (length > 0 && bytesRead > 0)
                            {
                                bytesRead = fileStream.Read(buffer, 0, Math.Min(length, buffer.Length));
                                await outputStream.WriteAsync(buffer, 0, bytesRead);
                                length -= bytesRead;
                            }
                        }
                        // The server entries are deleted only after the file has been copied to the
                        // response, so a failed download can be retried with the same entries.
                        foreach (var item in downloadableContentInfos)
                        {
                            var res = jobAccess.DeleteDownloadableContentEntryFromServer(item);
                        }
                    }
                    finally
                    {
                        // Closing the output stream is what tells PushStreamContent the body is
                        // complete. It sits in finally so the response also ends if the copy or
                        // the deletions throw.
                        outputStream.Close();
                        outputStream.Dispose();
                    }
                });
                // The file name goes into the custom ZipFileName header and into an attachment
                // Content-Disposition, with a generic binary content type.
                result.Content.Headers.Add("ZipFileName", dfiResult.FileName);
                result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
                {
                    FileName = dfiResult.FileName
                };
                return result;
            }
            catch (Exception ex)
            {
                // An exception whose message is exactly NOT_AUTHORIZED becomes a 401, and any
                // other becomes a 500; in both cases the message text is the plain-text body.
                if (ex.Message == "NOT_AUTHORIZED")
                {
                    result = new HttpResponseMessage(HttpStatusCode.Unauthorized);
                    result.Content = new StringContent(ex.Message.ToString());
                }
                else
                {
                    result = new HttpResponseMessage(HttpStatusCode.InternalServerError);
                    result.Content = new StringContent(ex.Message.ToString());
                }
                return result;
            }
        }
    }
}
