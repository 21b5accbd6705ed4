using System.Data.Odbc;
using common_cs;
using Dralalio.Context;
using Xunit;

namespace StartChain.Tests
{
    // The start chain as every program runs it, on this machine's configuration and database:
    // config/install.sh has placed Unides.ini and sn.ini, db/create.sh has created the database.
    // Runs under Mono with MONO_IOMAP=all (the code joins paths with '\').
    public class StartChainTests
    {
        const string Producer = "0000000000000000";

        static CSystemContext Context()
        {
            return new CSystemContext(false);
        }

        [Fact]
        public void SystemContextIsBuiltFromTheConfigurationAgainstTheDatabase()
        {
            CSystemContext sc = Context();

            Assert.Equal(DBType.MYSQL, sc.Data.DBContext.DbType);
            Assert.StartsWith("DSN=" + (System.Environment.GetEnvironmentVariable("UNIDES_DB") ?? "unides") + ";", sc.Data.DBContext.ConnStrUD);
            using (var con = new OdbcConnection(sc.Data.DBContext.ConnStrUD))
            {
                con.Open();
                Assert.Equal("24", new OdbcCommand("select INT_WERT from SYSPARA_ where NAME='DBRevisionLevel'", con).ExecuteScalar().ToString());
            }
            Assert.True(sc.Data.CheckDBRevisionLevel());
        }

        [Fact]
        public void DatabaseWithoutTheNewestUpdateIsNotCurrent()
        {
            CSystemContext sc = Context();
            using (var con = new OdbcConnection(sc.Data.DBContext.ConnStrUD))
            {
                con.Open();
                new OdbcCommand("update SYS_UPDATETAB set UPDATE_UID=concat('x', UPDATE_UID)", con).ExecuteNonQuery();
                try
                {
                    Assert.False(sc.Data.CheckDBRevisionLevel());
                }
                finally
                {
                    new OdbcCommand("update SYS_UPDATETAB set UPDATE_UID=substring(UPDATE_UID, 2) where UPDATE_UID like 'x%'", con).ExecuteNonQuery();
                }
            }
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            CSystemContext sc = Context();
            var user = new CUserContext();

            CUserContext.Result res = user.Build(sc, Producer, "SU", "falsch", LicenseModel.UNIDES);

            Assert.Equal(CUserContext.Result.PWD_FAILED, res);
            Assert.Null(user.Data);
        }

        [Fact]
        public void RightUserWithoutLicenceIsRefusedWithTheLicenceMessage()
        {
            CSystemContext sc = Context();
            var user = new CUserContext();

            CUserContext.Result res = user.Build(sc, Producer, "SU", "unides", LicenseModel.UNIDES);

            Assert.Equal(CUserContext.Result.NO_LICENSE, res);
            Assert.Null(user.Data);
            string msg;
            bool licProblem;
            CHelpers.CreateLoginErrorMessage(res, out msg, out licProblem, false);
            Assert.True(licProblem);
            Assert.Contains("Lizenz", msg);
        }
    }
}
