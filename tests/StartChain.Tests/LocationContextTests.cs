using System.Data.Odbc;
using Dralalio.Context;
using UAManagement.Context;
using Xunit;

namespace StartChain.Tests
{
    // The storage places of the base context (CLOContext): the active type first, then every other type.
    public class LocationContextTests
    {
        [Fact]
        public void FirstStartPutsTheLocalPlaceFirstAndListsEveryOtherType()
        {
            string conStr = new CBaseSystemContext(null, null).ConContext.ConnStrUD;
            using (var con = new OdbcConnection(conStr))
            {
                con.Open();
                Run(con, "DELETE FROM SYSPARA_ WHERE NAME = 'SYS_AKT_LO_ART'");
                Run(con, "INSERT INTO SYS_LO_ART (SYS_ID, NAME, IP, PORT, TYP) VALUES ('00000000000000000000000000000001', 'Dienst', 'localhost', 8123, 1)");
                Run(con, "INSERT INTO SYS_LO_ART (SYS_ID, NAME, PATH, TYP) VALUES ('00000000000000000000000000000002', 'Global', '/tmp/global', 3)");
                Run(con, "INSERT INTO SYS_LAGERORTE (LO_ID, LO_ART_ID) VALUES (400001, '00000000000000000000000000000001'), (400002, '00000000000000000000000000000002')");
                try
                {
                    var places = new CBaseSystemContext(null, null).LOContext.Lagerorte;

                    Assert.IsType<CLOGlobalLocal>(places[0]);
                    Assert.Contains(places, lo => lo is CLOWCF && lo.LOID == 400001);
                    Assert.Contains(places, lo => lo is CLOGlobalLocal && lo.LOID == 400002);
                }
                finally
                {
                    Run(con, "DELETE FROM SYS_LAGERORTE WHERE LO_ID IN (400001, 400002)");
                    Run(con, "DELETE FROM SYS_LO_ART WHERE SYS_ID LIKE '0000000000000000000000000000000_'");
                }
            }
        }

        static void Run(OdbcConnection con, string sql)
        {
            new OdbcCommand(sql, con).ExecuteNonQuery();
        }
    }
}
