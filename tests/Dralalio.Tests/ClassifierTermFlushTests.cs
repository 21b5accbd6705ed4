using System;
using System.Data.Odbc;
using common_cs.Classification;
using Xunit;

namespace Dralalio.Tests
{
    // Classifier terms written through ClassifierStorageDB, whose queued inserts and updates the
    // background flush writes (not in write-back mode, so each call waits for its flush), on the
    // database of db/create.sh with a term name of its own, removed afterwards.
    public class ClassifierTermFlushTests
    {
        static string ConnStrUD()
        {
            return "DSN=" + (Environment.GetEnvironmentVariable("UNIDES_DB") ?? "unides");
        }

        // a term insert that the database refuses (the term is stored already) is reported
        [Fact]
        public void RefusedTermInsertIsReported()
        {
            string name = "T55_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            var storage = new ClassifierStorageDB(ConnStrUD());
            try
            {
                storage.AddNewTerm(new TERM_DATA { T_NAME = name, T_CLASS = "W", T_DATA = "D:1 C:1 N:1" });

                Assert.ThrowsAny<Exception>(() => storage.AddNewTerm(new TERM_DATA { T_NAME = name, T_CLASS = "W", T_DATA = "D:1 C:1 N:2" }));
            }
            finally
            {
                using (var con = new OdbcConnection(ConnStrUD()))
                using (var cmd = new OdbcCommand("delete from SYS_KI_TERMS where NAME = ?", con))
                {
                    con.Open();
                    cmd.Parameters.AddWithValue("", name);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        // a flush whose database cannot be reached is reported to the caller instead of ending
        // the program on the flush's thread
        [Fact]
        public void UnreachableDatabaseOnFlushIsReported()
        {
            var storage = new ClassifierStorageDB("DSN=t55_no_such_dsn");

            Assert.ThrowsAny<Exception>(() => storage.AddNewTerm(new TERM_DATA { T_NAME = "T55", T_CLASS = "W", T_DATA = "D:1 C:1 N:1" }));
        }
    }
}
