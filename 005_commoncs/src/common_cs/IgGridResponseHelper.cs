/*
 * Turns grid request parameters from a NameValueCollection into sort and filter instructions,
 * either as LINQ ordering on an IQueryable or as SQL text fragments. Sort parameters are read by
 * BuildSortExpressions. ApplySorting uses them to chain OrderBy and ThenBy calls through
 * ApplyOrder, and BuildSortingSQL turns them into a column list without the order keyword. Filter
 * parameters are parsed per key by GetFilterExpressions and turned by ApplyFilterExpr into a WHERE
 * body. Conditions of one key are joined by their parsed AND/OR, and separate keys are joined by
 * AND. Column names must match IsSafeColumnName's pattern before they go into SQL text, and text
 * and numeric values pass through SqlText or SqlNumber; the class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UAManagement;

using UAManagement.Archiv;
using UAManagement.Helpers;


namespace common_cs
{
    public static class IgGridResponseHelper
    {
        /// <summary>
        /// Получает все поля по которым нужно сортировать
        /// </summary>
        /// <param name="queryString"></param>
        /// <returns></returns>
        public static List<SortExpression> BuildSortExpressions(NameValueCollection queryString, string sortKey, bool isTable)
        {
            var resSortExpressions = new List<SortExpression>();
            var resSortKeys = new List<string>();

            // Each key that begins with sortKey, such as 'sort(NAME)' with value 'desc', becomes
            // one expression, in the collection's key order; a matching key without '(' makes
            // Substring throw, and a null value makes ToLower throw.
            foreach (var key in queryString.Keys)
            {
                if (!string.IsNullOrEmpty((string)key)
                    && ((string)key).StartsWith(sortKey))
                {
                    var sortExpr = new SortExpression();
                    // Keeps everything from the first '(' on and strips all parentheses, so
                    // 'sort(A.B)' yields 'A.B'.
                    sortExpr.Key = ((string)key).Substring(((string)key).IndexOf("(")).Replace("(", "").Replace(")", "");
                    sortExpr.Logic = "AND";
                    // Only values starting with 'asc' in any case sort ascending; any other value,
                    // including an empty one, sorts descending.
                    sortExpr.Mode = queryString[(string)key].ToLower().StartsWith("asc")
                    ? SortMode.Ascending : SortMode.Descending;
                    resSortExpressions.Add(sortExpr);
                    resSortKeys.Add((string)key);
                }
            }
            return resSortExpressions;

        }

        /// <summary>
        /// Применяет сортировку к запросу из queryString параметров
        /// через использование Linq
        /// </summary>
        /// <param name="queryString"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static IQueryable ApplySorting(NameValueCollection queryString, IQueryable data)
        {
            var resSortExpressions = BuildSortExpressions(queryString, "sort", isTable: false);
            var strOrderBy = "OrderBy";
            var strOrderByDesc = "OrderByDescending";

            foreach (var expr in resSortExpressions)
            {
                    data = ApplyOrder(data, expr.Key,
                        expr.Mode == SortMode.Ascending ? strOrderBy : strOrderByDesc);

                    // After the first key, later keys must become secondary orderings, because
                    // another OrderBy would discard the earlier order; e.g. sort(A)=asc,
                    // sort(B)=desc gives OrderBy(x => x.A).ThenByDescending(x => x.B).
                    strOrderBy = "ThenBy";
                    strOrderByDesc = "ThenByDescending";

            }
            return data;
        }

/// <summary>
/// Строит сортировку из запроса посылаемого через queryString
/// используя синтаксис sql order by 
/// </summary>
/// <param name="queryString"></param>
/// <returns></returns>
        public static string BuildSortingSQL(NameValueCollection queryString)
        {
            var resSortExpressions = BuildSortExpressions(queryString, "sort", isTable: false);

            // Result looks like ' A asc, B desc', with a leading space and no 'order by' keyword;
            // it stays empty when no usable sort key exists.
            string sOrder = "";
            foreach (var expr in resSortExpressions)
            {
                // Keys containing anything besides letters, digits, underscore or dot are dropped
                // without notice instead of being placed into SQL.
                if (!IsSafeColumnName(expr.Key))
                {
                    continue;
                }

                if (!string.IsNullOrEmpty(sOrder))
                {
                    sOrder = sOrder + ",";
                }

                sOrder += @" " + expr.Key + " " + (expr.Mode == SortMode.Ascending ? "asc" : "desc") 
                
                ; 


            }

            return sOrder;           
        }

        /// <summary>
        /// Builds the lambda x =&gt; x.P1.P2 from a dotted property path by reflection on the
        /// element type, then invokes the named generic Queryable method with element and key types
        /// filled in; e.g. path 'A.B' on element T gives a Func from T to the type of B.
        /// </summary>
        public static IQueryable ApplyOrder(IQueryable source, string property, string methodName)
        {
            string[] props = property.Split('.');
            Type type = source.ElementType;
            var arg = Expression.Parameter(type, "x");
            Expression expr = arg;


            // Each segment is looked up on the type reached by the previous one, so the path walks
            // nested properties; GetProperty(string) matches names case-sensitively.
            foreach (string prop in props)
            {
                // use reflection (not ComponentModel) to mirror LINQ
                PropertyInfo pi = type.GetProperty(prop);
                expr = Expression.Property(expr, pi);
                type = pi.PropertyType;
            }
            Type delegateType = typeof(Func<,>).MakeGenericType(source.ElementType, type);
            LambdaExpression lambda = Expression.Lambda(delegateType, expr, arg);

            // Two generic arguments and two parameters select the overload without an IComparer;
            // Single throws if methodName matches none or several. The ThenBy variants need a
            // source already ordered by an earlier call, which ApplySorting ensures.
            object result = typeof(Queryable).GetMethods().Single(

                    method => method.Name == methodName

                            && method.IsGenericMethodDefinition

                            && method.GetGenericArguments().Length == 2

                            && method.GetParameters().Length == 2)

                    .MakeGenericMethod(source.ElementType, type)

                    .Invoke(null, new object[] { source, lambda });

            return (IQueryable)result;
        }

        /// <summary>
        /// Парсит строку запроса, полученную из браузера, 
        /// и создает SQL запрос для получения данных с сервера
        /// </summary>
        /// <param name="queryString">входящая строка запроса</param>
        /// <returns></returns>
        public static string ApplyFilterExpr(NameValueCollection queryString, string[] numericFieldNames, string[] dateFieldsNames)
        {
            string sWhere = "";

            // Each query-string key is handled on its own; keys not starting with 'filter' yield
            // no expressions and add nothing.
            foreach (string key in queryString.Keys)
            {
                var resFilterExpressions = GetFilterExpressions(key, queryString[key]);

                // All expressions from one key share the same column, so checking the first
                // decides for the whole key.
                if (resFilterExpressions.Count > 0 && !IsSafeColumnName(resFilterExpressions[0].Key))
                {
                    continue;
                }

                var count = 0;
                var sbWhere = new StringBuilder();

                for (int i = 0; i < resFilterExpressions.Count; i++)
                {
                    // Puts a separator before every condition but the first; its word comes from
                    // the condition's Logic, which GetFilterExpressions sets the same for all
                    // conditions of a key.
                    if (count != 0 && count <= resFilterExpressions.Count - 1)
                    {
                        sbWhere.Append(resFilterExpressions[i].Logic.ToLower() == "AND".ToLower() ? " AND " : " OR ");
                    }
                    count++;

                    var condition = resFilterExpressions[i].Condition;
                    var expr = resFilterExpressions[i].Expr;
                    var colKey = resFilterExpressions[i].Key;
                    DateTime date;

                    // Date columns are matched case-insensitively against dateFieldsNames.
                    var isDateField = Array.Exists(dateFieldsNames, v => v.ToUpper() == colKey.ToUpper());

                    // For UMSATZ the value gets a comma decimal separator and ',00' when it has no
                    // comma, e.g. '12' becomes '12,00' and '3.5' becomes '3,5', before
                    // CHelpers.NormUmsatz processes it; a leading minus is saved in sign and put
                    // in front of the result.
                    if (colKey == "UMSATZ")
                    {
                        var sign = "";
                        if (!string.IsNullOrEmpty(expr) && expr[0] == '-')
                        {
                            sign = "-";
                        }
                        expr = expr.Replace(".", ",");
                        if (!expr.Contains(','))
                        {
                            expr += ",00";
                        }
                        expr = sign + CHelpers.NormUmsatz(expr);
                    }

                    // Typed date text becomes a yyyy-MM-dd pattern in which '_' marks unknown
                    // positions, matching the single-character wildcard of SQL LIKE; on, noton,
                    // before and after are excluded because their value is a millisecond count.
                    if (isDateField && !string.IsNullOrEmpty(expr)
                        && !new[] { "on", "noton", "before", "after" }.Contains(condition.ToLower()))
                    {
                        try
                        {
                            var dateParts = expr.Split('.');
                            // A lone four-character part is taken as a year only, so 'YYYY'
                            // becomes 'YYYY-__-__'.
                            if (dateParts.Length == 1 && dateParts[0].Length == 4)
                            {
                                expr = string.Format("{0}-__-__", dateParts[0]);
                            }
                            else if (dateParts.Length == 2 && dateParts[1].Length == 4)
                            {
                                // Month and year: the month is padded to two digits, so '3.YYYY'
                                // becomes 'YYYY-03-__'.
                                var month = dateParts[0];
                                if (dateParts[0].Length == 1)
                                {
                                    month = "0" + month;
                                }
                                expr = string.Format("{0}-{1}-__", dateParts[1], month);
                            }
                            else
                            {
                                // Other input fills a dd.MM.yyyy template part by part from the
                                // left and is then reversed; a one-character part is zero-padded
                                // only when more parts follow. Example: '5.3' gives '05.3_.____'
                                // and then '____-3_-05'.
                                var datePattern = new StringBuilder("__.__.____");
                                var partOffsets = new int[] { 0, 3, 6 };
                                for (int p = 0; p < dateParts.Length; p++)
                                {
                                    var part = dateParts[p];
                                    if (dateParts[p].Length == 1 && dateParts.Length > p + 1)
                                    {
                                        part = "0" + part;
                                    }
                                    for (int c = 0; c < part.Length; c++)
                                    {
                                        datePattern[partOffsets[p] + c] = part[c];
                                    }
                                }
                                dateParts = datePattern.ToString().Split('.');
                                expr = string.Join("-", dateParts.Reverse());
                            }
                        }
                        catch
                        {
                            // Any exception here, for instance from a fourth dot-separated part
                            // indexing past partOffsets, leaves an empty value.
                            expr = "";
                        }
                    }

                    // Conditions are compared in lower case, so 'startsWith' and 'startswith' both
                    // match; the default case appends nothing.
                    switch (condition.ToLower())
                    {
                        case "startswith":
                            // Text conditions quote the value after SqlText doubles its single
                            // quotes; the numeric conditions below insert it unquoted after
                            // SqlNumber strips disallowed characters.
                            sbWhere.Append(colKey + " like '" + SqlText(expr) + "%'");
                            break;
                        case "contains":
                            sbWhere.Append(colKey + " like '%" + SqlText(expr) + "%'");
                            break;
                        case "endswith":
                            sbWhere.Append(colKey + " like '%" + SqlText(expr) + "'");
                            break;
                        case "equals":
                            sbWhere.Append(colKey + " = '" + SqlText(expr) + "'");
                            break;
                        case "empty":
                            sbWhere.Append(colKey + " = ''");
                            break;
                        case "notempty":
                            sbWhere.Append(colKey + " <> ''");
                            break;
                        case "null":
                            sbWhere.Append(colKey + " is null");
                            break;
                        case "notnull":
                            sbWhere.Append(colKey + " is not null");
                            break;
                        case "doesnotequal":
                            sbWhere.Append(colKey + " <> '" + SqlText(expr) + "'");
                            break;
                        case "doesnotcontain":
                            sbWhere.Append(colKey + " not like '%" + SqlText(expr) + "%'");
                            break;
                        case "lessthan":
                            sbWhere.Append(colKey + " < " + SqlNumber(expr));
                            break;
                        case "greaterthan":
                            sbWhere.Append(colKey + " > " + SqlNumber(expr));
                            break;
                        case "lessthanorequalto":
                            sbWhere.Append(colKey + " <= " + SqlNumber(expr));
                            break;
                        case "greaterthanorequalto":
                            sbWhere.Append(colKey + " >= " + SqlNumber(expr));
                            break;
                        case "on":
                            // These four conditions expect a millisecond count from the client and
                            // compare by calendar day in yyyy-MM-dd form.
                            date = FromClientMilliseconds(expr);
                            sbWhere.Append(colKey + " = '" + date.ToString("yyyy-MM-dd") + "'");
                            break;
                        case "noton":
                            date = FromClientMilliseconds(expr);
                            sbWhere.Append(colKey + " <> '" + date.ToString("yyyy-MM-dd") + "'");
                            break;
                        case "after":
                            date = FromClientMilliseconds(expr);
                            sbWhere.Append(colKey + " > '" + date.ToString("yyyy-MM-dd") + "'");
                            break;
                        case "before":
                            date = FromClientMilliseconds(expr);
                            sbWhere.Append(colKey + " < '" + date.ToString("yyyy-MM-dd") + "'");
                            break;
                        case "today":
                            // today and yesterday use the server's local clock.
                            sbWhere.Append(colKey + " = '" + DateTime.Now.ToString("yyyy-MM-dd") + "'");
                            break;
                        case "yesterday":
                            sbWhere.Append(colKey + " = '" + DateTime.Now.AddDays(-1d).ToString("yyyy-MM-dd") + "'");
                            break;
                        case "thismonth":
                            // Month and year ranges are half-open, from day 1 inclusive to day 1
                            // of the next period exclusive, so values on the last day of the
                            // period are included.
                            date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                            sbWhere.Append("(" + colKey + " >= '" + date.ToString("yyyy-MM-dd") + "' AND " + colKey + " < '" + date.AddMonths(1).ToString("yyyy-MM-dd") + "')");
                            break;
                        case "lastmonth":
                            date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-1);
                            sbWhere.Append("(" + colKey + " >= '" + date.ToString("yyyy-MM-dd") + "' AND " + colKey + " < '" + date.AddMonths(1).ToString("yyyy-MM-dd") + "')");
                            break;
                        case "nextmonth":
                            date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1);
                            sbWhere.Append("(" + colKey + " >= '" + date.ToString("yyyy-MM-dd") + "' AND " + colKey + " < '" + date.AddMonths(1).ToString("yyyy-MM-dd") + "')");
                            break;
                        case "thisyear":
                            date = new DateTime(DateTime.Now.Year, 1, 1);
                            sbWhere.Append("(" + colKey + " >= '" + date.ToString("yyyy-MM-dd") + "' AND " + colKey + " < '" + date.AddYears(1).ToString("yyyy-MM-dd") + "')");
                            break;
                        case "lastyear":
                            date = new DateTime(DateTime.Now.Year, 1, 1).AddYears(-1);
                            sbWhere.Append("(" + colKey + " >= '" + date.ToString("yyyy-MM-dd") + "' AND " + colKey + " < '" + date.AddYears(1).ToString("yyyy-MM-dd") + "')");
                            break;
                        case "nextyear":
                            date = new DateTime(DateTime.Now.Year, 1, 1).AddYears(1);
                            sbWhere.Append("(" + colKey + " >= '" + date.ToString("yyyy-MM-dd") + "' AND " + colKey + " < '" + date.AddYears(1).ToString("yyyy-MM-dd") + "')");
                            break;
                        default:
                            break;
                    }
                }

                // Conditions of one key are wrapped in parentheses and keys are joined with AND,
                // e.g. (A like 'x%' OR A like '%y') AND (B is null).
                if (sbWhere.Length > 0)
                {
                    if (!string.IsNullOrEmpty(sWhere))
                    {
                        sWhere += " AND ";
                    }
                    sWhere += string.Format("({0})", sbWhere);
                }
            }

            // Returns the WHERE body without the WHERE keyword, or an empty string when no filter
            // applies.
            return sWhere;
        }

        /// <summary>
        /// Parses expr as a double and adds it as milliseconds to a fixed UTC base; double.Parse
        /// throws on empty or non-numeric text, and that exception leaves ApplyFilterExpr.
        /// </summary>
        private static DateTime FromClientMilliseconds(string expr)
        {
            var date = new DateTime(1970, 1, 2, 0, 0, 0, DateTimeKind.Utc);
            date = date.AddMilliseconds(double.Parse(expr));
            return date.ToUniversalTime();
        }

        private static bool IsSafeColumnName(string name)
        {
            // Accepts only word characters and dots, such as 'TAB.COL_1'; spaces, quotes, brackets
            // and empty names are rejected.
            return !string.IsNullOrEmpty(name) && Regex.IsMatch(name, @"^[\w\.]+$");
        }

        private static string SqlText(string value)
        {
            // Doubles each single quote so the value cannot end its SQL string literal; null
            // becomes empty.
            return value == null ? "" : value.Replace("'", "''");
        }

        private static string SqlNumber(string value)
        {
            // Removes every character except digits, '.', ',', '-', '+', '_' and space; null
            // becomes empty.
            return value == null ? "" : Regex.Replace(value, @"[^0-9\.,\-\+_ ]", "");
        }

        /// <summary>
        /// Получает список параметров для запроса фильтрации
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static List<FilterExpression> GetFilterExpressions(string key, string value)
        {
            var resFilterExpressions = new List<FilterExpression>();

            // Expects a key 'filter(COL)' with a value such as 'startsWith(ab) OR contains(cd)';
            // any other key returns an empty list.
            if (!string.IsNullOrEmpty(key) && key.StartsWith("filter"))
            {
                var colKey = key.Substring(key.IndexOf("(")).Replace("(", "").Replace(")", "");
                var strLogic = "AND";
                // Only the first 'cond(..) AND|OR cond(..)' match sets the logic, so all
                // conditions of one key share one connective; with no match AND is used.
                var rLogic = new Regex(@".+?\(.+?\) (?<logic>OR|AND) .+?\(.+?\)", RegexOptions.IgnoreCase);
                var mc = rLogic.Matches(value);

                if (mc.Count > 0)
                {
                    strLogic = mc[0].Groups["logic"].Value;
                }

                // Each match is letters followed by the shortest parenthesised text, so an
                // argument containing ')' is cut at that character.
                var rFilCond = new Regex(@"[a-z]+\(.*?\)", RegexOptions.IgnoreCase);
                var conditions = rFilCond.Matches(value);

                var parsedConds = new string[conditions.Count];

                var i = 0;
                foreach (Match m in conditions)
                {
                    parsedConds[i] = m.Value;
                    i++;
                }
                 
                for (i = 0; i < parsedConds.Length; i++)
                {

                    var  filterExpr = new FilterExpression();

                    filterExpr.Logic   = strLogic;
                    filterExpr.Key     = colKey;
                    // Condition is the letters before '(', kept in their original case.
                    filterExpr.Condition = parsedConds[i].Substring(0, parsedConds[i].IndexOf("("));

                    // A condition is kept unless it is one of the six text conditions written with
                    // empty parentheses: 'contains()' is dropped, while 'contains(ab)' and
                    // 'today()' are kept. Both name checks are case-sensitive.
                    if (!(parsedConds[i].StartsWith("contains()") ||
                        parsedConds[i].StartsWith("equals()") ||
                        parsedConds[i].StartsWith("startsWith()") ||
                        parsedConds[i].StartsWith("endsWith()") ||
                        parsedConds[i].StartsWith("doesNotContain()") ||
                        parsedConds[i].StartsWith("doesNotEqual()")) ||
                        !(filterExpr.Condition != "null" &&
                        filterExpr.Condition != "notNull" &&
                        filterExpr.Condition != "empty" &&
                        filterExpr.Condition != "notEmpty" &&
                        filterExpr.Condition != "today" &&
                        filterExpr.Condition != "yesterday" &&
                        filterExpr.Condition != "thisMonth" &&
                        filterExpr.Condition != "nextMonth" &&
                        filterExpr.Condition != "lastMonth" &&
                        filterExpr.Condition != "thisYear" &&
                        filterExpr.Condition != "nextYear" &&
                        filterExpr.Condition != "lastYear")
                        )
                    {

                        // Expr is the text between the parentheses with every '(' and ')' removed;
                        // it is empty for conditions that take no argument.
                        filterExpr.Expr = parsedConds[i].Substring(parsedConds[i].IndexOf("("))
                            .Replace("(", "")
    .                       Replace(")", "");
                            resFilterExpressions.Add(filterExpr);
                        
                    }
                }
            }

            return resFilterExpressions;
        }


    }

}
