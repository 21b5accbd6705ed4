using System;
using System.Data.Odbc;
using System.IO;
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

        // A client sets a job's status on the server: the job row takes the status asked for.
        [Fact]
        public void JobTakesTheStatusTheClientSets()
        {
            string id = _js.AddJob("SU", WF_MODUL.Rechungswesen, JobStatus.InProgess);

            IServiceUA client = UAWCF.GetJobServerClient(Db);
            Assert.True(client.SetJobStatus(id, JobStatus.Completed));
            UAWCF.Disconnect(client);

            Assert.Equal((int)JobStatus.Completed, Convert.ToInt32(Scalar("select STATUS from SYS_DMS_JOBS where ID = ?", id)));
        }

        // A relative id from a folder of the server to a file of the test's folder (outside the
        // server's pool and temporary folder): enough ".." to reach the root, then its path.
        string Outside(string name)
        {
            return string.Concat(System.Linq.Enumerable.Repeat("../", 16)) + Path.Combine(_js.Dir, name).TrimStart('/');
        }

        // The pool's files (LO_PATH) by id and extension: a file of the pool is read and deleted,
        // one outside it neither read nor deleted (the fault and -1 the operations give for a
        // file they cannot take).
        [Fact]
        public void PoolFilesAreReadAndDeletedOnlyInsideThePool()
        {
            string pool = _js.Sys.Data.LoContext.LO_PATH;
            Directory.CreateDirectory(pool);
            string id = Guid.NewGuid().ToString("N");
            File.WriteAllText(Path.Combine(pool, id + ".txt"), "pool");
            string outside = Path.Combine(_js.Dir, "outside.txt");
            File.WriteAllText(outside, "outside");

            IServiceUA client = UAWCF.GetJobServerClient(Db);
            try
            {
                Assert.Equal("pool", System.Text.Encoding.ASCII.GetString(client.UAGuidDataAusPool(id, "txt", "")));
                Assert.ThrowsAny<System.ServiceModel.FaultException>(() => client.UAGuidDataAusPool(Outside("outside"), "txt", ""));
                Assert.Equal(-1, client.UAGuidDeleteDataAusPool(Outside("outside"), "txt", ""));
                Assert.True(File.Exists(outside));
                Assert.Equal(0, client.UAGuidDeleteDataAusPool(id, "txt", ""));
                Assert.False(File.Exists(Path.Combine(pool, id + ".txt")));
            }
            finally
            {
                UAWCF.Disconnect(client);
            }
        }

        // OCR data goes into the pool (UAGuidDataInPool gives the file's path on the server) and
        // is appended there (SendOcrData); a name outside the pool takes no data.
        [Fact]
        public void OcrDataIsWrittenAndAppendedOnlyInsideThePool()
        {
            Directory.CreateDirectory(Path.Combine(_js.Sys.Data.LoContext.LO_PATH, "_ocrin"));
            string outside = Path.Combine(_js.Dir, "ocr.txt");
            File.WriteAllText(outside, "outside");

            IServiceUA client = UAWCF.GetJobServerClient(Db);
            try
            {
                string sPath = client.UAGuidDataInPool(new byte[] { 65, 66 }, Guid.NewGuid().ToString("N") + ".txt");
                Assert.True(client.SendOcrData(sPath, "", new byte[] { 67 }));
                Assert.Equal("ABC", File.ReadAllText(sPath));
                File.Delete(sPath);

                Assert.ThrowsAny<System.ServiceModel.FaultException>(() => client.UAGuidDataInPool(new byte[] { 65 }, Outside("ocr.txt")));
                Assert.False(client.SendOcrData(outside, "", new byte[] { 67 }));
                Assert.Equal("outside", File.ReadAllText(outside));
            }
            finally
            {
                UAWCF.Disconnect(client);
            }
        }

        // A chunk lives in a folder of its id in the server's temporary folder: a chunk begun by
        // the server takes its bytes; an id whose folder lies outside the temporary folder takes
        // none and deletes nothing.
        [Fact]
        public void ChunkFoldersStayInsideTheTemporaryFolder()
        {
            string folder = Path.Combine(_js.Dir, "chunk");
            Directory.CreateDirectory(folder);
            var outside = new Dralalio.UAServiceLib.Chunk { ID = Outside("chunk"), MD5 = "" };

            IServiceUA client = UAWCF.GetJobServerClient(Db);
            try
            {
                var chunk = client.BeginChunk("");
                Assert.True(client.TransferChunk(chunk, new byte[] { 1 }).Result);
                Assert.True(client.DeleteChunk(chunk).Result);

                Assert.False(client.TransferChunk(outside, new byte[] { 1 }).Result);
                Assert.False(File.Exists(Path.Combine(_js.Dir, "chunk.tmp")));
                Assert.False(client.DeleteChunk(outside).Result);
                Assert.True(Directory.Exists(folder));
            }
            finally
            {
                UAWCF.Disconnect(client);
            }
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
