/*
 * Two read-only endpoints under api/cap/wareneingang return BuWk data to members. One filters by
 * the fields of a posted request: Kanzlei, Mandant, Betrieb, WK type, a FROM/TO range and
 * Kreditor. The other takes only a Heft ID. Both open an ODBC connection from the global UD
 * connection string, load BuWkModel objects and return just their BuWkData in an ObservableResult.
 * A null load sets a German not-found message in Error, and any exception becomes a 500 response.
 */
using System;
using System.Data.Odbc;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using UAManagement;
using UAManagement.Context;
using UAManagement.Helpers;
using UAManagement.Wawi;
using Dralalio.UACommonDlg.Wawi;
using UAWebCaptureService.Models.Wareneingang;
using UAWebCommon;
using UAWebCommon.Helpers;
using UAWebCommon.Models;

namespace UAWebCaptureService.Controller
{
    [RoutePrefix("api/cap/wareneingang")]
    [Authorize(Roles = "members")]
    public class WareneingangsController : ApiController
    {
        [HttpPost]
        [Route("getviewallbuwk")]
        public IHttpActionResult GetViewAllBuWk(BuWkGetAllRequestInfo requestInfo)
        {
            ObservableResult<BuWkInfo> results = new ObservableResult<BuWkInfo>(false);
            CBaseSystemContext baseSystemContext = MachineSettings.GetGlobalSettings().BaseSystemContext;


            try
            {
                using (var con = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    // The request's WK_TYPE number is cast straight to BuWkMng.WK_TYPE, the Fibu
                    // enum is passed as an int, and FILL_SPLIT_MARK_INFO is handed through
                    // unchanged.
                    Dralalio.UACommonDlg.WaWiOrders.BuWkModel[] allBu = Dralalio.UACommonDlg.WaWiOrders.BuWkModel.GetAll(con, requestInfo.KANZLEI, requestInfo.MANDNR, requestInfo.BETRIEBNR, (int)baseSystemContext.ConContext.Fibu, (Dralalio.UACommonDlg.Wawi.BuWkMng.WK_TYPE)requestInfo.WK_TYPE, requestInfo.FROM, requestInfo.TO, requestInfo.KREDITOR, requestInfo.FILL_SPLIT_MARK_INFO);

                    // Only null counts as not found; an empty array is returned as a success with
                    // an empty collection.
                    if (allBu != null)
                    {
                        results.Error = null;
                        results.ResultObjectCollection = allBu.Select(e => e.BuWkData).ToArray();
                    }
                    else
                    {
                        results.Error = new CManageError("Es konnten keine Wareneingänge gefunden werden!");
                        results.ResultObjectCollection = null;
                    }
                }
            }
            catch (Exception ex)
            {

                // Unlike the read actions of MandantenController, errors here are not wrapped in
                // the result's Error but returned as 500.
                return InternalServerError(ex);
            }

            return Ok(results);
        }

        [HttpGet]
        [Route("getbyheftid")]
        public IHttpActionResult GetViewDocBuWk(string sHeftID)
        {
            ObservableResult<BuWkInfo> results = new ObservableResult<BuWkInfo>(false);
            CBaseSystemContext baseSystemContext = MachineSettings.GetGlobalSettings().BaseSystemContext;
            try
            {
                using (var con = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();

                    // The Heft ID is the only filter; no Kanzlei, Mandant or type narrows this
                    // lookup.
                    Dralalio.UACommonDlg.WaWiOrders.BuWkModel[] allBu = Dralalio.UACommonDlg.WaWiOrders.BuWkModel.GetByHeftID(con, sHeftID);

                    if (allBu != null)
                    {
                        results.Error = null;
                        results.ResultObjectCollection = allBu.Select(e => e.BuWkData).ToArray();
                    }
                    else
                    {
                        results.Error = new CManageError("Es konnten keine Wareneingänge gefunden werden!");
                        results.ResultObjectCollection = null;
                    }
                }
            }
            catch (Exception ex)
            {

                return InternalServerError(ex);
            }

            return Ok(results);
        }
    }
}
