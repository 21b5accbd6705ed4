/*
 * Two endpoints read and replace the resubmission entries (Wiedervorlagen) stored in a document's
 * extended index. Both load the index by document ID through the IExtendedDocIndex interface.
 * Reading returns the entries with fresh UIDs, or an error when the index cannot be loaded. Saving
 * converts the posted dates to local time, hands the posted array over as the complete set and
 * saves the index.
 */
using System;
using System.Net.Http;
using System.Web.Http;

using UAWebCommon.Helpers;
using UAWebCommon.Models;

using UAManagement.Context;
using UAManagement.Wiedervorlage;
using Dralalio.UACommon;

namespace UAWebManagementService.Controller
{
    [RoutePrefix("api/man/wiedervorlagen")]
    [AuthorizeAttribute(Roles = "members")]
    public class WiedervorlagenController : ApiController
    {
        #region liefert Wiedervorlagen by DocID
        /// <summary>
        /// The route name says "bydoc": the entries are looked up by document ID, not by user.
        /// </summary>
        [HttpGet]
        [Route("getwiedervorlagenbydoc")]
        public IHttpActionResult GetWiedervorlagenByUser(string sDocID)
        {
            CBaseSystemContext client = MachineSettings.GetGlobalSettings().BaseSystemContext;
            ObservableResult<SysWiedervorlageInfo> observableResult = new ObservableResult<SysWiedervorlageInfo>(false);

            try
            {

                SysDocIndex docIndex = new SysDocIndex(client, sDocID);

                ((Dralalio.UACommon.ExtendedDocIndex.IExtendedDocIndex)docIndex).Load();

                // If the index did not load, the response is still HTTP 200, but with a null
                // collection and a German error message.
                if (((Dralalio.UACommon.ExtendedDocIndex.IExtendedDocIndex)docIndex).IsLoaded)
                {

                    SysWiedervorlageInfos wvInfos = docIndex.GetWiedervorlageInfos();
                    // A missing list is treated as success with a null collection and no error.
                    if (wvInfos != null && wvInfos.Result != null)
                    {
                        foreach (SysWiedervorlageInfo wvInfo in wvInfos.Result)
                        {
                            // Every read assigns new UIDs, so the same entry gets a different UID
                            // on each call, and UIDs cannot be used to match entries between
                            // reads.
                            wvInfo.UID = Guid.NewGuid().ToString("N");
                        }

                        observableResult.ResultObjectCollection = wvInfos.Result;
                        observableResult.Error = wvInfos.Error;
                    }
                    else
                    {
                        observableResult.ResultObjectCollection = null;
                        observableResult.Error = null;
                    }
                }
                else
                {
                    observableResult.ResultObjectCollection = null;
                    observableResult.Error = new UAManagement.CManageError("Der Index des Dokuments konnte nicht geladen werden!");
                }
            }
            catch (Exception e)
            {
                return InternalServerError(e);
            }
            return Ok(observableResult);
        }
        #endregion

        #region WiedervorlagenByDoc speichern
        [HttpPost]
        [Route("savewiedervorlagenbydoc")]
        public IHttpActionResult SaveWiederVorlagenByDoc(string sDocID, SysWiedervorlageInfo[] arrWiedervorlagen)
        {
            ObservableResult<bool> observableResult = new ObservableResult<bool>(true);
            CBaseSystemContext client = MachineSettings.GetGlobalSettings().BaseSystemContext;

            try
            {
                // A null array throws here, and the catch below turns that into HTTP 500.
                foreach (SysWiedervorlageInfo info in arrWiedervorlagen)
                {
                    // ToLocalTime converts UTC and Unspecified values and leaves Local ones
                    // unchanged; for example, 10:00 UTC on a server at UTC+1 becomes 11:00.
                    info.WV_DATUM = info.WV_DATUM.ToLocalTime();
                }

                SysDocIndex docIndex = new SysDocIndex(client, sDocID);

                ((Dralalio.UACommon.ExtendedDocIndex.IExtendedDocIndex)docIndex).Load();

                // The posted array is handed over as the whole result set with no error, and Save
                // writes it back through the same index interface.
                SysWiedervorlageInfos infos = new SysWiedervorlageInfos();
                infos.Error = null;
                infos.Result = arrWiedervorlagen;

                docIndex.SetWiedervorlageInfos(infos);

                ((Dralalio.UACommon.ExtendedDocIndex.IExtendedDocIndex)docIndex).Save();

            }
            catch (Exception e)
            {
                return InternalServerError(e);
            }
            return Ok(observableResult);
        }
        #endregion

    }
}
