using System;
using System.Linq;
using common_cs;
using Newtonsoft.Json.Linq;
using Services.Tests;
using Xunit;

namespace GarlaTix.Tests
{
    // The job service (/api/job) through the host's pipeline, signed in behind the licence gate
    // (WebApi), against the job server started from its program (JobServerFixture of
    // Services.Tests). Its workflow folder holds no workflow (none is in the tree), so jobs that
    // would run one do not start; the server's own stack manager signs in its system user, which
    // ends at the licence refusal.
    public sealed class JobServiceTests : IClassFixture<WebApi>, IClassFixture<JobServerFixture>
    {
        readonly WebApi _api;
        readonly JobServerFixture _js;
        readonly string _su = WebApi.Token("SU");

        public JobServiceTests(WebApi api, JobServerFixture js)
        {
            _api = api;
            _js = js;
        }

        JToken Get(string action) { return _api.Get(_su, "api/job/main/" + action).Json; }
        JToken Post(string action, object body) { return _api.Post(_su, "api/job/main/" + action, body).Json; }

        [Fact]
        public void JobListsOfTheUserComeFromTheJobServerByModule()
        {
            string invoice = _js.AddJob("SU", WF_MODUL.Rechungswesen, JobStatus.Completed);
            string capture = _js.AddJob("SU", WF_MODUL.Allgemein, JobStatus.Completed);

            Assert.True((bool)Get("testJobServerConnection")["ResultObject"]);
            JToken sendable = Get("getsendablejobs?nJobModul=" + (int)WF_MODUL.Rechungswesen);
            Assert.Null((string)sendable["Error"]);
            Assert.Equal(JTokenType.Null, sendable["ResultObjectCollection"].Type);
            JArray ud = (JArray)Get("getcompletedjobsbyuser?nUniarchModul=" + (int)UniarchModul.UARCHIV)["ResultObjectCollection"];
            JToken job = ud.Single(j => (string)j["ID"] == invoice);
            Assert.Equal((int)JobStatus.Completed, (int)job["Status"]);
            Assert.Equal(_js.ServerId, (string)job["SERVER_ID"]);
            Assert.DoesNotContain(ud, j => (string)j["ID"] == capture);
            Assert.Contains(Get("getcompletedjobsbyuser?nUniarchModul=" + (int)UniarchModul.REBUDIWA)["ResultObjectCollection"], j => (string)j["ID"] == capture);

            // the server's row names a port where none listens
            object port = WebApi.Sql("select PORT from SYS_SERVER where SERVER_ID = ?", _js.ServerId);
            WebApi.Sql("update SYS_SERVER set PORT = 1 where SERVER_ID = ?", _js.ServerId);
            try
            {
                JToken test = Get("testJobServerConnection");
                Assert.False((bool)test["ResultObject"]);
                Assert.Equal("Keine Verbindung zum Job-Server!", (string)test["Error"]["ErrorMsg"]);
                Assert.Equal("Keine Verbindung zum Job-Server!", (string)Get("getcompletedjobsbyuser?nUniarchModul=" + (int)UniarchModul.UARCHIV)["Error"]["ErrorMsg"]);
            }
            finally
            {
                WebApi.Sql("update SYS_SERVER set PORT = ? where SERVER_ID = ?", port, _js.ServerId);
            }
        }

        // Only completed or interrupted jobs may be deleted; deleting one removes its folder
        // through the server's system stack, whose sign-in ends at the licence refusal.
        [Fact]
        public void DeletingJobsKeepsToTheirStatusAndEndsAtTheServersSystemStack()
        {
            string done = _js.AddJob("SU", WF_MODUL.Rechungswesen, JobStatus.Completed);
            string running = _js.AddJob("SU", WF_MODUL.Rechungswesen, JobStatus.InProgess);

            JToken res = Post("deleteJobs?nModul=" + (int)UniarchModul.UARCHIV, new[] { done, running });

            Assert.False((bool)res["ResultObject"]);
            string msg = (string)res["Error"]["ErrorMsg"];
            Assert.Contains("Systemstapel konnte nicht geladen werden", msg);
            Assert.Contains("Der Job mit der ID '" + running + "' konnte nicht gelöscht werden, da der Status dies nicht zugelassen hat.", msg);
        }

