using System;
using System.Data.Odbc;
using System.IO;
using Dralalio.Context;
using UAManagement;
using UAManagement.Context;
using Xunit;

namespace StartChain.Tests
{
    // First steps of the start chain (CSystemContextData.Initialize): the base context finds
    // Unides.ini in the "Windows directory" and sn.ini in its [DIR] ROOT, builds the ODBC connect
    // strings and the storage places, and the database context takes them over.
    public class BaseContextTests
    {
        [Fact]
        public void BaseContextIsBuiltFromTheShippedConfigurationAgainstTheDatabase()
        {
            var bsc = new CBaseSystemContext(null, null);

            Assert.Equal(Status.OK, bsc.DbStatus);
            Assert.Equal(DBType.MYSQL, bsc.ConContext.DbType);
            Assert.Equal("DSN=" + (System.Environment.GetEnvironmentVariable("UNIDES_DB") ?? "unides") + ";UID=;PWD=", bsc.ConContext.ConnStrUD);
            var db = new CDBContext();
            Assert.Equal(Status.OK, db.Initialize(bsc.ConContext));
            using (var con = new OdbcConnection(db.ConnStrUD))
            {
                con.Open();
                // the storage place that the first start registers (CLOContext)
                Assert.Equal("200000", new OdbcCommand("select LO_ID from SYS_LAGERORTE", con).ExecuteScalar().ToString());
                Assert.Equal("Systemverwalter", new OdbcCommand("select NAME from BENUTZER where KUERZEL='SU'", con).ExecuteScalar());
            }
        }

        // a cost-centre mapping stored as off is read as off by a context built afterwards
        [Fact]
        public void NewContextReadsTheStoredCostCentreMapping()
        {
            var bsc = new CBaseSystemContext(null, null);
            using (var con = new OdbcConnection(bsc.ConContext.ConnStrUD))
            {
                con.Open();
                object stored = new OdbcCommand("select INT_WERT from SYSPARA_ where NAME = 'KostenstellenAufteilungMapUnboundToMain'", con).ExecuteScalar();
                try
                {
                    bsc.KostenstellenAufteilungMapUnboundToMain = false;
                    Assert.False(new CBaseSystemContext(null, null).KostenstellenAufteilungMapUnboundToMain);
                }
                finally
                {
                    if (stored == null)
                        new OdbcCommand("delete from SYSPARA_ where NAME = 'KostenstellenAufteilungMapUnboundToMain'", con).ExecuteNonQuery();
                    else
                        bsc.KostenstellenAufteilungMapUnboundToMain = stored.ToString() == "1";
                }
            }
        }

        [Fact]
        public void ConfigurationWithoutSnIniIsRefused()
        {
            using (var conf = new TempConfiguration(writeSnIni: false, dbTyp: "MYSQL"))
            {
                Assert.Equal(DirectoryContextStatus.SN_INI_NOT_FOUND, new Dirs().Initialize());
            }
        }

        [Fact]
        public void UnknownDatabaseKindInSnIniIsRefused()
        {
            using (var conf = new TempConfiguration(writeSnIni: true, dbTyp: "UNBEKANNT"))
            {
                Assert.Equal(Status.SN_INI_DBTYP_ERROR, new CConnectionContext().Init(null, null));
            }
        }

        // A configuration of its own in a temporary "Windows directory" (WINDIR, read by the
        // kernel32 stand-in on every call), with ROOT beside it.
        sealed class TempConfiguration : IDisposable
        {
            readonly string _dir = Path.Combine(Path.GetTempPath(), "startchain-" + Guid.NewGuid().ToString("N"));
            readonly string _oldWinDir = Environment.GetEnvironmentVariable("WINDIR");

            public TempConfiguration(bool writeSnIni, string dbTyp)
            {
                string root = Path.Combine(_dir, "root");
                Directory.CreateDirectory(root);
                File.WriteAllText(Path.Combine(_dir, "Unides.ini"),
                    "[LOGIN]\nDSN=unides\nDSNDMS=uadms\n[DIR]\nROOT=" + root + "\nDATA=" + root + "/DATA\nMASK=" + root + "/ini\n" +
                    "PROT=" + root + "/prot\nTMP=" + root + "/tmp\nARC=" + root + "/arc\nDMS=" + root + "/DMS\nHILFE=" + root + "/hilfe\n" +
                    "SYNC=" + root + "/SYNC\n[MODUS]\nFIBU=DATEV\n");
                File.Copy(Path.Combine(_dir, "Unides.ini"), Path.Combine(_dir, "Bririvan.ini"));
                if (writeSnIni)
                    File.WriteAllText(Path.Combine(root, "sn.ini"), "[LOGIN]\nDBTYP=" + dbTyp + "\nDBDMSTYP=" + dbTyp + "\nUID=\nPWD=\nUIDDMS=\nPWDDMS=\n");
                Environment.SetEnvironmentVariable("WINDIR", _dir);
            }

            public void Dispose()
            {
                Environment.SetEnvironmentVariable("WINDIR", _oldWinDir);
                Directory.Delete(_dir, true);
            }
        }
    }
}
