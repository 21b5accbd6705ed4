using System;
using System.IO;
using System.Windows.Forms;
using Dralalio.Context;
using UAManagement.Interfaces;
using UAManagement.Server;

namespace common_cs
{
    /// <summary>The helpers that work on the system and user contexts (login, providers).</summary>
    public partial class CHelpers
    {
        #region login

        /// <summary>
        /// Shows the login dialog for the module; returns the user context of the logged-in user,
        /// or null when the dialog was left without a successful login.
        /// </summary>
        public static CUserContext GuiLogin(CSystemContext systemContext, UniarchModul modul, LicenseModel licModel, string sHerstellerID)
        {
            using (StartDlg2 dlg = new StartDlg2(systemContext, modul, licModel, sHerstellerID))
            {
                if (dlg.ShowDialog() == DialogResult.OK && dlg.UserContext != null)
                    return dlg.UserContext;
                return null;
            }
        }

        /// <summary>
        /// Text for a failed login. bLicProblem tells that the cause is the licence (no licence,
        /// demo expired, licence error); with bAskForBM the text then asks whether the
        /// Benutzer-Manager shall be started to enter one.
        /// </summary>
        public static void CreateLoginErrorMessage(CUserContext.Result res, out string sMsg, out bool bLicProblem, bool bAskForBM)
        {
            bLicProblem = false;
            switch (res)
            {
                case CUserContext.Result.SUCCESSFUL: sMsg = ""; break;
                case CUserContext.Result.ALLREADY_STARTED: sMsg = "Das Programm wurde bereits gestartet."; break;
                case CUserContext.Result.PWD_FAILED: sMsg = "Das Passwort ist falsch."; break;
                case CUserContext.Result.NO_USER:
                case CUserContext.Result.USER_NOT_EXISTED:
                case CUserContext.Result.USER_NOT_EXIST: sMsg = "Der Benutzer ist nicht vorhanden."; break;
                case CUserContext.Result.NOT_UNIQUE_USER: sMsg = "Der Benutzer ist nicht eindeutig. Bitte melden Sie sich mit dem Benutzerkürzel an."; break;
                case CUserContext.Result.NO_MODUL_GRANT: sMsg = "Der Benutzer hat keinen Zugang für dieses Modul."; break;
                case CUserContext.Result.INVALID_FACTORY_ID: sMsg = "Ungültige Hersteller-ID."; break;
                case CUserContext.Result.UNVALID_MD5_FORMAT: sMsg = "Ungültiges Passwortformat."; break;
                case CUserContext.Result.INITIALIZE_ERROR: sMsg = "Fehler bei der Initialisierung."; break;
                case CUserContext.Result.MANDANT_NOT_EXIST: sMsg = "Der Mandant ist nicht vorhanden."; break;
                case CUserContext.Result.MANDANT_ACCESS_ERROR: sMsg = "Kein Zugriff auf den Mandanten."; break;
                case CUserContext.Result.USER_IS_MANDANT_NUMBER_MISMATCH: sMsg = "Die Mandantennummer des Benutzers stimmt nicht überein."; break;
                case CUserContext.Result.USER_IS_MANDANT_AS_KANZLEI_NOT_SUPPORTED: sMsg = "Ein Benutzer als Mandant wird für eine Kanzlei nicht unterstützt."; break;
                case CUserContext.Result.EXCEED_MAX_KTO_LEN: sMsg = "Die maximale Kontenlänge wurde überschritten."; break;
                case CUserContext.Result.NO_LICENSE:
                    sMsg = "Es ist keine gültige Lizenz vorhanden."; bLicProblem = true; break;
                case CUserContext.Result.DEMOLIC_EXPIRED:
                    sMsg = "Die Demo-Lizenz ist abgelaufen."; bLicProblem = true; break;
                case CUserContext.Result.LIC_ERROR:
                    sMsg = "Fehler bei der Lizenzprüfung."; bLicProblem = true; break;
                default:
                    sMsg = "Anmeldung fehlgeschlagen (" + res.ToString() + ")."; break;
            }
            if (bLicProblem && bAskForBM)
                sMsg += "\n\nMöchten Sie den Benutzer-Manager starten, um eine Lizenz einzutragen?";
        }

        #endregion


        /// <summary>
        /// Server of the document service the client is bound to ([DOCSERVER] of the start
        /// settings), or null when the client works without document server.
        /// </summary>
        public static ServerInfo TryGetDocSrvServerInfo()
        {
            string path = UAManagement.Helpers.CHelpFunctions.GetStartInfoPath();
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return null;

            string sUri = ReadIni("DOCSERVER", "URI", "", path);
            if (string.IsNullOrWhiteSpace(sUri))
                return null;

            Uri uri;
            if (!Uri.TryCreate(sUri, UriKind.Absolute, out uri))
                return null;

            return new ServerInfo()
            {
                ID = ReadIni("DOCSERVER", "ID", "", path),
                NAME = uri.Host,
                HOST = uri.Host,
                PORT = uri.Port,
                ART = 8,
                SECURITY = ReadIni("DOCSERVER", "SECURITY", "0", path) == "1",
                FINGERABDRUCK = ReadIni("DOCSERVER", "CERTIFICATE", "", path)
            };
        }


        /// <summary>
        /// Settings file of the user interface: on the document server when the client is bound
        /// to one, else in DEF_INI of the local installation.
        /// </summary>
        public static CConfigFileProvider CreateConfigFileProvider(CSystemContext systemContext, string sConfigName)
        {
            IUserConfigProvider inner;
            if (systemContext.Data.DocSrvInfo != null)
                inner = new DocServerUserConfigFileProvider(sConfigName, "", systemContext);
            else
                inner = new StandardUserConfigFileProvider(sConfigName, systemContext.Data.DirectoryContext.DEF_INI);
            return new CConfigFileProvider(inner);
        }

        /// <summary>Job pool (workflow job dlls): document server or DEF_DATA.</summary>
        public static IJobPoolProvider CreateJobPoolProvider(CSystemContext systemContext)
        {
            if (systemContext.Data.DocSrvInfo != null)
                return new DocSrvJobPoolProvider(systemContext);
            return new StandardJobPoolProvider(systemContext.Data.DirectoryContext.DEF_DATA);
        }

        /// <summary>Key data pool (UAKPOOL): document server or DEF_DATA.</summary>
        public static IUAKPoolManager CreateUAKPoolProvider(CSystemContext systemContext)
        {
            if (systemContext.Data.DocSrvInfo != null)
                return new DocSrvUAKPoolManager(systemContext);
            return new StandardUAKPoolManager(systemContext.Data.DirectoryContext.DEF_DATA);
        }


        /// <summary>A new, empty working folder in the user's temp folder (DEF_TMP).</summary>
        public static string GetUIDTempDir(CUserContext userContext)
        {
            return CreateUniquePath(userContext?.Data?.DEF_TMP);
        }

    }
}
