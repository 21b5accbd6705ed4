using System;
using System.Data.Odbc;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using common_cs;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.UACommonDlg;
using Tests.Shared;
using UACommonDlg;
using UAManagement.Fibu;
using Xunit;

namespace Screens.Tests
{
    // Dialogs of the common dialogs (047 UACommonDlg), behind the licence gate
    // (tests/Shared): a WCF storage server that cannot be reached, and the client dialog.
    public class StorageServerAndClientDialogTests
    {
        // A WCF storage server added with a port nobody listens on (the connection is refused
        // at once): the dialog warns, stays open and saves nothing.
        [Fact]
        public void StorageServerThatRefusesTheConnectionIsNotSaved()
        {
            CSystemContext sc = BehindTheGate.SystemContext(desktop: true);
            CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.Professional);
            string name = "WcfStore-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            try
            {
                using (var dlg = new DlgLOArt_WCF(sc, uc, UniarchModul.UNIVIEW, MODE.ADD))
                {
                    dlg.Show();
                    Screen.Pump();
                    dlg.LOName = name;
                    dlg.Hostname = "127.0.0.1";
                    dlg.Port = port;

                    var shown = Screen.Click(Screen.Field<Button>(dlg, "btnOK"));

                    Assert.Contains("Es konnte keine Verbindung zum angegebenen Server hergestellt werden.", Assert.Single(shown));
                    Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
                    Assert.Equal(0L, Convert.ToInt64(Exec(sc, "SELECT COUNT(*) FROM SYS_LO_ART WHERE NAME = ?", name)));
                    dlg.Close();
                }
            }
            finally
            {
                Exec(sc, "DELETE FROM SYS_LO_ART WHERE NAME = ?", name);
            }
        }

        static object Exec(CSystemContext sc, string sql, string value)
        {
            using (var con = new OdbcConnection(sc.Data.DBContext.ConnStrUD))
            {
                con.Open();
                var cmd = new OdbcCommand(sql, con);
                cmd.Parameters.AddWithValue("", value);
                return cmd.ExecuteScalar();
            }
        }

        // The client dialog of a client with account length 6: the length cleared and OK
        // pressed, the dialog stays open with the stored length back in the field.
        [Fact]
        public void ClientDialogKeepsTheStoredAccountLengthWhenTheFieldIsCleared()
        {
            CSystemContext sc = BehindTheGate.SystemContext(desktop: true);
            var info = new MandantInfo { MANDANTENNR = 4711, BESCHR = "Mandant1", SKTOLEN = 6 };
            using (var dlg = new DlgMandEdit(sc, false, info))
            {
                dlg.FibuState = (int)sc.Data.Fibu;
                dlg.Show();
                Screen.Pump();
                TextBox length = Screen.Field<TextBox>(dlg, "tbchsSachkontoNrLength");
                length.Text = "";

                Assert.Empty(Screen.Click(Screen.Field<Button>(dlg, "btnOK")));

                Assert.Equal("6", length.Text);
                Assert.Equal(DialogResult.None, dlg.DialogResult);
                Assert.Equal(6, info.SKTOLEN);
                dlg.Close();
            }
        }
    }
}
