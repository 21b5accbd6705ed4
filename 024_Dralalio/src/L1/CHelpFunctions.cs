/*
 * Helpers for a Windows desktop program that read settings from INI files, check an ODBC
 * connection, recompute a user's global rights in the database and launch external processes. The
 * Unides.ini location is found through the Windows directory and an optional MultiConf.cfg, and
 * sn.ini is then located from that file's DIR/ROOT entry. The three-argument INI overloads repeat
 * this path lookup on every call. Values read from sn.ini can be passed through Blowfish
 * decryption. The rights code reads group rights strings, merges them and writes the merged string
 * back to the BENUTZER row.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Data.Odbc;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Linq;

namespace L1
{
    public class CHelpFunctions
    {
        #region INI-File Handling

        /// <summary>
        /// Win32 INI writer: creates the section or key if absent.
        /// </summary>
        [DllImport("kernel32")]
        public static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// Win32 INI reader: copies the value, or def when the key is missing, into retVal,
        /// truncated to size characters.
        /// </summary>
        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Win32 INI integer reader: returns def when the key is missing.
        /// </summary>
        [DllImport("kernel32")]
        public static extern int GetPrivateProfileInt(string section, string key, int def, string filePath);

        //reads the value of the windows knv
        [DllImport("kernel32")]
        public static extern int GetWindowsDirectory(StringBuilder retVal, int size);

        //reads the system windows path directory
        [DllImport("kernel32")]
        public static extern int GetSystemWindowsDirectory(StringBuilder retVal, int size);
        
        #endregion INI-File Handling

        #region UnidesINI

        /// <summary>
        /// Strips every trailing directory separator, so "c:\data\\" becomes "c:\data", letting
        /// callers append a separator of their own.
        /// </summary>
        public static string CleanPath(string strPath)
        {
            return strPath.TrimEnd(new char[] { System.IO.Path.DirectorySeparatorChar });
        }


        

        /// <summary>
        /// With an empty path the INI read is skipped, so the result is the empty string, not
        /// sDefault.
        /// </summary>
        public static string GetValueFromUnidesIni(string sSection, string sKey, string sDefault, string sUnidesINI)
        {
            StringBuilder sb = new StringBuilder(255);
            if (!string.IsNullOrEmpty(sUnidesINI))
                GetPrivateProfileString(sSection, sKey, sDefault, sb, 255, sUnidesINI);

            return sb.ToString();
        }
        #endregion UnidesINI


        #region SN.INI Handling

        /// <summary>
        /// Same behaviour as the Unides reader: with an empty path the result is "" and sDefault is
        /// ignored.
        /// </summary>
        public static string GetValueFromSNIni(string sSection, string sKey, string sDefault, string sSNINIPath)
        {
            StringBuilder sb = new StringBuilder(255);
            if (!string.IsNullOrEmpty(sSNINIPath))
            {
                GetPrivateProfileString(sSection, sKey, sDefault, sb, 255, sSNINIPath);
            }
            return sb.ToString();
        }

        #endregion SN.INI Handling

        #region DSN-Check

        /// <summary>
        /// Opens and closes an ODBC connection built from the given string. It returns true on
        /// success; an open failure is rethrown to the caller instead of returning false.
        /// </summary>
        public static bool CheckDSN(string sDSN)
        {
            OdbcConnection con = new OdbcConnection(sDSN);

            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (con.State == System.Data.ConnectionState.Open)
                {
                    con.Close();
                }
            }
            return true;
        }
        #endregion DSN-Check

        #region decrypt helper methods
        /// <summary>
        /// Reads a value from the given sn.ini and Blowfish-decrypts it. An empty value, including
        /// a missing key with an empty default, yields "" without decrypting.
        /// </summary>
        public static string GetAndDecryptValueSNIni(string sSection, string sKey, string sDefault, string sSNINIPath)
        {
            string sEncryptedValue = GetValueFromSNIni(sSection, sKey,
                                                            sDefault, sSNINIPath);
            if (!string.IsNullOrEmpty(sEncryptedValue))
            {
                L1.Blowfish bl = new L1.Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                return bl.Decrypt(sEncryptedValue);
            }
            return "";
        }
        #endregion decrypt helper methods

        #region holt UnidesINI Path
        /// <summary>
        /// Resolves the active Unides.ini path and returns "" only when Windows\Unides.ini itself
        /// is missing. Otherwise it returns the INI named in MultiConf.cfg under the SELECTED, or
        /// else the DEFAULT, configuration. Any missing link falls back to Windows\Unides.ini.
        /// </summary>
        public static string GetUnidesIniPath()
        {
            StringBuilder sb = new StringBuilder(255);
            GetWindowsDirectory(sb, 255); //das Windows-Verzeichins holen

            string sOldUnidesPath = Path.Combine(sb.ToString(), "Unides.ini");

            if (System.IO.File.Exists(sOldUnidesPath)) // prüfen ob akt. UnidesINI existiert
            {
                string sMultiConfDir = GetValueFromUnidesIni("DIR", "MULTICONF", string.Empty, sOldUnidesPath);
                if (string.IsNullOrEmpty(sMultiConfDir)) //MultiConfDir nicht gefunden -> standard Path returnen.
                    return sOldUnidesPath;

                string sMultiConfFilePath = Path.Combine(sMultiConfDir, "MultiConf.cfg");
                if (!System.IO.File.Exists(sMultiConfFilePath)) //multiconf.cfg nicht gefunden
                    return sOldUnidesPath;

                // The -1 default makes a missing SELECTED or DEFAULT key distinguishable from
                // configuration number 0.
                int iSelectedConf = 0, iDefaultConf = 0;
                GetPrivateProfileInt("MAIN", "ANZAHL", 0, sMultiConfFilePath);
                iSelectedConf = GetPrivateProfileInt("MAIN", "SELECTED", -1, sMultiConfFilePath);

                // Example: SELECTED absent and DEFAULT=2 reads section CONF2; SELECTED=0 reads
                // CONF0 directly.
                if (iSelectedConf <= -1) //SELECTED aus MultiConf.cfg, wenn kein Wert gefunden -> kein Eintrag gefunden -> DEFAULT nehmen
                {
                    iDefaultConf = GetPrivateProfileInt("MAIN", "DEFAULT", -1, sMultiConfFilePath);
                    if (iDefaultConf <= -1) //DEFAULT neagtiv -> standard path nehmen
                        return sOldUnidesPath;

                    //DEFAULT Conf aus der Multiconf.cfg holen
                    string sIniPath = GetUsedIniFilePath(iDefaultConf, sMultiConfFilePath);
                    if (string.IsNullOrEmpty(sIniPath))
                        return sOldUnidesPath;

                    return sIniPath;

                }
                else
                {
                    //SELECTED-Konfiguration holen
                    string sIniPath = GetUsedIniFilePath(iSelectedConf, sMultiConfFilePath);

                    if (string.IsNullOrEmpty(sIniPath))
                        return sOldUnidesPath;

                    return sIniPath;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds the section name "CONF" plus the number (3 gives "CONF3") and returns its INI
        /// key, or "" when absent.
        /// </summary>
        public static string GetUsedIniFilePath(int SelectedNumber, string MultiConfFilePath)
        {
            string str01;
            if (SelectedNumber != 0)
                str01 = "CONF" + SelectedNumber.ToString();
            else
                str01 = "CONF" + SelectedNumber.ToString();

            StringBuilder sb = new StringBuilder(255);
            CHelpFunctions.GetPrivateProfileString(str01, "INI", string.Empty, sb, 256, MultiConfFilePath);

            //IniFile at
            str01 = sb.ToString();
            if (string.IsNullOrEmpty(str01))
                return string.Empty;
            else
                return str01;
        }

        /// <summary>
        /// Takes DIR/ROOT from the resolved Unides.ini, trims trailing separators and appends
        /// sn.ini. It returns "" unless that file exists.
        /// </summary>
        public static string GetSNIniPath()
        {
            string sSNIniPath = CHelpFunctions.CleanPath(CHelpFunctions.GetValueFromUnidesIni("DIR", "ROOT", @"c:\Dralalio")) + @"\sn.ini";
            if (System.IO.File.Exists(sSNIniPath))
                return sSNIniPath;
            else
                return string.Empty;
        }
        #endregion holt UnidesIni


        #region calculate user Rights
        /// <summary>
        /// Recomputes a user's global rights from all active groups of the active user and stores
        /// them in BENUTZER.RECHTE. It returns false when the user check fails or any database step
        /// throws. An already open connection is reused and is left open.
        /// </summary>
        public static bool CalcAndSafeGlobaleBenRechte(string sBenKuerzel, OdbcConnection con, bool bMitParamPreufung)
        {
            bool bReturnValue = true;

            // The null check is only made when the user check is requested.
            if (bMitParamPreufung && con == null) return false;

            OdbcCommand odbcCommand = new OdbcCommand();
            odbcCommand.Connection = con;
            OdbcDataReader reader = null;

            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                    con.Open();

                int iVal = -1;
                object obVal = null;

                // A count of exactly 0 marks the user as unknown and skips the update. A null or
                // non-numeric count leaves the result true.
                if (bMitParamPreufung) // checken funktioniert, wenn das programm mit parameter aufgerufen wird
                {
                    // aktuellen Username in DB prüfen und setzen
                    odbcCommand.Parameters.Clear();
                    odbcCommand.CommandText = "select count(*) from BENUTZER where KUERZEL = ?";
                    odbcCommand.Parameters.AddWithValue("", sBenKuerzel);
                    iVal = -1;
                    obVal = odbcCommand.ExecuteScalar();

                    if (obVal != null && int.TryParse(obVal.ToString(), out iVal) && iVal == 0)
                    {
                        bReturnValue = false;
                    }
                }

                List<string> strlGruppenRechte = new List<string>();
                if (bReturnValue)
                {
                    odbcCommand.Parameters.Clear();
                    // Rows with a NULL RECHTE are skipped, so a user without rights rows gets all
                    // zeros.
                    odbcCommand.CommandText = @"select GRUPPE.RECHTE from GRUPPE 
inner join GRPBEN on(GRPBEN.GRPNAME = GRUPPE.NAME) 
inner join BENUTZER on (BENUTZER.KUERZEL =GRPBEN.BENKUERZEL and BENUTZER.INAKTIV = 0 )
where  GRUPPE.INAKTIV = 0 and BENKUERZEL = ?";
                    odbcCommand.Parameters.AddWithValue("", sBenKuerzel);
                    reader = odbcCommand.ExecuteReader();
                    while (reader.Read())
                    {
                        if (!reader.IsDBNull(reader.GetOrdinal("RECHTE")))
                        {
                            strlGruppenRechte.Add(reader["RECHTE"].ToString());
                        }
                    }
                    reader.Close();
                    reader = null;

                    // The reader must be closed before the same command runs the UPDATE on this
                    // connection.
                    string strRechte = MakeSumGlobRechte(strlGruppenRechte);

                    odbcCommand.Parameters.Clear();
                    odbcCommand.CommandText = "update BENUTZER SET RECHTE = ? where KUERZEL = ?";
                    odbcCommand.Parameters.AddWithValue("", strRechte);
                    odbcCommand.Parameters.AddWithValue("", sBenKuerzel);
                    odbcCommand.ExecuteNonQuery();
                }

            }
            catch (Exception)
            {
                // Any failure, including from the rights query or update, is reported only as
                // false.
                return false;
            }
            finally
            {
                if (reader != null)
                {
                    if (!reader.IsClosed)
                        reader.Close();

                    reader = null;
                }
            }
            return bReturnValue;
        }

        /// <summary>
        /// ORs the rights strings position by position. Only the first 20 characters of each string
        /// count, and only '1' sets a flag. Example: "1010" and "0110" give "1110" followed by 251
        /// zeros. The result is always 255 characters long.
        /// </summary>
        internal static string MakeSumGlobRechte(List<string> strlRechte)
        {
            char[] charArray = GetDefaultGlobaleRechte();

            foreach (string strRecht in strlRechte)
            {
                for (int i = 0; i < 20 && i < strRecht.Length; i++)
                {
                    if (strRecht[i] == '1')
                        charArray[i] = '1';
                }
            }
            return new string(charArray);
        }

        /// <summary>
        /// A fresh array per call, so merges never share state.
        /// </summary>
        private static char[] GetDefaultGlobaleRechte()
        {
            return Enumerable.Repeat('0', 255).ToArray();
        }
        #endregion calculate user Rights


        /// <summary>
        /// Startet ein Programm
        /// </summary>
        /// <param name="strPath">Programmpfad</param>
        /// <param name="strArguments">Argumente</param>
        /// <param name="bWaitForExit">wartet bei default auf beendigung vom Prozess</param>
        public static void StartProcess(string strPath, string strArguments, bool bWaitForExit)
        {
            // Runs the file directly without the shell and without a window, optionally blocking
            // until the process ends.
            try
            {
                Process pr = new Process();

                pr.StartInfo.FileName = strPath;
                pr.StartInfo.Arguments = strArguments;

                pr.StartInfo.UseShellExecute = false;
                pr.StartInfo.CreateNoWindow = true;

                if (pr.StartInfo.Arguments != null)
                    pr.Start();

                if (bWaitForExit)
                    pr.WaitForExit();

            }
            catch (Exception ex)
            {
                // Start or wait errors are shown to the user and not passed on.
                MessageBox.Show(ex.ToString());
            }
        }

        #region INI access with automatic path lookup
        /// <summary>
        /// Resolves the Unides.ini path on each call. It returns "" instead of sDefault when no
        /// file is found.
        /// </summary>
        public static string GetValueFromUnidesIni(string sSection, string sKey, string sDefault)
        {
            string sIniPath = CHelpFunctions.GetUnidesIniPath();

            StringBuilder sb = new StringBuilder(255);

            if (!string.IsNullOrEmpty(sIniPath) && File.Exists(sIniPath))
                CHelpFunctions.GetPrivateProfileString(sSection, sKey, sDefault, sb, 255, sIniPath);

            return sb.ToString();
        }

        /// <summary>
        /// Like the explicit-path variant, but locates sn.ini through Unides.ini first. An empty
        /// value yields "".
        /// </summary>
        public static string GetAndDecryptValueSNIni(string sSection, string sKey, string sDefault)
        {
            string sEncryptedValue = GetValueFromSNIni(sSection, sKey,
                                                            sDefault);

            if (!string.IsNullOrEmpty(sEncryptedValue))
            {
                L1.Blowfish bl = new L1.Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                return bl.Decrypt(sEncryptedValue);
            }

            return "";
        }

        /// <summary>
        /// Resolves sn.ini via GetSNIniPath on each call. It returns "" when the file does not
        /// exist.
        /// </summary>
        public static string GetValueFromSNIni(string sSection, string sKey, string sDefault)
        {
            string sSNIniPath = CHelpFunctions.GetSNIniPath();

            StringBuilder sb = new StringBuilder(255);
            if (!string.IsNullOrEmpty(sSNIniPath))
                CHelpFunctions.GetPrivateProfileString(sSection, sKey, sDefault, sb, 255, sSNIniPath);

            return sb.ToString();
        }
        #endregion
    }
}
