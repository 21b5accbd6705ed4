/*
 * Holds one user's print and archiving preferences and stores them as XML in UADruckConfig.xml
 * under the per-user print root, using the base class serializer. SaveData and LoadData both take
 * the per-user EXCLUSIVE_SETTINGS named mutex around the file access, so processes of the same
 * user do not read and write the file at the same time. The short code and the password are not
 * written as their own elements. They travel together through PasswdEncrypted, which joins them
 * with a semicolon and passes them to the Blowfish object on write, then splits them again on
 * read. DmsJobSettings is a nested bag of values that is serialized with the rest.
 */
using System;

using UAManagement.Helpers;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Xml.Serialization;

namespace common_cs
{
    public class Settings : UAInpPrnData
    {
        #region "Properties:"

        private string _sUserName;
        private string _sKurzel;
        /// <summary>
        /// Folder searched for external *.imp descriptor files when UseExternDescriptor is set. It
        /// is serialized, so a value stored in the settings file replaces this default on load.
        /// </summary>
        private string _sDescriptorPath = @"C:\Dralalio\adata";
        private PrintTarget _Target;
        private int _iMandNr;
        private string _sMandBeschr;
        private int iBetriebNr;
        private int iKanzleiNr;
        private bool _bShowSettingOnPrint;
        private bool _bDoOCRBeforePrint;
        private DmsJobSettings _DmsJobSettings;
        private bool _bUseDMSProfil;
        private bool _bUseExternDescriptor;
        private string _sPasswd;

        public string UserName
        {
            get { return _sUserName; }
            set { _sUserName = value; }
        }

        /// <summary>
        /// Excluded from the XML. It is saved and restored only through PasswdEncrypted, together
        /// with Passwd.
        /// </summary>
        [XmlIgnore]
        public string Kurzel
        {
            get { return _sKurzel; }
            set { _sKurzel = value; }
        }
        
        /// <summary>
        /// Legt fest in wie archiviert wird.
        /// </summary>
        /// <remarks>
        /// Es kommt vor, dass die Prüfung, ob es sich bei den aktuellen UA-Einstellungen um einen Normalmandenten handelt neccessary bleibt.
        /// Das ist immer dann der Fall, wenn das aktuelle UA-Setting bei Target==NORMAL_MANDANT_ARC keinen Normalmandenten enthält.
        /// </remarks>
        public PrintTarget Target
        {
            get { return _Target; }
            // Choosing NORMAL_MANDANT_ARC resets the client number and description. For example,
            // MandNr 12 followed by Target NORMAL_MANDANT_ARC leaves MandNr at -1. During XML
            // loading the element order therefore decides whether the stored MandNr and MandBeschr
            // survive.
            set { _Target = value;
            if (_Target == PrintTarget.NORMAL_MANDANT_ARC)
            {
                _iMandNr = -1;
                _sMandBeschr = string.Empty;
            }
            }
        }
        public int MandNr
        {
            get { return _iMandNr; }
            set { _iMandNr = value; }
        }
        public string MandBeschr
        {
            get { return _sMandBeschr; }
            set { _sMandBeschr = value; }
        }
        public int BetriebNr
        {
            get { return iBetriebNr; }
            set { iBetriebNr = value; }
        }
        public int KanzleiNr
        {
            get { return iKanzleiNr; }
            set { iKanzleiNr = value; }
        }
        public bool ShowSettingOnPrint
        {
            get { return _bShowSettingOnPrint; }
            set { _bShowSettingOnPrint = value; }
        }
        public bool OCRBeforePrint
        {
            get { return _bDoOCRBeforePrint; }
            set { _bDoOCRBeforePrint = value; }
        }
        public DmsJobSettings DmsSettings
        {
            get { return _DmsJobSettings; }
            set { _DmsJobSettings = value; }
        }
        public bool UseDMSProfil
        {
            get { return _bUseDMSProfil; }
            set { _bUseDMSProfil = value; }
        }
        public bool UseExternDescriptor
        {
            get { return _bUseExternDescriptor; }
            set { _bUseExternDescriptor = value; }
        }
        public string DescriptorPath
        {
            get { return _sDescriptorPath; }
            set { _sDescriptorPath = value; }
        }

        /// <summary>
        /// Excluded from the XML like Kurzel; PasswdEncrypted carries it.
        /// </summary>
        [XmlIgnore]
        public string Passwd
        {
            get { return _sPasswd; }
            set { _sPasswd = value; }
        }
        /// <summary>
        /// Kuerzel und Passwort verschluesselt. Dieses Attribut ist fuer die Serialisierung
        /// gedacht.
        /// </summary>
        public string PasswdEncrypted
        {
            // Built fresh on every read from the current code and password. A null part becomes
            // empty in the joined text, so code "ab" with no password is joined as "ab;" before
            // encryption.
            get { return EncPwd(_sKurzel, _sPasswd);}
            // Overwrites both Kurzel and Passwd. An empty value, or one that does not split into
            // exactly two parts, leaves both null.
            set { DecPwd(value, out _sKurzel, out _sPasswd); }
        }
        
