using System;
using System.Data.Odbc;
using System.IO;
using System.Net;
using System.Net.Sockets;
using common_cs;
using common_cs.WFJobManagment;
using Dralalio;
using Dralalio.Context;
using Dralalio.UACommonUD;
using IServiceUA = Dralalio.UAServiceLib.IServiceUA;
using Tests.Shared;
using UAManagement;
using UAManagement.Server;
using Xunit;

namespace Services.Tests
{
    // The job server (011) started in the test from its program, as the README starts it:
    // JobServer.exe under mono-service (UAServiceHost over one ServiceUA with the system context),
    // here from the test's folder, where the build puts it with the WF3 stand-ins. Its address
    // comes from its own SYS_SERVER row (127.0.0.1, a free port), named in JobServer.config, whose
    // earlier content is put back afterwards; its pool and workflow folders lie in a temporary
    // folder. The clients are the product's (UAWCF, JobManager), which find the server through
    // SYS_SERVER.
    public sealed class JobServerFixture : IDisposable
    {
        public readonly CSystemContext Sys = BehindTheGate.SystemContext();
        public readonly string ServerId = "t-js-" + Guid.NewGuid().ToString("N").Substring(0, 12);
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "js-" + Guid.NewGuid().ToString("N"));
        readonly string _config = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\TORDALIO\JobServer.config";
        readonly byte[] _oldConfig;
        readonly System.Collections.Generic.List<string> _servers = new System.Collections.Generic.List<string>();
        readonly System.Collections.Generic.List<System.Diagnostics.Process> _processes = new System.Collections.Generic.List<System.Diagnostics.Process>();

        // JobServer.config has one place per machine (the product's path): runs of these tests at
        // the same time on one machine take turns, by a lock file beside it (created exclusively,
        // taken over when older than ten minutes).
        readonly string _lock = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\TORDALIO\JobServer.config.testlock";
        FileStream _lockFile;

        public JobServerFixture()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_config.Replace('\\', '/')));
            for (DateTime end = DateTime.Now.AddMinutes(15); _lockFile == null; System.Threading.Thread.Sleep(1000))
            {
                try
                {
                    if (File.Exists(_lock) && File.GetLastWriteTime(_lock) < DateTime.Now.AddMinutes(-10))
                        File.Delete(_lock);
                    _lockFile = new FileStream(_lock, FileMode.CreateNew, FileAccess.Write);
                }
                catch (IOException)
                {
                    if (DateTime.Now > end)
                        throw;
                }
            }
            _oldConfig = File.Exists(_config) ? File.ReadAllBytes(_config) : null;
            Directory.CreateDirectory(Dir);
            try
            {
                Start(ServerId, "JobServer Test");
            }
            catch (Exception)
            {
                Dispose();
                throw;
            }
        }

        // A job server with its own SYS_SERVER row (HOST 127.0.0.1, a free port) named in
        // JobServer.config, started as its README command starts it; returns once it answers.
        public System.Diagnostics.Process Start(string serverId, string name)
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Exec("insert into SYS_SERVER (SERVER_ID, NAME, HOST, PORT, ART, SECURITY) values (?, ?, '127.0.0.1', ?, ?, 0)",
                serverId, name, port, (int)WCFServerType.WCFJobServer);
            _servers.Add(serverId);

            var config = new JobServerConfigManager();
            config.Data.EndPoint.ServerId = serverId;
            config.Data.PoolDir = Path.Combine(Dir, "pool");
            config.Data.WorkflowDirectory = Path.Combine(Dir, "wf");
            config.Save();

            var psi = new System.Diagnostics.ProcessStartInfo("mono-service",
                string.Format("--no-daemon -d:{0} -l:{1} JobServer.exe", AppDomain.CurrentDomain.BaseDirectory, Path.Combine(Dir, serverId + ".lock")))
            { UseShellExecute = false, RedirectStandardOutput = true };
            var process = System.Diagnostics.Process.Start(psi);
            process.OutputDataReceived += (sender, e) => { };
            process.BeginOutputReadLine();
            _processes.Add(process);

            for (int i = 0; i < 120; i++)
            {
                string sInfo;
                ServerInfo info;
                using (OdbcConnection con = Open())
                    info = UAManagement.Server.Server.GetById(serverId, con);
                IServiceUA uas = UAWCF.GetJobServerClient(info, out sInfo);
                if (uas != null)
                {
                    UAWCF.Disconnect(uas);
                    return process;
                }
                if (process.HasExited)
                    break;
                System.Threading.Thread.Sleep(500);
            }
            throw new InvalidOperationException("The job server " + name + " did not start.");
        }

        // Ends a server as the service control ends it (mono-service: SIGTERM, OnStop).
        public void Stop(System.Diagnostics.Process process)
        {
            if (process.HasExited)
                return;
            System.Diagnostics.Process.Start("kill", process.Id.ToString()).WaitForExit();
            if (!process.WaitForExit(30000))
                process.Kill();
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

        // A job of this server as the server enters it (ServiceUA.AddJob: the job store, type
        // job server); removed again at the end.
        public string AddJob(string sAn, WF_MODUL modul, JobStatus status, WCFServerType type = WCFServerType.WCFJobServer)
        {
            var info = new UAManagement.Jobs.JSJobInfo
            {
                ID = Guid.NewGuid().ToString("D"), UserId = "SU", An = sAn, EmpfaengerArt = 0, MandNr = 1, WfModul = (int)modul,
                Status = (int)status, FolderID = Guid.NewGuid().ToString("N"), NEXTWORKFLOW = "\\Rechnungswesen\\Ablage.dll",
                Betreff = "Job " + _jobs.Count, SERVER_ID = ServerId, Erstellt = DateTime.Now
            };
            Assert.Equal(JobStoreResult.OK, new DBJobStore(Sys).AddJob(info, type));
            _jobs.Add(info.ID);
            return info.ID;
        }

        readonly System.Collections.Generic.List<string> _jobs = new System.Collections.Generic.List<string>();

        public void Dispose()
        {
            foreach (string id in _jobs)
            {
                Exec("delete from SYS_DMS_JOBS where ID = ?", id);
                Exec("delete from SYS_JOBS where ID = ?", id);
            }
            foreach (var process in _processes)
                Stop(process);
            foreach (string id in _servers)
                Exec("delete from SYS_SERVER where SERVER_ID = ?", id);
            if (_oldConfig != null)
                File.WriteAllBytes(_config, _oldConfig);
            else
                File.Delete(_config);
            try { Directory.Delete(Dir, true); } catch (IOException) { }
            _lockFile.Dispose();
            File.Delete(_lock);
        }
    }
}
