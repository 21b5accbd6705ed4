/*
 * Builds a SQL search over SYS_SUCHTAB from per-field search values, runs it over ODBC and holds
 * the result as a typed DataTable. Both constructors go through Init, which turns the field/value
 * pairs into a WHERE fragment (full-text values are reshaped by PrepareForFulltextSearch),
 * assembles the full SELECT in BuildQuery, creates one typed column per result field, and reads
 * the rows in FillData. FillData also records which columns stayed empty in every row, which
 * IsColumnEmpty reads later. IsCellLocked decides per cell from column captions and cell values,
 * and only when field validation is on.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.Odbc;
using System.Collections.Generic;

using UAManagement.Archiv;
using UAManagement.Helpers;

using Dralalio.Context;
using System.Text.RegularExpressions;

namespace common_cs
{
    /// <summary>
    /// DataTable whose columns come from the result fields given to the constructor; it is queried
    /// and filled inside the constructor.
    /// </summary>
    public class SuchTabTyped : DataTable
    {
        /// <summary>
        /// Complete SELECT text built by BuildQuery; FillData executes exactly this string.
        /// </summary>
        private string _SQLQuery;
        public string SQLQuery { get { return _SQLQuery; } }

        /// <summary>
        /// WHERE fragment from the field filters: null when no pairs were given, "1=0" when a value
        /// could not be turned into a condition.
        /// </summary>
        private string _SQLFilter;
        public string SQLFilter { get { return _SQLFilter; } }

        /// <summary>
        /// Joins one condition per non-empty value with AND. Empty values are skipped, so all-empty
        /// input yields "". Returns null as soon as any value cannot be searched (a too-short
        /// full-text term or a value with no readable date), which Init turns into "1=0".
        /// </summary>
        private string BuildSQLFieldsFilter(Tuple<FelderbeschrBase, string>[] fieldsFilter, DBType dbType)
        {
            List<FelderbeschrBase> lField = new List<FelderbeschrBase>();
            List<string> lValues = new List<string>();
            foreach (Tuple<FelderbeschrBase, string> tuple in fieldsFilter)
            {
                lField.Add(tuple.Item1);
                lValues.Add(tuple.Item2);
            }

            string result = "";
            if (lValues.Count == 0)
                return null;

            for (int i = 0; i < lValues.Count; i++)
            {
                string sFilterCondition = "";
                FelderbeschrBase field = lField[i];
                enumMaskenElemente elemArt = (enumMaskenElemente)(field._art);
                string sSearchValue = lValues[i];
                if (!string.IsNullOrEmpty(sSearchValue))
                {
                    // Backslashes are doubled and single quotes become "_" (LIKE's
                    // any-one-character wildcard), so the value cannot close the quoted literal it
                    // is placed into.
                    sSearchValue = sSearchValue.Replace(@"\", @"\\");
                    sSearchValue = sSearchValue.Replace("'", "_");

                    if (elemArt == enumMaskenElemente.Memo)
                    {
                        //volltext suche
                        if (sSearchValue == "")
                            return null;

                        // For SQLSERVER12 and SQLITE no case sets a condition, so a memo value
                        // adds nothing to the filter.
                        switch (dbType)
                        {
                            case DBType.SQLSERVER12:
                            case DBType.SQLITE:
                                break;

                            case DBType.MYSQL56:
                                {
                                    sSearchValue = PrepareForFulltextSearch(sSearchValue, DBType.MYSQL56);
                                    if (sSearchValue == null)
                                        return null;

                                    // In boolean mode the + / - prefixes and trailing * the user
                                    // typed keep their MySQL meaning.
                                    sFilterCondition = string.Format(" MATCH ({0}) AGAINST ('{1}' IN BOOLEAN MODE)", field._internName, sSearchValue);
                                    break;
                                }
                            case DBType.SQLSERVER11:
                                {
                                    sSearchValue = PrepareForFulltextSearch(sSearchValue, DBType.SQLSERVER11);

                                    if (sSearchValue == null)
                                        return null;

                                    sFilterCondition = string.Format(" CONTAINS ({0},'{1}')", field._internName, sSearchValue);
                                    break;
                                }
                            case DBType.POSTGRES:
                                {
                                    sSearchValue = PrepareForFulltextSearch(sSearchValue, DBType.POSTGRES);
                                    if (sSearchValue == null)
                                        return null;

                                    // Same CONTAINS form as SQL Server 11, but compared with >0.
                                    sFilterCondition = string.Format(" CONTAINS ({0},'{1}')>0", field._internName, sSearchValue);
                                    break;
                                }
                        }
                    }
                    else
                    {
                        // Literal % is escaped before * is turned into %, so the user's own
                        // wildcards are not escaped. Example: "ab*%" becomes "ab*\%" and then
                        // "ab%\%".
                        sSearchValue = sSearchValue.Replace("%", @"\%");
                        sSearchValue = sSearchValue.Replace('*', '%');
                        if (elemArt == enumMaskenElemente.Datum || elemArt == enumMaskenElemente.Datum_Manuell)
                        {
                            if (sSearchValue == "")
                                return null;

                            // Date fields expect one or two dates in the value; ParseDates
                            // supplies matches with year, month and day groups.
                            MatchCollection dateMatches = CHelpers.ParseDates(sSearchValue, false);
                            if (dateMatches.Count > 0)
                            {
                                // Dates are written as year-month-day from the named groups.
                                string sDate = string.Format("{0}-{1}-{2}", dateMatches[0].Groups["year"], dateMatches[0].Groups["month"], dateMatches[0].Groups["day"]);

                                // A date at the very start of the value is a lower bound, and a
                                // second date adds an upper bound, giving "F>='y-m-d' AND
                                // F<='y-m-d'". A single date preceded by other text becomes only
                                // an upper bound "F<='y-m-d'".
                                if (dateMatches[0].Index == 0)
                                {
                                    sFilterCondition += string.Format(" {0}>='{1}'", field._internName, sDate);

                                    if (dateMatches.Count > 1)
                                    {
                                        sDate = string.Format("{0}-{1}-{2}", dateMatches[1].Groups["year"], dateMatches[1].Groups["month"], dateMatches[1].Groups["day"]);
                                        sFilterCondition += string.Format(" AND {0}<='{1}'", field._internName, sDate);
                                    }
                                }
                                else
                                {
                                    sFilterCondition += string.Format(" {0}<='{1}'", field._internName, sDate);
                                }
                            }
                            else
                            {
                                //fehlerhaftes datumsformat
                                return null;
                            }
                        }
                        else
                        {
                            // Plain fields use LIKE. Without a * the pattern compares the whole
                            // value.
                            sFilterCondition = string.Format(" {0} LIKE '{1}'", field._internName, sSearchValue);
                        }
                    }

                    // AND is added only between two non-empty conditions, so a skipped memo
                    // condition leaves no dangling AND.
                    if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(sFilterCondition))
                        result += " AND ";
                    result += sFilterCondition;
                }
            }
            return result;
        }

        /// <summary>
        /// Reshapes a full-text value for the given database. It returns null for a term too short
        /// to search, rewrites a single date into both day orders, and for SQL Server 11 turns
        /// space-separated words into CONTAINS boolean syntax.
        /// </summary>
        internal static string PrepareForFulltextSearch(string strValue, DBType dbtype)
        {

            Regex rex = new Regex(@"\*");
            MatchCollection matches = rex.Matches(strValue);
            int iCountWildcards = 0;
            for (int i = 0; i < matches.Count; i++)
            {
                // Only asterisks in the first or last position count as wildcards.
                if (matches[i].Index == 0 || matches[i].Index == strValue.Length - 1)
                    iCountWildcards++;
            }

            // Without such a wildcard at least four characters are needed: "ab" gives null, while
            // "ab*" is kept.
            if(iCountWildcards == 0 && strValue.Length < 4) {
                return null;
            }  

            matches = CHelpers.ParseDates(strValue, false);
            // With exactly one date, both year-month-day and day-month-year forms are searched, so
            // either stored order matches.
            if (matches.Count == 1)    //es wird nur nach genau einem datum gesucht
            {
                string sDate = string.Format("{0}-{1}-{2}", matches[0].Groups["year"], matches[0].Groups["month"], matches[0].Groups["day"]);

                // Placeholder order {2}-{1}-{0} puts day first.
                string sOtherDateFormat = string.Format("{2}-{1}-{0}", matches[0].Groups["year"], matches[0].Groups["month"], matches[0].Groups["day"]);

                // SQL Server needs an explicit OR between the phrases; the others get the two
                // quoted phrases side by side.
                if (dbtype == DBType.SQLSERVER11)
                    strValue = string.Format("\"{0}\" OR \"{1}\"", sDate, sOtherDateFormat);
                else
                    strValue = string.Format("\"{0}\" \"{1}\"", sDate, sOtherDateFormat);
            }
            else if (dbtype == DBType.SQLSERVER11)
            {
                // The pattern matches any double-quote character, so words are rewritten only when
                // the user typed no quotes.
                if (Regex.Match(strValue, "\"*\"").Success == false)
                {
                    string sNewSearchValue = "";
                    // Each term is one run of non-whitespace characters.
                    MatchCollection terms = Regex.Matches(strValue, @"(?<term>[^\s]+?)(\s|$)");
                    for (int i = 0; i < terms.Count; i++)
                    {
                        if (terms[i].Groups["term"].Success)
                        {
                            string sTerm = terms[i].Groups["term"].Value;
                            if (string.IsNullOrEmpty(sNewSearchValue))
                            {
                                // The first term gets no operator, so a leading + or - is dropped.
                                if (sTerm[0] == '+' || sTerm[0] == '-')
                                {
                                    sTerm = string.Format("\"{0}\"", sTerm.Substring(1));
                                }
                                else
                                {
                                    sTerm = string.Format("\"{0}\"", sTerm);
                                }
                            }
                            else
                            {
                                // Later terms: + means AND, - means AND NOT, anything else OR.
                                // Example: "alpha +beta -gamma delta" becomes "alpha" AND "beta"
                                // AND NOT "gamma" OR "delta", each word in double quotes.
                                if (sTerm[0] == '+')
                                {
                                    sTerm = string.Format(" AND \"{0}\"", sTerm.Substring(1));
                                }
                                else if (sTerm[0] == '-')
                                {
                                    sTerm = string.Format(" AND NOT \"{0}\"", sTerm.Substring(1));
                                }
                                else
                                {
                                    sTerm = string.Format(" OR \"{0}\"", sTerm);
                                }
                            }
                            sNewSearchValue += sTerm;
                        }
                    }
                    strValue = sNewSearchValue;
                }
            }
            return strValue;
        }

        /// <summary>
        /// One flag per result column, true until some row holds a non-null value; allocated at
        /// twice the field count, of which FillData and IsColumnEmpty index the first part.
        /// </summary>
        bool[] _EmptyFields;
        string[] _LockedFields;

        /// <summary>
        /// Result fields. Their order is the column order, and FillData addresses columns by the
        /// same index.
        /// </summary>
        private FelderbeschrBase[] _ResFields;

        /// <summary>
        /// When set, errors are not shown in message boxes and Init does not rethrow.
        /// </summary>
        private bool _bSilentMode;
        private CUserContext _UserContext;

        /// <summary>
        /// Same as the other constructor without a custom filter.
        /// </summary>
        public SuchTabTyped(FelderbeschrBase[] resFields, Tuple<FelderbeschrBase, string>[] tDataFilter, int iLimit, bool bSearchAllRevisionDocs,
            CUserContext userContext, bool bSilentMode)
        {
            Init(resFields, tDataFilter, null, iLimit, bSearchAllRevisionDocs, userContext, bSilentMode);
        }

        /// <summary>
        /// sCustomFilter is added unchanged as one more AND term of the WHERE clause.
        /// </summary>
        public SuchTabTyped(FelderbeschrBase[] resFields, Tuple<FelderbeschrBase, string>[] tDataFilter,
            string sCustomFilter, int iLimit, bool bSearchAllRevisionDocs, CUserContext userContext, bool bSilentMode)
        {
            Init(resFields, tDataFilter, sCustomFilter, iLimit, bSearchAllRevisionDocs, userContext, bSilentMode);
        }

        /// <summary>
        /// Order matters: SQLFilter must exist before BuildQuery reads it, and the context and
        /// fields must be stored before BuildQuery, BuildTableHeader and FillData use them. The
        /// field filter uses the userContext parameter because _UserContext is not yet set at that
        /// point.
        /// </summary>
        private void Init(FelderbeschrBase[] resFields, Tuple<FelderbeschrBase, string>[] tDataFilter,
            string sCustumDataFilter, int iLimit, bool bSearchAllRevisionDocs,
            CUserContext userContext, bool bSilentMode)
        {
            try
            {
                if (tDataFilter != null && tDataFilter.Length > 0)
                {
                    // null means a value that cannot be searched (an unreadable date, a too short
                    // full-text term): then no document matches, instead of all of them.
                    _SQLFilter = BuildSQLFieldsFilter(tDataFilter, userContext.Data.SystemContext.Data.DBContext.DbType) ?? "1=0";
                }

                _UserContext = userContext;
                _bSilentMode = bSilentMode;
                _ResFields = resFields;

                _SQLQuery = BuildQuery(sCustumDataFilter, iLimit, bSearchAllRevisionDocs);

                BuildTableHeader(sCustumDataFilter, iLimit, bSearchAllRevisionDocs);

                FillData();
            }
            catch (Exception)
            {
                // In silent mode the exception is swallowed and the table keeps whatever columns
                // and rows were added before the failure.
                if (!bSilentMode)
                {
                    MessageBox.Show("Die angegebene Suchabfrage ist ungültig!", "Archiv-Suche", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Otherwise the message is shown and the exception goes on to the caller.
                    throw;
                }
            }
        }

        private void BuildTableHeader(string sCustumDataFilter, int iLimit, bool bSearchAllRevisionDocs)
        {
            int iFields = _ResFields.Length;
            for (int j = 0; j < iFields; j++)
            {
                FelderbeschrBase field = _ResFields[j];
                // The column name comes from _internName, and FillData matches this name against
                // the reader's column names.
                field._internName = field.InternName;
                DataColumn col = new DataColumn(field._internName);
                col.Caption = field._externName;

                // Column types match what ConvertFieldValue produces for the same field type
                // (DOUBLE to decimal).
                switch ((enumMaskenElemente)field._art)
                {
                    case enumMaskenElemente.Datum:
                    case enumMaskenElemente.Datum_Manuell:
                    case enumMaskenElemente.DatumUhrzeit: col.DataType = typeof(DateTime); break;
                    case enumMaskenElemente.DOUBLE: col.DataType = typeof(decimal); break;
                    case enumMaskenElemente.Integerfeld: col.DataType = typeof(Int32); break;
                    case enumMaskenElemente.BOOLEAN: col.DataType = typeof(bool); break;
                    default: col.DataType = typeof(string); break;
                }
                this.Columns.Add(col);
            }
        }

        private string BuildQuery(string sCustumDataFilter, int iLimit, bool bSearchAllRevisionDocs)
        {
            if (!string.IsNullOrEmpty(sCustumDataFilter))
            {
                // Prefixes ARO with SYS_SUCHTAB because the joined _ORDNER table also has an ARO
                // column; only the exact text "ARO =" is rewritten.
                sCustumDataFilter = sCustumDataFilter.Replace("ARO =", "SYS_SUCHTAB.ARO =");
            }

            // SYS_STATUS checks in priority order: 1 if the document has history, else 2 if it is
            // in SYS_DMS_HEFT, else 3 if it is in SYS_WF_ARC, else 0.
            string sSysStatusFields =
                @"SYS_SUCHTAB.*, 
CASE WHEN DMS_HISTORY.DOC_ID is null THEN 
	CASE WHEN SYS_DMS_HEFT.ARCHIVID is NULL THEN
		CASE WHEN WF_ARC.DOC_ID is NULL THEN
			0
		ELSE
			3
		END
	ELSE
		2
	END
ELSE 
	1 
END 
as SYS_STATUS";

            string sRevisionFilterCondition = "";
            // Unless all revisions are wanted, only rows with CHILD_COUNT=0 are returned.
            if (bSearchAllRevisionDocs == false)
                sRevisionFilterCondition = " CHILD_COUNT=0 ";

            //Check field rights
            string fieldRightsWhereCondition = "";
            // With field rights on, the HIDE_DOC constraint for the user's StrKuerzel becomes an
            // extra WHERE term.
            if (_UserContext.Data.SystemContext.Data.FieldRightEnabled)
            {
                var hideFieldConstraint = FieldIndexRule.GetConstraint(_UserContext.Data.StrKuerzel, Action.HIDE_DOC, _UserContext.Data.SystemContext.Data.DBContext.ConnStrUD);
                fieldRightsWhereCondition = FieldIndexRule.BuildSQLWhereConditionFromUAConstraint(hideFieldConstraint);
            }

            string sWhereCondition = "";
            // Each non-blank filter is wrapped in parentheses and ANDed, e.g. "(f1) AND
            // (CHILD_COUNT=0)". If all filters are blank there is no WHERE.
            foreach (string filter in new string[] { SQLFilter, sRevisionFilterCondition,
                fieldRightsWhereCondition, sCustumDataFilter })
            {
                if (!string.IsNullOrWhiteSpace(filter))
                {
                    if (!string.IsNullOrWhiteSpace(sWhereCondition))
                        sWhereCondition += @" AND";

                    sWhereCondition += " (" + filter + ") ";
                }
            }

            string sWhere = "";
            if (!string.IsNullOrWhiteSpace(sWhereCondition))
                sWhere = " WHERE " + sWhereCondition;

            // StrKuerzel selects the user's _ORDNER table. The workflow and history joins use
            // DISTINCT subselects, so a document with several entries still yields one row.
            string sTableSource = string.Format("{0}_ORDNER INNER JOIN SYS_SUCHTAB ON SYS_SUCHTAB.ARO={0}_ORDNER.ARO",
                    _UserContext.Data.StrKuerzel) +
                @"
LEFT JOIN (SELECT DISTINCT DOC_ID FROM SYS_WF_ARC) as WF_ARC on WF_ARC.DOC_ID=SYS_SUCHTAB.UID_BASE
LEFT JOIN SYS_DMS_HEFT  on SYS_DMS_HEFT.ARCHIVID=SYS_SUCHTAB.UID_THIS
LEFT JOIN (SELECT DISTINCT DOC_ID from SYS_DMS_HISTORY) as DMS_HISTORY on DMS_HISTORY.DOC_ID=SYS_SUCHTAB.UID_BASE";

            // Newest documents come first, so the limit keeps the most recent ones.
            string sOrderBy = "A_DATUM DESC, A_ZEIT DESC";


            string sQuery;

            // SQL Server 11 limits with TOP; every other DBType uses LIMIT.
            if (_UserContext.Data.SystemContext.Data.DBContext.DbType == DBType.SQLSERVER11)
                sQuery = string.Format("SELECT TOP {0} {1} FROM {2} {3} ORDER BY {4}",
                    iLimit, sSysStatusFields, sTableSource, sWhere, sOrderBy);
            else
                sQuery = string.Format("SELECT {0} FROM {1} {2} ORDER BY {3} LIMIT {4}",
                    sSysStatusFields, sTableSource, sWhere, sOrderBy, iLimit);
            return sQuery;
        }

        /// <summary>
        /// Runs _SQLQuery on a new connection and appends one DataRow per reader row. Existing rows
        /// are not cleared, so calling it again adds the results a second time.
        /// </summary>
        public void FillData()
        {
            OdbcConnection con = new OdbcConnection(_UserContext.Data.SystemContext.Data.DBContext.ConnStrUD);

            con.Open();
            OdbcCommand cmd = new OdbcCommand(_SQLQuery, con);

            OdbcDataReader odr = cmd.ExecuteReader();

            int iFields = _ResFields.Length;
            bool bColumnBindingError = false;

            // All flags start true, meaning empty.
            _EmptyFields = new bool[iFields * 2];
            for (int i=0; i<_EmptyFields.Length; i++)
                _EmptyFields[i] = true;

            bool[] bColumnFoundMap = null;
            bColumnFoundMap = new bool[iFields];

            for (int i = 0; i < bColumnFoundMap.Length; i++)
                bColumnFoundMap[i] = false;

            // Marks the result fields the reader actually returned. A field missing from the
            // result gets DBNull in every row instead of failing on lookup.
            for (int i = 0; i < odr.FieldCount; i++)
            {
                int iColIndexFound = Array.FindIndex(_ResFields, f => { return f._internName == odr.GetName(i); });
                if (iColIndexFound >= 0)
                {
                    bColumnFoundMap[iColIndexFound] = true;
                }
            }

            while (odr.Read())
            {
                DataRow dataRow = this.NewRow();
                int j = 0;
                int jCol = 0;
                while (j< iFields)
                {
                    FelderbeschrBase field = _ResFields[j];
                    if (bColumnFoundMap[j] == false)
                    {
                        dataRow[j] = DBNull.Value;
                    }
                    else
                    {
                        try
                        {
                            // A value that cannot be converted becomes DBNull. When not silent,
                            // only the first such failure per fill is shown.
                            dataRow[j] = ConvertFieldValue(odr[field._internName], field._art);
                        }
                        catch (Exception)
                        {
                            if (_bSilentMode == false)
                            {
                                if (bColumnBindingError == false)
                                {
                                    MessageBox.Show("Fehler beim Binden der Datentypen!\n\nFeldname:" + field._externName + "\nWert:"
                                        + odr[field._internName].ToString() + "\nFeldart:" + field._art.ToString(), "Uniview");
                                    bColumnBindingError = true;
                                }
                            }
                            dataRow[j] = DBNull.Value;
                        }

                        if (Columns[j].Caption == "") jCol++;
                        // Any non-null value clears the column's empty flag for good.
                        if (_EmptyFields[j] && dataRow[j] != DBNull.Value)
                            _EmptyFields[j] = false;
                    }
                    j++;
                    jCol++;
                }
                this.Rows.Add(dataRow);
            }
            odr.Close();
            con.Close();

        }

        /// <summary>
        /// Converts a raw reader value to the column's type. DBNull and values whose text is empty
        /// become DBNull.
        /// </summary>
        private object ConvertFieldValue(object value, int nArt)
        {
            if (value is System.DBNull || value.ToString()=="")
            {
                return DBNull.Value;
            }

            switch ((enumMaskenElemente)nArt)
            {
                case enumMaskenElemente.Datum:
                case enumMaskenElemente.Datum_Manuell:                
                case enumMaskenElemente.DatumUhrzeit:
                    value = Convert.ToDateTime(value);
                    // The date 1900-01-01 is treated as no date and returned as DBNull.
                    if ((DateTime)value == Convert.ToDateTime("1900-01-01"))
                        value = DBNull.Value;
                    break;
                case enumMaskenElemente.DOUBLE: value = Convert.ToDecimal(value); break;
                case enumMaskenElemente.Integerfeld: value = Convert.ToInt32(value); break;
                case enumMaskenElemente.BOOLEAN: value = Convert.ToBoolean(value); break;
                // Any other field type is returned as its string form.
                default: value = Convert.ToString(value); break;
            }

            return value;
        }

        /// <summary>
        /// Compares case-insensitively through ToUpper against the four fixed names; a null name
        /// throws.
        /// </summary>
        public static bool IsSystemField(string name)
        {
            string sUCName = name.ToUpper();
            if (sUCName == "VOLLTEXT" || sUCName == "A_NAME" || sUCName == "A_DATUM" || sUCName == "A_ZEIT")
                return true;
            return false;
        }

        /// <summary>
        /// Returns false whenever field validation is off. When it is on, the cell is locked if the
        /// row or column does not exist, if its column caption is empty, if the column before it
        /// has an empty caption and a different value in this row, or if the column is listed in
        /// _LockedFields.
        /// </summary>
        public bool IsCellLocked(int iRowIndex, string sColumnName)
        {
            if (_UserContext.Data.SystemContext.Data.EnableFieldValidation == true)
            {
                int iIndex = Columns.IndexOf(sColumnName);

                if (this.Rows.Count <= iRowIndex || iIndex < 0)
                    return true;

                if (string.IsNullOrEmpty(Columns[iIndex].Caption))
                    return true;

                //check if previous col has empty caption -> unk field value is duplicated
                if (iIndex - 1 >= 0 && string.IsNullOrEmpty(Columns[iIndex-1].Caption))
                {
                    if (Rows[iRowIndex][iIndex].ToString() != Rows[iRowIndex][iIndex - 1].ToString())
                        return true;
                }

                if (_LockedFields != null && Array.Exists(_LockedFields, s => { return s == sColumnName; }))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Reports empty when no flags exist yet or the column is unknown; otherwise it reads the
        /// flag at the column's index, which equals the field index used in FillData.
        /// </summary>
        public bool IsColumnEmpty(string sColName)
        {
            return _EmptyFields == null || _EmptyFields.Length == 0 || Columns.Contains(sColName) == false
                || _EmptyFields[Columns.IndexOf(sColName)];
        }
    }
}
