using System;
using System.Data.Odbc;
using System.IO;
using System.Net;
using System.Net.Sockets;
using common_cs.WFJobManagment;
using Dralalio;
using Dralalio.Context;
using Dralalio.UACommonUD;
using IServiceUA = Dralalio.UAServiceLib.IServiceUA;
using Tests.Shared;
using UAManagement;
using UAManagement.Server;
using UAServiceLib;
using Xunit;

namespace Services.Tests
{
    // The job server (011) started in the test as its program starts it (host/JobServer.cs): one
    // ServiceUA under UAServiceHost with the system context. Its address comes from its own
    // SYS_SERVER row (127.0.0.1, a free port), named in JobServer.config, whose earlier content is
    // put back afterwards; its pool and workflow folders lie in a temporary folder. The clients
    // are the product's (UAWCF, JobManager), which find the server through SYS_SERVER.
    public sealed class JobServerFixture : IDisposable
    {
        public readonly CSystemContext Sys = BehindTheGate.SystemContext();
        public readonly string ServerId = "t-js-" + Guid.NewGuid().ToString("N").Substring(0, 12);
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "js-" + Guid.NewGuid().ToString("N"));
        public readonly ServiceUA Service;
        readonly UAServiceHost _host;
        readonly string _config = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\TORDALIO\JobServer.config";
        readonly byte[] _oldConfig;

        public JobServerFixture()
        {
            _oldConfig = File.Exists(_config) ? File.ReadAllBytes(_config) : null;
            int port;
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Exec("insert into SYS_SERVER (SERVER_ID, NAME, HOST, PORT, ART, SECURITY) values (?, 'JobServer Test', '127.0.0.1', ?, ?, 0)",
                ServerId, port, (int)WCFServerType.WCFJobServer);

            var config = new JobServerConfigManager();
            config.Data.EndPoint.ServerId = ServerId;
            config.Data.PoolDir = Path.Combine(Dir, "pool");
            config.Data.WorkflowDirectory = Path.Combine(Dir, "wf");
            config.Save();

            Service = new ServiceUA();
            _host = new UAServiceHost(Service, Sys);
            _host.Open();
        }

        public OdbcConnection Open()
        {
            var con = new OdbcConnection(Sys.Data.DBContext.ConnStrUD);
            con.Open();
            return con;
        }

        public void Exec(string sql, params object[] values)
        {
            using (OdbcConnection con = Open())
            using (var cmd = new OdbcCommand(sql, con))
            {
                foreach (object v in values)
                    cmd.Parameters.AddWithValue("", v);
                cmd.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            try { Service.PrepareShutDown(); } catch (Exception) { }
            try { _host.Close(); } catch (Exception) { _host.Abort(); }
            Exec("delete from SYS_SERVER where SERVER_ID = ?", ServerId);
            if (_oldConfig != null)
                File.WriteAllBytes(_config, _oldConfig);
            else
                File.Delete(_config);
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }

    public class JobServerTests : IClassFixture<JobServerFixture>
    {
        readonly JobServerFixture _js;

        public JobServerTests(JobServerFixture js)
        {
            _js = js;
        }

        CDBContext Db { get { return _js.Sys.Data.DBContext; } }

        [Fact]
        public void ClientFindsTheServerByItsRowConnectsAndChecksItsVersion()
        {
            ServerInfo info = UAWCF.GetServerInfo(Db.ConnStrUD, WCFServerType.WCFJobServer, Db.DbType);
            Assert.Equal(_js.ServerId, info.ID);

            string sInfo;
            IServiceUA uas = UAWCF.GetJobServerClient(info, out sInfo);
            try
            {
                Assert.Equal("", sInfo);
                Assert.True(uas.UAConnectTest());
                Assert.Equal(InternalServerVersions.JobServerVersion, uas.GetInternalVersion());
                Assert.True(new JobManager(Db).IsAlive);
            }
            finally
            {
                UAWCF.Disconnect(uas);
            }
        }
    }
}
