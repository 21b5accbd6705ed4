/*
 * Serves the account maintenance endpoints of the web management service under "api/man/konten"
 * for callers in the members role: Sachkonten, their Unterkonten, and paged lists of Sachkonten
 * and of rows from the LIEFERANTEN table. Every action reads the global machine settings for the
 * ODBC connection string and the Fibu number, and opens its own connection inside a using block.
 * Access is checked in one of two ways before any data work. Some actions look up the Mandant for
 * the current user name with Mandant.GetMandById2User; the others call
 * WebMandantAccess.GetKontoAccess(...).Authorize with the OAuth secret. The two paging actions
 * read raw query-string pairs and turn any "sort(...)" keys into an ORDER BY through
 * BuildSortExpressions and BuildSortingSQL. They then run a count query and a ROW_NUMBER window
 * query over the same base SELECT.
 */
using common_cs;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.Odbc;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web.Http;
using System.Web.Http.Description;
using UAManagement;
using UAManagement.Fibu;
using UAManagement.Helpers;
using UAWebCommon.Helpers;
using UAWebCommon.IndexAccess;
using UAWebCommon.Models;
using UAWebCommon.Sachkonten;

namespace UAWebManagementService.Controller
{
    /// <summary>
    /// Requests reach these routes only after the members-role check; the per-Mandant or
    /// per-Betrieb checks inside each action come on top of it.
    /// </summary>
    [RoutePrefix("api/man/konten")]
    [AuthorizeAttribute(Roles = "members")]
    public class SachKontenController : ApiController
    {
        [HttpPost]
        [Route("setschlagwortv_id")]
        public IHttpActionResult SetSchlagwortV_ID(int mandNr, int kanzlei, string id, SachKontoInfo skinfo)
        {
            // Supplies both the connection string and the Fibu number, which is cast to int for
            // every data call.
            var olderSettings = MachineSettings.GetGlobalSettings();
            var resultObj = new ObservableResult<BoolResult>(true);
            using (OdbcConnection TconInd = new OdbcConnection(olderSettings.BaseSystemContext.ConContext.ConnStrUD))
            {
                TconInd.Open();

                // The Mandant is looked up for the logged-in user name on the open connection. A
                // null result is reported as "Mandant does not exist or rights are insufficient",
                // while a non-null Mandant with an Error passes that error's message through.
                var mand = Mandant.GetMandById2User(mandNr, kanzlei, (int)olderSettings.BaseSystemContext.ConContext.Fibu, User.Identity.Name, TconInd);
                if (mand == null)
                {
                    resultObj.Error = new CManageError("Der Mandant existiert nicht oder die Zugriffsrechte sind unzureichend.");
                }
                else if (mand.Error != null)
                {
                    resultObj.Error = new CManageError(mand.Error.ErrorMsg);
                }
                else
                {
                    BoolResult retInner = null;
                    // A blank or whitespace-only id is turned into null, so SetV_ID gets null
                    // rather than, for example, "  ".
                    if (string.IsNullOrWhiteSpace(id))
                        id = null;

                    // Only an Error on the inner BoolResult is copied over; the outer wrapper's
                    // own result value is left as constructed.
                    retInner = SachKonto.SetV_ID(skinfo, id, TconInd);
                    if (retInner.Error != null)
                        resultObj.Error = retInner.Error;
                }
            }
            // The reply is 200 OK in every case, so the client must inspect Error to tell success
            // from failure.
            return Ok(resultObj);
        }

        [HttpGet]
        [Route("getsachkonten")]
        public IHttpActionResult GetSachkonten(int mandNr, int kanzlei, int betriebNr, string filter)
        {
            if (filter != null)
            {
                // The filter arrives URL-encoded and is decoded once here. A null filter is passed
                // on unchanged.
                filter = UriHelper.decodeQueryParamValue(filter);
            }
            var olderSettings = MachineSettings.GetGlobalSettings();
            var sachkonten = new SachKontoInfos();
            var result = new ObservableResult<SachKontoInfo[]>(true);
            try
            {
                using (OdbcConnection TconInd = new OdbcConnection(olderSettings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    TconInd.Open();

                    var mand = Mandant.GetMandById2User(mandNr, kanzlei, (int)olderSettings.BaseSystemContext.ConContext.Fibu, User.Identity.Name, TconInd);
                    if (mand == null)
                    {
                        return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("")));
                    }
                    if (mand.Error != null)
                    {
                        return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception(mand.Error.ErrorMsg)));
                    }