        [Fact]
        public void AbortingAJobCancelsItOnTheJobServer()
        {
            string running = _js.AddJob("SU", WF_MODUL.Rechungswesen, JobStatus.InProgess);

            Assert.True((bool)Post("abortJobs?nModul=" + (int)UniarchModul.UARCHIV, new[] { running })["ResultObject"]);

            Dralalio.UAServiceLib.IServiceUA client = Dralalio.UACommonUD.UAWCF.GetJobServerClient(_js.Sys.Data.DBContext);
            Assert.True(client.IsJobInstanceCanceld(running));
            Dralalio.UACommonUD.UAWCF.Disconnect(client);
        }

        // A finished job's folder goes into the stack and the job leaves the server; a job still at
        // work stays.
        [Fact]
        public void PickingUpAFinishedJobMovesItsFolderIntoTheStack()
        {
            CaptureDoc doc = _api.NewCaptureDocument(_su, WebApi.Png(40, 60));
            string finished = _js.AddJob("SU", WF_MODUL.Allgemein, JobStatus.Finished);
            string running = _js.AddJob("SU", WF_MODUL.Allgemein, JobStatus.InProgess);
            WebApi.Sql("update SYS_DMS_JOBS set FOLDERID = ? where ID = ?", doc.FolderId, finished);
            WebApi.Sql("update SYS_MAPPEN set STAPEL_ID = ? where ID = ?", "JOBSTAPEL", doc.FolderId);

            JToken res = Post("pickUpJobs?nMandNr=1&nKanzlei=0&nFibu=0&sDestStackID=" + doc.StackId + "&nModul=" + (int)UniarchModul.REBUDIWA, new[] { finished, running })["ResultObject"];

            Assert.True((bool)res["RESULT"]);
            Assert.EndsWith("Grund: Der Job war weder fertiggestellt noch wurde er unterbrochen.", (string)res["ERROR"]["ErrorMsg"]);
            Assert.Equal(doc.StackId, WebApi.Sql("select STAPEL_ID from SYS_MAPPEN where ID = ?", doc.FolderId));
            Assert.Null(WebApi.Sql("select ID from SYS_DMS_JOBS where ID = ?", finished));
            Assert.NotNull(WebApi.Sql("select ID from SYS_DMS_JOBS where ID = ?", running));
        }

