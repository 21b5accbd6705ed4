// Added for the build: SuchSysTabWfRecherche, the search table for a document that the user may
// read through the workflow archive research (group "WF-Archivrecherche" and an action taken in the
// document's workflow; the callers check WorkflowManager.HasWorkflowArchivRechercheAccess first).
// It reads SYS_SUCHTAB like SuchTabTypedExt, with the same field filter, revision, deleted-flag and
// field-right rules, but without the restriction to the folders (ARO) the user has rights on.
using System;
using Dralalio.Context;
using UAManagement;
using UAManagement.Archiv;

namespace common_cs
{
    public class SuchSysTabWfRecherche : SuchTabTypedExt
    {
        public SuchSysTabWfRecherche(FelderbeschrBase[] resFields, Tuple<FelderbeschrBase, string>[] tDataFilter, int iLimit,
            bool bSearchAllRevisionDocs, CUserContext userContext, bool bSilentMode)
            : base(resFields, tDataFilter, iLimit, bSearchAllRevisionDocs, STT_GLB_SETTINGS.FromUserContext(userContext), bSilentMode)
        {
        }

        public SuchSysTabWfRecherche(FelderbeschrBase[] resFields, Tuple<FelderbeschrBase, string>[] tDataFilter, string sCustomFilter,
            int iLimit, bool bSearchAllRevisionDocs, CUserContext userContext, bool bSilentMode)
            : base(resFields, tDataFilter, sCustomFilter, iLimit, bSearchAllRevisionDocs, STT_GLB_SETTINGS.FromUserContext(userContext), bSilentMode)
        {
        }

        protected override string BuildQuery(string sCustumDataFilter, int iLimit, bool bSearchAllRevisionDocs,
            TempTableHandler TMP_V_KUERZEL_ORDNER_EXT, bool bUseStdSort = true, string sCustomOrder = "", string[] convertFieldsToNumeric = null)
        {
            string strWhere = "";
            foreach (string cond in new string[] { _SQLFilter, bSearchAllRevisionDocs ? null : "CHILD_COUNT=0", sCustumDataFilter })
            {
                if (string.IsNullOrWhiteSpace(cond))
                    continue;
                if (strWhere.Length > 0)
                    strWhere += " AND";
                strWhere += " (" + cond + ") ";
            }

            string joins = "";
            if (!_SSTSettings.ShowFibuDeleted)
                joins += " inner join V_SYS_ARC_DOC_WITHOUT_DELETED on (V_SYS_ARC_DOC_WITHOUT_DELETED.UID_THIS_VSADWD=SYS_SUCHTAB.UID_THIS) ";
            if (_SSTSettings.FieldRightEnabled)
            {
                string constraint = FieldIndexRule.GetConstraint(_SSTSettings.StrKuerzel, Action.HIDE_DOC, _SSTSettings.ConnStrUD);
                if (!string.IsNullOrEmpty(constraint))
                    joins += string.Format(" INNER JOIN ({0}) as SYS_SUCHTAB_FIELD_RULES on (SYS_SUCHTAB_FIELD_RULES.DOC_UID= SYS_SUCHTAB.UID_THIS) ",
                        FieldIndexRule.BuildSQLQueryFromUAConstraint(constraint, _SSTSettings.DbType));
            }

            string where = strWhere.Length > 0 ? " WHERE" + strWhere : "";
            string order = bUseStdSort || string.IsNullOrEmpty(sCustomOrder) ? "ORDER BY SYS_SUCHTAB.SYS_TSA DESC" : sCustomOrder;
            if (_SSTSettings.DbType == DBType.MSSQL)
                return string.Format("SELECT TOP {0} SYS_SUCHTAB.* FROM SYS_SUCHTAB {1}{2} {3}", iLimit, joins, where, order);
            return string.Format("SELECT SYS_SUCHTAB.* FROM SYS_SUCHTAB {0}{1} {2} LIMIT {3}", joins, where, order, iLimit);
        }
    }
}
