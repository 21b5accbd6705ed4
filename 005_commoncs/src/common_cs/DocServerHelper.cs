/*
 * Lets the user pick a document server in a dialog, saves the choice to the DOCSERVER section of
 * the start-info file, and returns it as a ServerInfo, or null on cancel or when nothing was
 * selected.
 */
using System;
using System.Windows.Forms;

using UAManagement;
using UAManagement.Server;
using UAManagement.Helpers;

namespace common_cs
{
    public class DocServerHelper
    {
        public static ServerInfo GetSelectedDocServer()
        {
            DlgDocSrvSelection dlg = new DlgDocSrvSelection();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string path = UAManagement.Helpers.CHelpFunctions.GetStartInfoPath();

                if (dlg.SelectedDocSrvInfo != null)
                {
                    CHelpers.WritePrivateProfileString("DOCSERVER", "ID", dlg.SelectedDocSrvInfo.ID, path);
                    CHelpers.WritePrivateProfileString("DOCSERVER", "URI", dlg.SelectedDocSrvInfo.URI, path);
                    CHelpers.WritePrivateProfileString("DOCSERVER", "SECURITY", dlg.SelectedDocSrvInfo.Security ? "1" : "0", path);
                    CHelpers.WritePrivateProfileString("DOCSERVER", "CERTIFICATE", dlg.SelectedDocSrvInfo.Certificate, path);
                    
                    // The profile entries are written before this parse, so a malformed URI throws
                    // here after the settings are already saved.
                    Uri uri = new Uri(dlg.SelectedDocSrvInfo.URI);

                    // NAME and HOST both take the URI host, and PORT falls back to the scheme
                    // default when the URI has none (http gives 80).
                    return new ServerInfo() { ID = dlg.SelectedDocSrvInfo.ID, NAME = uri.Host, HOST = uri.Host, PORT = uri.Port, ART = 8, SECURITY = dlg.SelectedDocSrvInfo.Security, FINGERABDRUCK = dlg.SelectedDocSrvInfo.Certificate };
                    
                }
            }

            return null;
        }
    }
}
