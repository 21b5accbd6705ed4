/*
 * Runs a search query for one page of rows and, in the same pass, counts all matching rows plus
 * optional per-column counts for grid summaries. The constructor opens an ODBC connection and a
 * temporary table and lets the inherited code run the data query. It then wraps the unpaged base
 * query in one aggregate select whose single row fills TotalRowsCount and SummeriesResult. The
 * overridden BuildQuery adds ROW_NUMBER paging on top of the base query using the stored bounds
 * and order text, so those fields are set first in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using UAManagement;
using UAManagement.Archiv;
using UAManagement.Helpers;

namespace common_cs
{
    public class SuchTabTypedPaging : SuchTabTypedExt
    {
        /// <summary>
        /// Maps each summary alias such as 'AGR_count_X' to the value read from the aggregate
        /// query; it starts empty and gets one entry per requested count.
        /// </summary>
        private Dictionary<string, object> _igSummeriesResult = new Dictionary<string, object>();
        /// <summary>
        /// Exclusive lower and inclusive upper ROW_NUMBER bounds used by BuildQuery.
        /// </summary>
        private int _iLimitFrom;
        private int _iLimitTo;



        public Dictionary<string, object> SummeriesResult
        {
            get { return _igSummeriesResult; }
            set { _igSummeriesResult = value; }
        }


        /// <summary>
        /// Number of rows in the unpaged query, read from AGR_COUNT_ALL; stays 0 if the aggregate
        /// query returns no row.
        /// </summary>
        public int TotalRowsCount { get; set; }

        /// <summary>
        /// Order clause including the 'order by' keyword, used both in the inner query and inside
        /// ROW_NUMBER OVER; null or empty selects the default order.
        /// </summary>
        private string _customPagingOrderSQL;


        public SuchTabTypedPaging(FelderbeschrBase[] resFields, Tuple<FelderbeschrBase, string>[] tDataFilter, string sCustomFilter, int iLimit,
     bool bSearchAllRevisionDocs, STT_GLB_SETTINGS userContext, bool bSilentMode, int limitFrom, int limitTo, string customPagingOrderSQL,NameValueCollection igSummeries = null, bool bFillDataRows = true, bool bFillSummeryRows = true)
     : base(resFields, tDataFilter, sCustomFilter, iLimit, bSearchAllRevisionDocs, userContext, bSilentMode)
        {

            // Set before any query is built, because BuildQuery reads these fields.
            _iLimitFrom = limitFrom;
            _iLimitTo = limitTo;
            _customPagingOrderSQL = customPagingOrderSQL;

            // The connection and temporary table live only for the constructor; both queries use
            // them, and both are disposed before it returns.
            using (var conn = new System.Data.Odbc.OdbcConnection(userContext.ConnStrUD))
            {
                conn.Open();

                using (var tmpTbl = TempTableHandler.Create_TAB_V_KUERZEL_ORDNER_EXT(userContext.DbType, userContext.StrKuerzel, conn))
                {

                    if (bFillDataRows)
                    {
                        base.BuildSQLQueryAndExecute(conn, tmpTbl);
                    }
                    string colsForSummaries = "";

                    if (bFillSummeryRows)
                    {
                        if (igSummeries != null)
                        {
                            foreach (var colName in igSummeries.AllKeys)
                            {
                                string colNameStripped = "";
                              
                                if (colName.Contains("summaries("))
                                {
                                   // Takes the text between 'summaries(' and the last character,
                                   // so 'summaries(X)' gives 'X'; columns this result does not
                                   // know are skipped.
                                   colNameStripped = colName.Substring(@"summaries(".Length, colName.Length - (@"summaries(".Length + 1));
                                    if (IsColumnExist(colNameStripped))
                                    {
                                        var col = Columns[colNameStripped];
                                        bool isDateType = col.DataType == typeof(DateTime);
                                        foreach (var summary in igSummeries[colName].Split(','))
                                        {
                                            // Only 'count' produces SQL; other names in the
                                            // comma-separated list are ignored.
                                            if(summary == "count")
                                            {
                                                if (!string.IsNullOrEmpty(colsForSummaries))
                                                {
                                                    colsForSummaries += " , ";
                                                }

                                                // A repeated 'count' for the same column makes
                                                // SummeriesResult.Add throw on the duplicate alias.
                                                var columnKey = string.Format("AGR_{0}_{1}", summary, colNameStripped);
                                                if (summary == "count")
                                                {
                                                    if (isDateType)
                                                    {
                                                        // Counts only non-empty values; for DateTime columns
                                                        // a fixed placeholder date also counts as empty.
                                                        colsForSummaries += string.Format(@"count(CASE WHEN LEN({0}) > 0 AND  {0} <> '1900-01-01' THEN 1 END) as {1}", colNameStripped, columnKey);
                                                    }
                                                    else
                                                    {
                                                        colsForSummaries += string.Format(@"count(CASE WHEN LEN({0}) > 0 THEN 1 END) as {1}", colNameStripped,columnKey);
                                                    }
                                                    
                                                }
                                                else
                                                {
                                                    colsForSummaries += string.Format("{0}({1}) as {2}", summary, colNameStripped,columnKey);
                                                }
                                                
                                                SummeriesResult.Add(columnKey, 0);
                                            }
                                            
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(colsForSummaries))
                    {
                        colsForSummaries = " , " + colsForSummaries;
                    }


                  

                    // Calls the base BuildQuery directly, so the totals cover the unpaged result
                    // rather than one page, with its limit capped at 1000.
                    var sSQLQuery = base.BuildQuery(CustumDataFilter, Math.Min(Limit, 1000), SearchAllRevisionDocs, tmpTbl);

                    // One round trip yields the total and all summaries, e.g. 'select count(*) as
                    // AGR_COUNT_ALL , count(CASE ...) as AGR_count_X from (...) as num_tab'.
                    var sCmd = new System.Data.Odbc.OdbcCommand(string.Format("select count(*) as AGR_COUNT_ALL {1} from ({0}) as num_tab", sSQLQuery, colsForSummaries), conn);

                    using (var rdr = sCmd.ExecuteReader())
                    {
                        if (rdr.Read())
                        {
                            TotalRowsCount = CDbFunctions.ConvertDBValueSafe<int>(rdr["AGR_COUNT_ALL"], 0);
                            // Iterates over a copy of the keys so values can be replaced inside
                            // the loop.
                            foreach (var key in SummeriesResult.Keys.ToArray())
                            {
                                SummeriesResult[key] = rdr[key];
                            }
                        }
                    }
                }
            }
        }


        

        /// <summary>
        /// Empty, so a virtual call to this method on this type runs no query; the constructor
        /// reaches the inherited version through base.
        /// </summary>
        protected override void BuildSQLQueryAndExecute(System.Data.Odbc.OdbcConnection conn, TempTableHandler TMP_V_KUERZEL_ORDNER_EXT, string[] convertFieldsToNumeric = null)
        {
        }


        protected override string BuildQuery(string sCustumDataFilter, int iLimit, bool bSearchAllRevisionDocs, TempTableHandler TMP_V_KUERZEL_ORDNER_EXT,
            bool bUseStdSort = true, string sCustomOrder = "", string[] convertFieldsToNumeric = null)
        {

            var useStdOrder = false;
            var _customSQL = _customPagingOrderSQL;
            // Without a custom order the default order on A_DATUM and A_ZEIT descending is used,
            // and only then is useStdOrder passed as true.
            if (string.IsNullOrEmpty(_customPagingOrderSQL))
            {
                _customSQL = @"order by A_DATUM desc, A_ZEIT desc";
                useStdOrder = true;
            }

          


            var sLimitFrom = _iLimitFrom;
            var sLimitTo = _iLimitTo;
            // The inner limit never exceeds limitTo, the last row number the page needs.
            var sSQLQueryIn = base.BuildQuery(sCustumDataFilter, Math.Min(iLimit, sLimitTo), bSearchAllRevisionDocs, TMP_V_KUERZEL_ORDNER_EXT,useStdOrder, _customSQL, convertFieldsToNumeric);

            // The replacement affects only the ROW_NUMBER order, not the inner query already
            // built, and needs spaces around the name: 'order by UMSATZ desc' matches, but 'order
            // by UMSATZ' at the very end does not.
            _customSQL = _customSQL.Replace(@" UMSATZ ", @" UMSATZ_CONV_DECIMAL ");
            // limitFrom is exclusive and limitTo inclusive: limitFrom 0 and limitTo 20 give rows 1 to 20.
            return string.Format(@"
select * from(
select num_suchtab.*, ROW_NUMBER() OVER ( {3}) AS RowNum from
({0}) as num_suchtab 
) as res
where res.RowNum>{1} and res.RowNum<={2} order by RowNum asc
",
                        sSQLQueryIn,
                        sLimitFrom,
                        sLimitTo,
                        _customSQL
                        );
        }
    }

   

}
