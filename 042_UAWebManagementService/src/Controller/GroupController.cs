/*
 * Answers group questions for a signed-in member. It reports whether the caller belongs to the
 * administrator group, lists all active groups, and returns a basic group list that flags can
 * narrow. Each action reads through Gruppe on a connection built from the global UD connection
 * string and wraps the groups in an ObservableResult.
 */
using System;
using System.Linq;
using System.Web.Http;
using UAManagement.FENSAREX;
using UAWebCommon;
using UAWebCommon.Helpers;
using UAWebCommon.Models;

namespace UAWebManagementService.Controller
{
    [RoutePrefix("api/man/Group")]
    [Authorize(Roles = "members")]
    public class GroupController : ApiController
    {
        /// <summary>
        /// The caller counts as admin when any of their groups is named ADMINISTRATOREN after
        /// upper-casing, so "Administratoren" also matches. A null result from Gruppe.GetByUser is
        /// replaced by an empty array, which yields false rather than an exception.
        /// </summary>
        [HttpGet, Route("isAdmin")]
        public IHttpActionResult IsAdmin()
        {
            PrintFunctionInfo.PrintInfo();
            var settings = MachineSettings.GetGlobalSettings();
            var isAdminResult = new ObservableResult<bool>(false);
            using (var conUD = new System.Data.Odbc.OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
            {
                conUD.Open();

                var groupsOfUser = Gruppe.GetByUser(User.Identity.Name, false, conUD).Result ?? new GruppenInfo[0];

                var adminGroup = groupsOfUser.Where(c => c.NAME.ToUpper() == "ADMINISTRATOREN").FirstOrDefault();
                if(adminGroup != null)
                {
                    isAdminResult.ResultObject = true;
                }
                else
                {
                    isAdminResult.ResultObject = false;
                }
            }
            return Ok(isAdminResult);
        }
        [HttpGet, Route("getallfull")]
        public IHttpActionResult GetUserGrps()
        {
            var result = new ObservableResult<GruppenInfo>(false);

            using (var conUD = new System.Data.Odbc.OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                var groupsResult = Gruppe.GetAll(conUD);
                if (groupsResult.Error != null)
                {
                    result.Error = groupsResult.Error;
                }
                else
                {
                    // Keeps only groups whose INAKTIV is 0; a Gruppe error is returned in Error
                    // with no collection.
                    var filteredGroups = groupsResult.Result.Where(c => c.INAKTIV == 0).ToArray();
                    result.ResultObjectCollection = filteredGroups;
                }
            }
            return Ok(result);
        }
        /// <summary>
        /// A parameter set to -1 turns its filter off; any other value keeps only groups whose
        /// field equals it, and each active filter also drops Customer groups. The filters combine:
        /// inactiv=0 with the other two at -1 returns non-Customer groups with INAKTIV 0, while all
        /// three at -1 returns every group, Customer groups included.
        /// </summary>
        [HttpGet, Route("getallbasic")]
        public IHttpActionResult GetBasicUserGrps(int inactiv, int canReceiveRedirect, int canWorkAsDeputy)
        {
            PrintFunctionInfo.PrintInfo();
            var result = new ObservableResult<GruppenBasicInfo>(false);
            try
            {
                using (var conUD = new System.Data.Odbc.OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
                {
                    conUD.Open();

                    GruppenBasicInfo[] groups = Gruppe.GetAllBasicInfo(conUD);


                    if (inactiv != -1)
                    {
                        groups = groups.Where(g => g.INAKTIV == inactiv && g.GROUPTYPE != UAManagement.GroupTypes.Customer).ToArray();
                    }
                    if(canReceiveRedirect != -1)
                    {
                        groups = groups.Where(g => g.CAN_RECEIVE_REDIRECT == canReceiveRedirect && g.GROUPTYPE != UAManagement.GroupTypes.Customer).ToArray();
                    }
                    if(canWorkAsDeputy != -1)
                    {
                        groups = groups.Where(g => g.CAN_WORK_AS_DEPUTY == canWorkAsDeputy && g.GROUPTYPE != UAManagement.GroupTypes.Customer).ToArray();
                    }

                    result.ResultObjectCollection = groups;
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
