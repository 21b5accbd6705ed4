using System;
using System.Data.Odbc;
using System.Linq;
using System.Windows.Forms;
using common_cs;
using Dralalio.Context;
using Dralalio.UACommonDlg;
using Infragistics.Win.UltraWinGrid;
using Services.Tests;
using Tests.Shared;
using UAManagement.Server;
using Xunit;

namespace Screens.Tests
{
    // The server manager's jobs (UAServerManMain with UAServerManagementCtrl), behind the licence
    // gate for SU (an administrator), with a job server started in the test (JobServerFixture) and
    // a SYS_SERVER row of the test's own (sorted after the running job server's), removed again.
    public sealed class ServerManagerTests : IClassFixture<JobServerFixture>
    {
        readonly JobServerFixture js;
        readonly string id = "t-sm-" + Guid.NewGuid().ToString("N").Substring(0, 12);

        public ServerManagerTests(JobServerFixture js)
        {
            this.js = js;
        }

        void Run(int art, bool security, Action<UAServerManagementCtrl, CSystemContext> job)
        {
            js.Exec("insert into SYS_SERVER (SERVER_ID, NAME, BESCHR, HOST, PORT, ART, SECURITY, LAST_RESPONSE) values (?, ?, 'Test', '127.0.0.1', 9, ?, ?, now())",
                id, "Zz Server " + id, art, security ? 1 : 0);
            try
            {
                CSystemContext sc = BehindTheGate.SystemContext(desktop: true);
                CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.DMC_SERVER_WIN);
                UAServerManager.UAServerManMain form = null;
                Assert.Empty(Screen.Do(() => { form = new UAServerManager.UAServerManMain(sc, uc); form.Show(); }));
                using (form)
                {
                    Screen.Shot(form, "UAServerManMain");
                    job(Screen.Field<UAServerManagementCtrl>(form, "uaServerManagementCtrl1"), sc);
                    form.Close();
                }
            }
            finally
            {
                js.Exec("delete from SYS_SERVER where SERVER_ID = ?", id);
            }
        }

        static UltraGridRow Select(UAServerManagementCtrl c, string serverId)
        {
            UltraGrid grid = Screen.Field<UltraGrid>(c, "_ultraGrid1");
            UltraGridRow row = grid.Rows.Single(r => ((ServerInfo)r.ListObject).ID == serverId);
            grid.Selected.Rows.Clear();
            row.Selected = true;
            Screen.Pump();
            return row;
        }

        static Button Button(UAServerManagementCtrl c, string name)
        {
            return Screen.Field<Button>(c, name);
        }

        ServerInfo Row()
        {
            using (OdbcConnection con = js.Open())
                return Server.GetById(id, con);
        }

        [Fact]
        public void ServerListShowsTheServerRows()
        {
            Run(8, false, (c, sc) =>
            {
                UltraGridRow row = Select(c, id);
                Assert.Equal("Zz Server " + id, row.Cells["NAME"].Text);
                Assert.Equal("DokumentenServer", row.Cells["ubART"].Value);
                Assert.Equal("JobServer", Select(c, js.ServerId).Cells["ubART"].Value);
            });
        }

        [Fact]
        public void EditIsSaved()
        {
            Run(8, false, (c, sc) =>
            {
                Select(c, id);
                var shown = Screen.Click(Button(c, "ubtnEdit"), d =>
                {
                    Screen.Field<TextBox>(d, "uteName").Text = "Umbenannt " + id;
                    Screen.Field<Button>(d, "ubtnOk").PerformClick();
                }, Screen.Result(DialogResult.OK));
                Assert.Equal(2, shown.Count);
                Assert.StartsWith("Achtung: Die Änderung wird erst nach einem Neustart", shown[1]);
                Assert.Equal("Umbenannt " + id, Row().NAME);
            });
        }

        [Fact]
        public void DeleteRemovesTheRow()
        {
            Run(8, false, (c, sc) =>
            {
                Select(c, id);
                Screen.Click(Button(c, "ubtnDelete"), Screen.Result(DialogResult.Yes));
                Assert.NotNull(Row().Error);
            });
        }

        // The connection test reaches the running job server; a job server row where none
        // listens answers with the warning.
        [Fact]
        public void ConnectionTestReachesTheJobServer()
        {
            Run(1, false, (c, sc) =>
            {
                Select(c, id);
                var shown = Screen.Click(Button(c, "ubtnConnectTest"), Screen.Result(DialogResult.OK));
                Assert.Equal(": Die Verbindung zum Server war nicht erfolgreich.", shown.Single());
                Assert.False(sc.Data.JobSrvAccessible);

                UltraGridRow row = Select(c, js.ServerId);
                Assert.Empty(Screen.Click(Button(c, "ubtnConnectTest")));
                Assert.True(sc.Data.JobSrvAccessible);
                Assert.Equal("", row.Cells["UnboundServerInfoString"].Value);
            });
        }

