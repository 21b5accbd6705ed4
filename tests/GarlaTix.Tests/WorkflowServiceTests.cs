using System;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using Approval.Tests;
using Xunit;

namespace GarlaTix.Tests
{
    // The workflow service (/api/wf) through the host's pipeline, signed in behind the licence gate
    // (WebApi): one test per controller with a read and a write on data made here, then the error
    // paths the controllers check. The workflow inbox, the submits and document access go to the
    // approval server, started here as Approval.Tests start it (ApprovalServer).
    public sealed class WorkflowServiceTests : IClassFixture<WebApi>, IClassFixture<ApprovalServer>
    {
        readonly WebApi _api;
        readonly string _su = WebApi.Token("SU");

        public WorkflowServiceTests(WebApi api, ApprovalServer server)
        {
            _api = api;
        }

        [Fact]
        public void WorkflowListsKeepTheirColumns()
        {
            string token = WebApi.Token(WebApi.NewUserWithoutRights());

            _api.Post(token, "api/wf/workflows/savewfcolumnorder?nGridType=1&sColOrder=BETREFF;ABSENDER;DATUM", "");
            _api.Post(token, "api/wf/workflows/setrunningworkflowExtraColumns?extracolumnstring=Lieferant:4", "");

            Assert.Equal(new[] { "BETREFF", "ABSENDER", "DATUM" }, _api.Get(token, "api/wf/workflows/getwfcolumnorder?nGridType=1").Json["ResultObjectCollection"].Select(c => (string)c));
            JToken column = _api.Get(token, "api/wf/workflows/getrunningworkflowExtraColumns").Json["ResultObject"].Single();
            Assert.Equal("Lieferant", (string)column["key"]);
            Assert.Equal(4, (int)column["ext_art"]);
            Assert.False((bool)_api.Get(token, "api/wf/workflows/checkWorkflowIdExists?WFID=" + Guid.NewGuid().ToString("N")).Json["Result"]);
        }

        [Fact]
        public void ViewerKeepsTheSettingsOfTheUser()
        {
            string token = WebApi.Token(WebApi.NewUserWithoutRights());

            _api.Put(token, "api/wf/WFDocViewer/SetStdViewMode?zoomMode=1", "");
            _api.Put(token, "api/wf/WFDocViewer/SetPdfPrintOptions", new { pdfPrintAnno = false, pdfPrintIndex = true, pdfPrintDMS = false });

            Assert.Equal("1", _api.Get(token, "api/wf/WFDocViewer/GetStdViewMode").Body);
            JToken options = _api.Get(token, "api/wf/WFDocViewer/GetPdfPrintOptions").Json;
            Assert.True((bool)options["pdfPrintIndex"]);
            Assert.False((bool)options["pdfPrintAnno"]);
            Assert.Equal("[]", _api.Get(token, "api/wf/WFDocViewer/GetCustomStampInfos").Body);
        }

        // ---- against the approval server (ApprovalServer of Approval.Tests)

        // A workflow "one approver, then file to the sender" built through the web and started
        // by SU for a capture document of SU; it waits for the approver (a user of its own).
        sealed class Running
        {
            public string Approver, DocId, WfId;
        }

        Running StartWorkflow()
        {
            var run = new Running { Approver = WebApi.NewUserWithoutRights() };
            string name = "Freigabe " + run.Approver;
            JToken built = _api.Post(_su, "api/wf/workflows/buildapprovewf", new { Users = new[] { new { Kuerzel = run.Approver, Identity = run.Approver } }, Groups = new object[0], Name = name, Receiver = "SU", UnReceiver = "SU", Modul = "Unicapture", Type = 0, Split = false }).Json;
            Assert.True((bool)built["ResultObject"], built.ToString());
            JToken sendable = _api.Get(_su, "api/wf/workflows/getsendableworkflows?nMandNr=1&nKanzlei=0&nBetriebNr=0&nModul=" + (int)common_cs.UniarchModul.Unicapture + "&nOEMType=0").Json;
            string workflow = (string)sendable["ResultObjectCollection"].Single(w => ((string)w["Name"]).StartsWith(name))["WF_ID"];
            string doc = _api.NewCaptureDocument(_su, WebApi.Png(40, 30)).DocId;
            JToken started = _api.Post(_su, "api/wf/workflows/sendworkflowmulti?sKuerzel=SU&nMandNr=1&nKanzlei=0&nBetriebNr=0&nModul=1&sAbsenderMail=&sWorkflowID=" + workflow + "&sAnmerkung=Bitte", new[] { doc }).Json;
            Assert.True(started["ResultObjectCollection"][0]["Error"].Type == JTokenType.Null, started.ToString());
            run.DocId = (string)started["ResultObjectCollection"][0]["DOCID"];
            run.WfId = (string)WebApi.Sql("select WF_INSTANCEID from WFINVITEDUSER where KUERZEL = ?", run.Approver);
            return run;
        }

