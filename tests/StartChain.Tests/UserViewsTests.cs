using System.Data.Odbc;
using common_cs;
using Dralalio.Context;
using Tests.Shared;
using Xunit;

namespace StartChain.Tests
{
    // Behind the licence gate the sign-in creates the user's folder views (<user>_ORDNER and
    // V_<user>_ORDNER_EXT over ORDNER, REGALE, ARCHIVE and V_BENUTZERRECHTE); every later sign-in
    // finds them there. (Other tests add client folders; the shipped archive's folders are checked.)
    public class UserViewsTests
    {
        [Fact]
        public void SignInBehindTheGateTwiceListsTheFoldersTheUserMayRead()
        {
            CSystemContext sc = BehindTheGate.SystemContext();

            BehindTheGate.UserContext(sc, LicenseModel.UNIDES);
            CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.UNIDES);

            Assert.Equal("SU", uc.Data.StrKuerzel);
            using (var con = new OdbcConnection(sc.Data.DBContext.ConnStrUD))
            {
                con.Open();
                var cmd = new OdbcCommand("select ARO, AROEXT from SU_ORDNER where ARO like 'ARCHIV:%' order by ARO", con);
                using (OdbcDataReader r = cmd.ExecuteReader())
                {
                    Assert.True(r.Read());
                    Assert.Equal("ARCHIV:BELEGE:RECHNUNGEN", r.GetString(0));
                    Assert.Equal("Archiv:Belege:Rechnungen", r.GetString(1));
                    Assert.False(r.Read());
                }
                Assert.Equal("1", new OdbcCommand("select count(*) from V_SU_ORDNER_EXT where ARO like 'ARCHIV:%'", con).ExecuteScalar().ToString());
            }
        }
    }
}
