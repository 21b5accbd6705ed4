// Added for the build: members of UAManagement.Helpers.CDbFunctions and UAManagement.CManageError
// that callers in the other projects use: the SQL text of the database's current time (the same
// functions GetDBTime sends), a check whether a table exists, and the mapping of an empty error to
// null.
using System;
using System.Data;
using System.Data.Odbc;
using Dralalio.Context;

namespace UAManagement.Helpers
{
    public partial class CDbFunctions
    {
        /// <summary>
        /// The SQL function for the current date and time, to be put into a statement: GetDate() on
        /// MSSQL, now() on every other type (as GetDBTime).
        /// </summary>
        public static string GetDBTimeFunctionAsString(DBType dbtype)
        {
            return dbtype == DBType.MSSQL ? "GetDate()" : "now()";
        }

        /// <summary>
        /// Result true when the table exists in the database of the connection: sysobjects on MSSQL,
        /// information_schema.tables of the current schema otherwise. Error is set when the check
        /// failed.
        /// </summary>
        public static BoolResult CheckTableExists(string sTableName, DBType dbtype, OdbcConnection con)
        {
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                string sql = dbtype == DBType.MSSQL
                    ? "select count(*) from sysobjects where type = 'U' and name = ?"
                    : "SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = DATABASE() AND table_name = ?";
                using (OdbcCommand cmd = new OdbcCommand(sql, con))
                {
                    cmd.Parameters.AddWithValue("", sTableName ?? "");
                    return new BoolResult(Convert.ToInt32(cmd.ExecuteScalar()) > 0);
                }
            }
            catch (Exception ex)
            {
                return new BoolResult(false, string.Format("Fehler beim Prüfen der Tabelle {0}: {1}", sTableName, ex.Message));
            }
        }
    }
}

namespace UAManagement
{
    public partial class CManageError
    {
        /// <summary>Null when the error is null or carries no message, else the error itself.</summary>
        public static CManageError EmptyToNull(CManageError error)
        {
            return (error == null || string.IsNullOrEmpty(error.ErrorMsg)) ? null : error;
        }
    }
}
