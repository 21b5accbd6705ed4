/*
 * Web API actions under api/man/SV, open only to the members role, add, edit, delete and list
 * Stellvertreter entries in the database reached through the global ConnStrUD connection string.
 * Add and edit follow one path: copy the request into a CStellvertreterInfo, parse and range-check
 * both dates, open a connection, refuse entries owned by another user through IsForeignEntry, then
 * pass the record to CStellvertreter.CreateOrUpdateStellvertreterEntry. Validation and storage
 * failures come back as HTTP 200 with the error inside the ObservableResult, while exceptions
 * become HTTP 500. Each action opens its own connection and hands it to every helper it calls, so
 * IsForeignEntry expects a connection that is already open.
 */
using System;
using System.Data.Odbc;
using System.Net.Http;
using System.Web.Http;
using UAManagement;
using UAManagement.FENSAREX;
using UAManagement.Context;
using UAManagement.DB;
using UAManagement.Helpers;
using UAManagement.Logging;
using UAWebCommon.Helpers;
using UAWebCommon.Models;
using UAWebCommon.Models.RequestInfos;
using UAWebManagementService;

namespace UAWebManagementService.Controller
{
    [RoutePrefix("api/man/SV")]
    [Authorize(Roles = "members")]
    public class StellvertreterController : ApiController
    {
        // POST: api/man/SV/addstellvertreter
        [HttpPost]
        [Route("addstellvertreter")]
        public IHttpActionResult AddStellvertreter(StellvertreterRequestInfo newStellvertreterInfo)
        {
            // The result starts empty, and every early return below sets Error and clears
            // ResultObject, so clients must check Error rather than rely on the HTTP status.
            ObservableResult<CStellvertreterInfo> obsResult = new ObservableResult<CStellvertreterInfo>(true);
            CBaseSystemContext bsContext = MachineSettings.GetGlobalSettings().BaseSystemContext;

            try
            {
                CStellvertreterInfo newSVInfo = new CStellvertreterInfo();

                // The "N" format gives 32 hex digits with no hyphens, upper-cased here; a freshly
                // made ID is not expected to match a stored row, so ownership for a new entry
                // rests on the KUERZEL check in IsForeignEntry.
                newSVInfo.ID                            = Guid.NewGuid().ToString("N").ToUpper();
                newSVInfo.Description                   = newStellvertreterInfo.Description;
                newSVInfo.KUERZEL                       = newStellvertreterInfo.KUERZEL;
                newSVInfo.KuerzelFullname               = newStellvertreterInfo.KuerzelFullname;
                newSVInfo.StellvertreterFullname        = newStellvertreterInfo.StellvertreterFullname;
                newSVInfo.StellvertreterIdentifier      = newStellvertreterInfo.StellvertreterIdentifier;
                newSVInfo.StellvertreterTyp             = newStellvertreterInfo.StellvertreterTyp;

                // 1900-01-01 serves as a sentinel: text that fails to parse and text that parses
                // to exactly that date are both rejected. TryParse follows the server culture, so
                // the accepted day and month order depends on the host settings.
                DateTime beginDateTime = new DateTime(1900, 1, 1);

                if (!DateTime.TryParse(newStellvertreterInfo.BeginDateTime, out beginDateTime) || beginDateTime == new DateTime(1900, 1, 1))
                {
                    obsResult.ResultObject = null;
                    obsResult.Error = new CManageError("Fehler beim Konvertieren des Startdatums!");
                    return Ok(obsResult);
                }

                DateTime endDateTime = new DateTime(1900, 1, 1);
                if(!DateTime.TryParse(newStellvertreterInfo.EndDateTime, out endDateTime) || endDateTime == new DateTime(1900, 1, 1))
                {
                    obsResult.ResultObject = null;
                    obsResult.Error = new CManageError("Fehler beim Konvertieren des Enddatums!");
                    return Ok(obsResult);
                }

                // The begin date may lie up to 24 hours in the past, but the end must be strictly
                // later than now: at 10:00 a begin of 11:00 yesterday passes, 09:00 yesterday
                // fails, and an end equal to the current moment fails.
                if (beginDateTime < DateTime.Now.AddDays(-1) || endDateTime <= DateTime.Now)
                {
                    obsResult.ResultObject = null;
                    obsResult.Error = new CManageError("Weder Start- noch Enddatum dürfen in der Vergangenheit liegen!");
                    return Ok(obsResult);
                }

                newSVInfo.BeginDateTime = beginDateTime;
                newSVInfo.EndDateTime = endDateTime;

                // The connection is opened only after all input checks have passed, so rejected
                // requests never touch the database.
                using (OdbcConnection con = new OdbcConnection(bsContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    // The ownership check runs before the write, on the same connection, so an
                    // entry owned by someone else is never passed to the create-or-update call.
                    if (IsForeignEntry(newSVInfo.KUERZEL, newSVInfo.ID, con))
                    {
                        obsResult.ResultObject = null;
                        obsResult.Error = new CManageError("Der Eintrag gehört einem anderen Benutzer!");
                        return Ok(obsResult);
                    }
                    // The helper returns the record that replaces newSVInfo, and a storage failure
                    // arrives in its Error field rather than as an exception.
                    newSVInfo = CStellvertreter.CreateOrUpdateStellvertreterEntry(newSVInfo, con);
                    if (newSVInfo.Error != null)
                    {
                        obsResult.Error = newSVInfo.Error;
                        obsResult.ResultObject = null;
                        return Ok(obsResult);
                    }

                    obsResult.Error = null;
                    obsResult.ResultObject = newSVInfo;
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }

            return Ok(obsResult);
        }

        // POST: api/man/SV/editstellvertreter
        [HttpPost]
        [Route("editstellvertreter")]
        public IHttpActionResult EditStellvertreter(StellvertreterRequestInfo stellvertreterInfo)
        {
            // Unlike AddStellvertreter, the ID comes from the client, so IsForeignEntry can find a
            // stored row and refuses the edit when that row's KUERZEL belongs to someone else,
            // even if the request names the caller as KUERZEL.
            ObservableResult<CStellvertreterInfo> obsResult = new ObservableResult<CStellvertreterInfo>(true);
            CBaseSystemContext bsContext = MachineSettings.GetGlobalSettings().BaseSystemContext;

            try
            {
                CStellvertreterInfo editSVInfo = new CStellvertreterInfo()
                {
                    ID                          = stellvertreterInfo.ID,
                    Description                 = stellvertreterInfo.Description,
                    KUERZEL                     = stellvertreterInfo.KUERZEL,
                    KuerzelFullname             = stellvertreterInfo.KuerzelFullname,
                    StellvertreterFullname      = stellvertreterInfo.StellvertreterFullname,
                    StellvertreterIdentifier    = stellvertreterInfo.StellvertreterIdentifier,
                    StellvertreterTyp           = stellvertreterInfo.StellvertreterTyp
                };

                DateTime beginDateTime = new DateTime(1900, 1, 1);
                if (!DateTime.TryParse(stellvertreterInfo.BeginDateTime, out beginDateTime) || beginDateTime == new DateTime(1900, 1, 1))
                {
                    obsResult.ResultObject = null;
                    obsResult.Error = new CManageError("Fehler beim Konvertieren des Startdatums!");
                    return Ok(obsResult);
                }

                DateTime endDateTime = new DateTime(1900, 1, 1);
                if (!DateTime.TryParse(stellvertreterInfo.EndDateTime, out endDateTime) || endDateTime == new DateTime(1900, 1, 1))
                {
                    obsResult.ResultObject = null;
                    obsResult.Error = new CManageError("Fehler beim Konvertieren des Enddatums!");
                    return Ok(obsResult);
                }

                // Same date window as in AddStellvertreter, so an entry whose end already lies in
                // the past cannot be saved through this action either.
                if (beginDateTime < DateTime.Now.AddDays(-1) || endDateTime <= DateTime.Now)
                {
                    obsResult.ResultObject = null;
                    obsResult.Error = new CManageError("Weder Start- noch Enddatum dürfen in der Vergangenheit liegen!");
                    return Ok(obsResult);
                }

                editSVInfo.BeginDateTime    = beginDateTime;
                editSVInfo.EndDateTime      = endDateTime;

                using (OdbcConnection con = new OdbcConnection(bsContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    if (IsForeignEntry(editSVInfo.KUERZEL, editSVInfo.ID, con))
                    {
                        obsResult.ResultObject = null;
                        obsResult.Error = new CManageError("Der Eintrag gehört einem anderen Benutzer!");
                        return Ok(obsResult);
                    }

                    // Same call as in AddStellvertreter with the client-supplied ID; the returned
                    // record replaces editSVInfo and its Error decides the outcome.
                    editSVInfo = CStellvertreter.CreateOrUpdateStellvertreterEntry(editSVInfo, con);
                    if (editSVInfo.Error != null)
                    {
                        obsResult.Error = editSVInfo.Error;
                        obsResult.ResultObject = null;
                        return Ok(obsResult);
                    }

                    obsResult.Error = null;
                    obsResult.ResultObject = editSVInfo;
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }

            return Ok(obsResult);
        }

        // POST: api/man/SV/deletestellvertreter
        [HttpPost]
        [Route("deletestellvertreter")]
        public IHttpActionResult DeleteStellvertreter(String[] sArrID)
        {
            ObservableResult<bool> obsResult = new ObservableResult<bool>(true);
            CBaseSystemContext bsContext = MachineSettings.GetGlobalSettings().BaseSystemContext;

            try
            {
                // This action answers with a bare true or false through Ok, not with the
                // ObservableResult used by the other actions.
                using (OdbcConnection con = new OdbcConnection(bsContext.ConContext.ConnStrUD))
                {
                    con.Open();

                    CManageError eManageError = new CManageError();

                    // IDs are handled in order on one connection; the loop stops with false at the
                    // first ID whose stored entry belongs to another user, and IDs before that
                    // point have already been passed to Delete.
                    foreach (String sID in sArrID)
                    {
                        // Passing the caller's own name as the Kürzel makes the first test in
                        // IsForeignEntry false, so only the stored row's owner decides; an ID with
                        // no stored row counts as not foreign.
                        if (IsForeignEntry(User.Identity.Name, sID, con))
                        {
                            return Ok(false);
                        }
                        // A failed delete does not stop the loop; only the last non-empty error is
                        // kept, and any such error turns the whole answer into false.
                        CManageError eDeleteError = CStellvertreter.Delete(sID, con);
                        if (!string.IsNullOrWhiteSpace(eDeleteError.ErrorMsg))
                        {
                            eManageError = eDeleteError;
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(eManageError.ErrorMsg))
                    {
                        return Ok(false);
                    }

                    return Ok(true);                    
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }
        // GET: api/man/SV/getallstellvertreter
        [HttpGet]
        [Route("getallstellvertreter")]
        public IHttpActionResult GetAllStellvertreter()
        {
            // Built with false and filled through ResultObjectCollection, as for list results;
            // only the caller's entries are read, because the upper-cased login name is passed as
            // the Kürzel.
            ObservableResult<CStellvertreterInfo> obsResult = new ObservableResult<CStellvertreterInfo>(false);
            CBaseSystemContext bsContext = MachineSettings.GetGlobalSettings().BaseSystemContext;

            try
            {
                using (OdbcConnection con = new OdbcConnection(bsContext.ConContext.ConnStrUD))
                {
                    con.Open();

                    CStellvertreterInfo[] SVArr = { };

                    BoolResult getSV = CStellvertreter.GetStellvertreterForUser(User.Identity.Name.ToUpper(), out SVArr, con);

                    // Both branches return whatever SVArr holds, so on an error the client
                    // receives the array alongside Error.
                    if (getSV.Error != null)
                    {
                        obsResult.Error = getSV.Error;
                        obsResult.ResultObjectCollection = SVArr;
                    } else
                    {
                        obsResult.ResultObjectCollection = SVArr;
                        obsResult.Error = null;
                    }
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }

            return Ok(obsResult);
        }

        // Die Einträge gehören dem angemeldeten Benutzer, wie getallstellvertreter sie liest: der
        // Kürzel muss seiner sein, und ein gespeicherter Eintrag mit der ID ebenso.
        private bool IsForeignEntry(string sKuerzel, string sID, OdbcConnection con)
        {
            // Example: caller "ab" sends Kürzel "AB" and no row has the ID, so the result is
            // false; if a stored row with that ID has KUERZEL "CD", the result is true.
            // Comparisons ignore case ordinally.
            CStellvertreterInfo stored = CStellvertreter.GetStellvertreterByID(sID, con);
            return !string.Equals(sKuerzel, User.Identity.Name, StringComparison.OrdinalIgnoreCase)
                || (stored != null && !string.Equals(stored.KUERZEL, User.Identity.Name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
