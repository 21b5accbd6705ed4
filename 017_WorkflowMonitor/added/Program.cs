// Added: the start of the workflow monitor, which no program of the first commit starts. It has the
// form of the server manager's start (012 Program.cs): the system context, the login dialog for the
// module the monitor's workflow view is set up with (WorkflowManager) and a licence model that
// reserves a licence (VIEWER), then the main window for the signed-in user.
using System;
using System.Windows.Forms;
using Dralalio.Context;

namespace WorkflowMonitor
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Under Mono, WCF's HTTP transport posts its completions to the thread's synchronization
            // context: with WinForms' context, a server call made on the window's thread waits for its timeout.
            if (Type.GetType("Mono.Runtime") != null)
                WindowsFormsSynchronizationContext.AutoInstall = false;
            CSystemContext SystemContext;
            try
            {
                SystemContext = new CSystemContext();
                if (SystemContext.Data.CheckDBRevisionLevel() == false)
                {
                    MessageBox.Show("Die Archivdatenbank ist nicht auf dem neuesten Stand.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            catch (Exception ex)
            {
                common_cs.GUIControls.DetailMessageBox.Show("Es ist ein Fehler bei der Initialisierung aufgetreten.", "Initialisierungsfehler",
                        MessageBoxButtons.OK, MessageBoxIcon.Error, true, ex.Message, false);
                return;
            }

            CUserContext UserContext = common_cs.CHelpers.GuiLogin(SystemContext, common_cs.UniarchModul.WorkflowManager,
                                                                   common_cs.LicenseModel.VIEWER, "5973916284575656");
            try
            {
                if (UserContext != null)
                    Application.Run(new WorkflowMonitor(SystemContext, UserContext));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
