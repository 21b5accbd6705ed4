/*
 * Opens one of three external desktop modules for the current user, or brings an already running
 * copy to the front. Each Start method returns -1 if the configured executable is missing. It then
 * looks up running processes by name and brings forward any whose main window title matches the
 * user-specific title. Only when no process of that name exists does it start the executable,
 * passing an encrypted login string and the window geometry. CheckUserDateTimeStemp accepts or
 * rejects the timestamp format that this login string carries. The methods share no state beyond
 * the two Win32 imports.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Dralalio;
using System.Drawing;
using Dralalio.Context;
using System.IO;
using UAManagement.Helpers;

namespace Dralalio.UACommon
{
    public class UAModulQuickstarter
    {

        /// <summary>
        /// Used to compare the current foreground window with a module's window, so that
        /// SetForegroundWindow is only called when the module is not already in front.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hendler);

        #region Unides
        /// <summary>
        /// Returns 0 whether Unides was already running or has just been started, and -1 when the
        /// configured executable path does not exist. Location, size and the maximized flag only
        /// affect a newly launched process; a running instance keeps its own geometry.
        /// </summary>
        static public int StartUnides(CUserContext userContext, Point wndLocation, Size wndSize, bool bMaximized)
        {
            int ret = 0;


            if (!File.Exists(userContext.Data.SystemContext.Data.DirectoryContext.Exe.UNIDES))
            {
                return -1;
            }

            // The exact title identifies the current user's instance; a running process with any
            // other main window title is left alone.
            string sWndTitle = string.Format("Benutzer : {0} - {1}", userContext.Data.GetCombinedUserString(), "Unides");


            // Looks for the process name UNIDESNET first and falls back to UNIDES only when no
            // UNIDESNET process exists.
            string sProcessName = "UNIDESNET";
            Process[] arrProc = Process.GetProcessesByName(sProcessName);

            if (arrProc == null || arrProc.Length == 0)
            {
                sProcessName = "UNIDES";
                arrProc = Process.GetProcessesByName(sProcessName);
            }

            // If processes with the name exist but none has the matching title, nothing is
            // activated or started and the method still returns 0.
            if (arrProc != null && arrProc.Length > 0)
            {
                foreach (Process proc in arrProc)
                {
                    if (proc.MainWindowTitle == sWndTitle)
                    {
                        IntPtr handle = proc.MainWindowHandle;

                        if (handle != UAModulQuickstarter.GetForegroundWindow())
                        {
                            UAModulQuickstarter.SetForegroundWindow(handle);
                        }
                    }
                }
            }
            else
            {
                UAManagement.Helpers.Blowfish bf = new UAManagement.Helpers.Blowfish("BLOWFISH_PASSPHRASE_PLACEHOLDER");

                string sPass = string.Empty;

                if (userContext.Data.StrPasswd == null)
                {
                    sPass = string.Empty;
                }

                // The plain login text is "Kuerzel;password;timestamp", with the timestamp in the
                // yyyy-MM-dd-HH-mm-ss layout that CheckUserDateTimeStemp splits on '-'. A null
                // password formats as an empty middle segment. The whole text is
                // Blowfish-encrypted before it goes on the command line.
                string sTemp = string.Format("{0};{1};{2}", userContext.Data.StrKuerzel, userContext.Data.StrPasswd, DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss"));
                string sLogn = bf.Encrypt(sTemp);


                // Example: location (10,20), size 800x600 and maximized give "10,20;800,600;1"; a
                // normal window gives a trailing 0.
                string wndSettings = string.Format("{0},{1};{2},{3};{4}", wndLocation.X, wndLocation.Y, wndSize.Width, wndSize.Height, bMaximized ? 1 : 0);

                ProcessStartInfo startInf = new ProcessStartInfo(userContext.Data.SystemContext.Data.DirectoryContext.Exe.UNIDES, string.Format("--user={0} --WndSettings={1}", sLogn, wndSettings));


                Process p = Process.Start(startInf);
                // Blocks the caller until the new process's message loop is idle, so the module
                // window exists before control returns.
                p.WaitForInputIdle();
            }
            return ret;
        }
        #endregion

        #region Unicapture
        /// <summary>
        /// Same flow as StartUnides, but it uses the UNICAP executable path, the process names
        /// UNICAPNET then UNICAP, and "Unicapture" in the title.
        /// </summary>
        static public int StartUnicapture(CUserContext userContext, Point wndLocation, Size wndSize, bool bMaximized)
        {
            int ret = 0;


            if (!File.Exists(userContext.Data.SystemContext.Data.DirectoryContext.Exe.UNICAP))
            {
                return -1;
            }

            string sWndTitle = string.Format("Benutzer : {0} - {1}", userContext.Data.GetCombinedUserString(), "Unicapture");


            string sProcessName = "UNICAPNET";
            Process[] arrProc = Process.GetProcessesByName(sProcessName);

            if (arrProc == null || arrProc.Length == 0)
            {
                sProcessName = "UNICAP";
                arrProc = Process.GetProcessesByName(sProcessName);
            }

            if (arrProc != null && arrProc.Length > 0)
            {
                foreach (Process proc in arrProc)
                {
                    if (proc.MainWindowTitle == sWndTitle)
                    {
                        IntPtr handle = proc.MainWindowHandle;

                        if (handle != UAModulQuickstarter.GetForegroundWindow())
                        {
                            UAModulQuickstarter.SetForegroundWindow(handle);
                        }
                    }
                }
            }
            else
            {
                UAManagement.Helpers.Blowfish bf = new UAManagement.Helpers.Blowfish("BLOWFISH_PASSPHRASE_PLACEHOLDER");

                string sPass = string.Empty;

                if (userContext.Data.StrPasswd == null)
                {
                    sPass = string.Empty;
                }

                string sTemp = string.Format("{0};{1};{2}", userContext.Data.StrKuerzel, userContext.Data.StrPasswd, DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss"));
                string sLogn = bf.Encrypt(sTemp);


                string wndSettings = string.Format("{0},{1};{2},{3};{4}", wndLocation.X, wndLocation.Y, wndSize.Width, wndSize.Height, bMaximized ? 1 : 0);

                ProcessStartInfo startInf = new ProcessStartInfo(userContext.Data.SystemContext.Data.DirectoryContext.Exe.UNICAP, string.Format("--user={0} --WndSettings={1}", sLogn, wndSettings));

                Process p = Process.Start(startInf);
                p.WaitForInputIdle();
            }
            return ret;
        }
        #endregion

        /// <summary>
        /// Splits the stamp on '-' and requires exactly six parts, otherwise it returns false. A
        /// non-numeric part falls back to year 1900, month and day 1, or time 0. Returns false when
        /// stamp plus 90 seconds lies before now. A stamp made 100 seconds ago is still 10 seconds
        /// in the past after adding 90 and is rejected; a stamp made 60 seconds ago passes.
        /// Out-of-range numbers such as month 13 make the DateTime constructor throw, and a null
        /// input throws at Split.
        /// </summary>
        public static bool CheckUserDateTimeStemp(string sUserDateTimeStemp)
        {
            //"yyyy-MM-dd-HH-mm-ss"
            DateTime dtTest;
            string[] arrDateTime = sUserDateTimeStemp.Split('-');
            bool bRet = true;

            if (arrDateTime != null && arrDateTime.Length == 6)
            {
                int iVal;

                int iYear = int.TryParse(arrDateTime[0], out iVal) ? iVal : 1900;
                int iMounth = int.TryParse(arrDateTime[1], out iVal) ? iVal : 1;
                int iDay = int.TryParse(arrDateTime[2], out iVal) ? iVal : 1;

                int iHour = int.TryParse(arrDateTime[3], out iVal) ? iVal : 0;
                int iMinutes = int.TryParse(arrDateTime[4], out iVal) ? iVal : 0;
                int iSeconds = int.TryParse(arrDateTime[5], out iVal) ? iVal : 0;

                dtTest = new DateTime(iYear, iMounth, iDay, iHour, iMinutes, iSeconds);
                dtTest = dtTest.AddSeconds(90);

                if (dtTest < DateTime.Now)
                {
                    bRet = false;
                }
            }
            else
            {
                bRet = false;
            }

            return bRet;
        }


        /// <summary>
        /// Same flow, but for the UNIARC executable. It searches only the process name UAVIEW, with
        /// no fallback. Its title has two spaces after "Benutzer" and a trailing space, so only
        /// windows titled exactly that way are matched.
        /// </summary>
        public static int StartUniview(CUserContext userContext, Point wndLocation, Size wndSize, bool bMaximized)
        {
            int ret = 0;


            if (!File.Exists(userContext.Data.SystemContext.Data.DirectoryContext.Exe.UNIARC))
            {
                return -1;
            }

            string sWndTitle = string.Format("Benutzer  : {0} - {1} ", userContext.Data.GetCombinedUserString(), "Uniview");



            Process[] arrProc = Process.GetProcessesByName("UAVIEW");
            if (arrProc != null && arrProc.Length > 0)
            {
                foreach (Process proc in arrProc)
                {
                    if (proc.MainWindowTitle == sWndTitle)
                    {
                        IntPtr handle = proc.MainWindowHandle;

                        if (handle != UAModulQuickstarter.GetForegroundWindow())
                        {
                            UAModulQuickstarter.SetForegroundWindow(handle);
                        }
                    }
                }
            }
            else
            {
                UAManagement.Helpers.Blowfish bf = new UAManagement.Helpers.Blowfish("BLOWFISH_PASSPHRASE_PLACEHOLDER");

                string sPass = string.Empty;

                if (userContext.Data.StrPasswd == null)
                {
                    sPass = string.Empty;
                }

                string sTemp = string.Format("{0};{1};{2}", userContext.Data.StrKuerzel, userContext.Data.StrPasswd, DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss"));
                string sLogn = bf.Encrypt(sTemp);


                string wndSettings = string.Format("{0},{1};{2},{3};{4}", wndLocation.X, wndLocation.Y, wndSize.Width, wndSize.Height, bMaximized ? 1 : 0);

                ProcessStartInfo startInf = new ProcessStartInfo(userContext.Data.SystemContext.Data.DirectoryContext.Exe.UNIARC, string.Format("--user={0} --WndSettings={1}", sLogn, wndSettings));

                Process p = Process.Start(startInf);
                p.WaitForInputIdle();
            }
            return ret;
        }




    }
}
