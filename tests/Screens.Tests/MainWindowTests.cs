using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Threading;
using System.Windows.Forms;
using common_cs;
using common_cs.Reporter;
using Dralalio.Context;
using Tests.Shared;
using UAManagement.FENSAREX;
using Xunit;

namespace Screens.Tests
{
    // The first job of each desktop program: its main window opens for the signed-in user, as the
    // program's start builds it after the login (behind the licence gate, tests/Shared), on this
    // machine's configuration and database, under Xvfb. The window builds its controls with the
    // designer resources it reads, is shown (its Load handlers run), handles its messages and
    // closes without an exception.
    public class MainWindowTests
    {
        static void Open(Func<Form> create)
        {
            var errors = new List<Exception>();
            ThreadExceptionEventHandler caught = (s, e) => errors.Add(e.Exception);
            Application.ThreadException += caught;
            try
            {
                using (Form form = create())
                {
                    form.Show();
                    for (int i = 0; i < 20; i++)
                        Application.DoEvents();
                    Assert.True(form.Visible);
                    form.Close();
                    Application.DoEvents();
                }
            }
            finally
            {
                Application.ThreadException -= caught;
            }
            Assert.Empty(errors);
        }

        [Fact]
        public void ArchiveViewerMainWindowOpens()
        {
            CSystemContext sc = BehindTheGate.SystemContext(desktop: true);
            CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.Concurrent);
            // as UAView's Program does before it runs the main window
            CReport.LogfileFullName = uc.Data.DEF_TMP + "\\View.trace";

            Open(() => new UAView.MainView(sc, uc));
        }

        [Fact]
        public void ServerManagerMainWindowOpens()
        {
            CSystemContext sc = BehindTheGate.SystemContext(desktop: true);
            CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.DMC_SERVER_WIN);

            Open(() => new UAServerManager.UAServerManMain(sc, uc));
        }

        // An administrator's monitor opens only while the job server or the workflow server answers;
        // a user outside the administrators' group gets it, without the jobs tab, with neither. The
        // user is a row of the test's own, removed afterwards with its folder views and sessions.
        [Fact]
        public void WorkflowMonitorMainWindowOpens()
        {
            CSystemContext sc = BehindTheGate.SystemContext(desktop: true);
            string user = "M" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            using (var con = new OdbcConnection(sc.Data.DBContext.ConnStrUD))
            {
                con.Open();
                Exec(con, "insert into BENUTZER (KUERZEL, NAME, RECHTE, WIN_KTO_PASSWD) values (?, 'Workflow-Monitor', ?, MD5('monitor'))",
                    user, new string('1', 20).PadRight(255, '0'));
                try
                {
                    CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.Concurrent, user, "monitor");

                    Open(() => new WorkflowMonitor.WorkflowMonitor(sc, uc));
                }
                finally
                {
                    User.DeleteUserOrdnerView(user, con, sc.Data.DBContext.DbType);
                    Exec(con, "delete from SYS_SESSIONS where USER_ID = ?", user);
                    Exec(con, "delete from BENUTZER where KUERZEL = ?", user);
                }
            }
        }

        static void Exec(OdbcConnection con, string sql, params object[] values)
        {
            using (var cmd = new OdbcCommand(sql, con))
            {
                foreach (object v in values)
                    cmd.Parameters.AddWithValue("", v);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
