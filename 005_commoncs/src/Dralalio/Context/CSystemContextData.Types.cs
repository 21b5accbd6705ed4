using System;
using System.IO;
using System.Windows.Forms;
using UAManagement.Context;
using UAManagement.Archiv;
using System.Data.Odbc;
using System.Text;
using System.Threading;
using System.Security.AccessControl;
using System.Security.Principal;
using UAManagement.Serializer;
using common_cs;

namespace Dralalio.Context
{
	/// <summary>
	/// Klasse für alle Daten im globalen Context der Software, für die kein eigenständiger Sinngehalt besteht
	/// </summary>
	public partial class CSystemContextData : CBaseContext
	{        
        #region constants

        private static CSessionMng _SessionMng = null;

        public static bool AutoStartSessionMng = true;

        private static string _SessionUID = "";

        private static object _LockObj = new object();

        private static bool? _EnableUACustomStyle = null;

		public class UserData
		{
			public string Kuerzel;
			public string Beschreibung;
			public UserData(){}
		}

        public class MandantData 
		{
			public int MandantenNr;
			public string Beschreibung;
			public MandantData(){}
		}

		public class CPrnTmpDirs
		{
            public string sDokDir;
            public string sAnnDir;
            public string sThmbDir;
            public string sFTDir;

            /// <summary>
            /// Creates the four working folders under sBaseDir and stores their paths. Existing
            /// folders are kept, so repeated calls are harmless. Any IO failure is swallowed, and
            /// fields not reached yet stay null.
            /// </summary>
            private void SetDir(string sBaseDir)
            {
                //Init mutex
                SecurityIdentifier mSid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                MutexSecurity mutexSecurity = new MutexSecurity();
                MutexAccessRule rule = new MutexAccessRule(mSid, MutexRights.FullControl, AccessControlType.Allow);
                mutexSecurity.AddAccessRule(rule);
                bool mutexIsNew = false;
                // The mutex name is machine-wide, so every process and every CPrnTmpDirs instance
                // creating or deleting the temp folders serializes on it. The Everyone
                // full-control rule lets processes under other accounts open the same mutex.
                Mutex mutex = new Mutex(false, @"SystemContext_TmpDirAccess", out mutexIsNew, mutexSecurity);

                try
                {
                    // WaitOne without a timeout blocks until the holder releases. An abandoned
                    // mutex throws here and lands in the empty catch, so the folders are left
                    // unset.
                    if (mutex.WaitOne())
                    {

                        // Each folder is checked and created separately. This keeps the call
                        // working when only some subfolders survived another process's cleanup.
                        sDokDir = Path.Combine(sBaseDir, @"_ocrin");
                        if (!Directory.Exists(sDokDir))
                            Directory.CreateDirectory(sDokDir);

                        sAnnDir = Path.Combine(sBaseDir, @"rdata");
                        if (!Directory.Exists(sAnnDir))
                            Directory.CreateDirectory(sAnnDir);

                        sThmbDir = Path.Combine(sBaseDir, @"thmb");
                        if (!Directory.Exists(sThmbDir))
                            Directory.CreateDirectory(sThmbDir);

                        sFTDir = Path.Combine(sBaseDir, @"_ocrout");
                        if (!Directory.Exists(sFTDir))
                            Directory.CreateDirectory(sFTDir);
                    }
                }
                catch (Exception)
                {

                }
                finally 
                {
                    // ReleaseMutex runs even when WaitOne threw, in which case this thread does
                    // not own the mutex. The resulting exception escapes SetDir and reaches the
                    // constructor or Check.
                    mutex.ReleaseMutex();
                }
            }

