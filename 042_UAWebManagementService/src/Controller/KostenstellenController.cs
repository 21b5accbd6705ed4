/*
 * Exposes HTTP endpoints under api/man/kostenstellen, limited to the members role. They read,
 * create, edit, delete and search Kostenstellen, and add or remove Schlagwörter in their groups.
 * Every action runs in the same order: load the global MachineSettings, authorize the caller's
 * user name against the requested mandNr, kanzlei and betriebNr, and only then open an ODBC
 * connection from the settings' connection string. The Fibu value of that connection context is
 * cast to int and passed with the mandant keys to the CKostenStelle and group checks.
 * Business-layer errors travel inside the returned result objects with HTTP 200, a failed
 * authorization yields 401, and methods with a try block turn exceptions into HTTP 500.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using UAManagement;
using UAManagement.Fibu;
using UAWebCommon.Helpers;
using UAWebCommon.IndexAccess;
using UAWebCommon.Models;

namespace UAWebManagementService.Controller
{
    /// <summary>
    /// API für Kostenstellen.
    /// </summary>
    [RoutePrefix("api/man/kostenstellen")]
    [Authorize(Roles = "members")]
    public class KostenstellenController : System.Web.Http.ApiController
    {
        /// <summary>
        /// Kostenstellenbezeichnung von Kostenstelle holen.
        /// </summary>
        [HttpGet]
        [Route("getkostenstellendescription")]
        public IHttpActionResult GetKostenstellenDescription(int mandNr, int kanzlei, int betriebNr, string kostenstelle, int kostArt)
        {
            // The settings supply the system context for the access check, the connection string
            // and the Fibu value used below.
            MachineSettings machinesettings = MachineSettings.GetGlobalSettings();
            KostenStelleInfo info = new KostenStelleInfo();

            // Authorization runs before any connection is opened; on failure the request ends with
            // 401 carrying the access check's error message, and nothing is read.
            BoolResult br = WebMandantAccess.GetKontoAccess(machinesettings.BaseSystemContext).Authorize(this.User.Identity.Name, mandNr, kanzlei, betriebNr, OAuthSettings.GetSecretIDBase64());
            if (!br.Result) return this.ResponseMessage(this.Request.CreateErrorResponse(System.Net.HttpStatusCode.Unauthorized, new Exception(br.Error.ErrorMsg)));

            // The connection is opened for this request only and disposed when the using block
            // ends, also when the method returns from inside it.
            using (System.Data.Odbc.OdbcConnection con = new System.Data.Odbc.OdbcConnection(machinesettings.BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();
                // Looks up a single Kostenstelle by mandant, kanzlei, Fibu, betrieb, number and
                // kostArt.
                info = CKostenStelle.GetByPKey(mandNr, kanzlei, (int)machinesettings.BaseSystemContext.ConContext.Fibu, betriebNr, kostenstelle, kostArt, con, true);
                // Only BEZEICHNUNG is returned; a missing record and a record with an Error both
                // yield an empty string, so the caller cannot tell "not found" from "no
                // description".
                return info != null ? info.Error == null ? this.Ok(info.BEZEICHNUNG) : this.Ok("") : this.Ok("");
            }
        }

        /// <summary>
        /// Schlagwort für die Gruppe Kostenstelle hinzufügt.
        /// </summary>
        [HttpPost]
        [Route("addschlagwort")]
        public IHttpActionResult AddSchlagwort(int mandNr, int kanzlei, int betriebNr, string Id, string schlagwort)
        {
            try
            {
                // The Schlagwort arrives Base64-encoded and is turned back into text with
                // Encoding.Default, so the client must encode with the matching code page; invalid
                // Base64 throws FormatException, which the catch turns into 500.
                byte[] bytes = Convert.FromBase64String(schlagwort);
                schlagwort = System.Text.Encoding.Default.GetString(bytes);
                MachineSettings machinesettings = MachineSettings.GetGlobalSettings();
                ObservableResult<CSys_SchlagwortInfo> result = new ObservableResult<CSys_SchlagwortInfo>(true);

                BoolResult br = WebMandantAccess.GetKontoAccess(machinesettings.BaseSystemContext).Authorize(this.User.Identity.Name, mandNr, kanzlei, betriebNr, OAuthSettings.GetSecretIDBase64());
                if (!br.Result) return this.ResponseMessage(this.Request.CreateErrorResponse(System.Net.HttpStatusCode.Unauthorized, new Exception(br.Error.ErrorMsg)));

                BoolResult success = new BoolResult(true,null);
                CSys_Schlagwort sw = new CSys_Schlagwort();

                using (System.Data.Odbc.OdbcConnection con = new System.Data.Odbc.OdbcConnection(machinesettings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    // A group that IsGroupOfOtherMandant reports as belonging to another mandant
                    // is refused before anything is written, and the refusal is returned as an
                    // error inside a 200 response.
                    if (CSys_Schlagwort.IsGroupOfOtherMandant(Id, mandNr, kanzlei, (int)machinesettings.BaseSystemContext.ConContext.Fibu, betriebNr, con))
                    {
                        result.Error = new CManageError("Die Gruppe gehört zu einem anderen Mandanten.");
                        return this.Ok(result);
                    }
                    // The created record is taken from the first Data entry, and a failed Create
                    // additionally sets Error from res.Message.
                    CSys_Schlagwort.Result res = sw.Create(new CSys_SchlagwortInfo() { ID_GRUPPE = Id, SCHLAGWORT = schlagwort }, con);
                    result.ResultObject = res.Data[0];
                    if (res.Error) result.Error = new CManageError(res.Message);

                    return this.Ok(result);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including decoding and database failures, becomes HTTP 500
                // carrying the exception.
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Schlagwort in der Gruppe Kostenstelle löschen.
        /// </summary>
        [HttpPost]
        [Route("deleteschlagwortmulti")]
        public IHttpActionResult DeleteSchlagwortMulti(int mandNr, int kanzlei, int betriebNr, string[] schlagwortId)
        {
            try
            {
                MachineSettings machinesettings = MachineSettings.GetGlobalSettings();
                ObservableResult<BoolResult> result = new ObservableResult<BoolResult>(true);

                BoolResult br = WebMandantAccess.GetKontoAccess(machinesettings.BaseSystemContext).Authorize(this.User.Identity.Name, mandNr, kanzlei, betriebNr, OAuthSettings.GetSecretIDBase64());
                if (!br.Result) return this.ResponseMessage(this.Request.CreateErrorResponse(System.Net.HttpStatusCode.Unauthorized, new Exception(br.Error.ErrorMsg)));

                BoolResult success = new BoolResult(true, null);

                using (System.Data.Odbc.OdbcConnection con = new System.Data.Odbc.OdbcConnection(machinesettings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    CSys_Schlagwort sw = new CSys_Schlagwort();
                    // IDs are handled one at a time on the shared connection, and the loop stops
                    // at the first foreign or failing entry. Entries before it are already deleted
                    // and those after it are untouched. Example: for IDs A, B, C where B fails to
                    // delete, A is gone, C remains and the error carries B's message.
                    foreach(var s in schlagwortId)
                    {
                        // The mandant check only applies when the ID is found; an unknown ID goes
                        // straight to Delete, whose result then decides.
                        CSys_Schlagwort.Result found = sw.GetByKey(new CSys_SchlagwortKey() { ID = s }, con);
                        if (found.Data.Length > 0 && CSys_Schlagwort.IsGroupOfOtherMandant(found.Data[0].ID_GRUPPE, mandNr, kanzlei, (int)machinesettings.BaseSystemContext.ConContext.Fibu, betriebNr, con))
                        {
                            result.Error = new CManageError("Das Schlagwort gehört zu einem anderen Mandanten.");
                            break;
                        }
                        CSys_Schlagwort.Result res = sw.Delete(new CSys_SchlagwortKey() { ID = s }, con);
                        if (res.Error)
                        {
                            result.Error = new CManageError(res.Message);
                            break;
                        }
                    }

                    return this.Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Kostenstelle(n) löschen.
        /// </summary>
        [HttpPost]
        [Route("deletekostenstellenmulti")]
        public IHttpActionResult DeleteMulti(int mandNr, int kanzlei, int betriebNr, KostenStelleInfo[] kostenstellen)
        {
            try
            {
                MachineSettings machinesettings = MachineSettings.GetGlobalSettings();
                ObservableResult<BoolResult> result = new ObservableResult<BoolResult>(true);

                BoolResult br = WebMandantAccess.GetKontoAccess(machinesettings.BaseSystemContext).Authorize(this.User.Identity.Name, mandNr, kanzlei, betriebNr, OAuthSettings.GetSecretIDBase64());
                if (!br.Result) return this.ResponseMessage(this.Request.CreateErrorResponse(System.Net.HttpStatusCode.Unauthorized, new Exception(br.Error.ErrorMsg)));

                BoolResult success = new BoolResult(true, null);

                using (System.Data.Odbc.OdbcConnection con = new System.Data.Odbc.OdbcConnection(machinesettings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    // Unlike the Schlagwort loop, deletion runs through the whole array regardless
                    // of failures.
                    foreach (var k in kostenstellen)
                    {
                        // Each entry is identified only by its KOSTENSTELLE and ART; other fields
                        // sent by the client are not used here.
                        CManageError error = CKostenStelle.Delete(mandNr, kanzlei, (int)machinesettings.BaseSystemContext.ConContext.Fibu, betriebNr, k.KOSTENSTELLE, k.ART, con, true);
                        // The single success object is shared across iterations, so once any
                        // delete fails its Result stays false and Error holds the latest failure,
                        // even if later deletes succeed.
                        if (error == null) result.ResultObject = success;
                        else
                        {
                            success.Error = error;
                            success.Result = false;
                            result.ResultObject = success;
                        }
                    }

                    return this.Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Kostenstelle bearbeiten.
        /// </summary>
        [HttpGet]
        [Route("editkostenstelle")]
        public IHttpActionResult EditKostenstelle(int mandNr, int kanzlei, int betriebNr, string nr, string description, int kostArt)
        {
            MachineSettings machinesettings = MachineSettings.GetGlobalSettings();
            ObservableResult<KostenStelleInfo> result = new ObservableResult<KostenStelleInfo>(true);

            BoolResult br = WebMandantAccess.GetKontoAccess(machinesettings.BaseSystemContext).Authorize(this.User.Identity.Name, mandNr, kanzlei, betriebNr, OAuthSettings.GetSecretIDBase64());
            if (!br.Result) return this.ResponseMessage(this.Request.CreateErrorResponse(System.Net.HttpStatusCode.Unauthorized, new Exception(br.Error.ErrorMsg)));

            using (System.Data.Odbc.OdbcConnection con = new System.Data.Odbc.OdbcConnection(machinesettings.BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();
                // The stored record is loaded first, so the update starts from its current state
                // and only the description changes.
                result.ResultObject = CKostenStelle.GetByPKey(mandNr, kanzlei, (int)machinesettings.BaseSystemContext.ConContext.Fibu, betriebNr, nr, kostArt, con, true);
                // On a load error the message gets a German prefix and the record is returned
                // without an update.
                if (result.ResultObject.Error != null)
                {
                    result.ResultObject.Error.ErrorMsg = string.Format("Beim Bearbeiten ist ein Fehler aufgetreten.{0}{1}", Environment.NewLine, result.ResultObject.Error.ErrorMsg);
                }
                else
                {
                    // A null description becomes an empty string, and surrounding whitespace is
                    // removed before writing.
                    result.ResultObject.BEZEICHNUNG = (description ?? "").Trim();
                    CKostenStelle.Update(result.ResultObject, con);
                }
            }
            return Ok(result);
        }

        /// <summary>
        /// Kostenstelle hinzufügen.
        /// </summary>
        [HttpGet]
        [Route("addkostenstelle")]
        public IHttpActionResult AddKostenstelle(int mandNr, int kanzlei, int betriebNr, string nr, string description, int kostArt)
        {
            MachineSettings machinesettings = MachineSettings.GetGlobalSettings();
            ObservableResult<KostenStelleInfo> result = new ObservableResult<KostenStelleInfo>(true);

            BoolResult br = WebMandantAccess.GetKontoAccess(machinesettings.BaseSystemContext).Authorize(this.User.Identity.Name, mandNr, kanzlei, betriebNr, OAuthSettings.GetSecretIDBase64());
            if (!br.Result) return this.ResponseMessage(this.Request.CreateErrorResponse(System.Net.HttpStatusCode.Unauthorized, new Exception(br.Error.ErrorMsg)));

            // Null or whitespace-only descriptions become empty and others are trimmed, so Create
            // always gets a trimmed, non-null string; for example "  Lager " is stored as "Lager".
            if (string.IsNullOrWhiteSpace(description)) description = "";
            using (System.Data.Odbc.OdbcConnection con = new System.Data.Odbc.OdbcConnection(machinesettings.BaseSystemContext.ConContext.ConnStrUD))
            {
                if (!string.IsNullOrWhiteSpace(description)) description = description.Trim();
                con.Open();
                result.ResultObject = CKostenStelle.Create(mandNr, kanzlei, (int)machinesettings.BaseSystemContext.ConContext.Fibu, betriebNr, nr, description.Trim(), kostArt, con, null, null);
                // A Create error is returned inside the result with a German prefix followed by
                // the original message on a new line.
                if (result.ResultObject.Error != null) result.ResultObject.Error.ErrorMsg = string.Format("Beim Hinzufügen ist ein Fehler aufgetreten.{0}{1}", Environment.NewLine, result.ResultObject.Error.ErrorMsg);
            }
            return Ok(result);
        }

        /// <summary>
        /// Kostenstellen laden.
        /// </summary>
        [HttpGet]
        [Route("getkostenstellen")]
        public IHttpActionResult GetKostenstellen(int mandNr, int kanzlei, int betriebNr, int kostArt, string filter)
        {
            // Like the Schlagwort in AddSchlagwort, the filter is Base64 text decoded with
            // Encoding.Default; a null filter skips decoding and every Kostenstelle of the
            // requested art is returned.
            if (filter != null) //encoded string
            {
                byte[] bytes = Convert.FromBase64String(filter);
                filter = System.Text.Encoding.Default.GetString(bytes);
            }

            MachineSettings machinesettings = MachineSettings.GetGlobalSettings();
            KostenStelleInfos info = new KostenStelleInfos();

            BoolResult br = WebMandantAccess.GetKontoAccess(machinesettings.BaseSystemContext).Authorize(this.User.Identity.Name, mandNr, kanzlei, betriebNr, OAuthSettings.GetSecretIDBase64());
            if (!br.Result) return this.ResponseMessage(this.Request.CreateErrorResponse(System.Net.HttpStatusCode.Unauthorized, new Exception(br.Error.ErrorMsg)));

            using (System.Data.Odbc.OdbcConnection con = new System.Data.Odbc.OdbcConnection(machinesettings.BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();
                // All Kostenstellen of the mandant are loaded and then filtered in memory, not in
                // the query.
                KostenStelleInfos kostenstellen =CKostenStelle.GetByMandant(mandNr, kanzlei, (int)machinesettings.BaseSystemContext.ConContext.Fibu, betriebNr, con);
                // When the system variable NoKontoKosStDescription equals 1, descriptions are left
                // out of the search, so only the number and the Schlagwörter can match.
                bool noDescriptions = SystemContextVarHelper.GetINT_WERTFromKey("NoKontoKosStDescription", con) == 1;
                List<KostenStelleInfo> res = new List<KostenStelleInfo>();
                foreach (var k in kostenstellen.Result)
                {
                    // Only entries whose ART equals kostArt are kept, with or without a filter.
                    if(k.ART != kostArt)
                    {
                        continue;
                    }

                    // A filter that is empty or only whitespace after decoding counts as no
                    // filter.
                    if (string.IsNullOrWhiteSpace(filter))
                    {
                        res.Add(k);
                    }
                    else
                    {
                        // Matching is a case-insensitive substring test done by upper-casing both
                        // sides; sw collects the entry's Schlagwörter that contain the filter.
                        var sw = k.SCHLAGWOERTER.Where(c => c.SCHLAGWORT.ToUpper().Contains(filter.ToUpper())).ToArray();
                        if (!noDescriptions)
                        {
                            // Example: filter "lag" becomes "LAG"; an entry with KOSTENSTELLE
                            // "200" and BEZEICHNUNG "Lager Nord" matches through its description,
                            // while an entry with no hit in number, description or any Schlagwort
                            // is dropped.
                            if (k.KOSTENSTELLE.ToUpper().Contains(filter.ToUpper()) || k.BEZEICHNUNG.ToUpper().Contains(filter.ToUpper()) || sw.Length > 0)
                            {
                                res.Add(k);
                            }
                        }
                        else
                        {
                            // Same test without BEZEICHNUNG: "Lager Nord" no longer matches "lag"
                            // unless its number or one of its Schlagwörter contains it.
                            if (k.KOSTENSTELLE.ToUpper().Contains(filter.ToUpper()) || sw.Length > 0)
                            {
                                res.Add(k);
                            }
                        }
                    }
                }
                // Results keep the order in which GetByMandant returned them.
                info.Result = res.ToArray();
            }

            return this.Ok(info);
        }
    }
}
