using System;
using System.Data.Odbc;
using Dralalio.Context;
using UAManagement;
using UAManagement.Archiv;
using Xunit;

namespace UAManagement.Tests
{
    // Index fields of the archive (Feld, 033 Archiv/Feld.cs) on the MariaDB of db/create.sh.
    public class IndexFieldTests
    {
        // The archive database as the shipped configuration names it (Unides.ini, LOGIN/DSN).
        static readonly string ConnStr = "DSN=" + (Environment.GetEnvironmentVariable("UNIDES_DB") ?? "unides") + ";UID=;PWD=";

        // A list field that no other folder has: deleting it drops its list table and its
        // search-table column, and counts as done (MariaDB reports 0 rows for DROP TABLE).
        [Fact]
        public void ListFieldUsedByNoOtherFolderIsDeleted()
        {
            using (var con = new OdbcConnection(ConnStr))
            {
                con.Open();
                string aro = new OdbcCommand("select ARO from ORDNER order by ARO", con).ExecuteScalar().ToString();
                var fi = new FeldInfo { ARO = aro, Name = "LFLD" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper(), ART = (int)DocField.Type.LIST };
                try
                {
                    BoolResult added = Feld.AddNewIndexField(fi, DBType.MYSQL, con);
                    Assert.True(added.Result, added.Error == null ? "" : added.Error.ErrorMsg);

                    BoolResult deleted = Feld.DeleteIndexField(fi, DBType.MYSQL, con);
                    Assert.True(deleted.Result, deleted.Error == null ? "" : deleted.Error.ErrorMsg);
                    var columns = new OdbcCommand("select count(*) from information_schema.COLUMNS where TABLE_SCHEMA = database() and TABLE_NAME = 'SYS_SUCHTAB' and COLUMN_NAME = ?", con);
                    columns.Parameters.AddWithValue("", fi.Name);
                    Assert.Equal("0", columns.ExecuteScalar().ToString());
                }
                finally
                {
                    var felder = new OdbcCommand("delete from FELDER where NAME = ?", con);
                    felder.Parameters.AddWithValue("", fi.Name);
                    felder.ExecuteNonQuery();
                    foreach (string ddl in new[] { "drop table if exists CMB_" + fi.Name, "alter table SYS_SUCHTAB drop column " + fi.Name })
                    {
                        try { new OdbcCommand(ddl, con).ExecuteNonQuery(); } catch (OdbcException) { }
                    }
                }
            }
        }
    }
}
