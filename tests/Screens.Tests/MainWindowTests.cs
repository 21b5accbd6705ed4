using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using common_cs;
using common_cs.Reporter;
using Dralalio.Context;
using Tests.Shared;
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
    }
}
