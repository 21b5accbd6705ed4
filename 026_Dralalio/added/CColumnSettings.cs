// Own class that the first commit lacks (SearchReport.cs: LoadColumnProfile / SaveColumnProfile):
// the stored column profile (widths and positions) of a hit list, per user, module and hash of the
// column captions, kept in the table SYS_COLSETTINGS (created by the product's database update 420;
// its layout is not in the tree, so the columns are KUERZEL, MODUL, COLHASH, SETTINGS).
// Load gives "" when nothing is stored and an error when the database fails; the caller then keeps
// the grid's default layout.
using System;
using System.Data.Odbc;
using UAManagement;

namespace Dralalio.Viewer.Controls.SearchReportCtrl
{
    public static class CColumnSettings
    {
        public static StringResult Load(string sKuerzel, int nModul, string sColHash, string sConnStr)
        {
            try
            {
                using (OdbcConnection con = new OdbcConnection(sConnStr))
                using (OdbcCommand cmd = new OdbcCommand("SELECT SETTINGS FROM SYS_COLSETTINGS WHERE KUERZEL=? AND MODUL=? AND COLHASH=?", con))
                {
                    con.Open();
                    cmd.Parameters.AddWithValue("", sKuerzel ?? "");
                    cmd.Parameters.AddWithValue("", nModul);
                    cmd.Parameters.AddWithValue("", sColHash ?? "");
                    object o = cmd.ExecuteScalar();
                    return new StringResult(o == null || o == DBNull.Value ? "" : o.ToString(), null);
                }
            }
            catch (Exception ex)
            {
                return new StringResult("", ex.Message);
            }
        }

        public static BoolResult Save(string sKuerzel, int nModul, string sColHash, string sSettings, string sConnStr)
        {
            try
            {
                using (OdbcConnection con = new OdbcConnection(sConnStr))
                {
                    con.Open();
                    using (OdbcCommand del = new OdbcCommand("DELETE FROM SYS_COLSETTINGS WHERE KUERZEL=? AND MODUL=? AND COLHASH=?", con))
                    {
                        del.Parameters.AddWithValue("", sKuerzel ?? "");
                        del.Parameters.AddWithValue("", nModul);
                        del.Parameters.AddWithValue("", sColHash ?? "");
                        del.ExecuteNonQuery();
                    }
                    using (OdbcCommand ins = new OdbcCommand("INSERT INTO SYS_COLSETTINGS (KUERZEL, MODUL, COLHASH, SETTINGS) VALUES (?,?,?,?)", con))
                    {
                        ins.Parameters.AddWithValue("", sKuerzel ?? "");
                        ins.Parameters.AddWithValue("", nModul);
                        ins.Parameters.AddWithValue("", sColHash ?? "");
                        ins.Parameters.AddWithValue("", sSettings ?? "");
                        ins.ExecuteNonQuery();
                    }
                }
                return new BoolResult(true);
            }
            catch (Exception ex)
            {
                return new BoolResult(false, ex.Message);
            }
        }
    }
}
