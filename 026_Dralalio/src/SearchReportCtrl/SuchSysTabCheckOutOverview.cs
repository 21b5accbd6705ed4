/*
 * Builds the SQL for a search listing the documents that have SYS_OUTSOURCED_DOCS rows under the
 * settings' StrKuerzel, each with a computed SYS_STATUS code. The constructors turn the user
 * context into settings for the base class. BuildQuery joins the base filter with the revision,
 * field-right and custom conditions, then joins the folder, archive, workflow and history tables.
 */
using System;

namespace SearchReportCtrl
{
    using common_cs;
    using UAManagement.Archiv;
    using Dralalio.Context;

    public class SuchSysTabCheckOutOverview : SuchTabTypedExt
    {
        public SuchSysTabCheckOutOverview(FelderbeschrBase[] resFields, Tuple<FelderbeschrBase, string>[] tDataFilter, int iLimit, bool bSearchAllRevisionDocs, CUserContext userContext, bool bSilentMode)
            : base(resFields, tDataFilter, iLimit, bSearchAllRevisionDocs, STT_GLB_SETTINGS.FromUserContext(userContext), bSilentMode)
        { }
        public SuchSysTabCheckOutOverview(FelderbeschrBase[] resFields, Tuple<FelderbeschrBase, String>[] tDataFilter, string sCustomFilter, int iLimit, bool bSearchAllRevisionDocs, CUserContext userContext, bool bSilentMode)
            : base(resFields, tDataFilter, sCustomFilter, iLimit, bSearchAllRevisionDocs, STT_GLB_SETTINGS.FromUserContext(userContext), bSilentMode)
        { }

        protected override String BuildQuery(String sCustumDataFilter, int iLimit, bool bSearchAllRevisionDocs, TempTableHandler TMP_V_KUERZEL_ORDNER_EXT, bool bUseStdSort = true, string sCustomOrder = "", string[] convertFieldsToNumeric = null)
        {
            if (!String.IsNullOrEmpty(sCustumDataFilter))
            {
                // The joined {0}_ORDNER table also has an ARO column, so the bare name must be
                // qualified. Only the exact text "ARO =" with one space is rewritten.
                sCustumDataFilter = sCustumDataFilter.Replace("ARO =", "SYS_SUCHTAB.ARO =");
            }

            var sDataFrwd = FieldDescription;

            // SYS_STATUS trace: a history row gives 1. Otherwise, both a SYS_DMS_HEFT and a
            // workflow row give 4, only SYS_DMS_HEFT gives 2, only workflow gives 3, and neither
            // gives 0.
            String sViewFields = @"SYS_SUCHTAB.*, 
CASE WHEN DMS_HISTORY.DOC_ID is null THEN 
	CASE WHEN SYS_DMS_HEFT.ARCHIVID is NULL OR WF_ARC.DOC_ID is NULL THEN
        CASE WHEN SYS_DMS_HEFT.ARCHIVID is null THEN 
		    CASE WHEN WF_ARC.DOC_ID is NULL THEN
			    0
		    ELSE
			    3
		    END
        ELSE
            2
        END
	ELSE
		4
	END
ELSE 
	1 
END 
as SYS_STATUS";

            String sRevisionFilter = "";
            if (!bSearchAllRevisionDocs)
            {
                // Unless all revisions are wanted, only rows with CHILD_COUNT=0 are kept.
                sRevisionFilter = " CHILD_COUNT=0 ";
            }

            String sFieldRightFilter = "";
            if (_SSTSettings.FieldRightEnabled)
            {
                // Adds the HIDE_DOC constraint for StrKuerzel, so hidden documents drop out.
                sFieldRightFilter = FieldIndexRule.BuildSQLWhereConditionFromUAConstraint(FieldIndexRule.GetConstraint(_SSTSettings.StrKuerzel, Action.HIDE_DOC, _SSTSettings.ConnStrUD));
            }

            String sConditions = "";
            // Each non-blank condition is wrapped in parentheses and joined with AND, so an OR
            // inside one cannot widen the others. For example, a base filter f plus the revision
            // filter gives " (f)  AND ( CHILD_COUNT=0 ) ".
            foreach (String sCondition in new String[] { _SQLFilter, sRevisionFilter, sFieldRightFilter, sCustumDataFilter })
            {
                if (!String.IsNullOrWhiteSpace(sCondition))
                {
                    if (!String.IsNullOrWhiteSpace(sConditions))
                    {
                        sConditions += " AND";
                    }
                    sConditions = sConditions + " (" + sCondition + ") ";
                }
            }

            String sWhere = "";
            if (!String.IsNullOrWhiteSpace(sConditions))
            {
                sWhere = " WHERE " + sConditions;
            }

            // StrKuerzel goes raw into the folder table name but quote-escaped into the literal.
            // The grouped and DISTINCT subqueries give one row per document, so the joins add no
            // duplicates.
            String sJoin = string.Format(@"{0}_ORDNER INNER JOIN SYS_SUCHTAB ON SYS_SUCHTAB.ARO={0}_ORDNER.ARO
INNER JOIN ( select LOCK_DOC_UID, KUERZEL from SYS_OUTSOURCED_DOCS group by LOCK_DOC_UID, KUERZEL) as SYS_OUTS_DOCS_USER
on (SYS_SUCHTAB.UID_THIS=SYS_OUTS_DOCS_USER.LOCK_DOC_UID AND SYS_OUTS_DOCS_USER.KUERZEL='{1}')
",
_SSTSettings.StrKuerzel, (_SSTSettings.StrKuerzel ?? "").Replace("'", "''")) + @"
LEFT JOIN (SELECT DISTINCT DOC_ID FROM SYS_WF_ARC) as WF_ARC on WF_ARC.DOC_ID=SYS_SUCHTAB.UID_BASE
LEFT JOIN SYS_DMS_HEFT  on SYS_DMS_HEFT.ARCHIVID=SYS_SUCHTAB.UID_THIS
LEFT JOIN (SELECT DISTINCT DOC_ID from SYS_DMS_HISTORY) as DMS_HISTORY on DMS_HISTORY.DOC_ID=SYS_SUCHTAB.UID_BASE
";
            // Newest documents come first.
            String sOrder = "A_DATUM DESC, A_ZEIT DESC";
            // MSSQL caps rows with TOP, and other databases use a trailing LIMIT.
            if (_SSTSettings.DbType == DBType.MSSQL)
            {
                return string.Format("SELECT TOP {0} {1} FROM {2} {3} ORDER BY {4}", iLimit, sViewFields, sJoin, sWhere, sOrder);
            }
            else
            {
                return string.Format("SELECT {0} FROM {1} {2} ORDER BY {3} LIMIT {4}", sViewFields, sJoin, sWhere, sOrder, iLimit);
            }
        }

    }
}
