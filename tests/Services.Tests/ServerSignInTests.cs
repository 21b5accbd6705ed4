using System;
using System.Data.Odbc;
using System.Security;
using UAManagement;
using UAManagement.Helpers;
using UAManagement.Server;
using Xunit;

namespace Services.Tests
{
    // The sign-in check of the product's WCF servers (common_cs.UserAuthenticator): the service
    // user "dralalio" must give the password stored, Blowfish-encrypted, with the server's row in
    // SYS_SERVER. Runs on this machine's configuration and database with rows of its own, removed
    // afterwards.
    public sealed class ServerSignInTests : IDisposable
    {
        const string ServiceUser = "dralalio";

        readonly string _p = "t" + Guid.NewGuid().ToString("N").Substring(0, 10) + "-";
        readonly OdbcConnection _con;

        public ServerSignInTests()
        {
            var cc = new CConnectionContext();
            cc.Init(null, null);
            _con = new OdbcConnection(cc.ConnStrUD);
            _con.Open();
        }

        public void Dispose()
        {
            Exec("delete from SYS_SERVER where SERVER_ID like ?", _p + "%");
            _con.Dispose();
        }

        void Exec(string sql, params object[] values)
        {
            using (var cmd = new OdbcCommand(sql, _con))
            {
                foreach (object v in values)
                    cmd.Parameters.AddWithValue("", v);
                cmd.ExecuteNonQuery();
            }
        }

        // A server row with the password encrypted as the server manager stores it.
        string Server(string name, WCFServerType type, string password)
        {
            string id = _p + name;
            Exec("insert into SYS_SERVER (SERVER_ID, NAME, HOST, PORT, ART, USRNAME, PASSWD) values (?, ?, 'localhost', 8000, ?, ?, ?)",
                id, name, (int)type, ServiceUser, new Blowfish("BLOWFISH_KEY_PLACEHOLDER").Encrypt(password));
            return id;
        }

        [Fact]
        public void ApprovalServerLetsTheServiceUserInWithThePasswordOfItsServerRowOnly()
        {
            Server("approve", WCFServerType.WCFApproveServer, "Freigabe-42");
            // as ApproveServCon (Program) and ApproveServer (TORDALIOApproveService) install it
            var validator = new common_cs.UserAuthenticator();

            validator.Validate(ServiceUser, "Freigabe-42");
            Assert.Throws<SecurityException>(() => validator.Validate(ServiceUser, "Freigabe-43"));
        }

        [Fact]
        public void ServerNamedByIdChecksItsOwnRowNotTheApprovalServers()
        {
            Server("approve", WCFServerType.WCFApproveServer, "Freigabe-42");
            string jobServer = Server("job", WCFServerType.WCFJobServer, "Auftrag-7");
            // as the job server (UAServiceLib) installs it for its SYS_SERVER row
            var validator = new common_cs.UserAuthenticator(jobServer);

            validator.Validate(ServiceUser, "Auftrag-7");
            Assert.Throws<SecurityException>(() => validator.Validate(ServiceUser, "Freigabe-42"));
        }
    }
}