        [Fact]
        public void StartedWorkflowWaitsInTheApproversInboxAndOnlyTheApproversSubmitCompletesIt()
        {
            Running run = StartWorkflow();
            string approver = WebApi.Token(run.Approver);

            Assert.Contains(_api.Get(_su, "api/wf/workflows/getrunningworkflows").Json["ResultObject"], w => (string)w["WF_ID"] == run.WfId);
            JToken chunk = _api.Post(approver, "api/wf/workflows/getrealchunk", new { modul = (int)common_cs.UniarchModul.WEB, filter = "", from = 0, to = 10 }).Json;
            Assert.Equal(run.WfId, (string)chunk["ResultObject"]["Res"].Single()["WF_INSTANCEID"]);
            Assert.Equal("1", _api.Get(approver, "api/wf/WFDocViewer/GetDocumentPageCount?docUID=" + run.DocId).Body);

            var decision = new { InstanceId = run.WfId, VendorId = run.Approver, Kuerzel = run.Approver, Value = true, WfDecisionTyp = 0 };
            Assert.Equal(System.Net.HttpStatusCode.Unauthorized, _api.Post(WebApi.Token(WebApi.NewUserWithoutRights()), "api/wf/workflows/submit/" + run.DocId, decision).Status);
            JToken submitted = _api.Post(approver, "api/wf/workflows/submit/" + run.DocId, decision).Json;

            Assert.True((bool)submitted["ResultObject"]["Result"], submitted.ToString());
            JToken info = _api.Get(_su, "api/wf/workflows/getwfinstanceinfo?WFID=" + run.WfId).Json["ResultObject"];
            Assert.Equal(4, (int)info["ExecutionState"]);
            Assert.Equal("Genehmigt", (string)info["Endablage"]["Status"]);
            Assert.StartsWith("Freigabe " + run.Approver + " gestartet", (string)info["History"].Single()["TEXT"]);
            JToken done = _api.Get(_su, "api/wf/workflows/getcompletedworkflowsbyuser?nUniarchModul=" + (int)common_cs.UniarchModul.Unicapture).Json;
            Assert.Contains(done["ResultObjectCollection"], j => (string)j["ID"] == run.WfId && (int)j["Status"] == 4);
        }

        // The approver of a workflow of mandant 1 deletes keywords of a cost centre of mandant 2 and
        // of mandant 1, and adds one to each: only mandant 1's keyword is deleted and only its new one added.
        [Fact]
        public void KeywordsOfAnotherMandantsCostCentreAreNeitherDeletedNorAdded()
        {
            Running run = StartWorkflow();
            string approver = WebApi.Token(run.Approver), query = "?mandNr=1&kanzlei=0&betriebNr=0&WF_ID=" + run.WfId;
            string foreign = Guid.NewGuid().ToString("N").ToUpper(), own = Guid.NewGuid().ToString("N").ToUpper(), nr = new Random().Next(10000, 99999).ToString();
            WebApi.Sql("insert into SYS_KOSTENSTELLEN_460 (MANDNR, KANZLEI, FIBU, BETRIEBNR, KOSTENSTELLE, BESCHREIBUNG, ART, ID) values (2, 0, 0, 0, ?, 'Fremd', 1, ?)", nr, foreign);
            WebApi.Sql("insert into SYS_KOSTENSTELLEN_460 (MANDNR, KANZLEI, FIBU, BETRIEBNR, KOSTENSTELLE, BESCHREIBUNG, ART, ID) values (1, 0, 0, 0, ?, 'Eigen', 1, ?)", nr, own);
            WebApi.Sql("insert into SYS_SCHLAGWOERTER (ID, ID_GRUPPE, SCHLAGWORT) values (?, ?, 'Fremd')", foreign, foreign);
            WebApi.Sql("insert into SYS_SCHLAGWOERTER (ID, ID_GRUPPE, SCHLAGWORT) values (?, ?, 'Eigen')", own, own);

            _api.Post(approver, "api/wf/workflows/deleteschlagwortmulti" + query, new[] { own });
            _api.Post(approver, "api/wf/workflows/deleteschlagwortmulti" + query, new[] { foreign });
            _api.Post(approver, "api/wf/workflows/addschlagwort" + query + "&Id=" + foreign + "&schlagwort=Neu", "");
            _api.Post(approver, "api/wf/workflows/addschlagwort" + query + "&Id=" + own + "&schlagwort=Neu", "");

            Assert.Equal("Neu", (string)WebApi.Sql("select SCHLAGWORT from SYS_SCHLAGWOERTER where ID_GRUPPE = ?", own));
            Assert.Equal(1L, Convert.ToInt64(WebApi.Sql("select count(*) from SYS_SCHLAGWOERTER where ID = ?", foreign)));
            Assert.Equal(1L, Convert.ToInt64(WebApi.Sql("select count(*) from SYS_SCHLAGWOERTER where ID_GRUPPE = ?", foreign)));
        }

