/*
 * Starts the viewer: it sets visual styles and a German culture for all threads, reads the
 * unidesini, trace, user and logfile switches, and lets the user pick a configuration when a
 * multi-configuration file is found. It then builds a system context and switches on the system
 * state it reports: it starts an update setup, warns about an outdated archive database, or
 * proceeds to login. Login uses encrypted credentials from the user switch or an interactive
 * dialog; afterwards the trace log path is set and MainView runs as the application's window.
 * Exceptions reaching the outer handler are shown with up to three nested inner messages.
 */
using System;
using System.Windows.Forms;
using Dralalio.Context;
using System.IO;
using System.Threading;
using common_cs.CmdLineArgs;
using System.Globalization;
using common_cs;
using common_cs.Reporter;
using UAManagement.Helpers;

namespace UAView
{
    static class Program
    {
        #region methods
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Windows Forms requires this before the first window is created, so it runs ahead of
            // every dialog below.
            Application.SetCompatibleTextRenderingDefault(false);
            // Under Mono, WCF's HTTP transport posts its completions to the thread's synchronization
            // context: with WinForms' context, a server call made on the window's thread waits for its timeout.
            if (Type.GetType("Mono.Runtime") != null)
                WindowsFormsSynchronizationContext.AutoInstall = false;
            
            // kulturspezifisches Format-Provider Objekt laden, und als StdCulture deklarieren
            // damit stimmen alle Formatierungen (Double / Datum / ...)
            var m_fp = CultureInfo.CreateSpecificCulture("de-DE");
            // These defaults apply to threads started later; the current thread is set explicitly
            // on the next lines.
            CultureInfo.DefaultThreadCurrentCulture = m_fp;
            CultureInfo.DefaultThreadCurrentUICulture = m_fp;
            Thread.CurrentThread.CurrentCulture = m_fp;
            // This reads the culture assigned on the previous line, so both current cultures end
            // up as de-DE; swapping the two lines would copy the old culture instead.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentCulture;

            // get the commandline arguments
            CmdArguments cmdargs = new CmdArguments(Environment.GetCommandLineArgs());
            string ini_file = null;
            // Declared outside the try block so the catch handler can dispose the window if it was
            // already created.
            MainView frmUAView = null;

            if (cmdargs["unidesini"] != null)
            {
                Console.WriteLine("unidesini value: " + cmdargs["unidesini"]);
                ini_file = cmdargs["unidesini"];
            }
            if (cmdargs["trace"] != null)
            {
                Console.WriteLine("trace value: " + cmdargs["trace"]);
                try
                {
                    // Convert.ToBoolean accepts only "true" or "false" in any letter case; any
                    // other value, such as "1", throws and logging is switched off.
                    CReport.bLogging = Convert.ToBoolean(cmdargs["trace"]);
                }
                catch (Exception)
                {
                    CReport.bLogging = false;
                }
            }

