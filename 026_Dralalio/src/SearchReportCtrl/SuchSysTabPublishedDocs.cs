/*
 * Builds the SQL that lists published documents for the folder table named by the user's
 * abbreviation. It joins search-table rows with their publication records and with the first and
 * last login time per deep link. BuildQuery ANDs the inherited _SQLFilter, an optional revision
 * filter and the caller's filter. When field rights are on, it also inner-joins a rule subquery.
 * Results are sorted newest issue first and capped with TOP on SQL Server or LIMIT elsewhere,
 * using settings taken from the user context given to the constructor.
 */
using common_cs;
using System;
using System.Linq;
using Dralalio.Context;
using UAManagement.Archiv;
using UAManagement.DBAccess;
using System.Data;

namespace SearchReportCtrl
{
    /// <summary>
    /// Implementiert einen einfachen Suchtab
    /// </summary>
    public class SuchSysTabPublishedDocs: SuchTabTypedExt
    {
  
        #region ctor

        /// <summary>
        /// Ctor
        /// </summary>
        public SuchSysTabPublishedDocs(FelderbeschrBase[] resFields,
                                       string sCustomFilter, int iLimit,
                                       CUserContext userContext
            ) : base(resFields, null, sCustomFilter, iLimit, true, STT_GLB_SETTINGS.FromUserContext(userContext), false)
        {

        }
        #endregion

        protected override string BuildQuery(string sCustumDataFilter, int iLimit, bool bSearchAllRevisionDocs,
                                          TempTableHandler TMP_V_KUERZEL_ORDNER_EXT, bool bUseStdSort = true,
                                          string sCustomOrder = "", string[] convertFieldsToNumeric = null)
        {
            if (!string.IsNullOrEmpty(sCustumDataFilter))
            {
                // Both SYS_SUCHTAB and the folder table carry ARO, so a bare "ARO =" would be
                // ambiguous. Only that exact spelling with one space is qualified.
                sCustumDataFilter = sCustumDataFilter.Replace("ARO =", "SYS_SUCHTAB.ARO =");
            }
  
            var fieldDescription = FieldDescription;
            string strSuchInRevisionen = "";
            string strRetVal = "";
            string strXFields = "";

            // The published-docs subquery exposes its DOC_UID as PD_DOC_UID, and DEEP_LINK_ACCESS
            // adds FIRST_ACCESS and LAST_ACCESS to each row.
            strXFields += "SYS_SUCHTAB.*, SYS_PUBLISHED_DOCS_V.*, DEEP_LINK_ACCESS.*";
            var fieldRestrinctionsStr = "";
            if (_SSTSettings.FieldRightEnabled)
            {
                // The HIDE_DOC constraint for the abbreviation is turned into SQL for the current
                // database type. An empty constraint leaves the restriction join out.
                string strFieldRightRule = FieldIndexRule.GetConstraint(_SSTSettings.StrKuerzel, common_cs.Action.HIDE_DOC,
                    _SSTSettings.ConnStrUD);
                if (!string.IsNullOrEmpty(strFieldRightRule))
                {
                    fieldRestrinctionsStr = FieldIndexRule.BuildSQLQueryFromUAConstraint(strFieldRightRule,
                        _SSTSettings.DbType);
                }
            }

            // Suche ohne Revisionen
            strSuchInRevisionen = "";
            if (!bSearchAllRevisionDocs)
            {
                // Keeps only rows with CHILD_COUNT=0 unless all revisions are requested.
                strSuchInRevisionen = " CHILD_COUNT=0 ";
            }

            // Filter basteln: _SQLFilter, strSuchInRevisionen, sCustumDataFilter
            var filterSQLArray =  new string[] {_SQLFilter, strSuchInRevisionen, sCustumDataFilter };
            string filterSQLStr = "";
            // Blank parts are skipped, so no dangling AND appears. For example, _SQLFilter "A"
            // with the revision filter and an empty custom filter gives " (A)  AND ( CHILD_COUNT=0
            // ) ".
            foreach (var strFilter in filterSQLArray)
            {
                if (!string.IsNullOrWhiteSpace(strFilter))
                {
                    // AND, wenn nicht 1. Element
                    if (!string.IsNullOrWhiteSpace(filterSQLStr))
                    {
                        filterSQLStr = filterSQLStr + " AND";
                    }
                    filterSQLStr = filterSQLStr + " (" + strFilter + ") ";
                }
            }
          
            string filterStr = "";
            if (!string.IsNullOrWhiteSpace(filterSQLStr))
            {
                // WHERE is added only when at least one part is non-blank.
                filterStr = " WHERE " + filterSQLStr;
            }

            string orderCnd =   $"ISSUED_TIME DESC";


            // The inner join yields one row per publication record of a document. The LEFT JOIN
            // keeps publications without login logs, with FIRST_ACCESS and LAST_ACCESS then null.
            var joinStr = $"{_SSTSettings.StrKuerzel}_ORDNER INNER JOIN SYS_SUCHTAB ON SYS_SUCHTAB.ARO={_SSTSettings.StrKuerzel}_ORDNER.ARO\r\n" +
                              "INNER JOIN ( select LINK_ID, ISSUE_TYPE, ISSUED_TO_NAME, ISSUED_TIME, DOC_UID as PD_DOC_UID, ISSUED_FROM, ISSUED_FROM_NAME, ISSUED_TO, VALID_FROM, VALID_TO from V_SYS_PUBLISHED_DOCS) as SYS_PUBLISHED_DOCS_V\r\n" +
                              "on (SYS_SUCHTAB.UID_THIS=SYS_PUBLISHED_DOCS_V.PD_DOC_UID)\r\n"+
                              "\r\nLEFT JOIN (SELECT min(SERVER_TIME) as FIRST_ACCESS, max(SERVER_TIME) as LAST_ACCESS, DEEP_LINK_ID FROM V_LOGIN_LOGS group by DEEP_LINK_ID) as DEEP_LINK_ACCESS on DEEP_LINK_ACCESS.DEEP_LINK_ID=SYS_PUBLISHED_DOCS_V.LINK_ID\r\n";
            if (!string.IsNullOrEmpty(fieldRestrinctionsStr))
            {
                // Limits results to documents whose UID appears in the field-rule subquery.
                joinStr = joinStr + string.Format(" INNER JOIN ({0}) as SYS_SUCHTAB_FIELD_RULES on (SYS_SUCHTAB_FIELD_RULES.DOC_UID= SYS_SUCHTAB.UID_THIS) ",
                fieldRestrinctionsStr);
            }

            // limitierte Anzahl
            if (_SSTSettings.DbType == DBType.SqlServer)
            {
                // ORDER BY is applied before the row cap, so the iLimit most recently issued rows
                // are returned. SQL Server puts TOP before the column list, while other databases
                // append LIMIT.
                strRetVal = string.Format("SELECT TOP {0} {1} FROM {2} {3} ORDER BY {4}", iLimit, strXFields, joinStr, filterStr, orderCnd);
            }
            else
            {
                strRetVal = string.Format("SELECT {0} FROM {1} {2} ORDER BY {3} LIMIT {4}", strXFields, joinStr, filterStr, orderCnd, iLimit);
            }

            return strRetVal;
        }
    }
}