        [Fact]
        public void JobServerPasswordIsSet()
        {
            Run(1, true, (c, sc) =>
            {
                Select(c, id);
                string before = Row().PASSWD;
                Screen.Click(Button(c, "btnPassword"), d =>
                {
                    Screen.Field<CheckBox>(d, "_cbChange").Checked = true;
                    Screen.Field<TextBox>(d, "_tbPasswd").Text = Screen.Field<TextBox>(d, "_tbPasswd2").Text = "geheim-" + id;
                    d.AcceptButton.PerformClick();
                });
                Assert.False(string.IsNullOrEmpty(Row().PASSWD));
                Assert.NotEqual(before, Row().PASSWD);
            });
        }

        [Fact]
        public void ResetPutsTheDefaultSettingsBack()
        {
            Run(1, true, (c, sc) =>
            {
                Select(c, id);
                var shown = Screen.Click(Button(c, "btnReset"), Screen.Result(DialogResult.OK), Screen.Result(DialogResult.Cancel), Screen.Result(DialogResult.OK));
                Assert.StartsWith("JobServer: Die Änderungen werden erst nach dem Neustart", shown[2]);
                ServerInfo si = Row();
                Assert.Equal(new object[] { "JobServer 127.0.0.1", "Standard JobServer", 8001, false },
                    new object[] { si.NAME, si.BESCHR, si.PORT, si.SECURITY });
            });
        }

        [Fact]
        public void PdfPasswordIsAdded()
        {
            Run(8, false, (c, sc) =>
            {
                Screen.Click(Button(c, "btnPDFPwds"), d =>
                {
                    Screen.Field<TextBox>(d, "_tbNew").Text = "pdf-" + id;
                    Screen.Field<Button>(d, "_btnAdd").PerformClick();
                    Screen.Shot(d, "DlgEditPDFPasswordlist");
                    d.DialogResult = DialogResult.OK;
                });
                using (OdbcConnection con = js.Open())
                {
                    var added = UAManagement.Fibu.FilePasswd.GetAll(con).Single(p => p.Encrypted == "pdf-" + id);
                    UAManagement.Fibu.FilePasswd.Delete(added.ID, con);
                }
            });
        }

        // The job server answers with its workflows (none in its folder); the dialog opens with them.
        [Fact]
        public void SystemJobSettingsOpenWithTheJobServersWorkflows()
        {
            Run(8, false, (c, sc) =>
            {
                Assert.True(Button(c, "ubtnJobSrvExtFunc").Visible);
                var shown = Screen.Click(Button(c, "ubtnJobSrvExtFunc"), Screen.Result(DialogResult.Cancel));
                Assert.StartsWith("System-Job Einstellungen", shown.Single());
            });
        }

        [Fact]
        public void EMailNotificationIsSwitched()
        {
            js.Exec("update BENUTZER set EMAIL = 'su@example.org' where KUERZEL = 'SU'");
            try
            {
                Run(8, false, (c, sc) =>
                {
                    bool before = sc.Data.JOBSERVER_EMAIL_NOTIFICATION;
                    Screen.Click(Button(c, "buttonEMail"), d =>
                    {
                        Screen.Field<CheckBox>(d, "_cbActive").Checked = !before;
                        d.DialogResult = DialogResult.OK;
                    }, Screen.Result(DialogResult.OK));
                    Assert.Equal(!before, new CSystemContext(false).Data.JOBSERVER_EMAIL_NOTIFICATION);
                    sc.Data.JOBSERVER_EMAIL_NOTIFICATION = before;
                });
            }
            finally
            {
                js.Exec("update BENUTZER set EMAIL = NULL where KUERZEL = 'SU'");
            }
        }

        // The number of parallel OCR jobs is read from and written to the running job server.
        [Fact]
        public void JobServerConfigurationIsWrittenToTheJobServer()
        {
            Run(8, false, (c, sc) =>
            {
                Select(c, js.ServerId);
                string s;
                Dralalio.UAServiceLib.IServiceUA ua = Dralalio.UACommonUD.UAWCF.GetJobServerClient(Select(c, js.ServerId).ListObject as ServerInfo, out s);
                int before = ua.GetConfigParallel().Parallel;
                Screen.Click(Button(c, "btnEditJobServerConfigVars"), d =>
                {
                    Screen.Field<NumericUpDown>(d, "_numParallel").Value = before + 1;
                    d.DialogResult = DialogResult.OK;
                });
                Assert.Equal(before + 1, ua.GetConfigParallel().Parallel);
                ua.EditConfig(before);
            });
        }

        [Fact]
        public void JobOverviewListsTheJobServersJobs()
        {
            string job = js.AddJob("SU", WF_MODUL.Rechungswesen, JobStatus.Idle);
            Run(8, false, (c, sc) =>
            {
                int rows = -1;
                Screen.Click(Button(c, "btnJobOverview"), d =>
                {
                    rows = Screen.Field<UltraGrid>(d, "gridJobOverview").Rows.Count(r => r.Cells["InstanceID"].Text == job);
                    d.DialogResult = DialogResult.OK;
                });
                Assert.Equal(1, rows);
            });
        }
    }
}
