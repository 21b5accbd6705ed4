// Part of the SQL Server stand-in: turns the T-SQL the suite sends to its persistence store into
// statements MariaDB runs through ODBC: statements split at ';', [bracketed] names into
// `backquoted` ones, the schema prefix [System.Activities.DurableInstancing]. (and dbo.) left
// out (the tables live in the stand-in's MariaDB database), @parameters into positional '?'
// (the names are kept, in order, to bind the values), TOP n into LIMIT n, and the date
// functions GETDATE/GETUTCDATE/SYSUTCDATETIME into MariaDB's.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    static class SqlTranslator
    {
        internal sealed class Statement
        {
            internal string Sql;
            internal readonly List<string> Parameters = new List<string>();
        }

        internal static List<Statement> Translate(string tsql)
        {
            var result = new List<Statement>();
            foreach (string part in Split(tsql))
            {
                if (part.Trim().Length == 0)
                    continue;
                result.Add(TranslateOne(part));
            }
            return result;
        }

        /// <summary>Splits at ';' outside quotes and brackets.</summary>
        static IEnumerable<string> Split(string sql)
        {
            var sb = new StringBuilder();
            char quote = '\0';
            foreach (char c in sql)
            {
                if (quote != '\0')
                {
                    if (c == quote) quote = '\0';
                }
                else if (c == '\'' ) quote = '\'';
                else if (c == '[') quote = ']';
                else if (c == ';')
                {
                    yield return sb.ToString();
                    sb.Length = 0;
                    continue;
                }
                sb.Append(c);
            }
            yield return sb.ToString();
        }

        static Statement TranslateOne(string sql)
        {
            var st = new Statement();
            var sb = new StringBuilder();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == '\'')
                {
                    int end = i + 1;
                    while (end < sql.Length && !(sql[end] == '\'' && (end + 1 >= sql.Length || sql[end + 1] != '\'')))
                        end += sql[end] == '\'' ? 2 : 1;
                    sb.Append(sql, i, Math.Min(end + 1, sql.Length) - i);
                    i = end + 1;
                    continue;
                }
                if (c == '[')
                {
                    int end = sql.IndexOf(']', i);
                    if (end < 0) throw new FormatException("']' fehlt: " + sql);
                    string name = sql.Substring(i + 1, end - i - 1);
                    // [schema]. before a name: the tables are not kept in schemas here.
                    if (end + 1 < sql.Length && sql[end + 1] == '.' && (name.IndexOf('.') >= 0 || string.Equals(name, "dbo", StringComparison.OrdinalIgnoreCase)))
                    {
                        i = end + 2;
                        continue;
                    }
                    sb.Append('`').Append(name).Append('`');
                    i = end + 1;
                    continue;
                }
                if (c == '@' && i + 1 < sql.Length && (char.IsLetter(sql[i + 1]) || sql[i + 1] == '_'))
                {
                    int end = i + 1;
                    while (end < sql.Length && (char.IsLetterOrDigit(sql[end]) || sql[end] == '_')) end++;
                    st.Parameters.Add(sql.Substring(i, end - i));
                    sb.Append('?');
                    i = end;
                    continue;
                }
                sb.Append(c);
                i++;
            }
            string s = sb.ToString();
            s = Regex.Replace(s, @"\bdbo\.", "", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"\bGETUTCDATE\s*\(\s*\)|\bSYSUTCDATETIME\s*\(\s*\)", "UTC_TIMESTAMP()", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"\bGETDATE\s*\(\s*\)", "NOW()", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
            Match top = Regex.Match(s, @"^\s*select\s+top\s*\(?\s*(\d+)\s*\)?\s+", RegexOptions.IgnoreCase);
            if (top.Success)
                s = "select " + s.Substring(top.Length) + " limit " + top.Groups[1].Value;
            st.Sql = s;
            return st;
        }
    }
}
