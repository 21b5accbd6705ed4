/*
 * Loads, saves and evaluates per-group field rules kept in the FELDERRECHTE table, and turns rule
 * text into SQL. The instance methods read and write a single row keyed by field name, group name
 * and action. GetConstraint and IsUserFieldActionEnabled find a user's groups through GRPBEN and
 * then collect that user's rules per field via GetUserRulesFromDB and GetGroupRulesFromDB. A
 * separate chain starting at BuildSQLQueryFromUAConstraint parses a bracket-and-brace constraint
 * string into typed select columns and a where clause over SYS_SUCHTAB. Every database call uses
 * positional ODBC '?' markers, so parameters must be added in marker order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Odbc;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Dralalio.Context;

namespace common_cs
{
    /// <summary>
    /// One instance mirrors one FELDERRECHTE row; GetRuleFromDB and Update locate that row by the
    /// triple of field name, group name and action.
    /// </summary>
    public class FieldIndexRule
    {
        private string fieldName;
        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }

        /// <summary>
        /// Holds the WERT_FILTER text. GetSQLWhereCondition pastes it into SQL as a negated
        /// condition, so it has to be a valid SQL boolean expression for the queried table.
        /// </summary>
        private string constraint;
        public string Constraint
        {
            get { return constraint; }
            set { constraint = value; }
        }

        private string grpName;
        public string GrpName
        {
            get { return grpName; }
            set { grpName = value; }
        }

        private Action action;
        public Action Action
        {
            get { return action; }
            set { action = value; }
        }

        /// <summary>
        /// Returns a rule even when no row matches. In that case only the three key values are set
        /// and Constraint stays null. A null field or group name is looked up as an empty string.
        /// </summary>
        public static FieldIndexRule GetRuleFromDB(string fieldName, string grpName, Action action, OdbcConnection conn)
        {
            string strCommand = "select * from FELDERRECHTE where FELD_NAME=? AND GRP_NAME=? AND AKTION=?";

            OdbcCommand myCommand = new OdbcCommand(strCommand, conn);
            myCommand.Parameters.AddWithValue("", fieldName ?? "");
            myCommand.Parameters.AddWithValue("", grpName ?? "");
            myCommand.Parameters.AddWithValue("", (int)action);

            OdbcDataReader myReader = myCommand.ExecuteReader();

            FieldIndexRule fRule = new FieldIndexRule();
            fRule.fieldName = fieldName;
            fRule.grpName = grpName;
            fRule.action = action;
            
        
            if (myReader.Read() == true)
            {
                fRule.constraint = myReader["WERT_FILTER"].ToString();
                // The unboxing cast expects AKTION to arrive as the enum's underlying integer
                // type.
                fRule.action = (Action)myReader["AKTION"];
            }
            
            myReader.Close();
            return fRule;
        }
        // Saves the Rule info stored in this Rule to the DB. Returns true if success, else false
        public bool SaveRuleToDB(OdbcConnection conn)
        {
            // The four values are added in the column order of the insert list, because ODBC binds
            // '?' markers by position and the empty parameter names play no part.
            OdbcCommand myCommand;

            myCommand = new OdbcCommand("insert into FELDERRECHTE (FELD_NAME, GRP_NAME, WERT_FILTER, AKTION) values (?,?,?,?)", conn);
            myCommand.Parameters.AddWithValue("", fieldName);
            myCommand.Parameters.AddWithValue("", grpName);
            myCommand.Parameters.AddWithValue("", constraint);
            myCommand.Parameters.AddWithValue("", (int)action);

            try
            {
                myCommand.ExecuteScalar();
             }
            catch (Exception err)
            {
                // These two codes are treated as the rule text exceeding the column length; any
                // other failure shows the driver's message. Either way the user is told here, and
                // the caller only sees false.
                if (err.Message.Contains("22001") || err.Message.Contains("1406"))
                {
                    MessageBox.Show("Die angelegte Regel überschreitet die maximal zulässige Anzahl der Zeichen!\nBitte teilen Sie die aktuelle Regel in mehrere Regeln auf.\n\nZu beachten ist, dass sich die Anlage von übermäßig vielen Regeln und Bedingungen im FeldManager negativ auf die Performance von Suchabfragen bei der Archiv-Recherche auswirkt.", "Regel-Überprüfung", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("Die Regel konnte nicht gespeichert werden! Fehler: " + err.Message, "Regel-Überprüfung", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rewrites the row found by the old field, group and action, so a rule can be renamed or
        /// moved to another action. The new values come first and the old key last, matching the
        /// marker order. Matching no row still returns true, because only an exception counts as
        /// failure.
        /// </summary>
        public bool Update(string oldFieldName, string oldGrpName, Action oldAction, OdbcConnection conn)
        {
            OdbcCommand myCommand;

            myCommand = new OdbcCommand("update FELDERRECHTE set FELD_NAME=?,GRP_NAME=?,AKTION=?, WERT_FILTER=? WHERE FELD_NAME=? AND GRP_NAME=? AND AKTION=?", conn);
            myCommand.Parameters.AddWithValue("", fieldName);
            myCommand.Parameters.AddWithValue("", grpName);
            myCommand.Parameters.AddWithValue("", (int)action);
            myCommand.Parameters.AddWithValue("", constraint);
            myCommand.Parameters.AddWithValue("", oldFieldName);
            myCommand.Parameters.AddWithValue("", oldGrpName);
            myCommand.Parameters.AddWithValue("", (int)oldAction);




            try
            {
                myCommand.ExecuteScalar();
            }
            catch (Exception err)
            {
                if (err.Message.Contains("22001") || err.Message.Contains("1406"))
                {
                    MessageBox.Show("Die angelegte Regel überschreitet die maximal zulässige Anzahl der Zeichen!\nBitte teilen Sie die aktuelle Regel in mehrere Regeln auf.\n\nZu beachten ist, dass sich die Anlage von übermäßig vielen Regeln und Bedingungen im FeldManager negativ auf die Performance von Suchabfragen bei der Archiv-Recherche auswirkt.", "Regel-Überprüfung", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("Die Regel konnte nicht gespeichert werden! Fehler: " + err.Message, "Regel-Überprüfung", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }
            return true;
        }


        public string GetActionString()
        {
            return GetActionString(action);
        }

        /// <summary>
        /// Gives the display text for an action. NONE yields an empty string, and any enum value
        /// the switch does not handle yields null.
        /// </summary>
        public static string GetActionString(Action action)
        {
            string actionString = null;

            switch (action)
            {
                case Action.NONE:
                    actionString = "";
                    break;
                case Action.HIDE_DOC:
                    actionString = "Dokument sperren";
                    break;
                case Action.DISABLE_FIELD:
                    actionString = "Feldinhalt sperren";
                    break;
                case Action.DISABLE_FIELD_TYPE:
                    actionString = "Feld sperren";
                    break;
            }

            return actionString;
        }

        /// <summary>
        /// Reverses GetActionString by exact, case-sensitive comparison. Any other text, including
        /// '' and null, maps to NONE.
        /// </summary>
        public static Action GetActionCode(string action)
        {
            if (action == "Dokument sperren")
            {
                return Action.HIDE_DOC;
            }
            else if (action == "Feldinhalt sperren")
            {
                return Action.DISABLE_FIELD;
            }
            else if (action == "Feld sperren")
            {
                return Action.DISABLE_FIELD_TYPE;
            }

            return Action.NONE;
        }

        // Fetches all the rules from the DB (i.e. FELDERRECHTE) related to the given field(i.e. FELD_NAME), and user (i.e. GRP_NAME). Returns a list of lists of rules, one list per group of the user
        public static List<List<FieldIndexRule>> GetUserRulesFromDB(string fieldName, string strKuerzel, string strConnection)
        {
            string strCommand = "select GRPNAME from GRPBEN where BENKUERZEL=?";

            // Opens its own connections from the connection string and closes them before
            // returning, so callers pass a string rather than an open connection.
            OdbcConnection conn = new OdbcConnection(strConnection);
            conn.Open();

            OdbcCommand myCommand = new OdbcCommand(strCommand, conn);
            myCommand.Parameters.AddWithValue("", strKuerzel ?? "");
            
            OdbcDataReader myReader = myCommand.ExecuteReader();
                     
            List<List<FieldIndexRule>> userRuleList = new List<List<FieldIndexRule>>();

            // The per-group queries run on a second connection because the group reader on conn is
            // still open while they run.
            OdbcConnection conn2 = new OdbcConnection(strConnection);
            conn2.Open();

            // Read the groups of the user and read the rules of the groups for the given field
            while (myReader.Read() == true)
            {
                // Every group gets an entry, even when it has no rule for the field.
                // IsUserFieldActionEnabled relies on these empty lists to spot a group without a
                // rule. A user with no groups yields an empty outer list.
                userRuleList.Add(GetGroupRulesFromDB(fieldName, myReader[0].ToString(), conn2));
            }
            
            myReader.Close();
            conn2.Close();


            conn.Close();
            return userRuleList;
        }

        // Fetches all the rules of a group for a given field
        public static List<FieldIndexRule> GetGroupRulesFromDB(string fieldName, string grpName, OdbcConnection conn)
        {
            string strCommand = "select FELD_NAME, GRP_NAME, WERT_FILTER, AKTION from FELDERRECHTE where FELD_NAME=? AND GRP_NAME=?";

            OdbcCommand myCommand = new OdbcCommand(strCommand, conn);
            myCommand.Parameters.AddWithValue("", fieldName ?? "");
            myCommand.Parameters.AddWithValue("", grpName ?? "");

            OdbcDataReader myReader = myCommand.ExecuteReader();

            List<FieldIndexRule> ruleList = new List<FieldIndexRule>();

            // Each row becomes a new rule, with its key values taken from the row rather than from
            // the arguments.
            while (myReader.Read() == true)
            {
                FieldIndexRule fRule = new FieldIndexRule();
                fRule.fieldName = myReader["FELD_NAME"].ToString();
                fRule.grpName = myReader["GRP_NAME"].ToString();
                String constraint = myReader["WERT_FILTER"].ToString();
                
                fRule.constraint = constraint;

                fRule.action = (Action)myReader["AKTION"];

                ruleList.Add(fRule);
            }
            myReader.Close();

            return ruleList;
        }

        /// <summary>
        /// Builds a full query from a constraint string such as '[(DECIMAL)PRICE] &gt; {10} AND
        /// [NAME] = {Ja}'. If no bracketed field is found, the select list is empty and '' is
        /// returned instead of a query.
        /// </summary>
        public static string BuildSQLQueryFromUAConstraint(string sUAConstrain, DBType dbType)
        {
            string sSQL_COLUMN_SELECT = BuildSQLSelectColumnsFromUAConstraint(sUAConstrain, dbType);
            string sSQL_WHERE_CONDITION = BuildSQLWhereConditionFromUAConstraint(sUAConstrain);
            
            if (string.IsNullOrEmpty(sSQL_COLUMN_SELECT)) return "";

            return BuildSQLQuery(sSQL_COLUMN_SELECT, sSQL_WHERE_CONDITION);

            
        }
        /// <summary>
        /// Wraps the typed columns in a derived table over SYS_SUCHTAB so the where clause can
        /// refer to their aliases. Example: columns ' NAME AS VARCHAR_NAME ' and filter 'X' give
        /// 'SELECT * from (select UID_THIS as DOC_UID ,  NAME AS VARCHAR_NAME  from SYS_SUCHTAB) as
        /// SYS_SUCHTAB_TYPED where X'. An empty filter leaves out the where part.
        /// </summary>
        public static string BuildSQLQuery(string sUnboundTypedColumns, string sFildRightFilter, string sTableNameAlias = "SYS_SUCHTAB_TYPED")
        {
            string sWhere = "";
            if (!string.IsNullOrEmpty(sFildRightFilter))
                sWhere = " where " + sFildRightFilter;

            return String.Format("SELECT * from (select UID_THIS as DOC_UID , {0} from SYS_SUCHTAB) as  {2}{1}", sUnboundTypedColumns, sWhere,sTableNameAlias);
        }

        public static string BuildSQLSelectColumnsFromUAConstraint(string sUAConstrain, DBType dbType)
        {
            string sSQL_COLUMN_SELECT = "";

            // Matches each [FIELD] or [(TYPE)FIELD]. Names and types are upper-cased, so [name]
            // and [NAME] share one column.
            var reg_M_SQL_COLUMN_DEF_WITH_TYPE = Regex.Matches(sUAConstrain, @"\[(\((?<TYP>.+?)\))?(?<FIELD>.+?)\]");
            List<string> lstUsedColumns = new List<string>();
            foreach (Match m_SQL_COLUMN_DEF_WITH_TYPE in reg_M_SQL_COLUMN_DEF_WITH_TYPE)
            {
                string clmName = m_SQL_COLUMN_DEF_WITH_TYPE.Groups["FIELD"].Value.ToUpper();
              
                // An untyped field becomes a plain copy aliased VARCHAR_<FIELD>; for example,
                // [NAME] gives ' NAME AS VARCHAR_NAME '. This prefix matches the one
                // BuildSQLWhereConditionFromUAConstraint uses for untyped fields.
                if(!m_SQL_COLUMN_DEF_WITH_TYPE.Groups["TYP"].Success)
                {
                    //no typed column...
                    if(!lstUsedColumns.Contains(clmName))//no duplicates
                    {
                        lstUsedColumns.Add(clmName);
                        
                        if (!string.IsNullOrEmpty(sSQL_COLUMN_SELECT))
                            sSQL_COLUMN_SELECT += " ,";
                        sSQL_COLUMN_SELECT += string.Format(" {0} AS VARCHAR_{0} ", clmName);
                    }
                }
                else
                {
                    string sCustomType = m_SQL_COLUMN_DEF_WITH_TYPE.Groups["TYP"].Value.ToUpper();
                    // The alias TYPE_FIELD is the duplicate key, so a field can be selected once
                    // per distinct type; for example, [(DATE)D1] and [(DECIMAL)D1] yield DATE_D1
                    // and DECIMAL_D1.
                    string different_alias = sCustomType + "_" + clmName;
                    if (!lstUsedColumns.Contains(different_alias))//no duplicates
                    {
                        lstUsedColumns.Add(different_alias);
                        AddTypedUnboundColumn(dbType, ref sSQL_COLUMN_SELECT, clmName, sCustomType, different_alias);
                    }
                }
            }
            return sSQL_COLUMN_SELECT;
        }

        /// <summary>
        /// Appends one column of the form CAST(CASE WHEN test THEN data ELSE NULL END as type) AS
        /// alias, so values that fail the test become NULL instead of reaching the cast. Traced for
        /// MSSQL, PRICE and DECIMAL: the test is ISNUMERIC(PRICE)=1, the type is DECIMAL(18,2), the
        /// data is REPLACE(PRICE,',','.') and the alias is DECIMAL_PRICE.
        /// </summary>
        public static void AddTypedUnboundColumn(DBType dbType, ref string sSQL_COLUMN_SELECT, string sColumnName, string sCustomType, string sColumnAlias  ,  int decimalPrecision = 18, int decimalScale = 2)
        {
            string sDATA = sColumnName;
            // Types outside the switch, and DATE on databases other than MSSQL, keep this
            // always-true test and are cast directly.
            string sIntegrityTestFunc = "1=1"; // std no-checks,

            switch (sCustomType.ToUpper())
            {

                case "DECIMAL":
                case "NUMERIC":
                case "BIGINT":
                case "MONEY":
                case "SMALLINT":
                case "SMALLMONEY":
                case "TINYINT":
                case "FLOAT":
                case "REAL":
                     // Outside MSSQL, the test is a REGEXP for an optional minus, digits and an
                     // optional fraction, and every numeric type is cast as DECIMAL. On MSSQL the
                     // named type is kept, so FLOAT stays FLOAT.
                     if (dbType == DBType.MSSQL)
                        sIntegrityTestFunc = string.Format("ISNUMERIC({0})=1", sColumnName);
                    else 
                    {
                        sIntegrityTestFunc = sColumnName + " REGEXP '^-?[0-9]+(\\.[0-9]{1,40})?$'";
                        sCustomType = "DECIMAL";
                    }
                    
                    // Only DECIMAL and NUMERIC get a precision and scale, which are 18 and 2
                    // unless the caller passes others.
                    if( sCustomType=="DECIMAL" || sCustomType=="NUMERIC")
                    {
                        if (!sCustomType.Contains("("))
                        {
                            sCustomType += string.Format("({0},{1})", decimalPrecision , decimalScale);
                        }
                            
                    }
                    
                    // Turns commas into dots so values written with a decimal comma can be cast as
                    // numbers.
                    sDATA = string.Format("REPLACE({0},',','.')", sColumnName);
                    break;
                case "DATE":
                    if (dbType == DBType.MSSQL)
                        sIntegrityTestFunc = string.Format("ISDATE({0})=1", sColumnName);
                    break;
            }

            if (!string.IsNullOrEmpty(sSQL_COLUMN_SELECT))
                sSQL_COLUMN_SELECT += " ,";
            sSQL_COLUMN_SELECT += string.Format("\r\n" +
            "CAST(\r\n" +
            "CASE WHEN {0} THEN \r\n" +
            "\t\t{3}\r\n" +
            "\tELSE \r\n" +
            "\t\tNULL\r\n" +
            "END \r\n as {1}) AS {2}\r\n", sIntegrityTestFunc, sCustomType, sColumnAlias, sDATA);
          
        }

        /// <summary>
        /// Replaces a captured group's text only at its own position, using the group's index and
        /// length as the region.
        /// </summary>
        static string ReplaceMatch(string sStr, Group match, string sNewMatchStr)
        {
            return ReplaceInRegion(sStr, match.Value, match.Index, match.Length, sNewMatchStr);
        }

        

        /// <summary>
        /// StringBuilder.Replace is limited to iCount characters starting at iVon, so equal text
        /// elsewhere in sStr is left unchanged.
        /// </summary>
        static string ReplaceInRegion(string sStr, string sOldSubStr, int iVon, int iCount, string sNewSubStr)
        {
            StringBuilder sb = new StringBuilder(sStr);
            sb.Replace(sOldSubStr, sNewSubStr, iVon, iCount);
            return sb.ToString();
        }


        /* UAConstrain String
        [FELD_01_KD_XY_ZSK] = {15000} AND [FELD_02_KD_XYZ] = {Ja} OR [FELD_03_KD_XXZ] = {VBZ-14dbdbdb-S}
         */
        public static string BuildSQLWhereConditionFromUAConstraint(string sUAConstrain)
        {
            // Each match is the field part, then the operator, then {VALUE}. The operator is
            // whatever lies between ']' and '{', spaces included.
            foreach (Match m_UAConstrain in Regex.Matches(sUAConstrain, @"(?<UA_COLUMN_DEF>\[(\((?<TYP>.+?)\))?(?<FIELD>.+?)\])(?<OPERATOR>.+?)(?<UA_VALUE_DEF>\{(?<VALUE>.+?)\})"))
            {
                string sFIELD;
                string sFIELD_SQL = "";
                string sFIELD_RAW = m_UAConstrain.Groups["FIELD"].Value.ToUpper();
                if (m_UAConstrain.Groups["TYP"].Success)
                    sFIELD_SQL = m_UAConstrain.Groups["TYP"].Value.ToUpper();
                else
                    sFIELD_SQL = "VARCHAR";

                // Builds the same TYPE_FIELD alias the select list uses; for example,
                // [(DECIMAL)PRICE] becomes DECIMAL_PRICE and [NAME] becomes VARCHAR_NAME.
                sFIELD_RAW = sFIELD_SQL +"_"+ sFIELD_RAW;
                sFIELD = sFIELD_RAW; //variable only for repacement in pattern 

                string sVALUE = m_UAConstrain.Groups["VALUE"].Value;

                // Numeric and unknown types are written unquoted; DATE, DATETIME and VARCHAR are
                // quoted.
                bool bWrap_VALUE_WithQuotes = true;

                if (!string.IsNullOrEmpty(sFIELD_SQL))
                {
                    switch (sFIELD_SQL.ToUpper())
                    {
                        case "DECIMAL":
                        case "NUMERIC":
                        case "BIGINT":
                        case "MONEY":
                        case "SMALLINT":
                        case "SMALLMONEY":
                        case "TINYINT":
                        case "FLOAT":
                        case "REAL":
                            bWrap_VALUE_WithQuotes = false;
                            break;
                        case "DATE":
                        case "DATETIME":
                            bWrap_VALUE_WithQuotes = true;
                            break;
                        case "VARCHAR":
                            bWrap_VALUE_WithQuotes = true;
                            break;
                        default:
                            bWrap_VALUE_WithQuotes = false;
                            break;
                    }
                }
                string sUAOperator = m_UAConstrain.Groups["OPERATOR"].Value;

                //no quotes forVALUE if VALUE NULL
                bool bIsNull = false;
                // A value of NULL turns an operator containing '=' into ' is ', and '<>' into ' is
                // not '. Because the check is Contains, '<=' and '>=' also become ' is '.
                if (sVALUE.ToUpper() == "NULL")
                {
                    if (sUAOperator.Contains("="))
                        sUAOperator = " is ";
                    else if (sUAOperator.Contains("<>"))
                        sUAOperator = " is not ";
                    bWrap_VALUE_WithQuotes = false;
                    bIsNull = true;
                }

                // A value already enclosed in single quotes is used as written.
                if (sVALUE.StartsWith("'") && sVALUE.EndsWith("'"))
                    bWrap_VALUE_WithQuotes = false;


                //extract (not NULL)
                string sVALUE2 = (sVALUE.ToUpper()).Replace("(NOT NULL)", "");
                // The value is upper-cased here, so {Ja} compares as 'JA'. Unless the value is
                // NULL or contains '(NOT NULL)', rows where the column is NULL are also accepted.
                // For example, [(DECIMAL)PRICE] > {10} becomes '(DECIMAL_PRICE  >  10 OR
                // DECIMAL_PRICE is NULL)', while {10(not null)} gives only 'DECIMAL_PRICE  >  10'.
                bool bIsNot_Null = !bIsNull && (sVALUE2 == sVALUE.ToUpper());

                // Embedded single quotes are doubled before quoting, so O'NEIL becomes 'O''NEIL'.
                if (bWrap_VALUE_WithQuotes)
                    sVALUE2 = "'"+sVALUE2.Replace("'", "''")+"'" ;

                // string.Replace swaps every occurrence of the matched text in the whole
                // constraint, so an identical condition repeated later is rewritten in the same
                // pass.
                if (bIsNot_Null)
                    sUAConstrain = sUAConstrain.Replace(m_UAConstrain.Value, string.Format("({0} {1} {2} OR {0} is NULL)", sFIELD, sUAOperator, sVALUE2));
                else
                    sUAConstrain = sUAConstrain.Replace(m_UAConstrain.Value, string.Format("{0} {1} {2}", sFIELD, sUAOperator, sVALUE2));
            }

            return sUAConstrain;
        }

        // Finds the rules for a user and returns it in SQL form (i.e. " A > 10 AND B = 20 AND NOT ( CD < 1 -/- AND X = 12) ") [current rules currently are only in a simple form of atleast one filter]
        public static string GetConstraint(string userKuerzel, Action act, string strConnection)
        {
            OdbcConnection conn = new OdbcConnection(strConnection);
            conn.Open();

            // Find the fields that the user has rules about
            OdbcCommand myCommand = new OdbcCommand("select DISTINCT FELD_NAME from GRPBEN inner join FELDERRECHTE on GRPBEN.GRPNAME=FELDERRECHTE.GRP_NAME where GRPBEN.BENKUERZEL=?", conn);
            myCommand.Parameters.AddWithValue("", userKuerzel ?? "");
            OdbcDataReader myReader = myCommand.ExecuteReader();

            List<string> fields = new List<string>();

            while (myReader.Read() == true)
            {
                 fields.Add(myReader["FELD_NAME"].ToString());
            }

            conn.Close();

            return GetConstraint(userKuerzel, fields, act, strConnection);

        }

          // Finds the rules for a user and returns it in SQL form (i.e. " A > 10 AND B = 20 AND NOT ( CD < 1 -/- AND X = 12) ") [current rules currently are only in a simple form of atleast one filter]
        public static string GetConstraint(string userKuerzel, List<string> fields, Action act, string strConnection)
        {
            string constraint = "";

            string FieldConstr= "";
            // Each field's condition is wrapped in parentheses and joined with AND, in the form '
            // ( (condA)  AND (condB) ) '. Fields without matching rules are skipped, and if none
            // remain the result is ''.
            foreach (string field in fields)
            {
                string fieldSQL = GetSQLWhereCondition(userKuerzel, field, act, strConnection);

                if (fieldSQL != "")
                {
                    if (FieldConstr != "") FieldConstr += " AND"; // All filter constraints should be true -> use default "AND"
                    FieldConstr += " (" + fieldSQL + ") ";
                }
            }

            if (FieldConstr != "")
            {
                constraint += " (" + FieldConstr + ") ";
            }

            return constraint;
        }

        // Finds the rules of a user for a field and returns them in SQL form
        public static string GetSQLWhereCondition(string userKuerzel, string field, Action act, string strConnection)
        {

            string returnString = "";
            // Opens fresh connections on each call, so GetConstraint queries the database once per
            // field.
            List<List<FieldIndexRule>> userFRules = GetUserRulesFromDB(field, userKuerzel, strConnection);

            foreach (List<FieldIndexRule> fRuleList in userFRules)
            {
                foreach (FieldIndexRule fRule in fRuleList)
                {
                    // Rules from all groups are combined alike. Each matching, non-empty
                    // constraint is negated and ANDed, so rules 'A > 10' and 'B = 2' give 'NOT (A
                    // > 10) AND NOT (B = 2)', and a row passes only if it matches none of them.
                    if (fRule.Action == act && !String.IsNullOrEmpty(fRule.constraint))
                    {
                        if (returnString != "") returnString += " AND "; // All rules should be true -> use "AND" divider
                        returnString += "NOT (" + fRule.constraint + ")"; // Speak in disjunctive form instead of conditional, because it would turn out to be too hard to make conditional form from numerous rule lists
                    }
                }
            }


            return returnString;

        }

         /// <summary>
         /// Returns true only when each of the user's groups has at least one rule with this action
         /// for the field; one group without such a rule gives false. A user with no groups gets an
         /// empty list and therefore true. The constraint text of the rules is not examined.
         /// </summary>
         public static bool IsUserFieldActionEnabled(string userKuerzel, string field, Action act, string strConnection)
        {
            List<List<FieldIndexRule>> userFRules = GetUserRulesFromDB(field, userKuerzel, strConnection);
            foreach (List<FieldIndexRule> fRuleList in userFRules)
            {
                int index = fRuleList.FindIndex(r => r.Action == act);
                if (index < 0) //a group without a rule of this action disables it
                    return false;
                
            }
            return true;
        }
    }
}