                    // SachkontenHelper.GetSachkonten takes only the key numbers and the filter,
                    // not TconInd, so the open connection serves here only for the rights check.
                    sachkonten = SachkontenHelper.GetSachkonten(mandNr, kanzlei, betriebNr, filter);
                    result.ResultObject = sachkonten.Result;
                }
            }
            catch (Exception ex)
            {
                // The full exception text from ToString, including the stack trace, is what the
                // client receives as the error message.
                result.Error = new CManageError(ex.ToString());
            }
            return Ok(result);
        }

        [HttpGet]
        [Route("getsachkontodescription")]
        public IHttpActionResult GetSachkontoDescription(int mandNr, int kanzlei, int betriebNr, string gkonto)
        {
            var olderSettings = MachineSettings.GetGlobalSettings();
            string bezeichnung = "";
            try
            {
                using (OdbcConnection TconInd = new OdbcConnection(olderSettings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    TconInd.Open();

                    var mand = Mandant.GetMandById2User(mandNr, kanzlei, (int)olderSettings.BaseSystemContext.ConContext.Fibu, User.Identity.Name, TconInd);
                    if (mand == null)
                    {
                        // Here a null Mandant yields a plain 401 and a Mandant error yields a 500,
                        // unlike GetSachkonten, which answers both with 401.
                        return Unauthorized();
                    }
                    if (mand.Error != null)
                    {
                        return InternalServerError(new Exception(mand.Error.ErrorMsg));
                    }
                    try
                    {
                        // The branch below relies on SplitGKonto setting ukNr to -1 when gkonto
                        // names no Unterkonto. In that case the Sachkonto's own BEZEICHNUNG is
                        // returned.
                        int ukNr = -1;
                        long nr = -1;
                        CHelpers.SplitGKonto(gkonto, out nr, out ukNr);

                        // Note the argument order of SachKonto.GetById: Fibu comes before
                        // betriebNr.
                        var sk = SachKonto.GetById(mandNr, kanzlei, (int)olderSettings.BaseSystemContext.ConContext.Fibu, betriebNr, nr, TconInd);
                        if (sk == null)
                        {
                            bezeichnung = "";
                            return Ok(bezeichnung);
                        }

                        if (ukNr != -1)
                        {
                            // This picks the BEZEICHNUNG of the first Unterkonto whose UKNR
                            // matches. If none matches, FirstOrDefault gives null, and Ok(null) is
                            // returned.
                            bezeichnung = sk.Unterkonten.Where(c => c.UKNR == ukNr).Select(c => c.BEZEICHNUNG).FirstOrDefault();

                        }
                        else if (sk != null)
                        {
                            bezeichnung = sk.BEZEICHNUNG;
                        }

                        // The Error check runs after the description has been chosen, so an error
                        // on the loaded Sachkonto replaces any description with a 500.
                        if (sk != null && sk.Error != null)
                        {
                            return InternalServerError(new Exception(sk.Error.ErrorMsg));
                        }

                        return Ok(bezeichnung);
                    }
                    catch (Exception ex)
                    {
                        // The inner catch covers the split and the lookups, and the outer catch
                        // covers opening the connection. Both answer with a 500 that carries the
                        // exception.
                        return InternalServerError(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        [HttpGet]
        [Route("getpersonenkonten2")]
        public PersonenKontoInfoPaging GetPersonenKontenPaging2(int mandNr, int kanzlei, int betriebNr, int pageIndex, int pageSize)
        {
            var personenKontenPaging = new PersonenKontoInfoPaging();
            var settings = MachineSettings.GetGlobalSettings();
            // Worked example: pageIndex 2 and pageSize 25 give start 50 and end 75. The window
            // query below then keeps RowNum > 50 and RowNum < 76, which is rows 51 to 75, so 25
            // rows.
            int start = pageIndex * pageSize;
            int end = (pageIndex + 1) * pageSize;

            // This endpoint has no sort parameters, so rows are always numbered in NR order.
            string sortAndPagingExpression = " order by NR";
            try
            {
                using (OdbcConnection TconInd = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    TconInd.Open();
                    //check rights
                    var mand = Mandant.GetMandById2User(mandNr, kanzlei, (int)settings.BaseSystemContext.ConContext.Fibu, User.Identity.Name, TconInd);
                    if (mand != null && mand.Error == null)
                    {


                        string sqlBase = "";
                        string sql = "";

                        // The filter clause stays empty here; it is still placed into the base
                        // query so that it has the same shape as the filtered variant further
                        // down.
                        string sFilterClause = "";
                        // The query text is built only when the configured database type is
                        // SqlServer.
                        if (settings.BaseSystemContext.ConContext.DbType == Dralalio.Context.DBType.SqlServer)
                        {
                            sqlBase = string.Format(@"SELECT NR, BEZEICHNUNG
from LIEFERANTEN where MANDNR={0} and KANZLEI={1} and FIBU={2} and BETRIEBNR={3} {4}"
   , mandNr
   , kanzlei
   , (int)settings.BaseSystemContext.ConContext.Fibu
   , betriebNr
   , sFilterClause);

                            // ROW_NUMBER numbers the base rows from 1 in the given order, and the
                            // outer WHERE keeps only the rows of the requested page. The
                            // derived-table aliases are needed because SQL Server requires a name
                            // for every subquery in FROM.
                            sql = string.Format(@"
select * from(
select num_suchtab.*, ROW_NUMBER() OVER ( {3}) AS RowNum from
({0}) as num_suchtab 
) as res
where res.RowNum>{1} and res.RowNum<{2}
", sqlBase
, start
, end + 1,
sortAndPagingExpression);
                        }

                        try
                        {
                            List<PersonenKontoInfo> list = new List<PersonenKontoInfo>();
                            int recordsCount = 0;
                            // The count runs over the same base SELECT without the window, so
                            // TotalRecordsCount is the unpaged total the client uses to work out
                            // the page count.
                            using (OdbcCommand cmd = new OdbcCommand($"select count(*) as AGR_COUNT_ALL  from ({sqlBase}) as num_tab", TconInd))
                            {
                                using (OdbcDataReader rdr = cmd.ExecuteReader())
                                {
                                    if (rdr.Read())
                                        recordsCount = CDbFunctions.ConvertDBValueSafe<int>(rdr["AGR_COUNT_ALL"], 0);
                                }
                            }

                            using (OdbcCommand cmd = new OdbcCommand(sql, TconInd))
                            {
                                using (OdbcDataReader rdr = cmd.ExecuteReader())
                                {
                                    while (rdr.Read())
                                    {
                                        long nr = 0;
                                        // Rows whose NR does not parse as a long are skipped. A
                                        // page can then hold fewer than pageSize entries, while
                                        // TotalRecordsCount still includes those rows.
                                        if (long.TryParse(rdr["NR"].ToString(), out nr))
                                        {
                                            var personenKontoInfo = new PersonenKontoInfo()
                                            {
                                                BEZEICHNUNG = rdr["BEZEICHNUNG"].ToString(),
                                                NR = nr
                                            };
                                            list.Add(personenKontoInfo);

                                        }
                                    }
                                }
                            }
                            personenKontenPaging.PersonenKonten = list.ToArray();
                            personenKontenPaging.TotalRecordsCount = recordsCount;
                        }
                        catch (Exception ex)
                        {
                            personenKontenPaging.Error = new CManageError(ex.ToString());
                        }
                    }
                    else
                    {
                        // A null Mandant gets the fixed "does not exist or insufficient rights"
                        // text; otherwise the Mandant's own error message is used.
                        personenKontenPaging.Error = new CManageError(mand == null ? "Der Mandant existiert nicht oder die Zugriffsrechte sind unzureichend." : mand.Error.ErrorMsg);
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer catch also covers failures while opening the connection.
                personenKontenPaging.Error = new CManageError(ex.ToString());
            }
            return personenKontenPaging;
        }

        [HttpGet]
        [Route("GetPKwPaging")]
        public PersonenKontoInfoPaging GetPKwPaging()
        {
            int pageIndex = 0;
            int pageSize = 25;
            var queryCollection = Request.GetQueryNameValuePairs();
            // When parsing fails, TryParse writes 0 and overwrites the defaults. Example:
            // pageSize=abc gives 0, so start and end both become pageIndex*0 = 0. The window
            // RowNum > 0 and RowNum < 1 then returns an empty page.
            int.TryParse(queryCollection.First(f => f.Key == "pageIndex").Value, out pageIndex);
            int.TryParse(queryCollection.First(f => f.Key == "pageSize").Value, out pageSize);

            var settings = MachineSettings.GetGlobalSettings();
            int mandNr = 0;
            int.TryParse(queryCollection.First(f => f.Key == "mandNr").Value, out mandNr);
            int kanzleiNr = 0;
            int.TryParse(queryCollection.First(f => f.Key == "kanzleiNr").Value, out kanzleiNr);
            int betriebNr = 0;
            int.TryParse(queryCollection.First(f => f.Key == "betriebNr").Value, out betriebNr);
            int fibu = (int)settings.BaseSystemContext.ConContext.Fibu;
            // If the filter value is empty, the shared method builds no filter clause.
            string sfilter = queryCollection.First(f => f.Key == "filter").Value.ToString();
            // All query pairs, including "sort(...)" keys, are copied into a NameValueCollection,
            // because BuildSortingSQL scans that type.
            var qc = new NameValueCollection();
            foreach (var kvp in queryCollection)
            {
                qc.Add(kvp.Key, kvp.Value);
            }
            // The logged-in user name is passed as kuerzel for the Mandant rights lookup.
            return GetPersonenKontenPaging(mandNr, kanzleiNr, betriebNr, fibu, User.Identity.Name, sfilter, pageIndex, pageSize, qc);
        }


        /// <summary>
        /// Shared worker for the filtered and sorted LIEFERANTEN page. It checks Mandant rights,
        /// builds a base SELECT with an optional LIKE filter, counts the base rows, and reads the
        /// window for the page. On each error path shown here it also sets an empty array and a
        /// zero count, so the client gets the same shape either way.
        /// </summary>
        private PersonenKontoInfoPaging GetPersonenKontenPaging(int mandantNr, int kanzleiNr, int betriebNr, int fibu, string kuerzel, string sFilter = "", int pageIndex = 0, int pageSize = 0, NameValueCollection queryCollection = null)
        {
            var personenKontenPaging = new PersonenKontoInfoPaging();
            var settings = MachineSettings.GetGlobalSettings();
            int start = pageIndex * pageSize;
            int end = (pageIndex + 1) * pageSize;

            string sortAndPagingExpression = " order by NR";
            // Sort keys come only from the query collection. If BuildSortingSQL finds no usable
            // key, the default ordering by NR stays in place. Sort columns must be columns of the
            // inner SELECT (NR or BEZEICHNUNG), or the query fails into the catch below.
            if (queryCollection != null)
            {
                string sorting = SachKontenController.BuildSortingSQL(queryCollection);
                if (!string.IsNullOrEmpty(sorting))
                    sortAndPagingExpression = " order by " + sorting;
            }

            try
            {
                using (OdbcConnection TconInd = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    TconInd.Open();
                    //check rights
                    var mand = Mandant.GetMandById2User(mandantNr, kanzleiNr, fibu, kuerzel, TconInd);
                    // A missing Mandant or a rights failure still returns a well-formed, empty
                    // page together with the error.
                    if (mand == null)
                    {
                        personenKontenPaging.Error = new CManageError("Der Mandant existiert nicht oder die Zugriffsrechte sind unzureichend.");
                        personenKontenPaging.TotalRecordsCount = 0;
                        personenKontenPaging.PersonenKonten = new PersonenKontoInfo[0];
                    }
                    else if (mand.Error != null)
                    {
                        personenKontenPaging.Error = new CManageError(mand.Error.ErrorMsg);
                        personenKontenPaging.TotalRecordsCount = 0;
                        personenKontenPaging.PersonenKonten = new PersonenKontoInfo[0];
                    }
                    else
                    {
                        string sqlBase = "";
                        string sql = "";

                        string sFilterClause = "";
                        if (!string.IsNullOrEmpty(sFilter))
                        {
                            // Each single quote, together with any whitespace around it, becomes
                            // two quotes before the filter goes into the SQL literal. Example: "O
                            // ' Neil" becomes "O''Neil".
                            sFilter = Regex.Replace(sFilter, @"(\s*[\']\s*)", "''");
                            string filterNr = "";
                            int nFilterNr = 0;
                            // A purely numeric filter also matches account numbers as a substring.
                            // Example: "12" produces " and ( BEZEICHNUNG like('%12%')  or NR
                            // like('%12%') )".
                            if (int.TryParse(sFilter, out nFilterNr))
                            {
                                filterNr = string.Format(" or NR like('%{0}%')", sFilter);
                            }
                            sFilterClause = string.Format(" and ( BEZEICHNUNG like('%{0}%')  {1} )", sFilter, filterNr);
                        }

                        if (settings.BaseSystemContext.ConContext.DbType == Dralalio.Context.DBType.SqlServer)
                        {
                            // The table read here is LIEFERANTEN. The key numbers are ints
                            // formatted directly into the text, and sFilterClause is appended
                            // last.
                            sqlBase = string.Format(@"SELECT NR, BEZEICHNUNG
from LIEFERANTEN where MANDNR={0} and KANZLEI={1} and FIBU={2} and BETRIEBNR={3} {4}"
    , mandantNr
    , kanzleiNr
    , fibu
    , betriebNr
    , sFilterClause);

                            sql = string.Format(@"
select * from(
select num_suchtab.*, ROW_NUMBER() OVER ( {3}) AS RowNum from
({0}) as num_suchtab 
) as res
where res.RowNum>{1} and res.RowNum<{2}
", sqlBase
 , start
 , end + 1,
 sortAndPagingExpression);
                        }

                        try
                        {
                            List<PersonenKontoInfo> list = new List<PersonenKontoInfo>();
                            int recordsCount = 0;
                            using (OdbcCommand cmd = new OdbcCommand($"select count(*) as AGR_COUNT_ALL  from ({sqlBase}) as num_tab", TconInd))
                            {
                                using (OdbcDataReader rdr = cmd.ExecuteReader())
                                {
                                    if (rdr.Read())
                                        recordsCount = CDbFunctions.ConvertDBValueSafe<int>(rdr["AGR_COUNT_ALL"], 0);
                                }
                            }

                            using (OdbcCommand cmd = new OdbcCommand(sql, TconInd))
                            {
                                using (OdbcDataReader rdr = cmd.ExecuteReader())
                                {
                                    while (rdr.Read())
                                    {
                                        long nr = 0;
                                        if (long.TryParse(rdr["NR"].ToString(), out nr))
                                        {
                                            var personenKontoInfo = new PersonenKontoInfo()
                                            {
                                                BEZEICHNUNG = rdr["BEZEICHNUNG"].ToString(),
                                                NR = nr
                                            };
                                            list.Add(personenKontoInfo);

                                        }
                                    }
                                }
                            }
                            personenKontenPaging.PersonenKonten = list.ToArray();
                            personenKontenPaging.TotalRecordsCount = recordsCount;
                        }
                        catch (Exception ex)
                        {
                            // An inner failure resets the page to empty with a zero count, so a
                            // partly filled list is never returned.
                            personenKontenPaging.Error = new CManageError(ex.ToString());
                            personenKontenPaging.TotalRecordsCount = 0;
                            personenKontenPaging.PersonenKonten = new PersonenKontoInfo[0];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                personenKontenPaging.Error = new CManageError(ex.ToString());
                personenKontenPaging.TotalRecordsCount = 0;
                personenKontenPaging.PersonenKonten = new PersonenKontoInfo[0];
            }
            return personenKontenPaging;
        }
        [HttpGet]
        [Route("getunterkonten")]
        public IHttpActionResult GetUnterkonten(int mandNr, int kanzlei, int betriebNr, long nr)
        {
            var olderSettings = MachineSettings.GetGlobalSettings();
            var unterkontoInfos = new List<UKNRInfo>();
            var result = new ObservableResult<UKNRInfo[]>(true);
            try
            {
                BoolResult authorizationResult;
                authorizationResult = WebMandantAccess.GetKontoAccess(olderSettings.BaseSystemContext).Authorize(User.Identity.Name,
                        mandNr,
                        kanzlei,
                        betriebNr,
                        OAuthSettings.GetSecretIDBase64());

                if (!authorizationResult.Result)
                {
                    // The response message is taken from authorizationResult.Error, which this
                    // code reads whenever Result is false.
                    return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception(authorizationResult.Error.ErrorMsg)));
                }

                using (OdbcConnection TconInd = new OdbcConnection(olderSettings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    TconInd.Open();
                    // ODBC uses positional "?" markers, so the parameter names are blank. The five
                    // AddWithValue calls must stay in the same order as the markers: MANDNR,
                    // KANZLEI, BETRIEBNR, FIBU, SK_NR.
                    OdbcCommand cmd = new OdbcCommand("", TconInd);
                    cmd.CommandText = "select * from SYS_UKNR where MANDNR=? and KANZLEI=? and BETRIEBNR=? and FIBU=? and SK_NR=?";
                    cmd.Parameters.AddWithValue("", mandNr);
                    cmd.Parameters.AddWithValue("", kanzlei);
                    cmd.Parameters.AddWithValue("", betriebNr);
                    cmd.Parameters.AddWithValue("", (int)olderSettings.BaseSystemContext.ConContext.Fibu);
                    cmd.Parameters.AddWithValue("", nr);

                    using (OdbcDataReader rs = cmd.ExecuteReader())
                    {
                        while (rs.Read())
                        {
                            // The direct casts unbox the column values, so each column must come
                            // back with exactly that CLR type (int, or long for SK_NR). Any other
                            // numeric type throws InvalidCastException, which ends in the 500
                            // below.
                            unterkontoInfos.Add(new UKNRInfo
                            {

                                BETRIEBNR = (int)rs["BETRIEBNR"],
                                BEZEICHNUNG = rs["BEZEICHNUNG"].ToString(),
                                FIBU = (int)rs["FIBU"],
                                KANZLEI = (int)rs["KANZLEI"],
                                MANDNR = (int)rs["MANDNR"],
                                SK_NR = (long)rs["SK_NR"],
                                UKNR = (int)rs["UKNR"]
                            });
                        }
                    }
                }
                result.ResultObject = unterkontoInfos.ToArray();
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            return Ok(result);
        }

        [HttpGet]
        [Route("unterkontoexists")]
        public IHttpActionResult UnterkontoExists(int mandNr, int kanzlei, int betriebNr, long nr, long uknr)
        {
            try
            {
                var olderSettings = MachineSettings.GetGlobalSettings();
                var result = new ObservableResult<BoolResult>(true);

                BoolResult authorizationResult;
                authorizationResult = WebMandantAccess.GetKontoAccess(olderSettings.BaseSystemContext).Authorize(User.Identity.Name,
                        mandNr,
                        kanzlei,
                        betriebNr,
                        OAuthSettings.GetSecretIDBase64());

                if (!authorizationResult.Result)
                {
                    return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception(authorizationResult.Error.ErrorMsg)));
                }

                using (OdbcConnection TconInd = new OdbcConnection(olderSettings.BaseSystemContext.ConContext.ConnStrUD))
                {


                    TconInd.Open();

                    // Unlike SachKonto.GetById, UKNR.GetById takes betriebNr before Fibu.
                    var unterkonto = UKNR.GetById(mandNr, kanzlei, betriebNr, (int)olderSettings.BaseSystemContext.ConContext.Fibu, nr, uknr, TconInd);

                    if (unterkonto == null)
                        result.ResultObject = new BoolResult(false);
                    else
                        result.ResultObject = new BoolResult(true);

                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        [HttpGet]
        [Route("unterkontoadd")]
        public IHttpActionResult UnterkontoAdd(int mandNr, int kanzlei, int betriebNr, long nr, int uknr, string beschreibung)
        {
            try
            {
                var olderSettings = MachineSettings.GetGlobalSettings();
                var result = new ObservableResult<UKNRInfo>(true);

                BoolResult authorizationResult;
                authorizationResult = WebMandantAccess.GetKontoAccess(olderSettings.BaseSystemContext).Authorize(User.Identity.Name,
                        mandNr,
                        kanzlei,
                        betriebNr,
                        OAuthSettings.GetSecretIDBase64());

                if (!authorizationResult.Result)
                {
                    return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception(authorizationResult.Error.ErrorMsg)));
                }

                using (OdbcConnection TconInd = new OdbcConnection(olderSettings.BaseSystemContext.ConContext.ConnStrUD))
                {

                    TconInd.Open();

                    var unterkonto = UKNR.Create(mandNr, kanzlei, betriebNr, (int)olderSettings.BaseSystemContext.ConContext.Fibu, nr, uknr, beschreibung, TconInd);
                    result.ResultObject = unterkonto;
                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        [HttpGet]
        [Route("unterkontoedit")]
        public IHttpActionResult UnterkontoEdit(int mandNr, int kanzlei, int betriebNr, long nr, long uknr, string beschreibung)
        {
            try
            {
                var olderSettings = MachineSettings.GetGlobalSettings();
                var result = new ObservableResult<UKNRInfo>(true);

                BoolResult authorizationResult;
                authorizationResult = WebMandantAccess.GetKontoAccess(olderSettings.BaseSystemContext).Authorize(User.Identity.Name,
                        mandNr,
                        kanzlei,
                        betriebNr,
                        OAuthSettings.GetSecretIDBase64());

                if (!authorizationResult.Result)
                {
                    return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception(authorizationResult.Error.ErrorMsg)));
                }

                using (OdbcConnection TconInd = new OdbcConnection(olderSettings.BaseSystemContext.ConContext.ConnStrUD))
                {

                    TconInd.Open();

                    var unterkonto = UKNR.GetById(mandNr, kanzlei, betriebNr, (int)olderSettings.BaseSystemContext.ConContext.Fibu, nr, uknr, TconInd);
                    if (unterkonto == null)
                    {
                        return InternalServerError(new Exception("Unterkonto nicht vorhanden!"));
                    }
                    // Only BEZEICHNUNG is changed on the loaded record; every other field is
                    // written back as it was read.
                    unterkonto.BEZEICHNUNG = beschreibung;
                    var resUpdate = UKNR.Update(unterkonto, TconInd);
                    if (resUpdate.Error != null)
                    {
                        return InternalServerError(new Exception("Fehler beim Aktualisieren des Unterkonto: " + resUpdate.Error.ErrorMsg));
                    }
                    // The returned object is the modified in-memory record, not a fresh read after
                    // the update.
                    result.ResultObject = unterkonto;
                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        [HttpGet]
        [Route("unterkontodelete")]
        public IHttpActionResult UnterkontoDelete(int mandNr, int kanzlei, int betriebNr, long nr, long uknr)
        {
            try
            {
                var olderSettings = MachineSettings.GetGlobalSettings();
                var result = new ObservableResult<BoolResult>(true);

                BoolResult authorizationResult;
                authorizationResult = WebMandantAccess.GetKontoAccess(olderSettings.BaseSystemContext).Authorize(User.Identity.Name,
                        mandNr,
                        kanzlei,
                        betriebNr,
                        OAuthSettings.GetSecretIDBase64());

                if (!authorizationResult.Result)
                {
                    return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception(authorizationResult.Error.ErrorMsg)));
                }

                using (OdbcConnection TconInd = new OdbcConnection(olderSettings.BaseSystemContext.ConContext.ConnStrUD))
                {

                    TconInd.Open();

                    var res = UKNR.Delete(mandNr, kanzlei, betriebNr, (int)olderSettings.BaseSystemContext.ConContext.Fibu, nr, uknr, TconInd);
                    if (res.Error != null)
                    {
                        return InternalServerError(new Exception(res.Error.ErrorMsg));
                    }
                    result.ResultObject = res;
                    return Ok(result);
                }

            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        [HttpGet]
        [Route("sachkontoexists")]
        public IHttpActionResult Exists(int mandNr, int kanzlei, int betriebNr, long nr)
        {
            try
            {

                var olderSettings = MachineSettings.GetGlobalSettings();
                var result = new ObservableResult<bool>(true);

                BoolResult authorizationResult;
                authorizationResult = WebMandantAccess.GetKontoAccess(olderSettings.BaseSystemContext).Authorize(User.Identity.Name,
                        mandNr,
                        kanzlei,
                        betriebNr,
                        OAuthSettings.GetSecretIDBase64());

                if (!authorizationResult.Result)
                {
                    return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception(authorizationResult.Error.ErrorMsg)));
                }

                using (OdbcConnection TconInd = new OdbcConnection(olderSettings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    TconInd.Open();

                    var sachkonto = SachKonto.GetById(mandNr, kanzlei, (int)olderSettings.BaseSystemContext.ConContext.Fibu, betriebNr, nr, TconInd);

                    if (sachkonto == null)
                        result.ResultObject = false;
                    else
                        result.ResultObject = true;

                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        [HttpGet]
        [Route("sachkontoedit")]
        public IHttpActionResult Edit(int mandNr, int kanzlei, int betriebNr, long nr, string beschreibung)
        {
            try
            {
                var olderSettings = MachineSettings.GetGlobalSettings();
                var result = new ObservableResult<SachKontoInfo>(true);

                BoolResult authorizationResult;
                authorizationResult = WebMandantAccess.GetKontoAccess(olderSettings.BaseSystemContext).Authorize(User.Identity.Name,
                        mandNr,
                        kanzlei,
                        betriebNr,
                        OAuthSettings.GetSecretIDBase64());

                if (!authorizationResult.Result)
                {
                    return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception(authorizationResult.Error.ErrorMsg)));
                }

                using (OdbcConnection TconInd = new OdbcConnection(olderSettings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    TconInd.Open();

                    var sachkonto = SachKonto.GetById(mandNr, kanzlei, (int)olderSettings.BaseSystemContext.ConContext.Fibu, betriebNr, nr, TconInd);
                    if (sachkonto == null)
                    {
                        return InternalServerError(new Exception("Sachkonto nicht vorhanden!"));
                    }
                    sachkonto.BEZEICHNUNG = beschreibung;
                    var resUpdate = SachKonto.Update(sachkonto, TconInd);
                    if (resUpdate.Error == null)
                    {
                        result.ResultObject = sachkonto;
                    }
                    else
                    {
                        return InternalServerError(new Exception("Fehler beim Aktualisieren des Sachkonto: " + resUpdate.Error.ErrorMsg));
                    }

                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        [HttpGet]
        [Route("sachkontoadd")]
        public IHttpActionResult Add(int mandNr, int kanzlei, int betriebNr, long nr, string beschreibung)
        {
            try
            {
                var olderSettings = MachineSettings.GetGlobalSettings();
                var result = new ObservableResult<SachKontoInfo>(true);

                BoolResult authorizationResult;
                authorizationResult = WebMandantAccess.GetKontoAccess(olderSettings.BaseSystemContext).Authorize(User.Identity.Name,
                        mandNr,
                        kanzlei,
                        betriebNr,
                        OAuthSettings.GetSecretIDBase64());

                if (!authorizationResult.Result)
                {
                    return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception(authorizationResult.Error.ErrorMsg)));
                }

                // A null or whitespace-only description is stored as an empty string, so Create
                // never receives null for it.
                if (string.IsNullOrWhiteSpace(beschreibung))
                    beschreibung = "";

                using (OdbcConnection TconInd = new OdbcConnection(olderSettings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    TconInd.Open();

                    var sachkonto = SachKonto.Create(mandNr, kanzlei, (int)olderSettings.BaseSystemContext.ConContext.Fibu, betriebNr, nr, beschreibung, "", "", TconInd, null, null);
                    if (sachkonto == null)
                    {
                        result.ResultObject = sachkonto;
                    }
                    else
                    {
                        result.ResultObject = sachkonto;
                    }

                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        [HttpGet]
        [Route("sachkontodelete")]
        public IHttpActionResult Delete(int mandNr, int kanzlei, int betriebNr, long nr)
        {
            try
            {
                var olderSettings = MachineSettings.GetGlobalSettings();
                var result = new ObservableResult<BoolResult>(true);

                BoolResult authorizationResult;
                authorizationResult = WebMandantAccess.GetKontoAccess(olderSettings.BaseSystemContext).Authorize(User.Identity.Name,
                        mandNr,
                        kanzlei,
                        betriebNr,
                        OAuthSettings.GetSecretIDBase64());

                if (!authorizationResult.Result)
                {
                    return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception(authorizationResult.Error.ErrorMsg)));
                }

                // The default result is success, and it is changed only when Delete reports an
                // error.
                BoolResult resInner = new BoolResult(true);


                using (OdbcConnection TconInd = new OdbcConnection(olderSettings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    TconInd.Open();

                    var err = SachKonto.Delete(mandNr, kanzlei, (int)olderSettings.BaseSystemContext.ConContext.Fibu, betriebNr, nr, TconInd);
                    if (err == null)
                    {
                        result.ResultObject = resInner;
                    }
                    else
                    {
                        resInner.Error = err;
                        resInner.Result = false;
                        result.ResultObject = resInner;
                    }

                    return Ok(result);
                }

            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }
        [HttpGet]
        [Route("getbyid")]
        public IHttpActionResult GetById(int mandNr, int kanzlei, int betriebNr)
        {
            var olderSettings = MachineSettings.GetGlobalSettings();

            BoolResult authorizationResult;
            authorizationResult = WebMandantAccess.GetKontoAccess(olderSettings.BaseSystemContext).Authorize(User.Identity.Name,
                    mandNr,
                    kanzlei,
                    betriebNr,
                    OAuthSettings.GetSecretIDBase64());

            if (!authorizationResult.Result)
            {
                return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception(authorizationResult.Error.ErrorMsg)));
            }

            using (OdbcConnection TconInd = new OdbcConnection(olderSettings.BaseSystemContext.ConContext.ConnStrUD))
            {
                var result = new ObservableResult<SachKontoInfo[]>(false);
                var sachkonto = SachKonto.GetByMandant(mandNr, kanzlei, (int)olderSettings.BaseSystemContext.ConContext.Fibu, betriebNr, TconInd);
                // An error from GetByMandant is passed through in the result body, and
                // ResultObject is then left unset.
                if (sachkonto.Error != null)
                {
                    result.Error = sachkonto.Error;
                }
                else
                {
                    result.ResultObject = sachkonto.Result;
                }
                return Ok(result);
            }
        }
        [HttpGet]
        [Route("GetSKwPaging")]
        public SachKontoInfoPaging GetSKwPaging()
        {
            int pageIndex = 0;
            int pageSize = 25;
            var queryCollection = Request.GetQueryNameValuePairs();
            int.TryParse(queryCollection.First(f => f.Key == "pageIndex").Value, out pageIndex);
            int.TryParse(queryCollection.First(f => f.Key == "pageSize").Value, out pageSize);

            var settings = MachineSettings.GetGlobalSettings();
            int mandNr = 0;
            int.TryParse(queryCollection.First(f => f.Key == "mandNr").Value, out mandNr);
            int kanzleiNr = 0;
            int.TryParse(queryCollection.First(f => f.Key == "kanzleiNr").Value, out kanzleiNr);
            int betriebNr = 0;
            int.TryParse(queryCollection.First(f => f.Key == "betriebNr").Value, out betriebNr);
            int fibu = (int)settings.BaseSystemContext.ConContext.Fibu;
            string sfilter = queryCollection.First(f => f.Key == "filter").Value.ToString();


            // The copied collection carries any "sort(...)" keys on to BuildSortingSQL inside
            // GetSachKontenPaging.
            var qc = new NameValueCollection();
            foreach (var kvp in queryCollection)
            {
                qc.Add(kvp.Key, kvp.Value);
            }

            return GetSachKontenPaging(mandNr, kanzleiNr, betriebNr, fibu, User.Identity.Name, sfilter, pageIndex, pageSize, qc);
        }

        /// <summary>
        /// Collects one SortExpression for each query key that starts with sortKey. The column is
        /// the text inside the parentheses. A value starting with "asc", in any case, gives
        /// Ascending; any other value gives Descending.
        /// </summary>
        public static List<SortExpression> BuildSortExpressions(NameValueCollection queryString, string sortKey, bool isTable)
        {
            var sortExpressions = new List<SortExpression>();
            var removableColumnNrs = new List<string>();
            foreach (string key in queryString.Keys)
            {
                // A key that starts with sortKey but has no "(" makes IndexOf return -1, and
                // Substring(-1) then throws ArgumentOutOfRangeException.
                if (!string.IsNullOrEmpty(key) && key.StartsWith(sortKey))
                {
                    var sortExpression = new SortExpression();
                    // Example: key "sort(NR)" becomes "(NR)" through Substring, and then "NR" once
                    // the parentheses are removed.
                    sortExpression.Key = key.Substring(key.IndexOf("(")).Replace("(", "").Replace(")", "");
                    sortExpression.Logic = "AND";

                    // NameValueCollection joins repeated values of one key with commas, so
                    // "sort(NR)=asc&sort(NR)=desc" reads as "asc,desc" and sorts ascending.
                    sortExpression.Mode = queryString[key].ToLower().StartsWith("asc") ? (SortMode.Ascending) : (SortMode.Descending);
                    sortExpressions.Add(sortExpression);
                    removableColumnNrs.Add(key);
                }
            }
            return sortExpressions;
        }

        public static string BuildSortingSQL(NameValueCollection queryString)
        {
            // Only keys starting with "sort" are used.
            var sortExpressions = SachKontenController.BuildSortExpressions(queryString, "sort", false);
            string sorting = "";
            foreach (var s in sortExpressions)
            {
                // Keys that are not plain identifiers (letters, digits and underscores, not
                // starting with a digit) are dropped. Only such names are placed into the ORDER BY
                // text.
                if (s.Key == null || !Regex.IsMatch(s.Key, @"^[A-Za-z_][A-Za-z0-9_]*$"))
                    continue;
                if (!string.IsNullOrEmpty(sorting))
                {
                    sorting = sorting + ",";
                }
                // Expressions are joined in key order. Example: sort(NR)=asc and
                // sort(BESCHREIBUNG)=desc give " NR asc, BESCHREIBUNG desc".
                sorting = sorting + " " + s.Key + " " + (s.Mode == SortMode.Ascending ? "asc" : "desc");
            }
            // An empty string means no usable sort key, and callers then keep their default "
            // order by NR".
            return sorting;
        }


        /// <summary>
        /// Shared worker for the filtered and sorted Sachkonten page from the KONTEN table. It
        /// follows the same steps as GetPersonenKontenPaging, except that the description column is
        /// BESCHREIBUNG. Sort keys must name NR or BESCHREIBUNG, the columns of the inner SELECT.
        /// </summary>
        private SachKontoInfoPaging GetSachKontenPaging(int mandantNr, int kanzleiNr, int betriebNr, int fibu, string kuerzel, string sFilter = "", int pageIndex = 0, int pageSize = 0, NameValueCollection queryCollection = null)
        {
            var sachKontenPaging = new SachKontoInfoPaging();
            var settings = MachineSettings.GetGlobalSettings();
            int start = pageIndex * pageSize;
            int end = (pageIndex + 1) * pageSize;

            string sortAndPagingExpression = " order by NR";
            if (queryCollection != null)
            {
                string sorting = SachKontenController.BuildSortingSQL(queryCollection);
                if (!string.IsNullOrEmpty(sorting))
                    sortAndPagingExpression = " order by " + sorting;
            }

            try
            {
                using (OdbcConnection TconInd = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    TconInd.Open();
                    //check rights
                    var mand = Mandant.GetMandById2User(mandantNr, kanzleiNr, fibu, kuerzel, TconInd);
                    if (mand == null)
                    {
                        // A missing Mandant or a rights failure returns an empty page with a zero
                        // count and the error.
                        sachKontenPaging.Error = new CManageError("Der Mandant existiert nicht oder die Zugrifsrechte sind unzureichend.");
                        sachKontenPaging.TotalRecordsCount = 0;
                        sachKontenPaging.SachKonten = new SachKontoInfo[0];
                    }
                    else if (mand.Error != null)
                    {
                        sachKontenPaging.Error = new CManageError(mand.Error.ErrorMsg);
                        sachKontenPaging.TotalRecordsCount = 0;
                        sachKontenPaging.SachKonten = new SachKontoInfo[0];
                    }
                    else
                    {
                        string sqlBase = "";
                        string sql = "";

                        string sFilterClause = "";
                        if (!string.IsNullOrEmpty(sFilter))
                        {
                            // Quotes and the whitespace around them become two quotes, as in the
                            // Personenkonten filter.
                            sFilter = Regex.Replace(sFilter, @"(\s*[\']\s*)", "''");
                            string filterNr = "";
                            int nFilterNr = 0;
                            if (int.TryParse(sFilter, out nFilterNr))
                            {
                                filterNr = string.Format(" or NR like('%{0}%')", sFilter);
                            }
                            // The filter matches on BESCHREIBUNG, and for a numeric filter also on
                            // NR as a substring.
                            sFilterClause = string.Format(" and ( BESCHREIBUNG like('%{0}%')  {1} )", sFilter, filterNr);
                        }

                        if (settings.BaseSystemContext.ConContext.DbType == Dralalio.Context.DBType.SqlServer)
                        {
                            sqlBase = string.Format(@"SELECT NR, BESCHREIBUNG
from KONTEN where MANDNR={0} and KANZLEI={1} and FIBU={2} and BETRIEBNR={3} {4}"
    , mandantNr
    , kanzleiNr
    , fibu
    , betriebNr
    , sFilterClause);

                            sql = string.Format(@"
select * from(
select num_suchtab.*, ROW_NUMBER() OVER ( {3}) AS RowNum from
({0}) as num_suchtab 
) as res
where res.RowNum>{1} and res.RowNum<{2}
", sqlBase
 , start
 , end + 1,
 sortAndPagingExpression);
                        }

                        try
                        {
                            List<SachKontoInfo> list = new List<SachKontoInfo>();
                            int recordsCount = 0;
                            using (OdbcCommand cmd = new OdbcCommand($"select count(*) as AGR_COUNT_ALL  from ({sqlBase}) as num_tab", TconInd))
                            {
                                using (OdbcDataReader rdr = cmd.ExecuteReader())
                                {
                                    if (rdr.Read())
                                        recordsCount = CDbFunctions.ConvertDBValueSafe<int>(rdr["AGR_COUNT_ALL"], 0);
                                }
                            }

                            using (OdbcCommand cmd = new OdbcCommand(sql, TconInd))
                            {
                                using (OdbcDataReader rdr = cmd.ExecuteReader())
                                {
                                    while (rdr.Read())
                                    {
                                        long nr = 0;
                                        if (long.TryParse(rdr["NR"].ToString(), out nr))
                                        {
                                            // The KONTEN column BESCHREIBUNG is mapped onto the
                                            // BEZEICHNUNG property of SachKontoInfo.
                                            var personenKontoInfo = new SachKontoInfo()
                                            {
                                                BEZEICHNUNG = rdr["BESCHREIBUNG"].ToString(),
                                                NR = nr
                                            };
                                            list.Add(personenKontoInfo);

                                        }
                                    }
                                }
                            }
                            sachKontenPaging.SachKonten = list.ToArray();
                            sachKontenPaging.TotalRecordsCount = recordsCount;
                        }
                        catch (Exception ex)
                        {
                            // Unlike the Personenkonten version, these catches set only Error.
                            // SachKonten and TotalRecordsCount keep the values the new
                            // SachKontoInfoPaging started with.
                            sachKontenPaging.Error = new CManageError(ex.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                sachKontenPaging.Error = new CManageError(ex.ToString());
            }
            return sachKontenPaging;
        }

        /// <summary>
        /// Holds one parsed sort request from the query string: the column name, a "AND" logic tag,
        /// and the direction as one of the SortMode strings.
        /// </summary>
        public class SortExpression
        {
            public string Key { get; set; }
            public string Logic { get; set; }
            /// <summary>
            /// Holds SortMode.Ascending or SortMode.Descending. BuildSortingSQL compares it by
            /// string equality.
            /// </summary>
            public string Mode { get; set; }
        }

        /// <summary>
        /// String constants for the sort direction. They are static fields, not constants, so code
        /// assigning to them would change the comparison in BuildSortingSQL.
        /// </summary>
        public class SortMode
        {
            public static string Ascending = "Ascending";
            public static string Descending = "Descending";
        }
    }
}
