/*
 * Runs an archive search against the SYS_SUCHTAB table over ODBC and fills this DataTable with
 * typed result rows. Either constructor hands everything to Init, which opens a connection and
 * creates a temporary table of the user's folders (ARO values). Init then turns the field/value
 * filter pairs into a WHERE fragment with BuildSQLFieldsFilter and records in the shared settings
 * which system fields the result needs. BuildSQLQueryAndExecute then builds the full SELECT
 * through the static BuildQuery, creates one column per result field and lets FillData read,
 * convert and add the rows. FillData also records, per result field, whether the reader returned
 * that column and whether it held any value; IsColumnExist, IsColumnEmpty and DeleteEmptyColumns
 * later answer from those arrays.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Linq;
using UAManagement;
using UAManagement.Archiv;

using Context = Dralalio.Context;

namespace common_cs
{
    public class SuchTabTypedExt : DataTable
    {
        /// <summary>
        /// Written by BuildSQLQueryAndExecute and read by FillData through SQLQuery, so the query
        /// must be built before FillData runs.
        /// </summary>
        private string _SQLQuery;

        /// <summary>
        /// Result field descriptions; index i here is column i as created by BuildTableHeader and
        /// index i in _EmptyFields and _ExistFields.
        /// </summary>
        protected FelderbeschrBase[] _ResFields;
        /// <summary>
        /// Holds the filter pairs exactly as passed to Init; the one-year date filter that Init may
        /// add is not stored here.
        /// </summary>
        protected Tuple<FelderbeschrBase, string>[] _tDataFilter;
        /// <summary>
        /// One flag per result field; true until FillData sees a non-null value in that column.
        /// </summary>
        private bool[] _EmptyFields;
        /// <summary>
        /// One flag per result field; true when the reader returned a column whose name equals the
        /// field's internal name.
        /// </summary>
        private bool[] _ExistFields;
        /// <summary>
        /// When set, message boxes are suppressed and Init swallows exceptions instead of
        /// rethrowing them.
        /// </summary>
        private bool _bSilentMode;
        /// <summary>
        /// Shared settings object; Init writes UVStandardFieldSettings into it when it has no value
        /// yet.
        /// </summary>
        protected STT_GLB_SETTINGS _SSTSettings;
        /// <summary>
        /// WHERE fragment built from the filter pairs, "1=0" when a pair could not be turned into a
        /// condition, and null when there are no pairs.
        /// </summary>
        protected string _SQLFilter;
        /// <summary>
        /// Paging start row; it is used only together with a positive _fetchNextCount.
        /// </summary>
        protected int _fetchOffset = 0;
        /// <summary>
        /// Paging row count; -1 or any value of 0 or less switches paging off, and BuildQuery then
        /// applies only the plain row limit.
        /// </summary>
        protected int _fetchNextCount = -1;

        /// <summary>
        /// Builds one condition per pair with a non-empty value and joins the conditions with AND,
        /// each column prefixed with SYS_SUCHTAB. It returns null for an empty array or when a
        /// full-text or date value cannot be used. It returns an empty string when every value is
        /// empty.
        /// </summary>
        private static string BuildSQLFieldsFilter(Tuple<FelderbeschrBase, string>[] fieldsFilter, Dralalio.Context.DBType dbType, Dralalio.Context.FIBU fibu)
        {
            // The pairs are split into two lists that share the same index, so tFeldDescription[i]
            // describes tValues[i].
            List<FelderbeschrBase> tFeldDescription = new List<FelderbeschrBase>();
            List<string> tValues = new List<string>();
            foreach (Tuple<FelderbeschrBase, string> item in fieldsFilter)
            {
                tFeldDescription.Add(item.Item1);
                tValues.Add(item.Item2);
            }

            string sqlWhere = "";

            if (tValues.Count == 0)
                return null;


            for (int i = 0; i < tValues.Count; i++)
            {
                string tmp = "";
                FelderbeschrBase felddesc = tFeldDescription[i];
                int iArt = felddesc._art;
                string internName;
                // A bare name such as "ARO" becomes "SYS_SUCHTAB.ARO"; a name that already has the
                // prefix is kept as it is.
                if (!felddesc._internName.StartsWith("SYS_SUCHTAB.")) internName = string.Format("SYS_SUCHTAB.{0}", felddesc._internName);
                else internName = felddesc._internName;

                // The numeric field kind _art selects which kind of condition is built below.
                UAManagement.Helpers.enumMaskenElemente fieldType = (UAManagement.Helpers.enumMaskenElemente)iArt;

                string strValue = tValues[i];
                // A null or empty value adds no condition for this field.
                if (!string.IsNullOrEmpty(strValue))
                {
                    // Backslashes are doubled first, so that the "\%" escapes added further down
                    // are not doubled again.
                    strValue = strValue.Replace("\\", "\\\\"); //Vorhandene Backslashes escapen
                    // A single quote would close the SQL string literal, so each one becomes '_',
                    // which in a LIKE pattern matches any one character; "O'Neil" becomes
                    // "O_Neil".
                    strValue = strValue.Replace("'", "_");
                    if (fieldType == UAManagement.Helpers.enumMaskenElemente.Volltext)
                    {
                        if (strValue == "")
                            return null;

                        // Each database has its own full-text syntax; no full-text clause is built
                        // for POSTGRESQL or HSQLDB.
                        switch (dbType)
                        {

                            case Dralalio.Context.DBType.POSTGRESQL:
                            case Dralalio.Context.DBType.HSQLDB:
                                //not supported
                                break;

                            case Dralalio.Context.DBType.MYSQL:
                                // A null result from PrepareForFulltextSearch ends the whole
                                // method with null, and Init then uses "1=0".
                                strValue = PrepareForFulltextSearch(strValue, Dralalio.Context.DBType.MYSQL);
                                if (strValue == null)
                                    return null;
                                // MySQL boolean mode reads the +/- prefixes and the quoted terms
                                // that PrepareForFulltextSearch leaves in the value.
                                tmp = string.Format(" MATCH ({0}) AGAINST ('{1}' IN BOOLEAN MODE)", internName, strValue);
                                break;

                            case Dralalio.Context.DBType.ORACLE:
                                strValue = PrepareForFulltextSearch(strValue, Dralalio.Context.DBType.ORACLE);
                                if (strValue == null)
                                    return null;
                                // Oracle CONTAINS returns a score, so a score above 0 counts as a
                                // match.
                                tmp = string.Format(" CONTAINS ({0},'{1}')>0", internName, strValue);
                                break;

                            case Dralalio.Context.DBType.MSSQL:
                                strValue = PrepareForFulltextSearch(strValue, Dralalio.Context.DBType.MSSQL);
                                if (strValue == null)
                                    return null;
                                // For MSSQL the value has already been rewritten into quoted terms
                                // joined with AND, OR and AND NOT.
                                tmp = string.Format(" CONTAINS ({0},'{1}')", internName, strValue);
                                break;

                        }
                    }
                    else
                    {
                        // Existing percent signs are escaped before stars become '%', so only the
                        // user's stars act as wildcards; "10%*" becomes "10\%%".
                        strValue = strValue.Replace("%", "\\%"); //Vorhandene Prozentzeichen escapen
                        strValue = strValue.Replace('*', '%'); //Stern üperall einsetzen

                        // Numeric fields accept a range written as "from|to", for example
                        // "1.000|2.500,5"; without a '|' they fall through to the text comparison
                        // below.
                        if ((fieldType == UAManagement.Helpers.enumMaskenElemente.Numerisch_US || fieldType == UAManagement.Helpers.enumMaskenElemente.Numerisch_DE || fieldType == UAManagement.Helpers.enumMaskenElemente.Ganzzahl)
                            && strValue.Contains("|"))
                        {
                            // The unprefixed name is passed because the condition uses the
                            // <name>_CONV_DECIMAL column; BuildQuery looks for that text in the
                            // WHERE clause to decide which fields it converts.
                            tmp = BuildNumericCondition(felddesc.InternName, strValue);
                        }
                        else if (felddesc.InternName == "UID_THIS" && strValue.Contains(","))
                        {
                            // A comma list of ids becomes an IN list; "a,b" gives
                            // "SYS_SUCHTAB.UID_THIS in ('a','b')".
                            var argGuids = string.Join(",", strValue.Split(',').Select(x => "'" + x + "'"));
                            tmp = " " + internName + " in (" + argGuids + ")";
                        }
                        else if (fieldType == UAManagement.Helpers.enumMaskenElemente.Datum || fieldType == UAManagement.Helpers.enumMaskenElemente.Datum_LEN4)
                        {
                            if (strValue == "")
                                return null;
                            // ParseDates supplies year, month and day groups, and each date
                            // becomes year-month-day. If the first date starts the text, it is a
                            // lower bound and a second date adds an upper bound. If the first date
                            // starts later, as in "-31.12.2020", it is only an upper bound.
                            MatchCollection mc = CHelpers.ParseDates(strValue, false);
                            if (mc.Count > 0)
                            {
                                var d = String.Format("{0}-{1}-{2}", mc[0].Groups["year"], mc[0].Groups["month"], mc[0].Groups["day"]);
                                if (mc[0].Index == 0)
                                {
                                    tmp += string.Format(" {0}>='{1}'", internName, d);
                                    if (mc.Count > 1)
                                    {
                                        d = String.Format("{0}-{1}-{2}", mc[1].Groups["year"], mc[1].Groups["month"], mc[1].Groups["day"]);
                                        tmp += string.Format(" AND {0}<='{1}'", internName, d);
                                    }
                                }
                                else
                                {
                                    tmp += string.Format(" {0}<='{1}'", internName, d);
                                }
                            }
                            else
                                return null;

                        }
                        else if (internName == "SYS_SUCHTAB.ARO")
                        {
                            //nach Aro im Modul Fibu-Eingang unterscheiden zwischen Kontoauszüge und Rechnungen
                            if (fibu == Dralalio.Context.FIBU.FIBU_IN && strValue.EndsWith(":RECHNUNGEN"))
                            {
                                tmp = string.Format(" ({0} = '{1}' OR  {0} = '{2}') ", internName, strValue.Replace(":RECHNUNGEN", ":EINGANGSRECHNUNGEN"), strValue.Replace(":RECHNUNGEN", ":AUSGANGSRECHNUNGEN"));
                            }
                            else
                            {
                                // ARO is compared with '=', so a '%' produced from a star is
                                // compared literally here.
                                tmp = string.Format(" {0} = '{1}'", internName, strValue);
                            }
                        }
                        else
                        {
                            // On MySQL the comparison is LIKE only when a '%' or '_' is present,
                            // including a '_' that came from a replaced quote; otherwise it is
                            // '='. Other databases always use LIKE.
                            if (dbType == Dralalio.Context.DBType.MYSQL)
                            {
                                if (strValue.Contains("%") || strValue.Contains("_"))
                                {
                                    tmp = string.Format(" {0} LIKE '{1}'", internName, strValue);
                                }
                                else
                                {
                                    tmp = string.Format(" {0} = '{1}'", internName, strValue);
                                }
                            }
                            else
                            {
                                tmp = string.Format(" {0} LIKE '{1}'", internName, strValue);
                            }
                        }

                    }

                    // Only conditions after the first are preceded by AND, so the result never
                    // starts with AND.
                    if (!string.IsNullOrEmpty(sqlWhere))
                        sqlWhere += " AND ";
                    sqlWhere += tmp;
                }
            }

            return sqlWhere;
        }

        /// <summary>
        /// Builds a range on &lt;name&gt;_CONV_DECIMAL from "from|to". German formatting is
        /// normalised by removing dots and turning the comma into a point. For field BETRAG,
        /// "1.234,5|2000" gives " BETRAG_CONV_DECIMAL&gt;=1234.5 AND BETRAG_CONV_DECIMAL &lt;=
        /// 2000". An empty or non-numeric side is dropped, so "|500" gives only the upper bound,
        /// and an empty string comes back if both sides fail.
        /// </summary>
        private static string BuildNumericCondition(string sColumnFeldName, string strValue)
        {
            string strWhere = "";
            sColumnFeldName = sColumnFeldName + "_CONV_DECIMAL";
            var t = strValue.Split('|');
            if (t != null && t.Length > 0)
            {
                if (!string.IsNullOrEmpty(t[0]) && IsNumericValue(t[0].Replace(".", "").Replace(",", ".")))
                    strWhere += (" " + sColumnFeldName + ">=" + t[0].Replace(".", "").Replace(",", "."));

                if (t.Length > 1 && !string.IsNullOrEmpty(t[1]) && IsNumericValue(t[1].Replace(".", "").Replace(",", ".")))
                {
                    if (!string.IsNullOrEmpty(strWhere))
                        strWhere += " AND ";
                    strWhere += (sColumnFeldName + " <= " + t[1].Replace(".", "").Replace(",", "."));
                }
            }

            return strWhere;
        }

        /// <summary>
        /// Uses the invariant culture and allows only a sign and a decimal point, so thousands
        /// separators and exponents such as "1e3" are rejected.
        /// </summary>
        private static bool IsNumericValue(string strValue)
        {
            decimal parsed;
            return decimal.TryParse(strValue, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out parsed);
        }

        /// <summary>
        /// Prepares a full-text term. Short terms without a leading or trailing star return null. A
        /// single date is searched in both day orders. For MSSQL, plain words become a quoted
        /// boolean expression.
        /// </summary>
        private static string PrepareForFulltextSearch(string strValue, Dralalio.Context.DBType dbtype)
        {
            Regex reg = new Regex(@"\*");
            MatchCollection mc = reg.Matches(strValue);

            int n = 0;
            for (int i = 0; i < mc.Count; i++)
            {
                // Only stars at the first or last position count; a star in the middle does not
                // let a short term through.
                if (mc[i].Index == 0 || mc[i].Index == strValue.Length - 1)
                    n++;
            }
            //kein Wort ohne Sternchen oder kein Wort mit genau 1 Sternchen am Anfang oder Ende
            if (n == 0 && strValue.Length < 4)
                return null;

            //wenn als einziger Treffer ein Datum angegeben ist, dann nach 2018-07-18 oder 18-07-2018 suchen
            mc = CHelpers.ParseDates(strValue, false);
            // With exactly one date, the year-first and day-first forms are both searched. MSSQL
            // joins them with OR; the other databases separate them with a space.
            if (mc.Count == 1)
            {
                var d = String.Format("{0}-{1}-{2}", mc[0].Groups["year"], mc[0].Groups["month"], mc[0].Groups["day"]);
                var dString = String.Format("{2}-{1}-{0}", mc[0].Groups["year"], mc[0].Groups["month"], mc[0].Groups["day"]);
                if (dbtype == Dralalio.Context.DBType.MSSQL)
                    strValue = String.Format("\"{0}\" OR \"{1}\"", d, dString);
                else
                    strValue = String.Format("\"{0}\" \"{1}\"", d, dString);
            }
            else if (dbtype == Dralalio.Context.DBType.MSSQL && !Regex.Match(strValue, "\"*\"").Success)
            {
                var strResult = "";
                // Each run of non-whitespace characters is one term, ending at a whitespace
                // character or at the end of the text.
                var m = Regex.Matches(strValue, @"(?<term>[^\s]+?)(\s|$)");
                for (int i = 0; i < m.Count; i++)
                {
                    if (m[i].Groups["term"].Success)
                    {
                        var term = m[i].Groups["term"].Value;
                        if (string.IsNullOrEmpty(strResult))
                        {
                            // The first term has nothing before it to join to, so a leading + or -
                            // is dropped and the term is just quoted.
                            if (term[0] == '+' || term[0] == '-')
                            {
                                term = string.Format("\"{0}\"", term.Substring(1));
                            }
                            else
                            {
                                term = string.Format("\"{0}\"", term);
                            }
                        }
                        else
                        {
                            // For later terms, "+x" gives AND "x", "-x" gives AND NOT "x", and a
                            // plain term gives OR. So "foo +bar -baz qux" gives "foo" AND "bar"
                            // AND NOT "baz" OR "qux", each word in double quotes.
                            if (term[0] == '+')
                            {
                                term = string.Format(" AND \"{0}\"", term.Substring(1));
                            }
                            else if (term[0] == '-')
                            {
                                term = string.Format(" AND NOT \"{0}\"", term.Substring(1));
                            }
                            else
                            {
                                term = string.Format(" OR \"{0}\"", term);
                            }
                        }
                        strResult += term;
                    }
                }
                strValue = strResult;


            }


            return strValue;
        }


        /// <summary>
        /// Same as the other constructor, with no custom filter. Init is virtual, so an override in
        /// a derived class runs here, before that class's constructor body.
        /// </summary>
        public SuchTabTypedExt(FelderbeschrBase[] resFields, Tuple<FelderbeschrBase, string>[] tDataFilter, int iLimit, bool bSearchAllRevisionDocs, STT_GLB_SETTINGS userContext, bool bSilentMode)
        {
            Init(resFields, tDataFilter, null, iLimit, bSearchAllRevisionDocs, userContext, bSilentMode);
        }

        /// <summary>
        /// sCustomFilter is raw SQL that BuildQuery ANDs with the filter built from the pairs.
        /// </summary>
        public SuchTabTypedExt(FelderbeschrBase[] resFields, Tuple<FelderbeschrBase, string>[] tDataFilter, string sCustomFilter, int iLimit, bool bSearchAllRevisionDocs, STT_GLB_SETTINGS userContext, bool bSilentMode)
        {
            Init(resFields, tDataFilter, sCustomFilter, iLimit, bSearchAllRevisionDocs, userContext, bSilentMode);
        }


        /// <summary>
        /// A new 32-digit hexadecimal id for each instance (Guid format "N").
        /// </summary>
        private string _InstanceUID = Guid.NewGuid().ToString("N");


        /// <summary>
        /// Runs the whole search inside one connection and one temporary folder table. On any
        /// exception it shows a message and rethrows, or, in silent mode, returns quietly with
        /// whatever columns and rows were built so far.
        /// </summary>
        protected virtual void Init(FelderbeschrBase[] resFields, Tuple<FelderbeschrBase, string>[] tDataFilter, string sCustumDataFilter, int iLimit, bool bSearchAllRevisionDocs, STT_GLB_SETTINGS sstSettings, bool bSilentMode)
        {
            // Stored before the one-year check below, which may reassign only the tDataFilter
            // parameter.
            _tDataFilter = tDataFilter;
            _SSTSettings = sstSettings;

            try
            {
                using (OdbcConnection conn = new OdbcConnection(_SSTSettings.ConnStrUD))
                {
                    // The connection timeout of 59 seconds and the command timeout of 55 seconds
                    // below are set together.
                    conn.ConnectionTimeout = 59;
                    conn.Open();

                    // The temporary table holds the folders visible to the user's abbreviation.
                    // BuildQuery restricts every row to it through EXISTS, so the query must run
                    // before this using block disposes it.
                    using (TempTableHandler TMP_V_KUERZEL_ORDNER_EXT = TempTableHandler.Create_TAB_V_KUERZEL_ORDNER_EXT(_SSTSettings.DbType, _SSTSettings.StrKuerzel, conn))
                    {

                        // These values must be set before BuildSQLQueryAndExecute reads them
                        // through the properties.
                        _bSilentMode = bSilentMode;
                        _ResFields = resFields;
                        CustumDataFilter = sCustumDataFilter;
                        Limit = iLimit;
                        SearchAllRevisionDocs = bSearchAllRevisionDocs;

                        // The one-year limit applies only on MySQL, only when filters were given,
                        // and only when none of them is on A_DATUM or A_ZEIT.
                        if (_SSTSettings.UA_VIEW_LAST_YEAR_LIMIT && _SSTSettings.DbType == Dralalio.Context.DBType.MYSQL && tDataFilter != null)
                        {
                            if (!Array.Exists(tDataFilter, m => m.Item1.InternName == "A_DATUM" || m.Item1.InternName == "A_ZEIT"))
                            {
                                List<Tuple<FelderbeschrBase, string>> tDataFilterTmp = new List<Tuple<FelderbeschrBase, string>>(tDataFilter);
                                FelderbeschrBase feld = new FelderbeschrBase("A_Datum", "A_DATUM", (int)UAManagement.Helpers.enumMaskenElemente.Datum);
                                var d = DateTime.Now;
                                // The date is one year before today in dd.MM.yyyy. It is a single
                                // date at the start of the text, so BuildSQLFieldsFilter turns it
                                // into A_DATUM >= that date.
                                var strDate = d.AddYears(-1).ToString("dd.MM.yyyy");
                                tDataFilterTmp.Add(new Tuple<FelderbeschrBase, string>(feld, strDate));
                                // The trial query asks for iLimit + 1 rows, so a count above
                                // iLimit shows that the limit would cut off results.
                                string sqlQuery = BuildQuery(BuildSQLFieldsFilter(tDataFilterTmp.ToArray(), _SSTSettings.DbType, _SSTSettings.Fibu), sCustumDataFilter, iLimit + 1, bSearchAllRevisionDocs, _SSTSettings, TMP_V_KUERZEL_ORDNER_EXT, false);
                                OdbcCommand cmd = new OdbcCommand("select count(*) from (" + sqlQuery + ") as t", conn);
                                cmd.CommandTimeout = 55;
                                var res = cmd.ExecuteScalar();
                                // The date filter is kept only when the unrestricted search would
                                // return more than iLimit rows; otherwise the search runs
                                // unchanged.
                                if (res != null && int.Parse(res.ToString()) > iLimit)
                                {
                                    tDataFilter = tDataFilterTmp.ToArray();
                                }
                            }
                        }

                        // With no filter pairs _SQLFilter stays null, and BuildQuery skips empty
                        // WHERE parts.
                        if (tDataFilter != null && tDataFilter.Length > 0)
                        {
                            // null means a value that cannot be searched (an unreadable date, a too
                            // short full-text term): then no document matches, instead of all of them.
                            _SQLFilter = BuildSQLFieldsFilter(tDataFilter, sstSettings.DbType, sstSettings.Fibu) ?? "1=0";
                        }
                        // Computed once per settings object. The flags are set for each
                        // UV_SYSFIELDS value whose name equals an internal name among the result
                        // fields. BuildQuery reads the value through .Value to choose its extra
                        // columns and joins.
                        if (!_SSTSettings.UVStandardFieldSettings.HasValue)
                        {
                            UV_SYSFIELDS uVStandardFieldSettings = UV_SYSFIELDS.NONE;
                            foreach (UV_SYSFIELDS field in Enum.GetValues(typeof(UV_SYSFIELDS)))
                            {
                                if (Array.Exists(_ResFields, fb => fb.InternName == field.ToString()))
                                    uVStandardFieldSettings = uVStandardFieldSettings | field;
                            }
                            _SSTSettings.UVStandardFieldSettings = uVStandardFieldSettings;
                        }
                        // Runs on the open connection while the temporary table still exists.
                        BuildSQLQueryAndExecute(conn, TMP_V_KUERZEL_ORDNER_EXT);
                    }

                    conn.Close();
                }
            }
            catch (System.Exception)
            {
                // Only the non-silent path tells the user and rethrows; in silent mode the
                // exception is dropped.
                if (!bSilentMode)
                {
                    MessageBox.Show(@"Die angegebene Suchabfrage ist ungültig!", @"Archiv-Suche", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    throw;
                }
            }

        }


        /// <summary>
        /// The order of steps matters: the query is built first, the columns next, and then
        /// FillData, which writes values by column position into rows created from those columns.
        /// </summary>
        protected virtual void BuildSQLQueryAndExecute(OdbcConnection conn, TempTableHandler TMP_V_KUERZEL_ORDNER_EXT, string[] convertFieldsToNumeric = null)
        {
            _SQLQuery = BuildQuery(CustumDataFilter, Limit, SearchAllRevisionDocs, TMP_V_KUERZEL_ORDNER_EXT, bUseStdSort: true, convertFieldsToNumeric: convertFieldsToNumeric);
            BuildTableHeader(CustumDataFilter, Limit, SearchAllRevisionDocs);
            FillData(conn);
        }

        public string SQLQuery { get { return _SQLQuery; } }

        public FelderbeschrBase[] FieldDescription { get { return _ResFields; } }

        /// <summary>
        /// Returns true when no data has been read yet or the name is not a column. It returns
        /// false only for a known column the reader did not return. Columns.IndexOf matches
        /// _ExistFields because columns were added in _ResFields order.
        /// </summary>
        public bool IsColumnExist(string sColName)
        {
            if (_ExistFields == null || _ExistFields.Length == 0 || !Columns.Contains(sColName) || _ExistFields[Columns.IndexOf(sColName)])
                return true;
            return false;
        }

        /// <summary>
        /// Null when the search had no filter pairs.
        /// </summary>
        public string SQLFilter { get { return _SQLFilter; } }

        public string CustumDataFilter { get; private set; }
        /// <summary>
        /// Maximum row count, put into the query as TOP or LIMIT.
        /// </summary>
        public int Limit { get; private set; }
        protected int FetchOffset { get { return _fetchOffset; } set { _fetchOffset = value; } }
        protected int FetchNextCount { get { return _fetchNextCount; } set { _fetchNextCount = value; } }
        /// <summary>
        /// When false, only documents with CHILD_COUNT=0 are returned.
        /// </summary>
        public bool SearchAllRevisionDocs { get; private set; }

        /// <summary>
        /// Adds one column per result field. The column is named by the internal name, captioned
        /// with the external name and typed by the field kind. Dates become DateTime, Numerisch_DE
        /// Decimal, Integer Int32 and Logisch Boolean; every other kind, including Numerisch_US,
        /// Ganzzahl and Zeitstempel, becomes String.
        /// </summary>
        private void BuildTableHeader(string sCustumDataFilter, int iLimit, bool bSearchAllRevisionDocs)
        {
            int iFieldCount = _ResFields.Length;
            for (int i = 0; i < iFieldCount; i++)
            {
                FelderbeschrBase felddesc = _ResFields[i];
                // Copies the property's value into _internName, so FillData, which matches reader
                // columns by _internName, uses the same name as the column.
                felddesc._internName = felddesc.InternName;

                DataColumn dataColumn;
                dataColumn = new DataColumn(felddesc._internName);

                dataColumn.Caption = felddesc._externName;

                switch ((UAManagement.Helpers.enumMaskenElemente)felddesc._art)
                {
                    case UAManagement.Helpers.enumMaskenElemente.Datum:
                    case UAManagement.Helpers.enumMaskenElemente.Datum_LEN4:
                    case UAManagement.Helpers.enumMaskenElemente.Datum_Zeit:
                        dataColumn.DataType = System.Type.GetType("System.DateTime");
                        break;
                    case UAManagement.Helpers.enumMaskenElemente.Numerisch_DE:
                        dataColumn.DataType = System.Type.GetType("System.Decimal");
                        break;
                    case UAManagement.Helpers.enumMaskenElemente.Integer:
                        dataColumn.DataType = System.Type.GetType("System.Int32");
                        break;

                    case UAManagement.Helpers.enumMaskenElemente.Logisch:
                        dataColumn.DataType = System.Type.GetType("System.Boolean");
                        break;
                    default:
                        dataColumn.DataType = System.Type.GetType("System.String");
                        break;
                }

                Columns.Add(dataColumn);
            }
        }

        /// <summary>
        /// Supplies the instance's filter, settings, paging values and numeric candidate fields to
        /// the static BuildQuery.
        /// </summary>
        protected virtual string BuildQuery(string sCustumDataFilter, int iLimit, bool bSearchAllRevisionDocs, TempTableHandler TMP_V_KUERZEL_ORDNER_EXT, bool bUseStdSort = true, string sCustomOrder = "", string[] convertFieldsToNumeric = null)
        {
            var convertToNumericFieldList = BuildConvertToNumericFieldList();
            return BuildQuery(_SQLFilter, sCustumDataFilter, iLimit, bSearchAllRevisionDocs, _SSTSettings, TMP_V_KUERZEL_ORDNER_EXT, bUseStdSort, sCustomOrder, convertToNumericFieldList, convertFieldsToNumeric, _fetchOffset, _fetchNextCount);
        }

        /// <summary>
        /// Collects the distinct internal names of numeric fields (Numerisch_US, Numerisch_DE,
        /// Ganzzahl) from both the filter pairs and the result fields. BuildQuery converts only
        /// those that are really used in a condition or in the sort order.
        /// </summary>
        protected string[] BuildConvertToNumericFieldList()
        {
            List<FelderbeschrBase> fieldsTotal = new List<FelderbeschrBase>();
            if (_tDataFilter != null && _tDataFilter.Length > 0)
            {
                fieldsTotal.AddRange(_tDataFilter.Select(fi => fi.Item1));
            }
            if (_ResFields != null && _ResFields.Length > 0)
            {
                fieldsTotal.AddRange(_ResFields);
            }
            var ret = fieldsTotal.Where(f => f._art == (int)UAManagement.Helpers.enumMaskenElemente.Numerisch_US || f._art == (int)UAManagement.Helpers.enumMaskenElemente.Numerisch_DE || f._art == (int)UAManagement.Helpers.enumMaskenElemente.Ganzzahl)
                .Select(f => f.InternName).Distinct().ToArray();
            return ret;
        }


        /// <summary>
        /// Builds a three-level query. The innermost select finds matching ids in SYS_SUCHTAB with
        /// all filters, joins, ordering and row limit. The middle level makes them distinct and
        /// adds the optional system-field joins. The outer level joins SYS_SUCHTAB again to return
        /// all of its columns.
        /// </summary>
        public static string BuildQuery(string sSQLFilter, string sCustumDataFilter, int iLimit, bool bSearchAllRevisionDocs, STT_GLB_SETTINGS glbSettings, TempTableHandler TMP_V_KUERZEL_ORDNER_EXT, bool bUseStdSort = true, string sCustomOrder = "", string[] convertFieldsToNumericIfNeeded = null, string[] convertFieldsToNumeric = null, int fetchOffset = 0, int fetchNextCount = -1)
        {
            // Bare ARO and UID_THIS in the custom filter are qualified with SYS_SUCHTAB; "(ARO =
            // 'x')" becomes "(SYS_SUCHTAB.ARO = 'x')". Only the forms written here are rewritten:
            // after a space or a parenthesis, and, for UID_THIS only, at the start of the text.
            if (!string.IsNullOrEmpty(sCustumDataFilter))
            {
                sCustumDataFilter = sCustumDataFilter.Replace(" ARO =", " SYS_SUCHTAB.ARO =");
                sCustumDataFilter = sCustumDataFilter.Replace(" ARO <>", " SYS_SUCHTAB.ARO <>");
                sCustumDataFilter = sCustumDataFilter.Replace(" ARO LIKE", " SYS_SUCHTAB.ARO LIKE");
                sCustumDataFilter = sCustumDataFilter.Replace(" ARO NOT LIKE", " SYS_SUCHTAB.ARO NOT LIKE");
                sCustumDataFilter = sCustumDataFilter.Replace("(ARO =", "(SYS_SUCHTAB.ARO =");
                sCustumDataFilter = sCustumDataFilter.Replace("(ARO <>", "(SYS_SUCHTAB.ARO <>");
                sCustumDataFilter = sCustumDataFilter.Replace("(ARO LIKE", "(SYS_SUCHTAB.ARO LIKE");
                sCustumDataFilter = sCustumDataFilter.Replace("(ARO NOT LIKE", "(SYS_SUCHTAB.ARO NOT LIKE");
                //UID_THIS kann zu Problemen mit der Komplexität führen falls nicht mit "and" zwischen sSQLFilter ("...") und sCustumDataFilter ("UID_THIS = '...' gejoined wird           
                sCustumDataFilter = sCustumDataFilter.Replace("(UID_THIS ", "(SYS_SUCHTAB.UID_THIS ");
                sCustumDataFilter = sCustumDataFilter.Replace(" UID_THIS ", " SYS_SUCHTAB.UID_THIS ");
                if (sCustumDataFilter.StartsWith("UID_THIS "))
                {
                    sCustumDataFilter = "SYS_SUCHTAB." + sCustumDataFilter;
                }
            }

            string _extern_field_definitions;
            string _extern_field_definitions_1;
            string _join_tables;

            _extern_field_definitions = "";
            _extern_field_definitions_1 = "";
            _join_tables = "";

            //Zusätzliche Felder: SYS_STATUS (evt) 
            if (glbSettings.UVStandardFieldSettings.Value.HasFlag(UV_SYSFIELDS.SYS_STATUS))
            {
                _extern_field_definitions = @"
,CASE WHEN SYS_DMS_HISTORY_DOC_ID is null THEN 
	CASE WHEN SYS_DMS_HEFT_ARCHIVID is NULL OR SYS_WF_ARC_DOC_ID is NULL THEN
        CASE WHEN SYS_DMS_HEFT_ARCHIVID is null THEN 
		    CASE WHEN SYS_WF_ARC_DOC_ID is NULL THEN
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
as SYS_STATUS
";
                // These columns feed the SYS_STATUS CASE expression in the outer select.
                _extern_field_definitions_1 = @"
    ,SYS_DMS_HISTORY.DOC_ID as SYS_DMS_HISTORY_DOC_ID
    ,SYS_DMS_HEFT.ARCHIVID as SYS_DMS_HEFT_ARCHIVID
    ,SYS_WF_ARC.DOC_ID as SYS_WF_ARC_DOC_ID
";
                // The joins refer to SUCHTAB_BASE_RESULT, the innermost derived table, so they
                // belong to the middle level.
                _join_tables = @"
LEFT JOIN SYS_WF_ARC on SYS_WF_ARC.DOC_ID=SUCHTAB_BASE_RESULT.UID_BASE
LEFT JOIN SYS_DMS_HEFT on SYS_DMS_HEFT.ARCHIVID=SUCHTAB_BASE_RESULT.UID_THIS
LEFT JOIN SYS_DMS_HISTORY on SYS_DMS_HISTORY.DOC_ID=SUCHTAB_BASE_RESULT.UID_BASE
";
            }
            //Zusätzliche Felder: UA_Locked (evt)
            string _header_extern_field_definitions = "";
            string _header_join_tables = "";

            // LOCK_MODE comes from the aggregated lock view, joined on the document id.
            if (glbSettings.UVStandardFieldSettings.Value.HasFlag(UV_SYSFIELDS.LOCK_MODE))
            {
                _header_extern_field_definitions = "\r\n,LOCK_MODE\r\n";
                _header_join_tables = "\r\nLEFT JOIN V_DOC_LOCKS_AGR on (V_DOC_LOCKS_AGR.DOC_UID=SUCHTAB_BASE_RESULT.UID_THIS)\r\n";
            }
            //Zusätzliche Felder: FULLNAME (evt)
            string _fullname_field = "";
            string _fullname_join = "";

            // FULLNAME is looked up by the user abbreviation stored in SYS_USER.
            if (glbSettings.UVStandardFieldSettings.Value.HasFlag(UV_SYSFIELDS.FULLNAME))
            {
                _fullname_field = "\r\n,FULLNAME\r\n";
                _fullname_join = "\r\nLEFT JOIN BEN_FULLNAME on (BEN_FULLNAME.KUERZEL=SUCHTAB_BASE_RESULT.SYS_USER)\r\n";
            }

            string _doc_link_field = "";
            string _extern_field_definitions_additional1 = "";
            string _join_tables_additional3 = "";
            // DOC_LINK is 1 when a chain row is found whose PREDECESSOR equals the document id and
            // that has a predecessor or successor set.
            if (glbSettings.UVStandardFieldSettings.Value.HasFlag(UV_SYSFIELDS.DOC_LINK))
            {
                _doc_link_field = "\r\n,DOC_LINK\r\n";

                _extern_field_definitions_additional1 = @"
,CASE WHEN SYS_CHAIN_DOCUMENTS_ARC.PREDECESSOR is not null or SYS_CHAIN_DOCUMENTS_ARC.SUCCESSOR is not null THEN  
    1
ELSE
    0
END as DOC_LINK
";
                _join_tables_additional3 = "\r\nLEFT JOIN SYS_CHAIN_DOCUMENTS_ARC on (SYS_CHAIN_DOCUMENTS_ARC.PREDECESSOR=SUCHTAB_BASE_RESULT.UID_THIS)\r\n";
            }

            //Distributed:crm
            string _join_distributed_crm_sharing = "";
            string field_right_constraint = "";
            // With field rights enabled, the HIDE_DOC constraint for the user is turned into SQL.
            // The INNER JOIN below keeps only the documents whose ids that SQL returns.
            if (glbSettings.FieldRightEnabled)
            {
                string constr_read = FieldIndexRule.GetConstraint(glbSettings.StrKuerzel, Action.HIDE_DOC, glbSettings.ConnStrUD);
                if (!string.IsNullOrEmpty(constr_read))
                {
                    field_right_constraint = FieldIndexRule.BuildSQLQueryFromUAConstraint(constr_read, glbSettings.DbType);
                }
            }

            if (!string.IsNullOrEmpty(field_right_constraint))
            {
                _join_distributed_crm_sharing = string.Format(" INNER JOIN ({0}) as SYS_SUCHTAB_FIELD_RULES on (SYS_SUCHTAB_FIELD_RULES.DOC_UID= SYS_SUCHTAB.UID_THIS) ", field_right_constraint);
            }

            string _deleted_flag_constraint = "";

            // Unless deleted accounting documents are to be shown, the INNER JOIN with the view
            // drops every document missing from it.
            if (!glbSettings.ShowFibuDeleted)
            {
                _deleted_flag_constraint = " inner join V_SYS_ARC_DOC_WITHOUT_DELETED on (V_SYS_ARC_DOC_WITHOUT_DELETED.UID_THIS_VSADWD=SYS_SUCHTAB.UID_THIS) ";
            }

            string _order_by = "";

            // The standard order is newest SYS_TSA first. A custom order is inserted verbatim, so
            // it has to contain its own ORDER BY.
            if (bUseStdSort)
            {
                _order_by = "ORDER BY ORG_SYS_TSA DESC";
            }
            else
            {
                _order_by = sCustomOrder;
            }

            string _header_last_revision = "";
            string _header_prefix_where = "";
            if (!bSearchAllRevisionDocs)
            {
                _header_last_revision = " CHILD_COUNT=0 ";
            }

            string strWhere = "";
            // Each non-blank part is put in parentheses and the parts are joined with AND. A
            // filter "A" with the revision check gives " (A)  AND ( CHILD_COUNT=0 ) ".
            foreach (string where_cond in (new string[] { sSQLFilter, _header_last_revision, sCustumDataFilter }))
            {
                if (!string.IsNullOrWhiteSpace(where_cond))
                {
                    if (!string.IsNullOrWhiteSpace(strWhere)) strWhere += " AND";
                    strWhere += " (" + where_cond + ") ";
                }
            }

            if (!string.IsNullOrWhiteSpace(strWhere)) _header_prefix_where = string.Format("( {0} ) and ", strWhere);
            // The EXISTS test on the temporary table is added in every case, so only documents in
            // the user's folders are returned, even with no other condition.
            _header_prefix_where = string.Format(" where {0} exists(select ARO from {1} where SYS_SUCHTAB.ARO={1}.ARO)", _header_prefix_where, TMP_V_KUERZEL_ORDNER_EXT.TableName);

            string _aroext_join = "";
            string _AROEXT_field = "";

            // AROEXT is taken from the temporary folder table through a LEFT JOIN on ARO.
            if (glbSettings.UVStandardFieldSettings.Value.HasFlag(UV_SYSFIELDS.INDEXPATHINFO))
            {
                _AROEXT_field = ",AROEXT ";
                _aroext_join = " LEFT JOIN " + TMP_V_KUERZEL_ORDNER_EXT.TableName + " on (" + TMP_V_KUERZEL_ORDNER_EXT.TableName + ".ARO=SYS_SUCHTAB.ARO) ";
            }

            string _aroext_join_1 = "";
            string _AROEXT_field_1 = "";
            // When the custom order sorts by AROEXT, the join and the field move into the
            // innermost select, where that ORDER BY runs, and the outer join is dropped.
            if (sCustomOrder.Contains("AROEXT"))
            {
                _aroext_join_1 = _aroext_join;
                _aroext_join = "";

                _AROEXT_field_1 = _AROEXT_field;
            }

            // MySQL cannot refer to one TEMPORARY table twice in a query, so the outer join uses
            // the duplicated table; the handler must then be a TempTableHandlerTwice.
            if (glbSettings.DbType == Dralalio.Context.DBType.MYSQL && !string.IsNullOrEmpty(_aroext_join))
            {
                _aroext_join = _aroext_join.Replace(TMP_V_KUERZEL_ORDNER_EXT.TableName, (TMP_V_KUERZEL_ORDNER_EXT as TempTableHandlerTwice).DuplicatedTempTable.TableName);
            }

            string _ora_top_n_pre_manually = "";
            string _ora_top_n_manually = "";
            // The offset is capped at the limit, and the count is cut so offset + count stays
            // within it. With limit 100, offset 90 and count 20, the count becomes 10.
            if (fetchOffset >= 0 && fetchNextCount > 0)
            {
                fetchOffset = Math.Min(iLimit, fetchOffset);
                if (iLimit < fetchOffset + fetchNextCount)
                {
                    fetchNextCount = iLimit - fetchOffset;
                }
                if (glbSettings.DbType == Dralalio.Context.DBType.MSSQL)
                {
                    // MSSQL pages with OFFSET/FETCH after the inner ORDER BY. Other databases get
                    // LIMIT count+offset OFFSET offset, so offset 20 and count 10 give LIMIT 30
                    // OFFSET 20.
                    _ora_top_n_manually = string.Format("OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY", fetchOffset, fetchNextCount);
                }
                else
                {
                    _ora_top_n_pre_manually = string.Format(" LIMIT {0} OFFSET {1} ", fetchNextCount + fetchOffset, fetchOffset);
                }
            }
            else if (glbSettings.DbType == Dralalio.Context.DBType.MSSQL)
            {
                // Without paging, MSSQL limits the inner select with TOP, and the other databases
                // with LIMIT after the inner ORDER BY.
                _ora_top_n_pre_manually = string.Format(" TOP {0} ", iLimit);
            }
            else
            {
                _ora_top_n_pre_manually = string.Format(" LIMIT {0} ", iLimit);
            }


            //Nummerische Felder push down filtering wegen Performance
            string _AROEXT_numerical_field = "";
            string convertJoin = "";
            if (convertFieldsToNumericIfNeeded != null && convertFieldsToNumericIfNeeded.Length > 0)
            {
                bool moreFieldsExist = false;
                string innerSelectFields = "UID_THIS";
                foreach (var colName in convertFieldsToNumericIfNeeded.Distinct().ToArray())
                {
                    var colNameDecimal = colName + "_CONV_DECIMAL";
                    // _header_prefix_where contains "<name>_CONV_DECIMAL" only when
                    // BuildNumericCondition built a range for that field.
                    bool convertThis = _header_prefix_where.Contains(colNameDecimal) || (convertFieldsToNumeric != null && convertFieldsToNumeric.Contains(colName));
                    // The name must have a space on each side, so "ORDER BY BETRAG DESC" is
                    // rewritten to sort on BETRAG_CONV_DECIMAL, while a name at the very end of
                    // the order text is not.
                    if (_order_by.Contains(" " + colName + " ")) //condition on fieldName without Marker (order by ...)
                    {
                        convertThis = true;
                        _order_by = _order_by.Replace(" " + colName + " ", " " + colNameDecimal + " ");
                    }
                    if (convertThis)
                    {
                        _AROEXT_numerical_field += string.Concat(",", colNameDecimal);
                        // Appends to innerSelectFields, through ref, the column colName converted
                        // to DECIMAL under the name colNameDecimal, with 30 and 15 passed as
                        // sizes.
                        FieldIndexRule.AddTypedUnboundColumn(glbSettings.DbType, ref innerSelectFields, colName, "DECIMAL", colNameDecimal, 30, 15);
                        moreFieldsExist = true;
                    }
                }
                if (moreFieldsExist)
                {
                    convertJoin = " LEFT JOIN (select " + innerSelectFields + " from SYS_SUCHTAB) as SYS_SUCHTAB_CONV_TYPED on (SYS_SUCHTAB_CONV_TYPED.UID_THIS= SYS_SUCHTAB.UID_THIS) ";
                }
            }

            string sqlQuery;
            // In the MSSQL text, {10} is TOP or empty, {18} is the inner ORDER BY and {19} is
            // OFFSET/FETCH. The final {25} sorts the outer result again, because the order of a
            // derived table is not kept.
            if (glbSettings.DbType == Dralalio.Context.DBType.MSSQL)
            {
                sqlQuery = string.Format(@"

SELECT TOP 999999999 SYS_SUCHTAB.*, 
SYS_SUCHTAB.UID_THIS as ORG_UID_THIS
{0}
{1}
{2}
{3}
{4}
{5} ,
SYS_SUCHTAB.A_DATUM as ORG_A_DATUM,
SYS_SUCHTAB.A_ZEIT as ORG_A_ZEIT,
ORG_SYS_TSA
from 
(
	select distinct SUCHTAB_BASE_RESULT.*
    {6}
    {7}
    {8}
    {9}
	from
	(
		select {10} SYS_SUCHTAB.UID_THIS, UID_BASE,SYS_USER, A_ZEIT, A_DATUM, SYS_TSA as ORG_SYS_TSA 
        {11} 
        {12}
		from SYS_SUCHTAB  
        {13}
        {14}
        {15}
        {16}
	    {17}
		{18}
        {19}
	) as SUCHTAB_BASE_RESULT 
{20}
{21}
{22}
{23}
) as SUCHTAB_BASE_EXTERN_DISTINCT
inner join SYS_SUCHTAB on SYS_SUCHTAB.UID_THIS = SUCHTAB_BASE_EXTERN_DISTINCT.UID_THIS
{24}
{25}", _extern_field_definitions, _header_extern_field_definitions, _fullname_field, _doc_link_field, _AROEXT_field, _AROEXT_numerical_field,
 _extern_field_definitions_1, _header_extern_field_definitions, _fullname_field, _extern_field_definitions_additional1,
 _ora_top_n_pre_manually, _AROEXT_numerical_field, _AROEXT_field_1, _deleted_flag_constraint, _join_distributed_crm_sharing, convertJoin, _aroext_join_1, _header_prefix_where, _order_by, _ora_top_n_manually,
 _header_join_tables, _join_tables, _fullname_join, _join_tables_additional3, _aroext_join, _order_by);
            }
            else
            {
                // In the other text, {17} is the inner ORDER BY, {18} is the inner LIMIT, {24} is
                // the outer ORDER BY and {25} caps the outer result at iLimit.
                sqlQuery = string.Format(@"
SELECT SYS_SUCHTAB.*, 
SYS_SUCHTAB.UID_THIS as ORG_UID_THIS
{0}
{1}
{2}
{3}
{4}
{5} ,
SYS_SUCHTAB.A_DATUM as ORG_A_DATUM,
SYS_SUCHTAB.A_ZEIT as ORG_A_ZEIT,
ORG_SYS_TSA
from 
(
	select distinct SUCHTAB_BASE_RESULT.*
    {6}
    {7}
    {8}
    {9}
	from
	(
		select SYS_SUCHTAB.UID_THIS, UID_BASE,SYS_USER, A_ZEIT, A_DATUM, SYS_TSA as ORG_SYS_TSA
        {10} 
        {11}
		from SYS_SUCHTAB  
        {12}
        {13}
        {14}
        {15}
	    {16}
		{17}
        {18}
	) as SUCHTAB_BASE_RESULT 
    {19}
    {20}
    {21}
    {22}
) as SUCHTAB_BASE_EXTERN_DISTINCT
inner join SYS_SUCHTAB on SYS_SUCHTAB.UID_THIS = SUCHTAB_BASE_EXTERN_DISTINCT.UID_THIS
{23}
{24}
LIMIT {25}
", _extern_field_definitions, _header_extern_field_definitions, _fullname_field, _doc_link_field, _AROEXT_field, _AROEXT_numerical_field,
   _extern_field_definitions_1, _header_extern_field_definitions, _fullname_field, _extern_field_definitions_additional1,
   _AROEXT_numerical_field, _AROEXT_field_1, _deleted_flag_constraint, _join_distributed_crm_sharing, convertJoin, _aroext_join_1, _header_prefix_where, _order_by, _ora_top_n_pre_manually,
   _header_join_tables, _join_tables, _fullname_join, _join_tables_additional3, _aroext_join, _order_by, iLimit);
            }
            return sqlQuery;
        }

        /// <summary>
        /// Runs SQLQuery with the settings' cancellation token and blocks on the result. It first
        /// marks which result fields the reader returned, then adds one row per record, putting
        /// DBNull in fields the reader did not return.
        /// </summary>
        public void FillData(OdbcConnection conn)
        {
            OdbcCommand cmd = new OdbcCommand(SQLQuery, conn);

            // Blocking on .Result wraps a failure or a cancellation in an AggregateException.
            DbDataReader reader = cmd.ExecuteReaderAsync(_SSTSettings.SearchRequestCancellationToken).Result;

            int iFieldCount = _ResFields.Length;
            bool bConvError = false;

            _EmptyFields = new bool[iFieldCount];
            for (int i = 0; i < _EmptyFields.Length; i++)
            {
                _EmptyFields[i] = true;
            }

            _ExistFields = new bool[iFieldCount];
            for (int i = 0; i < _ExistFields.Length; i++)
            {
                _ExistFields[i] = false;
            }
            for (int i = 0; i < reader.FieldCount; i++)
            {
                // Reader column names are matched to _internName with ordinal, case-sensitive
                // equality.
                int fIndex = Array.FindIndex(_ResFields, f => f._internName == reader.GetName(i));
                if (fIndex >= 0)
                    _ExistFields[fIndex] = true;
            }

            while (reader.Read())
            {

                DataRow tRow = this.NewRow();

                // j is the target column. It equals iCount until a column with an empty caption is
                // met, and from then on it runs one ahead for each such column.
                int j = 0;
                for (int iCount = 0; iCount < iFieldCount; iCount++)
                {
                    FelderbeschrBase feld = _ResFields[iCount];
                    if (!_ExistFields[iCount])
                    {
                        tRow[iCount] = System.DBNull.Value;
                    }
                    else
                    {
                        try
                        {
                            object value;
                            try
                            {
                                value = reader[feld._internName];
                            }
                            catch (Exception)
                            {
                                // A failed read is turned into AggregateException so the catch
                                // below rethrows it instead of treating it as a conversion error.
                                throw new AggregateException();
                            }

                            tRow[j] = ConvertFieldValue(value, feld);
                        }
                        catch (Exception e)
                        {
                            if (e is AggregateException)
                                throw e;

                            // Only the first conversion error in one FillData call shows a
                            // message; every failing value is stored as DBNull.
                            if (!_bSilentMode && !bConvError)
                            {
                                MessageBox.Show(@"Fehler beim Binden der Datentypen!

Feldname:" + feld._externName + @"
Wert:" + reader[feld._internName] + @"
Feldart:" + feld._art.ToString(), "Uniview");
                                bConvError = true;
                            }
                            tRow[iCount] = System.DBNull.Value;
                        }

                        if (this.Columns[j].Caption == "")
                            j++;
                        // The flag is cleared on the first non-null value and never set again.
                        if (_EmptyFields[j])
                        {
                            if (tRow[j] != System.DBNull.Value)
                                _EmptyFields[j] = false;
                        }
                    }

                    j++;
                }

                this.Rows.Add(tRow);

            }

            reader.Close();
        }

        /// <summary>
        /// DBNull and empty text become DBNull. Date kinds become DateTime, with 1900-01-01 also
        /// treated as no date. Numerisch_DE becomes decimal and Integer becomes int. Logisch is
        /// true only for the text "1", so "0" and "true" give false.
        /// </summary>
        private object ConvertFieldValue(object value, FelderbeschrBase feld)
        {
            if (value is System.DBNull || value.ToString() == "")
                return System.DBNull.Value;

            switch ((UAManagement.Helpers.enumMaskenElemente)feld._art)
            {
                case UAManagement.Helpers.enumMaskenElemente.Datum:
                case UAManagement.Helpers.enumMaskenElemente.Datum_LEN4:
                case UAManagement.Helpers.enumMaskenElemente.Datum_Zeit:
                case UAManagement.Helpers.enumMaskenElemente.Zeitstempel:
                    value = System.Convert.ToDateTime(value);
                    if (((DateTime)value) == System.Convert.ToDateTime("1900-01-01"))
                    {
                        value = System.DBNull.Value;
                    }
                    break;
                case UAManagement.Helpers.enumMaskenElemente.Numerisch_DE:
                    value = System.Convert.ToDecimal(value);
                    break;
                case UAManagement.Helpers.enumMaskenElemente.Integer:
                    value = System.Convert.ToInt32(value);
                    break;
                case UAManagement.Helpers.enumMaskenElemente.Logisch:
                    value = value.ToString() == "1";
                    break;
                default:
                    //Zeichen entfernen, die Exception bei ODBC-Inserts verursachen
                    var ch = "[^\\x09\\x0A\\x0D\\x20-\\uD7FF\\uE000-\\uFFFD]";
                    value = System.Convert.ToString(Regex.Replace(value.ToString(), ch, ""));
                    break;
            }

            return value;
        }

        /// <summary>
        /// SEARCH_REREAD also supports to honors System fields, which are not contained on Frontpage of the given result setting
        /// This method returns whether an attribute IS a system attribute
        /// </summary>
        /// <param name="name">  Internal Name of the field</param>
        /// <returns></returns>
        public static bool IsSystemField(string name)
        {
            // The name is upper-cased before the comparison, so "a_datum" also counts; only these
            // four names return true.
            string sField = name.ToUpper();
            if (sField == "VOLLTEXT" || sField == "A_NAME" || sField == "A_DATUM" || sField == "A_ZEIT")
                return true;
            return false;
        }

        /// <summary>
        /// Returns true when no data has been read yet, the name is not a column, or the column
        /// held no non-null value.
        /// </summary>
        public bool IsColumnEmpty(string sColName)
        {
            if (_EmptyFields == null || _EmptyFields.Length == 0 || !this.Columns.Contains(sColName) || _EmptyFields[Columns.IndexOf(sColName)])
                return true;
            return false;
        }

        /// <summary>
        /// An index past the end of the flags counts as empty.
        /// </summary>
        public bool IsColumnEmpty(int iIdx)
        {
            if (_EmptyFields == null || _EmptyFields.Length <= iIdx || _EmptyFields[iIdx])
                return true;
            return false;
        }

        /// <summary>
        /// Walks backwards so that removing a column does not shift the indices still to be
        /// checked. The field and the column are removed together, which keeps _ResFields aligned
        /// with Columns and assumes both have the same length.
        /// </summary>
        public void DeleteEmptyColumns()
        {
            List<FelderbeschrBase> tFields = new List<FelderbeschrBase>(_ResFields);
            for (int i = Columns.Count - 1; i >= 0; i--)
            {
                if (IsColumnEmpty(i))
                {
                    tFields.RemoveAt(i);
                    this.Columns.RemoveAt(i);
                }
            }

            _ResFields = tFields.ToArray();

            // Every remaining column held a value, so each flag is reset to false for the new,
            // shorter field list.
            _EmptyFields = new bool[_ResFields.Length];
            for (int i = Columns.Count - 1; i >= 0; i--)
            {
                _EmptyFields[i] = false;
            }
        }


    }
}
