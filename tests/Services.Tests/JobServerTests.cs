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

        // The clients take the job server with the fewest pages among those that reported within
        // ten minutes (LAST_RESPONSE) and are not shutting down; a server prepared for shut-down
        // has reported its row as gone.
        [Fact]
        public void ClientTakesAServerThatReportedAndIsNotShuttingDown()
        {
            // listed before the test server (by name), at its address, but silent for 20 minutes
            string stale = "t-a-" + Guid.NewGuid().ToString("N").Substring(0, 12);
            _js.Exec("insert into SYS_SERVER (SERVER_ID, NAME, HOST, PORT, ART, SECURITY, LAST_RESPONSE) select ?, 'JobServer A', HOST, PORT, ART, 0, ? from SYS_SERVER where SERVER_ID = ?",
                stale, DateTime.Now.AddMinutes(-20), _js.ServerId);
            string otherId = "t-b-" + Guid.NewGuid().ToString("N").Substring(0, 12);
            System.Diagnostics.Process other = null;
            try
            {
                other = _js.Start(otherId, "JobServer B");
                string sInfo;
                ServerInfo bInfo;
                using (OdbcConnection con = _js.Open())
                    bInfo = UAWCF.GetServerInfo(otherId, con);
                IServiceUA b = UAWCF.GetJobServerClient(bInfo, out sInfo);
                Assert.True(b.PrepareShutDown());
                Assert.True(b.IsShuttingDown());
                UAWCF.Disconnect(b);

                ServerInfo info = UAWCF.GetServerInfo(Db.ConnStrUD, WCFServerType.WCFJobServer, Db.DbType);

                Assert.Equal(_js.ServerId, info.ID);
                IServiceUA uas = UAWCF.GetJobServerClient(info, out sInfo);
                var lb = uas.GetBalancing();
                UAWCF.Disconnect(uas);
                Assert.Equal(0, lb.Jobs);
                Assert.Equal(0, lb.Pages);
            }
            finally
            {
                if (other != null)
                    _js.Stop(other);
                _js.Exec("delete from SYS_SERVER where SERVER_ID = ?", stale);
            }
        }

        // The job list of a user as UAView's job list asks for it (UAJobCtrl.LoadJobs): the job
        // server's jobs of the module addressed to him, read back as the DataSet XML.
        [Fact]
        public void JobListOfAUserHoldsTheJobServersJobsOfTheModuleAddressedToHim()
        {
            string mine = _js.AddJob("SU", WF_MODUL.Rechungswesen, JobStatus.InProgess);
            string other = _js.AddJob("XY", WF_MODUL.Rechungswesen, JobStatus.InProgess);
            string capture = _js.AddJob("SU", WF_MODUL.Allgemein, JobStatus.InProgess);
            string approval = _js.AddJob("SU", WF_MODUL.Rechungswesen, JobStatus.InProgess, WCFServerType.WCFApproveServer);

            IServiceUA client = UAWCF.GetJobServerClient(Db);
            string sXml = client.GetJobsListWithStellvertreter("SU", new[] { AblageTyp.Unides }, _js.Sys.Data.Fibu);
            string sXmlUC = client.GetJobsListWithStellvertreter("SU", new[] { AblageTyp.Unicapture }, _js.Sys.Data.Fibu);
            UAWCF.Disconnect(client);

            var ids = JobIds(sXml);
            Assert.Contains(mine, ids);
            Assert.DoesNotContain(other, ids);
            Assert.DoesNotContain(capture, ids);
            Assert.DoesNotContain(approval, ids);
            Assert.Contains(capture, JobIds(sXmlUC));
        }

        static System.Collections.Generic.List<string> JobIds(string sXml)
        {
            var ds = new System.Data.DataSet();
            ds.ReadXml(new StringReader(sXml), System.Data.XmlReadMode.InferSchema);
            var ids = new System.Collections.Generic.List<string>();
            if (ds.Tables.Contains("SYS_DMS_JOBS"))
                foreach (System.Data.DataRow row in ds.Tables["SYS_DMS_JOBS"].Rows)
                    ids.Add(row["ID"].ToString());
            return ids;
        }

        // The server manager's job overview (DlgJobOverview through JobManager.GetJobOverview,
        // for administrators): the job servers' jobs with the names the grid shows.
        [Fact]
        public void JobOverviewShowsTheJobsWithTheNamesOfRecipientSenderServerAndClient()
        {
            string id = _js.AddJob("SU", WF_MODUL.Rechungswesen, JobStatus.Error);
            CUserContext admin = BehindTheGate.UserContext(_js.Sys, LicenseModel.DMC_SERVER_WIN);

            JobOverviewInfos infos = new JobManager(Db).GetJobOverview(admin);

            Assert.Null(infos.ErrorMsg);
            JobInstanceInfoExt job = Array.Find(infos.Result, j => j.InstanceID == id);
            Assert.Equal("Systemverwalter (SU)", job.AN_BEN_FULLNAME);
            Assert.Equal("Systemverwalter (SU)", job.FROM_FULLNAME);
            Assert.Equal("JobServer Test", job.SERVER_NAME);
            Assert.Equal("Mandant 1", job.MAND_NAME);
            Assert.Equal(JobStatus.Error, job.Status);
            Assert.Equal(0, job.Modul);
        }

        // The files of a job go to the job server as a document container (JobManager, as
        // StartJobInstance sends them): a document in the job's folder (which the server
        // creates), a page, the page's file, stored with its MD5.
        [Fact]
        public void DocumentContainerOfAJobTakesAPageWithItsFile()
        {
            string folderId = Guid.NewGuid().ToString("N");
            string file = Path.Combine(_js.Dir, "rechnung.pdf");
            Directory.CreateDirectory(_js.Dir);
            File.WriteAllText(file, "%PDF-1.4 Rechnung 4711");
            JobManager jm = new JobManager(Db);
            var jobby = JobManager.GetJobDataObject(1, 0, 0, "SU", new common_cs.UA_Adressat { Name = "SU", Art = common_cs.ADRESSAT_ART.Person },
                folderId, "\\Allgemein\\Ablage.dll", "Eingangsrechnung", _js.Sys, common_cs.UniarchModul.UniDocs);

            string sError;
            string docId = jm.BuildDocumentContainer(jobby, out sError);
            Assert.Equal("", sError);
            Assert.False(string.IsNullOrEmpty(docId));
            string pageId = jm.AddPage(docId, 1);
            Assert.False(string.IsNullOrEmpty(pageId));
            BoolResult res = jm.AddFileItem(pageId, DOK_ART.Original, new FileInfo(file), "rechnung.pdf", "SU");
            Assert.True(res.Result, res.Error == null ? "" : res.Error.ErrorMsg);

            Assert.Equal(folderId, Scalar("select MAPPEN_ID from SYS_DMS_HEFT where ID = ?", docId));
            Assert.Equal(docId, Scalar("select HEFT_ID from SYS_DMS_PAGES where SYS_ID = ?", pageId));
            Assert.Equal(Md5(file), Scalar("select MD5 from SYS_DMS_DOC where PAGE_ID = ? and DATEINAME = 'rechnung.pdf'", pageId));
        }

        // A file of 20 MB or more goes in chunks of 2 MB, which the server puts together and
        // checks against the MD5 sent first.
        [Fact]
        public void LargeFileOfAContainerPageGoesInChunks()
        {
            string file = Path.Combine(_js.Dir, "scan.tif");
            var data = new byte[21 * 1024 * 1024 + 17];
            new Random(7).NextBytes(data);
            File.WriteAllBytes(file, data);
            JobManager jm = new JobManager(Db);
            var jobby = JobManager.GetJobDataObject(1, 0, 0, "SU", new UA_Adressat { Name = "SU", Art = ADRESSAT_ART.Person },
                Guid.NewGuid().ToString("N"), "\\Allgemein\\Ablage.dll", "Scan", _js.Sys, UniarchModul.UniDocs);
            string pageId = jm.AddPage(jm.BuildDocumentContainer(jobby), 1);

            BoolResult res = jm.AddFileItem(pageId, DOK_ART.Original, new FileInfo(file), "scan.tif", "SU");

            Assert.True(res.Result, res.Error == null ? "" : res.Error.ErrorMsg);
            Assert.Equal(Md5(file), Scalar("select MD5 from SYS_DMS_DOC where PAGE_ID = ? and DATEINAME = 'scan.tif'", pageId));
        }

        static string Md5(string file)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(file))).Replace("-", "").ToLowerInvariant();
        }

        object Scalar(string sql, params object[] values)
        {
            using (OdbcConnection con = _js.Open())
            using (var cmd = new OdbcCommand(sql, con))
            {
                foreach (object v in values)
                    cmd.Parameters.AddWithValue("", v);
                return cmd.ExecuteScalar();
            }
        }
    }
}