        JToken Tasks(string token)
        {
            return _api.Post(token, "api/wf/workflows/getrealchunk", new { modul = (int)common_cs.UniarchModul.WEB, filter = "", from = 0, to = 10 }).Json["ResultObject"]["Res"];
        }

        [Fact]
        public void TaskCheckedOutAndRedirectedMovesToTheInboxOfTheOtherUser()
        {
            Running run = StartWorkflow();
            string approver = WebApi.Token(run.Approver), other = WebApi.NewUserWithoutRights();
            JToken task = Tasks(approver).Single();

            Assert.Equal(1, (int)_api.Post(approver, "api/wf/workflows/lockout", task).Json["ResultObject"]["LockState"]);
            JToken redirected = _api.Post(approver, "api/wf/workflows/redirect?isGroup=false&identity=" + other + "&anmerkung=Vertretung", task).Json;

            Assert.Equal(0, (int)redirected["ResultObject"]);
            Assert.Equal(run.WfId, (string)Tasks(WebApi.Token(other)).Single()["WF_INSTANCEID"]);
            Assert.Empty(Tasks(approver));
        }

        [Fact]
        public void FileUploadedIntoARunningWorkflowBecomesAPageOfItsDocument()
        {
            Running run = StartWorkflow();
            string approver = WebApi.Token(run.Approver);

            Answer up = _api.Upload(approver, "api/wf/workflows/addfile2workflow?sWfID=" + run.WfId + "&sDocID=" + run.DocId + "&sourceModul=1&sFileName=" + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("anlage.png")), "anlage.png", WebApi.Png(20, 20));

            Assert.True((bool)up.Json["ResultObject"], up.ToString());
            Assert.Equal("2", _api.Get(approver, "api/wf/WFDocViewer/GetDocumentPageCount?docUID=" + run.DocId).Body);
        }

        [Fact]
        public void PostponedTaskMovesToThePostbackListUntilThePostbackIsLifted()
        {
            Running run = StartWorkflow();
            string approver = WebApi.Token(run.Approver);
            var list = new { modul = (int)common_cs.UniarchModul.WEB, filter = "", from = 0, to = 10 };

            JToken postponed = _api.Post(approver, "api/wf/workflows/postback", new { InstanceId = run.WfId, postbackType = 1, dtPostBackTime = DateTime.UtcNow.AddDays(3), sReason = "Warte auf Lieferschein", sTrigger = "" }).Json;

            Assert.Equal(run.WfId, (string)postponed["ResultObject"]["Result"]);
            Assert.Empty(Tasks(approver));
            JToken postbacks = _api.Post(approver, "api/wf/workflows/getrealpostbackchunk", list).Json["ResultObject"]["Res"];
            Assert.Equal("Warte auf Lieferschein", (string)postbacks.Single()["POSTBACK_REASON"]);
            Assert.Null((string)_api.Delete(approver, "api/wf/workflows/deletepostback/" + run.WfId).Json["ResultObject"]["Error"]);
            Assert.Equal(run.WfId, (string)Tasks(approver).Single()["WF_INSTANCEID"]);
        }

