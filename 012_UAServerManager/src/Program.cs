/*
 * Starts the server manager: it sets up WinForms rendering, lets the user pick a configuration
 * when several exist, builds the system context and checks the archive database revision, then
 * logs in and runs the main window. Any failure before login shows an error dialog and ends Main
 * without opening the window.
 */
using System;
using System.Windows.Forms;
using Dralalio;
using Dralalio.Context;
using Dralalio.UACommonDlg;

namespace UAServerManager
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Under Mono, WCF's HTTP transport posts its completions to the thread's synchronization
            // context: with WinForms' context, a server call made on the window's thread waits for its timeout.
            if (Type.GetType("Mono.Runtime") != null)
                WindowsFormsSynchronizationContext.AutoInstall = false;
            CSystemContext SystemContext = null;
            CUserContext UserContext;

            try
            {
                string sFilePath = "";

                // The result has three cases: a path opens the selection dialog, the
                // "FILE_NOT_FOUND" value only warns and continues, and an empty string skips both.
                sFilePath = common_cs.CHelpers.CheckMultiConfig();

                if (string.IsNullOrEmpty(sFilePath) == false && sFilePath != "FILE_NOT_FOUND")
                {
                    Form frmConfig = new common_cs.DlgSelectConfig(sFilePath);
                    frmConfig.ShowDialog();

                    // Cancelling the dialog throws here, so the catch below reports it and the
                    // program ends.
                    if (frmConfig.DialogResult != DialogResult.OK)
                        throw new Exception("Es wurde keine Konfigurations-Datei ausgewählt!");
                }
                else if (sFilePath == "FILE_NOT_FOUND")
                {//falls multiconf.cfg nicht gefunden wurde kommt eine entsprechende Warnmeldung
                    common_cs.UAMessageBox LoginMB = new common_cs.UAMessageBox();
                    LoginMB.ShowWarning("Die Datei 'MultiConf.cfg' konnte nicht gefunden werden! \n\n Die Standard Unides.ini wird geladen!", "Multi-Konfiguration nicht gefunden");
                }

                // Created only after the configuration choice and before the revision check, which
                // reads its Data member.
                SystemContext = new CSystemContext();

                // Prüfe die Revision
                if (SystemContext.Data.CheckDBRevisionLevel() == false)
                {
                    // Abbrechen
                    System.Windows.Forms.MessageBox.Show("Die Archivdatenbank ist nicht auf dem neuesten Stand.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Returning here ends the program before any login is attempted.
                    return;
                }
            }
            catch (Exception ex)
            {
                common_cs.GUIControls.DetailMessageBox.Show("Es ist ein Fehler bei der Initialisierung aufgetreten.", "Initialisierungsfehler",
                        MessageBoxButtons.OK, MessageBoxIcon.Error, true, ex.Message, false);
                return;
            }

            // This call sits outside both try blocks, so an exception from the login is not caught
            // here.
            UserContext = common_cs.CHelpers.GuiLogin(SystemContext, common_cs.UniarchModul.MANAGEMENT,
                                                      common_cs.LicenseModel.DMC_SERVER_WIN,
                                                      "5973916284575656");

            try
            {
                // A null user context skips the main window and Main simply returns.
                if (UserContext != null)
                    Application.Run(new UAServerManMain(SystemContext, UserContext));
            }
            catch (Exception ex)
            {
                // Exceptions escaping the main window's message loop are shown as plain text, and
                // then Main ends.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
    }
}