        #endregion

        /// <summary>
        /// Writes the settings file and creates the root folder when it is missing. Any failure is
        /// logged, shown in a message box and reported as false instead of thrown.
        /// </summary>
        public bool SaveData()
        {
            bool bTretSuccess = false;
            Mutex prnSetMut = null;
            try
            {
                // All processes of the same domain user share this named mutex, so a LoadData in
                // another process waits until the file is fully written.
                prnSetMut = CreateStdMutex(Environment.UserName, PrnStdMutex.EXCLUSIVE_SETTINGS);
                prnSetMut.WaitOne();
                
                string sRootPath = UA_PRINT_ROOT;
                if (!Directory.Exists(sRootPath)) Directory.CreateDirectory(sRootPath);
                string sSettingsFile = sRootPath + "\\UADruckConfig.xml";

                bTretSuccess = SaveData(sSettingsFile);
            }
            catch (Exception exc)
            {
                LogException("Fehler beim Speichern der Einstellungsdatei!", exc);
                MessageBox.Show("Fehler beim Speichern der Einstellungsdatei!", "UA-Druck", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Also runs when creating the mutex failed, because ReleaseStdMutex accepts null.
                ReleaseStdMutex(prnSetMut);
            }

            return bTretSuccess;
        }

        /// <summary>
        /// Unlike SaveData, this catches nothing: a missing or unreadable file surfaces as the
        /// exception wrapped by the base LoadData, after the mutex has been released.
        /// </summary>
        public static Settings LoadData()
        {
            Settings prnS = null;

            Mutex prnSetMut = null;
            try
            {
                prnSetMut = CreateStdMutex(Environment.UserName, PrnStdMutex.EXCLUSIVE_SETTINGS);
                prnSetMut.WaitOne();

                string sSettingsFile = UA_PRINT_ROOT + "\\UADruckConfig.xml";

                prnS = (Settings)LoadData(typeof(Settings), sSettingsFile);
            }
            finally
            {
                ReleaseStdMutex(prnSetMut);
            }
            return prnS;
        }

        #region privat

        /// <summary>
        /// A semicolon inside the code or the password yields more than two parts on decryption, so
        /// DecPwd then discards both values.
        /// </summary>
        private static string EncPwd(string sKuerzel, string sDecPwd)
        {
            Blowfish bf = new Blowfish("<BLOWFISH_KEY>");
            string sBase64EncPwd = string.Empty;

            string sData = sKuerzel + ";" + sDecPwd;
            sBase64EncPwd = bf.Encrypt(sData);

            return sBase64EncPwd;
        }
        /// <summary>
        /// Returns the password, or null when the input is empty or the decrypted text does not
        /// split into exactly two parts. Both out values are reset to null first, so a failed
        /// decode never leaves old values behind.
        /// </summary>
        private static string DecPwd(string sEncPwd, out string kuerzel, out string pwd)
        {
            kuerzel = null;
            pwd = null;
            if (!string.IsNullOrEmpty(sEncPwd))
            {
                Blowfish bf = new Blowfish("<BLOWFISH_KEY>");
                string sData = bf.Decrypt(sEncPwd);

                string[] bData = sData.Split(new char[] {';'});
                if (bData.Length == 2)
                {
                    kuerzel = bData[0];
                    pwd = bData[1];
                    return pwd;
                }
            }
            return null;
        }

        #endregion

        #region "Classes"

        /// <summary>
        /// Plain value holder kept in Settings.DmsSettings and serialized as a nested element.
        /// Nothing in this class reads its values.
        /// </summary>
        public class DmsJobSettings
        {
            private int nAdressatArt;
            private string strAdressatName;
            private int iWFModul;
            private long nMndNr;
            private int iBetriebNr;
            private int iKanzleiNr;
            private string strWorkflowName;

            public int NAdressatArt
            {
                get { return nAdressatArt; }
                set { nAdressatArt = value; }
            }

            public string StrAdressatName
            {
                get { return strAdressatName; }
                set { strAdressatName = value; }
            }

            public int WFModul
            {
                get { return iWFModul; }
                set { iWFModul = value; }
            }

            public long NMndNr
            {
                get { return nMndNr; }
                set { nMndNr = value; }
            }

            public int BetriebNr
            {
                get { return iBetriebNr; }
                set { iBetriebNr = value; }
            }

            public int KanzleiNr
            {
                get { return iKanzleiNr; }
                set { iKanzleiNr = value; }
            }

            public string StrWorkflowName
            {
                get { return strWorkflowName; }
                set { strWorkflowName = value; }
            }
        }

        #endregion

    }
}