            try
            {
                CSystemContext sContext = null;
                string miFilePath = "";

                // The result has three cases: an empty string (no dialog, no warning), the
                // FILE_NOT_FOUND marker (warning, then default configuration), or a path that
                // opens the selection dialog.
                miFilePath = common_cs.CHelpers.CheckMultiConfig();
                if (!string.IsNullOrEmpty(miFilePath) && miFilePath != "FILE_NOT_FOUND")
                {
                    Form frmMultiConfDlg = new common_cs.DlgSelectConfig(miFilePath);
                    frmMultiConfDlg.ShowDialog();

                    // Cancelling the selection throws, so the outer handler shows the message and
                    // the application ends before any context is built.
                    if (frmMultiConfDlg.DialogResult != DialogResult.OK)
                        throw new Exception("Es wurde keine Konfigurations-Datei ausgewählt!");
                }
                else if(miFilePath == "FILE_NOT_FOUND")
                {
                    new UAMessageBox().ShowWarning("Die Datei 'MultiConf.cfg' konnte nicht gefunden werden! \n\n Die Standard Bririvan.ini wird geladen!",
                                                    "Multi-Konfiguration nicht gefunden");
                }
                               
                sContext = new CSystemContext();

                // Only the UPDATE and INVALID_DBREVISION states end the program here; every other
                // state falls through to login.
                switch (sContext.Data.CheckSystem(UniarchModul.View))
                {
                    case Dralalio.Context.CSystemContextData.SystemState.UPDATE:
                        string install_file = sContext.Data.GetUpdSetup();
                        if (!string.IsNullOrEmpty(install_file))
                        {
                            CHelpers.StartProcess(install_file);
                        }
                        // The program ends after launching the setup, or straight away when no
                        // setup file is returned; the main window is not opened.
                        return;
                    case Dralalio.Context.CSystemContextData.SystemState.INVALID_DBREVISION:
                        MessageBox.Show("Die Archivdatenbank ist nicht auf dem neuesten Stand.", "Warnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    default:
                        {
                            CUserContext uContext = null;

                            if (cmdargs["user"] != null)
                            {
                                // Bf-Key sichert den Pwd
                                Blowfish bf = new Blowfish("<BLOWFISH_KEY>");
                                string userEnc = cmdargs["user"];
                                string userLoc = bf.Decrypt(userEnc);
                                // The decrypted text is expected as name;password, so the first
                                // part becomes the user name and the second the password.
                                string[] stringSplit = userLoc.Split(new char[] { ';' });
                                var userName = stringSplit[0];
                                var userPwd = stringSplit[1];

                                uContext = new CUserContext();
                                CUserContext.Result result = uContext.Build(sContext, "<APP_KEY>", userName,
                                    userPwd, LicenseModel.Concurrent);
                                if (result != CUserContext.Result.SUCCESSFUL)
                                {
                                    string sMessage;
                                    bool bIncompatible;
                                    CHelpers.CreateLoginErrorMessage(result, out sMessage, out bIncompatible, true);
                                    // When the result is flagged incompatible, the generated
                                    // message is replaced by a plain no-licence notice.
                                    if (bIncompatible)
                                    {
                                        sMessage = "Keine Lizenz vorhanden.";
                                    }
                                    MessageBox.Show(sMessage, System.Windows.Forms.Application.ProductName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }

                            }
                            else
                            {
                                uContext = CHelpers.GuiLogin(sContext, UniarchModul.View, LicenseModel.Concurrent, "<APP_KEY>");
                            }

                            // Without a user context, nothing is logged or shown and Main simply
                            // returns.
                            if (uContext != null)
                            {
                                if (cmdargs["logfile"] != null)
                                {
                                    Console.WriteLine("logfile value: " + cmdargs["logfile"]);
                                    // The directory is the part of the given path before the last
                                    // backslash, so for a logfile of D:\logs\run.trace the folder
                                    // D:\logs is created when missing.
                                    var path = cmdargs["logfile"].Substring(0, cmdargs["logfile"].LastIndexOf("\\"));
                                    Console.WriteLine("DirInfo : " + path);
                                    DirectoryInfo dir = new DirectoryInfo(path);
                                    if (!dir.Exists)
                                    {
                                        dir.Create();
                                    }
                                    CReport.LogfileFullName = cmdargs["logfile"];
                                }
                                else
                                {
                                    // Enum.Parse of View's own name returns View again, so with a
                                    // temp folder of C:\Tmp the log becomes C:\Tmp\View.trace.
                                    CReport.LogfileFullName = uContext.Data.DEF_TMP + "\\" +
                                                              Enum.Parse(typeof(UniarchModul), UniarchModul.View.ToString()) +
                                                              ".trace";
                                }

                                frmUAView = new MainView(sContext, uContext);
                                // Application.Run blocks until the main window closes, after which
                                // Main returns.
                                System.Windows.Forms.Application.Run(frmUAView);
                            }

                            return;
                        }
                }


            }
            catch (Exception ex)
            {
                // Messages are joined with a newline after each, going at most three inner
                // exceptions deep; anything nested further is left out.
                string msg = ex.Message + "\n";
                if (ex.InnerException != null)
                {
                    msg += ex.InnerException.Message + "\n";

                    if (ex.InnerException.InnerException != null)
                    {
                        msg += ex.InnerException.InnerException.Message + "\n";

                        if (ex.InnerException.InnerException.InnerException != null)
                        {
                            msg += ex.InnerException.InnerException.InnerException.Message + "\n";
                        }
                    }

                }
                MessageBox.Show(msg, "UAView Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The splash screen is closed so it does not stay open after the error.
                SplashScreen.CloseForm();

                // Non-null only if the failure came after MainView was constructed, so the form is
                // disposed before exiting.
                if (frmUAView != null)
                    frmUAView.Dispose();

                return;
            }
        }
        #endregion

    }
}
