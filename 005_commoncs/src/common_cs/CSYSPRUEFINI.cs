/*
 * Reads SYS_PRUEF.INI from the data directory once, from the constructor, and exposes its values
 * as properties. Section PRUEF supplies a STUFE number and seven entries, PRUEF01 to PRUEF07,
 * which go into ArrPreuf. Section STR supplies four labels, each with a built-in default. When the
 * file is absent nothing is read, so the labels stay empty strings and every ArrPreuf slot stays
 * null. The setters only change the in-memory values; nothing is written back to the file.
 */
using System.Text;
using System.Data.Odbc;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

namespace common_cs
{
    /// <summary>
    /// Liest die Sys_Pruef.ini ein und stellt die Daten als Property zur Verfügung.
    /// Klasse ersetzt CInit aus UAMngmt.
    /// </summary>
    public class CSYSPRUEFINI
{
    /// <summary>
    /// File name that SysPruefIniFullPath joins to the data directory with a backslash.
    /// </summary>
    private const string SYS_PRUEF_INI = "SYS_PRUEF.INI";
    private const string SYS_PRUEF_INI_SEC_STR = "STR";
    private const string SYS_PRUEF_INI_SEC_STRKEY_TITEL = "TITEL";
    private const string SYS_PRUEF_INI_SEC_STRKEY_HISTORIE = "HISTORIE";
    private const string SYS_PRUEF_INI_SEC_STRKEY_EINGABE = "EINGABE";
    private const string SYS_PRUEF_INI_SEC_STRKEY_STEMPEL = "STEMPEL";

    /// <summary>
    /// These defaults are passed to the profile reads, so they apply only when the file exists but
    /// lacks the key; a missing file leaves the labels empty instead.
    /// </summary>
    private const string DEF_TITEL = "Info";
    private const string DEF_HISTORIE = "Historie";
    private const string DEF_EINGABE = "Bemerkung";
    private const string DEF_STEMPEL = "Kostenstellen";

    /// <summary>
    /// The length 7 fixes how many PRUEF entries are read, because the read loop runs to
    /// GetLength(0).
    /// </summary>
    private string[] m_strArrPreuf = new string[7];
    private string m_strDataDirPath = "";
    private string m_strSysPruefIniFullPath = "";
        private string m_strTitel = "";
        private string m_strHistorie = "";
        private string m_strEingabe = "";
        private string m_strStempel = "";

        private const string SYS_PRUEF_INI_SEC_PRUEF = "PRUEF";
        private const string SYS_PRUEF_INI_SEC_STRKEY_STUFE = "STUFE";
        /// <summary>
        /// Read from PRUEF/STUFE, 0 when the key is missing.
        /// </summary>
        private int m_iStufe;

        /// <summary>Default-Konstruktor. Einlesen der Daten.</summary>
        public CSYSPRUEFINI(string strDataDir)
        {
            // Must be set before readSysPruefIni runs, since the file path is derived from it.
            m_strDataDirPath = strDataDir;
            readSysPruefIni();
        }


        #region Properties
        /// <summary>
        /// Liste der Prüfer.
        /// </summary>
        public string[] ArrPreuf { get => m_strArrPreuf; }
            
            /// <summary>
            /// Titel.
            /// </summary>

            public string Titel
        {
            [DebuggerStepThrough()]
            get { return m_strTitel; }
            [DebuggerStepThrough()]
            set { m_strTitel = value; }
        }

            /// <summary>
            /// Historische Titel.
            /// </summary>
        public string Historie
        {
            [DebuggerStepThrough()]
            get { return m_strHistorie; }
            [DebuggerStepThrough()]
            set { m_strHistorie = value; }
        }

            /// <summary>
            /// Titel für Bemerkungen beim Prüfen, Stempeln.
            /// </summary>
        public string Eingabe
        {
            [DebuggerStepThrough()]
            get { return m_strEingabe; }
            [DebuggerStepThrough()]
            set { m_strEingabe = value; }
        }

