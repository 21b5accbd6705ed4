/*
 * Builds the filter for an archive search one column at a time and hands the finished filters to
 * the search builder that created it. Column conditions follow a fixed order: BeginColumnCondition
 * selects a column, any number of AddCondition calls add to it, and EndColumnCondition stores the
 * result and clears the per-column state. Equality and string conditions go into the complex
 * filter as text like " AND equals(5)". Range bounds on date and numeric columns go into the
 * simple filter as "begin|end". Complete passes both collections to the next builder through
 * SetFilter. ArcSearchBuilder.WithConditionBuilder passes itself as that builder.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using UAManagement.Archiv;
using UAManagement.Helpers;
using Dralalio.Context;
using System.Data.Odbc;

namespace Dralalio
{
    public class ConditionBuilder : IColumnCondition, ICompleteCondition
    {
        private CSystemContext _systemContext;

        /// <summary>
        /// Receives the collected filters in Complete and is returned from it so the fluent chain
        /// can continue.
        /// </summary>
        private ILimitExtendedBuilder _nextBuilder;
        /// <summary>
        /// Field descriptions loaded once in the constructor; every column lookup searches this
        /// array.
        /// </summary>
        private FelderbeschrBase[] _AllFields;
        /// <summary>
        /// Column chosen by BeginColumnCondition. It is null outside a Begin/End pair, so an
        /// AddCondition call there fails when it reads the column type.
        /// </summary>
        private FelderbeschrBase _curColumn;
        private string _curCondition;
        /// <summary>
        /// Keys have the form "filter(&lt;intern name&gt;)" and values are concatenated condition
        /// text.
        /// </summary>
        private NameValueCollection _complFilter = new NameValueCollection();
        /// <summary>
        /// Maps external column names to "begin|end" interval strings. SetSimpleFilterExpr can
        /// replace it.
        /// </summary>
        private Dictionary<string, string> _simpleFilter =
            new Dictionary<string, string>();
        /// <summary>
        /// Lower and upper interval bounds for the current column. An empty string means that bound
        /// is not set, so each bound can be given once per column.
        /// </summary>
        private string _curIntervalCondBegin = "";
        private string _curIntervalCondEnd = "";

        public ConditionBuilder(ILimitExtendedBuilder nextBuilder, CSystemContext systemContext)
        {
            // Opens a short-lived connection only to read the field list, so later builder calls
            // need no database access.
            using (OdbcConnection connection = new OdbcConnection(systemContext.Data.DBContext.ConnStrUD))
            {
                connection.Open();
                _AllFields = ArcSearch.GetAllFields(connection);
            }
            _nextBuilder = nextBuilder;
            _systemContext = systemContext;
        }

        #region IColumnCondition Member

        public IColumnCondition BeginColumnCondition(string columName)
        {
            _curCondition = "";
            // The match is case-insensitive on the external name, because both sides are
            // upper-cased.
            _curColumn = _AllFields.FirstOrDefault(c => c._externName.ToUpper() == columName.ToUpper());
            if (_curColumn == null)
                throw new Exception("Spalte " + columName + " nicht gefunden!");

            // Registers the column's filter key with an empty value as soon as the column is
            // chosen, even if no condition follows.
            _complFilter.Add("filter(" + _curColumn.InternName + ")", "");

            return this;
        }

        public IColumnCondition AddCondition(SqlConjunction conjunction, SqlOperatorDate op, DateTime value)
        {
            // Equality is delegated to the string overload, so it becomes text in the complex
            // filter rather than an interval.
            if (op == SqlOperatorDate.equals)
                return AddCondition(conjunction, SqlOperatorStr.equals, value.ToString("dd.MM.yyyy", _systemContext.Data.CurrentCultureInfo));
            else
            {
                // Ranges are accepted only on date and time column types. Any other type throws
                // before any state changes.
                enumMaskenElemente art = (enumMaskenElemente)_curColumn._art;
                bool bColumnCompatible = false;
                switch (art)
                {
                    case enumMaskenElemente.EME_DATE:
                    case enumMaskenElemente.EME_TIME:
                    case enumMaskenElemente.EME_DECF_DATE:
                    case enumMaskenElemente.EME_SPV_DATE:
                        bColumnCompatible = true;
                        break;
                }
                if (!bColumnCompatible)
                    throw new Exception("Dieser Operator ist nicht mit dem Spaltentyp kompatibel! (Spaltenname: '" + _curColumn._externName + "' Spaltentyp: '" + art.ToString() + "')");

                // Both interval bounds are combined with AND, so OR is rejected for range
                // operators.
                if (conjunction != SqlConjunction.AND)
                    throw new Exception("Intervallabfragen sind nur mit einer UND-Verknüpfung pro Spalte erlaubt! (z.B.: ... and X>100 and X<1000)");
                if (op == SqlOperatorDate.greaterthanorequalto)
                {
                    if (!string.IsNullOrEmpty(_curIntervalCondBegin))
                        throw new Exception("Intervallabfragen dürfen nur einmal pro Spalte existieren!");
                    // Dates are stored as day.month.year text in the bound slot, formatted with
                    // the context's culture.
                    _curIntervalCondBegin = value.ToString("dd.MM.yyyy", _systemContext.Data.CurrentCultureInfo);
                }
                else if (op == SqlOperatorDate.lessthanorequalto)
                {
                    if (!string.IsNullOrEmpty(_curIntervalCondEnd))
                        throw new Exception("Intervallabfragen dürfen nur einmal pro Spalte existieren!");
                    _curIntervalCondEnd = value.ToString("dd.MM.yyyy", _systemContext.Data.CurrentCultureInfo);
                }

                return this;
            }
        }

        /// <summary>
        /// Mirrors the date overload for integer columns. For example, &gt;= 100 and &lt;= 1000
        /// leave the bounds as "100" and "1000", which EndColumnCondition joins to "100|1000".
        /// </summary>
        public IColumnCondition AddCondition(SqlConjunction conjunction, SqlOperatorNum op, int value)
        {
            if (op == SqlOperatorNum.equals)
                return AddCondition(conjunction, SqlOperatorStr.equals, value.ToString());
            else
            {
                enumMaskenElemente art = (enumMaskenElemente)_curColumn._art;
                bool bColumnCompatible = false;
                switch (art)
                {
                    case enumMaskenElemente.EME_INT:
                    case enumMaskenElemente.EME_DECF_INT:
                        bColumnCompatible = true;
                        break;
                }
                if (!bColumnCompatible)
                    throw new Exception("Dieser Operator ist nicht mit dem Spaltentyp kompatibel! (Spaltenname: '" + _curColumn._externName + "' Spaltentyp: '" + art.ToString() + "')");

                if (conjunction != SqlConjunction.AND)
                    throw new Exception("Intervallabfragen sind nur mit einer UND-Verknüpfung pro Spalte erlaubt! (z.B.: ... and X>100 and X<1000)");
                if (op == SqlOperatorNum.greaterthanorequalto)
                {
                    if (!string.IsNullOrEmpty(_curIntervalCondBegin))
                        throw new Exception("Intervallabfragen dürfen nur einmal pro Spalte existieren!");
                    _curIntervalCondBegin = value.ToString();
                }
                else if (op == SqlOperatorNum.lessthanorequalto)
                {
                    if (!string.IsNullOrEmpty(_curIntervalCondEnd))
                        throw new Exception("Intervallabfragen dürfen nur einmal pro Spalte existieren!");
                    _curIntervalCondEnd = value.ToString();
                }

                return this;
            }
        }

        public IColumnCondition AddCondition(SqlConjunction conjunction, SqlOperatorNum op, double value)
        {
            // The value is converted with the current thread culture. Under a culture that uses a
            // decimal comma, 1.5 becomes "1,5" in the filter text.
            if (op == SqlOperatorNum.equals)
                return AddCondition(conjunction, SqlOperatorStr.equals, value.ToString());
            else
            {
                enumMaskenElemente art = (enumMaskenElemente)_curColumn._art;
                bool bColumnCompatible = false;
                switch (art)
                {
                    case enumMaskenElemente.EME_FLOAT:
                        bColumnCompatible = true;
                        break;
                }
                if (!bColumnCompatible)
                    throw new Exception("Dieser Operator ist nicht mit dem Spaltentyp kompatibel! (Spaltenname: '" + _curColumn._externName + "' Spaltentyp: '" + art.ToString() + "')");

                if (conjunction != SqlConjunction.AND)
                    throw new Exception("Intervallabfragen sind nur mit einer UND-Verknüpfung pro Spalte erlaubt! (z.B.: ... and X>100 and X<1000)");
                if (op == SqlOperatorNum.greaterthanorequalto)
                {
                    if (!string.IsNullOrEmpty(_curIntervalCondBegin))
                        throw new Exception("Intervallabfragen dürfen nur einmal pro Spalte existieren!");
                    _curIntervalCondBegin = value.ToString();
                }
                else if (op == SqlOperatorNum.lessthanorequalto)
                {
                    if (!string.IsNullOrEmpty(_curIntervalCondEnd))
                        throw new Exception("Intervallabfragen dürfen nur einmal pro Spalte existieren!");
                    _curIntervalCondEnd = value.ToString();
                }

                return this;
            }
        }

        public IColumnCondition AddCondition(SqlConjunction conjunction, SqlOperatorStr op, string value)
        {
            enumMaskenElemente art = (enumMaskenElemente)_curColumn._art;
            bool bColumnCompatible = true;
            switch (art)
            {
                case enumMaskenElemente.EME_DATE:
                case enumMaskenElemente.EME_TIME:
                case enumMaskenElemente.EME_FLOAT:
                case enumMaskenElemente.EME_INT:
                case enumMaskenElemente.EME_DECF_DATE:
                case enumMaskenElemente.EME_DECF_INT:
                case enumMaskenElemente.EME_SPV_DATE:
                    break;
                default:
                    bColumnCompatible = true;
                    break;
            }
            if (!bColumnCompatible)
                throw new Exception("Dieser Operator ist nicht mit dem Spaltentyp kompatibel! (Spaltenname: '" + _curColumn._externName + "' Spaltentyp: '" + art.ToString() + "')");

            // Appends the enum names and the value. For example, conjunction AND, op equals and
            // value "5" give " AND equals(5)". Repeated calls on the same column keep appending to
            // this string.
            _curCondition += " " + conjunction.ToString() + " " + op.ToString() + "(" + value + ")";
            return this;
        }

        public ICompleteCondition EndColumnCondition()
        {
            // Adds under the same key created by BeginColumnCondition. A NameValueCollection keeps
            // both values under that key instead of replacing the first.
            if (!string.IsNullOrEmpty(_curCondition))
                _complFilter.Add("filter(" + _curColumn.InternName + ")", _curCondition);

            // An interval is stored when at least one bound is set. If only the lower bound 100 is
            // set, the entry is "100|".
            if (!string.IsNullOrEmpty(_curIntervalCondBegin) || !string.IsNullOrEmpty(_curIntervalCondEnd))
            {
                // Also throws when the column already has an entry, including one from a
                // dictionary supplied through SetSimpleFilterExpr.
                if (_simpleFilter.ContainsKey(_curColumn._externName))
                    throw new Exception("Intervallabfrage dürfen nur einmal pro Spalte vorkommen!");
                _simpleFilter.Add(_curColumn._externName, _curIntervalCondBegin + "|" + _curIntervalCondEnd);
            }

            // Resets the per-column state so the next BeginColumnCondition starts clean and the
            // interval-once checks apply per column.
            _curColumn = null;
            _curCondition = "";
            _curIntervalCondBegin = "";
            _curIntervalCondEnd = "";
            return this;
        }

        /// <summary>
        /// Replaces the whole dictionary, which drops intervals recorded earlier. Later
        /// EndColumnCondition calls add their entries to the caller's dictionary object.
        /// </summary>
        public ICompleteCondition SetSimpleFilterExpr(Dictionary<string,string> simpleFieldsFilter)
        {
            _simpleFilter = simpleFieldsFilter;
            return this;
        }

        /// <summary>
        /// Call this after the last EndColumnCondition. Bounds or text still pending for an open
        /// column are not passed on.
        /// </summary>
        public ILimitExtendedBuilder Complete()
        {
            _nextBuilder.SetFilter(_simpleFilter, _complFilter);
            return _nextBuilder;
        }

        #endregion
    }
}