            /// <summary>
            /// Überprüft die Existenz des temp ordners, egal ob das andere objekt bereits gelöscht hat
            /// </summary>
            public void Check()
            {
                // This base path must stay identical to the ones in the parameterless constructor
                // and DeleteTmpDir. Otherwise Check, creation and deletion would work on different
                // folders.
                string sBaseDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "CF584724-FAB1-4AFF-BCC2-4ECC3AFB468D");
                // Only the base folder is tested. If it exists but a subfolder was deleted,
                // nothing is recreated here.
                if (!Directory.Exists(sBaseDir))
                {
                    // The fields are reassigned here, so after Check they always point at the
                    // shared temp base, even if the object was built with another base folder.
                    SetDir(sBaseDir);
                }
            }
			/// <summary>
			/// Setzt die Ordnerstruktur unter dem Basis-Ordner
			/// </summary>
			public CPrnTmpDirs(string sBaseDir)
			{
                SetDir(sBaseDir);
            }
			public CPrnTmpDirs()
			{
                string sBaseDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "CF584724-FAB1-4AFF-BCC2-4ECC3AFB468D");

                SetDir(sBaseDir);
            }
            /// <summary>
            /// Deletes the whole shared temp tree under the same mutex as SetDir. Running instances
            /// lose their folders until they call Check. All failures are swallowed, including the
            /// release failure, which is caught by the outer catch.
            /// </summary>
            public static void DeleteTmpDir()
            {
                try
                {
                    //Init mutex
                    SecurityIdentifier mSid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                    MutexSecurity mutexSecurity = new MutexSecurity();
                    MutexAccessRule rule = new MutexAccessRule(mSid, MutexRights.FullControl, AccessControlType.Allow);
                    mutexSecurity.AddAccessRule(rule);
                    bool mutexIsNew = false;
                    Mutex mutex = new Mutex(false, @"SystemContext_TmpDirAccess", out mutexIsNew, mutexSecurity);

                    try
                    {
                        string sBaseDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "CF584724-FAB1-4AFF-BCC2-4ECC3AFB468D");

                        if (mutex.WaitOne())
                        {
                            // The recursive delete can fail while another process holds files
                            // open. The exception is swallowed, and the tree may then be left
                            // partly deleted.
                            if (Directory.Exists(sBaseDir))
                                Directory.Delete(sBaseDir, true);
                        }
                    }
                    catch (Exception)
                    {

                    }
                    finally
                    {
                        mutex.ReleaseMutex();
                    }
                }
                catch
                { 
                }
            }
        }

        /// <summary>
        /// How the downloaded Document (PDF) shall be handled
        /// </summary>
        public enum DocPositionTypes
        {
            /// <summary>
            /// Default behavior
            /// </summary>
            AlwaysOnTop = 0,
            /// <summary>
            /// (*/ANM)/"_custom_position" parameterized postion which inculdes pos_1,pos_2,pos_3, i.e. pos-positioning e.g. for multi screen environments
            /// </summary>
            Nothing = 1
        }

        /// <summary>
        /// Specifies how the workflow shall redirect the document
        /// </summary>
        public enum WorkflowRedirectTypes
        {
            /// <summary>
            /// Searches for the email address in the custom+stack metadata of a document and sends the PDF
            /// </summary>
            SendEmail = 1,
            /// <summary>
            /// Nothing will be done, default
            /// </summary>
            Nothing = 2
        }

        /// <summary>
        /// Defines the methods to convert the rendered image
        /// </summary>
        public enum FileConvertMethodType
        {
            /// <summary>
            /// Uses the gdPictureNative8 library to convert the annotated image (DEFAULT)
            /// </summary>
            GDP8 = 1,
            /// <summary>
            /// Uses the gdPictureNative11 library to convert the annotated image
            /// </summary>
            GDP11 = 2,
            /// <summary>
            /// Uses the ImageInterface.dll to convert the annotated image
            /// </summary>
            SS15 = 3,
            // Added for callers (Archive: searchable PDF from TIFF pages): own values, not aliases.
            /// <summary>
            /// Uses the GdPicture library to create the PDF
            /// </summary>
            GdPicture = 4,
            /// <summary>
            /// Uses iTextSharp 5.5.10 to create the PDF
            /// </summary>
            ITEXT_SHARP_5_5_10 = 5,
            // Added for callers (DlgFileConvertOptions, the PDF exports): own values, not aliases.
            OCR = 6,
            COMBINE_TIFF = 7,
            LEADTOOLS = 8,
            TIFF2_OCRDLG = 9,
            Version_1 = 10,
            Version_2 = 11,
            UathConv2 = 12
        }

        /// <summary>
        /// Einstellungen für die Erlaubnis/Objekte des Lesestapeltransfers
        /// </summary>
        public enum STACK_TRANSFER_RIGHTS
        {
            /// <summary>
            /// Nicht definiert - zB muss für CArchivDocument.CanDoTransfer definiert werden
            /// </summary>
            UNDEFINED = 0,
            /// <summary>
            /// Alle Transfers werden untersagt
            /// </summary>
            DENY_ALL = 1,
            /// <summary>
            /// alle Gruppe-Gruppe Transfers sind erlaubt
            /// </summary>
            ALLOW_ALL = 2,
            /// <summary>
            /// Ausschließlich Transfers zwischen Gruppenrepräsentanten sind erlaubt
            /// </summary>
            ONLY_REP = 3,
            MYSTACK_ONLY = 4,
            OTHERS_STACK_ONLY = 5,
            NONE = 6,
            FROM_ALL = 7
        }

        /// <summary>
        /// Value of the system parameter SBA: 1 forces the external DMS (no own UI style).
        /// </summary>
        public enum SBAEXTERN { NO_EXTERN = 0, FORCE_EXTERN = 1 }

        /// Sagt aus, ob das System repariert werden muss
        public enum SystemState { UPDATE, INVALID_DBREVISION, OK };
        
        #endregion

        
        public CAD2EDESettings AD2EDESettings_Web { get; set; }

        #region properties

        public string GMI_API_Version {
            get {
                return GetSystemStringCacheProperty("GMI_API_Version", "3");
            }
            set {
                SetSystemStringCacheProperty("GMI_API_Version", value);
            }
	    }

        public bool AllowAdataSwift {
            get {
                return GetSystemBooleanCacheProperty("AllowAdataSwift", false);
            }
            set {
                SetSystemBooleanCacheProperty("AllowAdataSwift", value);
            }
        }

        /// <summary>
        /// The column check hits the database only on first access. The result is cached in the
        /// nullable field for the lifetime of this object, so schema changes made later are not
        /// seen.
        /// </summary>
        public bool DTV_HasLeistDatumField
        {
	        get {
                if(!_bDTV_HasLeistDatumField.HasValue)
                {
                    // The connection is opened only for this single check and disposed right
                    // after. A failing Open throws to the caller and leaves the cache unset, so
                    // the next access retries.
                    using (OdbcConnection conUD = new OdbcConnection(this.DBContext.ConnStrUD))
                    {
                        conUD.Open();
                        _bDTV_HasLeistDatumField = Feld.HasDTVLeist_DatumInErf(conUD);
                    }
                }
                return _bDTV_HasLeistDatumField.Value;
            }
        }

        public bool SpeechModus {
            get {
                return GetSystemBooleanCacheProperty("SpeechModus", false);
            }
            set {
                SetSystemBooleanCacheProperty("SpeechModus", value);
            }
	    }

        public bool CustomPdfNameBySaveOn {
            get {
                return GetSystemBooleanCacheProperty("CustomPdfNameBySaveOn", false);
            }
            set {
                SetSystemBooleanCacheProperty("CustomPdfNameBySaveOn", value);
            }
        }

        public bool AdataDublettenCheckByExport {
            get {
                return GetSystemBooleanCacheProperty("AdataDublettenCheckByExport", false);
            }
            set {
                SetSystemBooleanCacheProperty("AdataDublettenCheckByExport", value);
            }
	    }

        /// <summary>
        /// Current Datev Unternehmen online Version({Standard}4 => CF3.0, 6 => CF3.1, 20/22 => CF4.0+/4.6.1)
        /// </summary>
        public int DATEV_UO_Version
        {
            // Defaults to 6 when nothing is stored. The legacy DATEV_FieldsExtensionOn then reads
            // true, because it reports any value above 4.
            get { return GetSystemIntCacheProperty("DATEV_UO_Version", 6); }
            set { SetSystemIntCacheProperty("DATEV_UO_Version", value); }
        }

        /// <summary>
        /// Only for 3.1+ Datev Unternehmen online style else 3.0, Obsolete: Deprecated!
        /// </summary>
        [Obsolete("Veraltet: Bitte benutzen Sie stattdessen DATEV_UO_Version-Eigenschaft. Bsp.: (GET)DATEV_UO_Version > 4; (SET true) DATEV_UO_Version = 6; (SET false DATEV_UO_Version = 4)")]
        public bool DATEV_FieldsExtensionOn
        {
            set
            {
                // Maps the legacy flag onto the version: true stores 6 and false stores 4. Values
                // like 20 or 22 are overwritten by these writes.
                if (value)
                {
                    DATEV_UO_Version = 6;
                    return;
                }
                DATEV_UO_Version = 4;
            }
            get { return DATEV_UO_Version > 4; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [datev connect allowed by system].
        /// Never use simple Value -> use DATEV_CONNECT_ALLOWED.Value instead!
        /// </summary>
        /// <value>
        ///   <c>true</c> if [datev connect allowed]; otherwise, <c>false</c>.
        /// </value>
        public bool DATEV_CONNECT_ALLOWED
        {
            get { return GetSystemBooleanCacheProperty("DATEV_CONNECT_ALLOWED", true); }
            set { SetSystemBooleanCacheProperty("DATEV_CONNECT_ALLOWED", value); }
        }

        public bool ADATA_ERF_ALLOW_UPDATE_KSTKTR
        {
            get => GetSystemBooleanCacheProperty("ADATA_ERF_ALLOW_UPDATE_KSTKTR", true);
            set => SetSystemBooleanCacheProperty("ADATA_ERF_ALLOW_UPDATE_KSTKTR", value);
        }
        #endregion
        
        #region func
        /// <summary>
        /// Backups the actual WEB-WS DATEV connection data to database.
        /// </summary>
        public void BackUpDatevConnectData()
        {
            string sBackUpCode;
            // The password goes into the backup exactly as held in DATEV_CONNECT_PWD, with no
            // further transformation here. If serialization fails, nothing is saved and the
            // previous backup remains.
            bool bSucc = CXmlSerializer.Serialise(new DtvConnectBackUpData() { Ip_Address = this.DATEV_CONNECT_IP_ADDRESS, Port = this.DATEV_CONNECT_PORT, User = this.DATEV_CONNECT_USER, PwdCripted = this.DATEV_CONNECT_PWD, ValidateSSl = this.DATEV_CONNECT_VALIDATE_SSL, WebEnabled = this.DATEV_CONNECT_WEB_ENABLED }, out sBackUpCode);

            // The XML is written to the last argument of SaveSysPara. The loader reads it back
            // from the matching position (sBeschreibung), so the two argument orders must stay
            // aligned.
            if (bSucc) { this.SaveSysPara("DATEV_CONNECT_BACKUP", 1, "", sBackUpCode); }
        }

        /// <summary>
        /// Gets the datev connect back up data from database.
        /// </summary>
        /// <returns></returns>
        public DtvConnectBackUpData GetBackUpDatevConnectData()
        {
            DtvConnectBackUpData toReturn = null;
            {
                int? iVal = null;
                string sBackUpCode = null, sBeschreibung = null;
                // A missing parameter returns null. So does XML that cannot be deserialized,
                // because the exception is swallowed below. Callers must therefore treat null as
                // "no backup".
                if (LoadSysPara("DATEV_CONNECT_BACKUP", ref iVal, ref sBackUpCode, ref sBeschreibung))
                {
                    try
                    {
                        // Deserialization decodes the stored text as UTF-8, which has to match the
                        // encoding CXmlSerializer.Serialise produces.
                        toReturn =  CXmlSerializer.DeserializeFromString<DtvConnectBackUpData>(sBeschreibung, Encoding.UTF8);
                    }
                    catch (Exception)
                    {
                        toReturn = null;
                    }
                }
            }
            return toReturn;
        }
        #endregion

        #region inner classes

        /// <summary>
        /// For backup info of DATEV connection
        /// </summary>
        public class DtvConnectBackUpData
        {
            public string Ip_Address { get; set; }

            public int Port { get; set; }

            public string User { get; set; }

            public string PwdCripted { get; set; }

            public bool ValidateSSl { get; set; }

            public bool WebEnabled { get; set; }
        }
        #endregion
    }
}