            /// <summary>
            /// Titel für Stampel-Listbox.
            /// </summary>
        public string Stempel
        {
            [DebuggerStepThrough()]
            get { return m_strStempel; }
            [DebuggerStepThrough()]
            set { m_strStempel = value; }
        }
        /// <summary>
        /// Rebuilt on every get rather than cached from the constructor.
        /// </summary>
        public string SysPruefIniFullPath
        {
            get
            {
                if (!(string.IsNullOrEmpty(m_strDataDirPath)))
                {
                    // For example, "C:\Daten" gives "C:\Daten\SYS_PRUEF.INI"; a data directory
                    // that already ends in a backslash yields a doubled one.
                    m_strSysPruefIniFullPath = string.Format("{0}\\{1}", m_strDataDirPath, SYS_PRUEF_INI);
                }
                else
                {
                    m_strSysPruefIniFullPath = "";
                }
                return m_strSysPruefIniFullPath;
            }
            
        }

        #endregion

        #region INI-File Funktionalität
            /// <summary>Pruefungsvorgabeworte und bezeichnung aus SYS_PRUEF.INI lesen.</summary>
            private void readSysPruefIni()
        {

            if (new FileInfo(SysPruefIniFullPath).Exists)
            {
                m_iStufe = CHelpers.GetPrivateProfileInt(SYS_PRUEF_INI_SEC_PRUEF, SYS_PRUEF_INI_SEC_STRKEY_STUFE, 0, SysPruefIniFullPath);
                // 80 is the buffer size passed with every read. The same StringBuilder is reused,
                // so each value is copied out with ToString before the next call overwrites it.
                int nSize = 80;
                System.Text.StringBuilder sb = new System.Text.StringBuilder(nSize);

                //Änderung: Mandantenbezogen müssen immer 7 Prüfungs-Einträge vorhanden sein.

                for (int i = 0; i < m_strArrPreuf.GetLength(0); i++)
                {
                    // Prüfung0107 in INI
                    // also [KeySec] + "0" + Laufdummy
                    int nLauf = i + 1;
                    // For i = 0, nLauf is 1 and the key is "PRUEF01"; for i = 6 it is "PRUEF07". A
                    // two-digit counter would give "PRUEF010", so the pattern only fits single
                    // digits.
                    string strSecKey = string.Format("{0}0{1}",SYS_PRUEF_INI_SEC_PRUEF, nLauf.ToString());
                    // The empty default means a missing key leaves an empty string in its slot,
                    // not null, whenever the file exists.
                    CHelpers.GetPrivateProfileString(SYS_PRUEF_INI_SEC_PRUEF, strSecKey, "", sb, nSize, SysPruefIniFullPath);
                    m_strArrPreuf[i] = sb.ToString();
                }

                // Titel
                CHelpers.GetPrivateProfileString(SYS_PRUEF_INI_SEC_STR, SYS_PRUEF_INI_SEC_STRKEY_TITEL, DEF_TITEL, sb, nSize, SysPruefIniFullPath);
                m_strTitel = sb.ToString();

                // Historie
                CHelpers.GetPrivateProfileString(SYS_PRUEF_INI_SEC_STR, SYS_PRUEF_INI_SEC_STRKEY_HISTORIE, DEF_HISTORIE, sb, nSize, SysPruefIniFullPath);
                m_strHistorie = sb.ToString();

                // Eingabe
                CHelpers.GetPrivateProfileString(SYS_PRUEF_INI_SEC_STR, SYS_PRUEF_INI_SEC_STRKEY_EINGABE, DEF_EINGABE, sb, nSize, SysPruefIniFullPath);
                m_strEingabe = sb.ToString();

                // Stempel 
                CHelpers.GetPrivateProfileString(SYS_PRUEF_INI_SEC_STR, SYS_PRUEF_INI_SEC_STRKEY_STEMPEL, DEF_STEMPEL, sb, nSize, SysPruefIniFullPath);
                m_strStempel = sb.ToString();
            }
        }
        #endregion
    }
}