        // SU files completed workflows into separate stacks whose names are new: the pickup makes
        // the stack for approved workflows and moves the approved workflow's folder into it.
        [Fact]
        public void PickupIntoSeparateStacksMakesTheStackThatIsMissing()
        {
            string approver = WebApi.NewUserWithoutRights(), name = "Freigabe " + approver;
            JToken built = _api.Post(_su, "api/wf/workflows/buildapprovewf", new { Users = new[] { new { Kuerzel = approver, Identity = approver } }, Groups = new object[0], Name = name, Receiver = "SU", UnReceiver = "SU", Modul = "Unicapture", Type = 0, Split = false }).Json;
            Assert.True((bool)built["ResultObject"], built.ToString());
            JToken sendable = _api.Get(_su, "api/wf/workflows/getsendableworkflows?nMandNr=1&nKanzlei=0&nBetriebNr=0&nModul=" + (int)common_cs.UniarchModul.Unicapture + "&nOEMType=0").Json;
            string workflow = (string)sendable["ResultObjectCollection"].Single(w => ((string)w["Name"]).StartsWith(name))["WF_ID"];
            string doc = _api.NewCaptureDocument(_su, WebApi.Png(40, 30)).DocId;
            JToken started = _api.Post(_su, "api/wf/workflows/sendworkflowmulti?sKuerzel=SU&nMandNr=1&nKanzlei=0&nBetriebNr=0&nModul=1&sAbsenderMail=&sWorkflowID=" + workflow + "&sAnmerkung=Bitte", new[] { doc }).Json;
            string docId = (string)started["ResultObjectCollection"][0]["DOCID"];
            string wfId = (string)WebApi.Sql("select WF_INSTANCEID from WFINVITEDUSER where KUERZEL = ?", approver);
            var decision = new { InstanceId = wfId, VendorId = approver, Kuerzel = approver, Value = true, WfDecisionTyp = 0 };
            Assert.True((bool)_api.Post(WebApi.Token(approver), "api/wf/workflows/submit/" + docId, decision).Json["ResultObject"]["Result"]);
            JToken job = _api.Get(_su, "api/wf/workflows/getcompletedworkflowsbyuser?nUniarchModul=" + (int)common_cs.UniarchModul.Unicapture).Json["ResultObjectCollection"].Single(j => (string)j["ID"] == wfId);
            Assert.Equal("Genehmigt", (string)job["WFCOMPLETEDSTATUS"]);

            string suffix = Guid.NewGuid().ToString("N").Substring(0, 6), approved = "Genehmigt " + suffix;
            object old = WebApi.Sql("select WERT from SYS_USER_PREF where KUERZEL = 'SU' and SCHLUESSEL = 'WORKFLOW_STORAGE_TYPE_UD'");
            WebApi.Sql("delete from SYS_USER_PREF where KUERZEL = 'SU' and SCHLUESSEL = 'WORKFLOW_STORAGE_TYPE_UD'");
            WebApi.Sql("insert into SYS_USER_PREF (KUERZEL, SCHLUESSEL, WERT) values ('SU', 'WORKFLOW_STORAGE_TYPE_UD', ?)", "SeparateStacks<#>Abgelehnt " + suffix + "<#>" + approved + "<#>Abgebrochen " + suffix);
            Answer picked;
            try
            {
                picked = _api.Post(_su, "api/wf/workflows/pickUpWorkflows?nMandNr=1", new[] { job });
            }
            finally
            {
                WebApi.Sql("delete from SYS_USER_PREF where KUERZEL = 'SU' and SCHLUESSEL = 'WORKFLOW_STORAGE_TYPE_UD'");
                if (old != null && old != DBNull.Value)
                    WebApi.Sql("insert into SYS_USER_PREF (KUERZEL, SCHLUESSEL, WERT) values ('SU', 'WORKFLOW_STORAGE_TYPE_UD', ?)", old);
            }

            Assert.True(picked.Status == HttpStatusCode.OK, picked.ToString());
            string stack = (string)picked.Json["ResultObject"]["STACK_ID"];
            Assert.Equal(approved, (string)WebApi.Sql("select NAME from SYS_STAPEL where ID = ? and USER_ID = 'SU'", stack));
            Assert.Equal(stack, (string)WebApi.Sql("select STAPEL_ID from SYS_MAPPEN where ID = ?", (string)job["FolderID"]));
        }
    }
}