        // Auto jobs take their job's name from the system parameters; with one named, the job
        // server has no workflow of that name, so the job does not start and the documents stay.
        [Fact]
        public void JobsStartOnlyWithAJobNamedAndTheirWorkflowOnTheServer()
        {
            CaptureDoc doc = _api.NewCaptureDocument(_su, WebApi.Png(40, 60));
            string ocr = "startocrjobs?sStackID=" + doc.StackId + "&nMandNr=1&nKanzlei=0&nModul=0&nNodeType=1";

            Assert.Equal("Es wurde noch kein Job hinterlegt!", (string)Post(ocr, new[] { doc.DocId })["ResultObjectCollection"][0]["Error"]["ErrorMsg"]);
            WebApi.Sql("insert into SYSPARA_ (NAME, CHAR_WERT) values ('THUMB_JobName_OCR_UD', 'OCR'), ('THUMB_JobName_AddFiles_UD', 'Hinzuladen')");
            try
            {
                string name = (string)WebApi.Sql("select NAME from SYS_DMS_HEFT where ID = ?", doc.DocId);
                Assert.Equal("Der Job für '" + name + "' konnte nicht gestartet werden.", (string)Post(ocr, new[] { doc.DocId })["ResultObjectCollection"][0]["Error"]["ErrorMsg"]);
                // files uploaded into a folder go to its add-files job
                string folder = (string)WebApi.Sql("select NAME from SYS_MAPPEN where ID = ?", doc.FolderId);
                Answer upload = _api.Upload(_su, "api/job/main/addfilestostack?sDestStackID=" + doc.StackId + "&nMandNr=1&sDestContainerID=" + doc.FolderId + "&nDestNodeType=2", "seite.png", WebApi.Png(20, 20));
                Assert.Equal("Der Job für '" + folder + "' konnte nicht gestartet werden.", (string)upload.Json["Error"]["ErrorMsg"]);
            }
            finally
            {
                WebApi.Sql("delete from SYSPARA_ where NAME in ('THUMB_JobName_OCR_UD', 'THUMB_JobName_AddFiles_UD')");
            }
            Assert.Equal(doc.FolderId, WebApi.Sql("select MAPPEN_ID from SYS_DMS_HEFT where ID = ?", doc.DocId));

            JToken sent = Post("sendjob", new { IS_FOLDER_JOB = true, FOLDER_ID = doc.FolderId, STAPEL_ID = doc.StackId, MANDNR = 1, ABSENDER_KUERZEL = "SU", ADDRESSAT = 0, ADDRESSAT_NAME = "SU", JOB_MODUL = 1, JOB_NAME = "Ablage" });
            Assert.Equal("Der Job konnte nicht gestartet werden!", (string)sent["Error"]["ErrorMsg"]);
            Assert.Equal(doc.StackId, WebApi.Sql("select STAPEL_ID from SYS_MAPPEN where ID = ?", doc.FolderId));
        }

        // Documents at work in a job are listed for their stack and refreshed from the job's state
        // on the server: the document of a completed job's folder takes the place of the one at
        // work, the job leaves the server; a completed job whose folder holds no document is
        // reported.
        [Fact]
        public void DocumentsAtWorkAreRefreshedFromTheirJobOnTheServer()
        {
            CaptureDoc doc = _api.NewCaptureDocument(_su, WebApi.Png(40, 60));
            CaptureDoc result = _api.NewCaptureDocument(_su, WebApi.Png(60, 40));
            string job = _js.AddJob("SU", WF_MODUL.Allgemein, JobStatus.Completed);
            WebApi.Sql("update SYS_DMS_HEFT set WORKING_JOB_ID = ? where ID = ?", job, doc.DocId);
            WebApi.Sql("update SYS_DMS_JOBS set FOLDERID = ? where ID = ?", result.FolderId, job);

            JArray working = (JArray)Get("getworkingautojobs?sStackID=" + doc.StackId)["ResultObjectCollection"];
            Assert.Contains(working, j => (string)j["WORKING_JOB_ID"] == job && (int)j["NODE_TYPE"] == 1);
            JToken refreshed = Post("refreshworkingautojobs?sStackID=" + doc.StackId + "&nModul=0", working.Where(j => (string)j["WORKING_JOB_ID"] == job))["ResultObjectCollection"][0];

            Assert.Equal(result.DocId, (string)refreshed["Key"]);
            Assert.Equal(doc.FolderId, WebApi.Sql("select MAPPEN_ID from SYS_DMS_HEFT where ID = ?", result.DocId));
            Assert.Null(WebApi.Sql("select ID from SYS_DMS_HEFT where ID = ?", doc.DocId));
            Assert.Null(WebApi.Sql("select ID from SYS_DMS_JOBS where ID = ?", job));

            string empty = _js.AddJob("SU", WF_MODUL.Allgemein, JobStatus.Completed);
            WebApi.Sql("update SYS_DMS_HEFT set WORKING_JOB_ID = ? where ID = ?", empty, result.DocId);
            refreshed = Post("refreshworkingautojobs?sStackID=" + doc.StackId + "&nModul=0", new[] { new { WORKING_JOB_ID = empty, NODE_TYPE = 1 } })["ResultObjectCollection"][0];
            Assert.Equal("Der Job mit der ID '" + empty + "' enthält keine Heftungen!", (string)refreshed["Value"]);
        }
    }
}
