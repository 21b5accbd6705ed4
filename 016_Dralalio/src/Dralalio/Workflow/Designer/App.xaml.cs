/*
 * Runs at WPF application startup and settles which configuration to use before the main window
 * opens. A helper reports whether a multi-configuration file exists. If it does, a WinForms dialog
 * lets the user pick one, and cancelling aborts startup. If the helper reports the file missing, a
 * warning is shown and startup continues. Any exception here shows its message and shuts the
 * application down.
 */
using System;
using System.Windows;
using Dralalio.Dokumentationseinheit;
using common_cs;
using System.Windows.Forms;

namespace Dralalio.Workflow.Designer
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {

            try {
                String ini = "";

                // A null or empty result matches neither branch below, so startup goes straight to
                // the main window without any prompt.
                ini = CHelpers.CheckMultiConfig();

                if (!String.IsNullOrEmpty(ini) && ini != "FILE_NOT_FOUND")
                {
                    // Wenn die Datei gefunden wurde, dann soll der User eine Konfigurationsdatei auswählen! 
                    Form selectDialog = new DlgSelectConfig(ini);
                    selectDialog.ShowDialog();

                    // Any result other than OK, such as closing the dialog, becomes an exception
                    // so that the catch shuts the application down.
                    if(selectDialog.DialogResult != System.Windows.Forms.DialogResult.OK)
                    {
                        throw new Exception("Es wurde keine Konfigurations-Datei ausgewählt!");
                    }
                }
                else if (ini == "FILE_NOT_FOUND")
                {
                    // Wenn die Datei nicht gefunden wurde, dann warnung anzeigen!
                    UAMessageBox messageBox = new UAMessageBox();
                    messageBox.ShowWarning("Die Datei 'MultiConf.cfg' konnte nicht gefunden werden! \n\n Die Standard Bririvan.ini wird geladen!", "Multi-Konfiguration nicht gefunden");
                }
            }
            catch (Exception error) {
                System.Windows.Forms.MessageBox.Show(error.Message);
                Shutdown();
                // Shutdown does not end this handler, so the return is what stops the main window
                // from being created.
                return;
            }


            // Create the startup window
            WorkflowManager wnd = new WorkflowManager();
            wnd.Show();
        }
    }
}
