using System;
using System.Data.Odbc;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using UAManagement;
using UAManagement.FENSAREX;
using UAManagement.Context;
using UAManagement.Logging;
using UAManagement.Server;

namespace Dralalio.Context
{
    public partial class CSystemContextData : CBaseContext
    {
        /// <summary>
        /// Uncached: opens a connection and queries on each read. Any nonzero value counts as true.
        /// </summary>
        public bool UseAllMndStack
        {
            get
            {
                var flag = false;

                using (var oConn = new OdbcConnection(_sBririvanConnStr))
                {
                    oConn.Open();

                    flag = LoadSysPara("USE_ALL_MND_STACK", 0, oConn) != 0;
                }

                return flag;        
            }
        }

        /// <summary>
        /// Die Einstellung wird "Tages genau", d.h. zusätzlich um die STUNDEN, mit der der Job läuft! 
        /// PatLink
        /// SELECT INT_WERT FROM SYSPARA WHERE Upper(NAME) LIKE 'DEEP_LINK_DAYS';
        /// </summary>
        public int DeepLinkDays
        {
            // -1 marks "not loaded yet". A stored value of -1 would therefore be reloaded on every
            // read, and a missing row caches as 0.
            get
            {
                if (_DeepLinkDays == -1)
                {
                    using (var oConn = new OdbcConnection(_sBririvanConnStr))
                    {
                        oConn.Open();
                        _DeepLinkDays = LoadSysPara("DEEP_LINK_DAYS", 0, oConn);
                    }
                }

                return _DeepLinkDays;
            }

            // The cache is updated only after SaveSysPara returns, so a failed save leaves the
            // previous cached value in place.
            set
            {
                using (var oConn = new OdbcConnection(_sBririvanConnStr))
                {
                    oConn.Open();
                    SaveSysPara("DEEP_LINK_DAYS", value, "", "", oConn);
                    _DeepLinkDays = value;
                }
            }
        }

        /// <summary>
        /// PatLink
        /// SELECT INT_WERT FROM SYSPARA WHERE Upper(NAME) LIKE 'DEEP_LINK_MODE_BY_EXPORT';
        /// </summary>
        public int DeepLinkModeByExport
        {
            get
            {
                // Same -1 sentinel and lazy load as DeepLinkDays.
                if (_DeepLinkModeByExport == -1)
                    using (var oConn = new OdbcConnection(_sBririvanConnStr))
                    {
                        oConn.Open();
                        _DeepLinkModeByExport = LoadSysPara("DEEP_LINK_MODE_BY_EXPORT", 0, oConn);
                    }

                return _DeepLinkModeByExport;
            }

            set
            {
                using (var oConn = new OdbcConnection(_sBririvanConnStr))
                {
                    oConn.Open();
                    SaveSysPara("DEEP_LINK_MODE_BY_EXPORT", value, "", "", oConn);
                    _DeepLinkModeByExport = value;
                }
            }
        }

        /// <summary>
        /// PatLink
        /// SELECT INT_WERT FROM SYSPARA_ WHERE Upper(NAME) LIKE 'WV_NEED_MAIL';
        /// </summary>
        public bool WV_Needs_Mail
        {
            get
            {
                // Cached as an int with -1 for "not loaded". Only exactly 1 reads as true, so any
                // other stored number, such as 2, means false.
                if (_WV_Needs_Mail == -1)
                    using (var oConn = new OdbcConnection(_sBririvanConnStr))
                    {
                        oConn.Open();
                        _WV_Needs_Mail = LoadSysPara("WV_NEED_MAIL", 0, oConn);
                    }

                return _WV_Needs_Mail == 1;
            }

            set
            {
                using (var oConn = new OdbcConnection(_sBririvanConnStr))
                {
                    oConn.Open();

                    if (value)
                    {
                        SaveSysPara("WV_NEED_MAIL", 1, "", "", oConn);
                        _WV_Needs_Mail = 1;
                    }
                    else
                    {
                        SaveSysPara("WV_NEED_MAIL", 0, "", "", oConn);
                        _WV_Needs_Mail = 0;
                    }
                }
            }
        }

        /// <summary>
        /// FIRST_CHANCE_EXCEPTIONS der app.config umschalten mit Neustart von Dralalio
        /// </summary>
        public bool LogFirstChanceException
        {
            // Stored in the table; the getter reads the cached value, and the comment above states
            // that changing it only takes effect after a restart.
            set { SetSystemBooleanCacheProperty("LOG_FIRST_CHANCE_EXCEPTIONS", value); }

            get { return GetSystemBooleanCacheProperty("LOG_FIRST_CHANCE_EXCEPTIONS"); }
        }

        public bool EditingGlobalRules
        {
            set { SetSystemBooleanCacheProperty("EDITING_GLOBAL_RULES", value); }

            get { return GetSystemBooleanCacheProperty("EDITING_GLOBAL_RULES", true); }
        }
        public bool EditingWorkflowRedirectRights
        {
            // Reads straight from the table on every access and bypasses the cache the setter
            // fills; only the value 1 counts as true.
            get
            {
                using (var oConn = new OdbcConnection(_sBririvanConnStr))
                {
                    oConn.Open();

                    if (LoadSysPara("WORKFLOW_EDITING_REDIRECT_RIGHTS", 0, oConn) == 1)
                        return true;
                    else
                        return false;
                }
            }
            // The flag is stored first. When it is switched on, the redirect right is then taken
            // from every group except "ADMINISTRATOREN" (compared in upper case), so only that
            // group keeps it. Switching it off restores no group rights.
            set
            {
                SetSystemBooleanCacheProperty("WORKFLOW_EDITING_REDIRECT_RIGHTS", value);
                if (value == true)
                {
                    using (OdbcConnection oConn = new OdbcConnection(_sBririvanConnStr))
                    {
                        oConn.Open();

                        // Group rights are written one group at a time on the shared connection.
                        // An exception partway through leaves the groups before it already
                        // updated.
                        foreach(GruppenInfo oGroups in UAManagement.FENSAREX.Gruppe.GetAll(oConn).Result)
                        {
                            if (oGroups.NAME.ToUpper() != "ADMINISTRATOREN")
                            {
                                oGroups.RECHTE.CanRedirectWebWorkflow = false;
                                CGlobaleRechte.UpdateGlobaleRechte(oGroups.NAME, CGlobaleRechte.GetStringFromObject(oGroups.RECHTE), oConn);
                            }
                        }
                    }
                }
            }
        }

        public bool EditingGlobalMandRules
        {
            set { SetSystemBooleanCacheProperty("EDITING_GLOBAL_MAND_RULES", value); }

            get { return GetSystemBooleanCacheProperty("EDITING_GLOBAL_MAND_RULES", true); }
        }

        public string WkBuFeldname
        {
            set { SetSystemStringCacheProperty("WK_BU_FELDNAME", value); }
            get {
                // Falls back to the BELEGFELD2 column mapping when the setting is empty or
                // missing. The indexer throws when DicDBColIndexZuordnungMain has no such key.
                var buffeldname = GetSystemStringCacheProperty("WK_BU_FELDNAME");
                if (string.IsNullOrEmpty(buffeldname))
                {
                    buffeldname = DicDBColIndexZuordnungMain["BELEGFELD2"];
                }
                return buffeldname;
            }
        }

        /// <summary>
        /// Writes through to the parameter table with 1 or 0 and refreshes the cache entry with the
        /// same value, so later reads from this instance skip the database. The cache key carries a
        /// "SYSTEM_" prefix so it cannot clash with other entries in the shared int and char
        /// dictionaries; the table itself is keyed by the bare name.
        /// </summary>
        private void SetSystemBooleanCacheProperty(string propertyName, bool propertyValue)
        {
            var newPropertyName = $"SYSTEM_{propertyName}";
            RemoveDicEntry(newPropertyName);
            DicInt[newPropertyName] = propertyValue ? 1 : 0;
            SetProperty(propertyName, DicInt[newPropertyName]);
        }

        /// <summary>
        /// Reads a boolean setting: the int cache first, on a miss the table through the UD
        /// connection, with the default passed down as 1 or 0 so a missing row yields the default.
        /// A cached char entry under the same key always wins over the int result: any text other
        /// than "0" counts as true, including an empty string.
        /// </summary>
        private bool GetSystemBooleanCacheProperty(string propertyName, bool defaultValue = false)
        {
            var newPropertyName = $"SYSTEM_{propertyName}";
            var returnValue = defaultValue;
            if (DicInt.ContainsKey(newPropertyName))
            {
                returnValue = DicInt[newPropertyName] != 0;
            }
            else
            {
                using (var odbcConn = new OdbcConnection(DBContext.ConnStrUD))
                {
                    odbcConn.Open();
                    // The value is cached even when it only came from the default, so a row added
                    // to the table later is not seen by this instance until the cache entry is
                    // replaced.
                    var intRueckgabe = LoadSysPara(propertyName, defaultValue ? 1 : 0, odbcConn);
                    RemoveDicEntry(newPropertyName);
                    DicInt[newPropertyName] = intRueckgabe;
                    returnValue = intRueckgabe != 0;
                }
            }

            // This check runs after both branches, so a char entry set elsewhere overrides both
            // the int cache and the freshly loaded table value.
            if (DicChar.ContainsKey(newPropertyName))
            {
                returnValue = DicChar[newPropertyName] != "0";
            }

            return returnValue;
        }

        /// <summary>
        /// Uncached static read for callers that have no context instance; every call hits the
        /// table.
        /// </summary>
        public static bool GetSystemBooleanProperty(string propertyName, OdbcConnection conn,
            bool defaultValue = false)
        {
            return LoadSysPara(propertyName, defaultValue ? 1 : 0, conn) != 0;
        }

        /// <summary>
        /// Opens and closes its own connection for a single lookup.
        /// </summary>
        public static bool GetSystemBooleanProperty(string propertyName, string sConn,
            bool defaultValue = false)
        {
            using (var oConn = new OdbcConnection(sConn))
            {
                oConn.Open();
                return GetSystemBooleanProperty(propertyName, oConn, defaultValue);
            }
        }

        /// <summary>
        /// Writes the string to the char cache and the table; a null value is stored in the cache
        /// as null.
        /// </summary>
        private void SetSystemStringCacheProperty(string propertyName, string propertyValue)
        {

            var newPropertyName = $"SYSTEM_{propertyName}";
            RemoveDicEntry(newPropertyName);
            DicChar[newPropertyName] = propertyValue;
            SetProperty(propertyName, DicChar[newPropertyName]);
        }

        /// <summary>
        /// Reads a string setting through the char cache, on a miss loading it from the table's
        /// text column. When the load reports failure the default is used, and that default is then
        /// cached too, so later calls no longer reach the database.
        /// </summary>
        private string GetSystemStringCacheProperty(string propertyName, string defaultValue = "")
        {
            var newPropertyName = $"SYSTEM_{propertyName}";
            var returnValue = defaultValue;
            if (DicChar.ContainsKey(newPropertyName))
            {
                returnValue = DicChar[newPropertyName];
            }
            else
            {
                using (var odbcConn = new OdbcConnection(DBContext.ConnStrUD))
                {
                    odbcConn.Open();
                    int? nVal = 0;
                    var sVal = "";
                    // The text value lands straight in returnValue through the ref argument; the
                    // int and second string outputs are ignored here.
                    if (!LoadSysPara(propertyName, ref nVal, ref returnValue, ref sVal, odbcConn))
                    {
                        returnValue = defaultValue;
                    }

                    RemoveDicEntry(newPropertyName);
                    DicChar.Add(newPropertyName, returnValue);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Same write-through as the boolean setter, storing the raw integer.
        /// </summary>
        private void SetSystemIntCacheProperty(string propertyName, int propertyValue)
        {

            var newPropertyName = $"SYSTEM_{propertyName}";
            RemoveDicEntry(newPropertyName);
            DicInt[newPropertyName] = propertyValue;
            SetProperty(propertyName, DicInt[newPropertyName]);
        }

        /// <summary>
        /// Reads an int setting through the int cache, loading with the given default on a miss. As
        /// with the boolean variant, a char entry under the same key overrides the result
        /// afterwards.
        /// </summary>
        private int GetSystemIntCacheProperty(string propertyName, int defaultValue = 0)
        {
            var newPropertyName = $"SYSTEM_{propertyName}";
            var returnValue = defaultValue;
            if (DicInt.ContainsKey(newPropertyName))
            {
                returnValue = DicInt[newPropertyName];
            }
            else
            {
                using (var oConn = new OdbcConnection(DBContext.ConnStrUD))
                {
                    oConn.Open();
                    returnValue = LoadSysPara(propertyName, defaultValue, oConn);
                    RemoveDicEntry(newPropertyName);
                    DicInt[newPropertyName] = returnValue;
                }
            }

            if (DicChar.ContainsKey(newPropertyName))
            {
                // When the char entry is not a number, TryParse sets returnValue to 0, not to the
                // cached or default value. For example, a char entry "abc" turns a loaded 15000
                // into 0.
                int.TryParse(DicChar[newPropertyName], out returnValue);
            }

            return returnValue;
        }

        /// <summary>
        /// Flag: Feldprüfung ja/nein, wird aus SystemPara geladen
        /// </summary>
        public bool EnableFieldValidation
        {
            get { return _bEnableFieldValidation; }
            set { _bEnableFieldValidation = value; }
        }

        /// <summary>
        /// Änderung in die SystemPara schreiben, wenn der enable-Wert anders ist, als
        /// das bisher gespeicherte.
        /// </summary>
        /// <param name="enable"></param>
        public void SaveFieldValidationMode(bool enable)
        {
            EnableFieldValidation = enable;
            // The setting is written only when it differs from the stored value, which saves a
            // database write. EnableFieldValidation is set first, so the in-memory flag always
            // follows the argument, even on the early return.
            if (GetSystemBooleanCacheProperty("FIELD_VALIDATION_MODE") == enable)
                return;
           SetSystemBooleanCacheProperty ("FIELD_VALIDATION_MODE", enable);
        }

        /// <summary>
        /// Farbige Darstellung der UNIBU_-Werte im Tree
        /// </summary>
        public bool BuMappingActive
        {
            // Queries the table directly on each read and keeps the result in bBuMappingActive. A
            // missing row gives a null scalar, which Convert.ToBoolean turns into false; any
            // nonzero INT_WERT gives true.
            get
            {
                try
                {
                    const string strUpd = "SELECT INT_WERT FROM SYSPARA_ WHERE NAME = 'BU_MAPPING_FLAG'";
                    using (var connSystem = new OdbcConnection(_sBririvanConnStr))
                    {
                        connSystem.Open();

                        var prepSystem = new OdbcCommand(strUpd, connSystem);
                        bBuMappingActive = Convert.ToBoolean(prepSystem.ExecuteScalar());
                    }

                    return bBuMappingActive;
                }
                catch (Exception)
                {
                    throw;
                }
            }

            // Upsert done by hand: update first and, when no row was affected, insert the row. The
            // two statements run without a transaction, so concurrent writers could both insert.
            set
            {
                try
                {
                    bBuMappingActive = value;
                    const string strUpd = "UPDATE SYSPARA_ SET INT_WERT = ? WHERE NAME = 'BU_MAPPING_FLAG'";
                    const string strIns = "INSERT INTO SYSPARA_ (NAME,INT_WERT) VALUES (?,?)";
                    using (var connSystem = new OdbcConnection(_sBririvanConnStr))
                    {
                        connSystem.Open();

                        var prepSystem1 = new OdbcCommand(strUpd, connSystem);
                        // ODBC parameters are positional ("?"), so the empty names do not matter;
                        // only the order of the calls does.
                        prepSystem1.Parameters.AddWithValue("", Convert.ToInt32(bBuMappingActive));
                        if (prepSystem1.ExecuteNonQuery() == 0)
                        {
                            var prepSystem2 = new OdbcCommand(strIns, connSystem);
                            prepSystem2.Parameters.AddWithValue("", "BU_MAPPING_FLAG");
                            prepSystem2.Parameters.AddWithValue("", Convert.ToInt32(bBuMappingActive));
                            prepSystem2.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }


        /// <summary>
        /// Dir speichert, ob das ExportLogFile geöffnet werden darf
        /// </summary>
        public bool DTV_ONLINE_ALLOW_EXPORTLOG
        {
            set { SetSystemBooleanCacheProperty("DTV_ONLINE_ALLOW_EXPORTLOG", value); }

            get { return GetSystemBooleanCacheProperty("DTV_ONLINE_ALLOW_EXPORTLOG"); }
        }

        public bool DTV_ONLINE_AllInOnePackage
        {
            set { SetSystemBooleanCacheProperty("DTV_ONLINE_AllInOnePackage", value); }

            get { return GetSystemBooleanCacheProperty("DTV_ONLINE_AllInOnePackage"); }
        }
        /// <summary>
        /// Dir speichert, ob DATEV dtvFIBU kontiert ist
        /// </summary>
        public bool DTV_XML_ONLINE_FIBUFLAG
        {
            set { SetSystemBooleanCacheProperty("DTV_XML_ONLINE_FIBUFLAG", value); }

            get { return GetSystemBooleanCacheProperty("DTV_XML_ONLINE_FIBUFLAG"); }
        }

        /// <summary>
        /// Dir speichert, ob der Web-DMS-Knoten online kontiert ist
        /// </summary>
        public bool DTV_XML_ONLINE_DMSFLAG
        {
            set { SetSystemBooleanCacheProperty("DTV_XML_ONLINE_DMSFLAG", value); }

            get { return GetSystemBooleanCacheProperty("DTV_XML_ONLINE_DMSFLAG", true); }
        }

        /// <summary>
        /// Dir speichert, ob der eAkten-WF beim Export im Office 2010 rein soll
        /// </summary>
        public bool SHOW_WARENEINGANG_WF
        {
            set { SetSystemBooleanCacheProperty("SHOW_WARENEINGANG_WF", value); }

            get { return GetSystemBooleanCacheProperty("SHOW_WARENEINGANG_WF"); }
        }


        //===>>> Jira UNIDMS-1073
        /// <summary>
        /// Workflow-Anno sollen bei einer Dateiänderung überleben
        /// </summary>
        public bool WF_ANNO_REVISION
        {
            set { SetSystemBooleanCacheProperty("WF_ANNO_REVISION", value); }

            get { return GetSystemBooleanCacheProperty("WF_ANNO_REVISION", true); }
        }
        //<<<=== Jira UNIDMS-1073 


        /// <summary>
        /// UNIDMS-2287 macht die Triggerzeit im Worfklow änderbar
        /// </summary>
        public bool WF_TRIGGERSTAMP_ASK
        {
            set { SetSystemBooleanCacheProperty("WF_TRIGGERSTAMP_ASK", value); }

            get { return GetSystemBooleanCacheProperty("WF_TRIGGERSTAMP_ASK", true); }
        }

        public bool DATEV_CONNECT_VALIDATE_SSL
        {
            set { SetSystemBooleanCacheProperty("DATEV_CONNECT_VALIDATE_SSL", value); }

            get { return GetSystemBooleanCacheProperty("DATEV_CONNECT_VALIDATE_SSL"); }
        }

        public bool DATEV_CONNECT_ISACTIVE
        {
            set { SetSystemBooleanCacheProperty("DATEV_CONNECT_ISACTIVE", value); }

            get { return GetSystemBooleanCacheProperty("DATEV_CONNECT_ISACTIVE"); }
        }

        public bool DATEV_CONNECT_WEB_ENABLED
        {
            set { SetSystemBooleanCacheProperty("DATEV_CONNECT_WEB_ENABLED", value); }

            get { return GetSystemBooleanCacheProperty("DATEV_CONNECT_WEB_ENABLED"); }
        }

        /// <summary>
        /// IP Adresse vom Connect Dienst
        /// </summary>
        public string DATEV_CONNECT_IP_ADDRESS
        {
            set { SetSystemStringCacheProperty("DATEV_CONNECT_IP_ADDRESS", value); }

            get { return GetSystemStringCacheProperty("DATEV_CONNECT_IP_ADDRESS", string.Empty); }
        }

        /// <summary>
        /// User Name vom Connect Dienst
        /// </summary>
        public string DATEV_CONNECT_USER
        {
            set { SetSystemStringCacheProperty("DATEV_CONNECT_USER", value); }

            get { return GetSystemStringCacheProperty("DATEV_CONNECT_USER", string.Empty); }
        }

        /// <summary>
        /// Passwort vom Connect Dienst
        /// </summary>
        public string DATEV_CONNECT_PWD
        {
            set { SetSystemStringCacheProperty("DATEV_CONNECT_PWD", value); }

            get { return GetSystemStringCacheProperty("DATEV_CONNECT_PWD", string.Empty); }
        }

        /// <summary>
        /// Logging WriteVerbose einschalten ohne user restart 
        /// </summary>
        public bool DATEV_CONNECT_REQ_LOGGING_ON
        {
            set { SetSystemBooleanCacheProperty("DATEV_CONNECT_REQ_LOGGING_ON", value); }

            get { return GetSystemBooleanCacheProperty("DATEV_CONNECT_REQ_LOGGING_ON"); }
        }

        public int DATEV_CONNECT_PORT
        {
            set { SetSystemIntCacheProperty("DATEV_CONNECT_PORT", value); }

            get { return GetSystemIntCacheProperty("DATEV_CONNECT_PORT"); }
        }

        public int INTERVAL_WE_POSTBACK_WF
        {
            set { SetSystemIntCacheProperty("INTERVAL_WE_POSTBACK_WF", value); }

            get { return GetSystemIntCacheProperty("INTERVAL_WE_POSTBACK_WF"); }
        }

        public UniarchModulInternal RunningModul { get; set; }

        public string WIADOK_SETTINGS_XML_PATH
        {
            set { SetSystemStringCacheProperty("WIADOK_SETTINGS_XML_PATH", value); }

            get { return GetSystemStringCacheProperty("WIADOK_SETTINGS_XML_PATH", string.Empty); }
        }

        /// <summary>
        /// Globale Einstellung: Ex- und Re-DMS sollen nur XML erzeugen.
        /// </summary>
        public bool ExtDmsExportXmlOnly
        {
            set { SetSystemBooleanCacheProperty("EXTDMS_XML_ONLY", value); }

            get { return GetSystemBooleanCacheProperty("EXTDMS_XML_ONLY"); }
        }

        /// <summary>
        /// PatLink
        /// SELECT INT_WERT FROM SYSPARA_ WHERE Upper(NAME) LIKE 'EXTDMS_XML_ONLY_UC';
        /// </summary>
        public bool ExtDmsExportXmlOnlyUC
        {
            set { SetSystemBooleanCacheProperty("EXTDMS_XML_ONLY_UC", value); }

            get { return GetSystemBooleanCacheProperty("EXTDMS_XML_ONLY_UC"); }
        }

        public string DTV_DIMP_EXP_DIR
        {
            set { SetSystemStringCacheProperty("DTV_DIMP_EXP_DIR", value); }

            get
            {
                // The default is the user profile folder plus a literal "%MandNr%" segment; this
                // placeholder is left unexpanded here.
                return GetSystemStringCacheProperty("DTV_DIMP_EXP_DIR",
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "%MandNr%"));
            }
        }

        /// <summary>
        /// Die Einstellung ALT_BU_KONTO_ByAnalyse ist global für DMS (Analyse), eAkte (Export),
        /// sowie bei Mapping (Indexwerte laden)
        ///  ALT_BU_KontoAll ist privat für WEB-BU und setzt ALT_BU_KONTO_ByAnalyse immer auf True
        /// </summary>
        public bool ALT_BU_KONTO_ByAnalyse
        {
            set { SetSystemBooleanCacheProperty("ALT_BU_KONTO_ByAnalyse", value); }

            get { return GetSystemBooleanCacheProperty("ALT_BU_KONTO_ByAnalyse", true); }
        }

        /// <summary>
        /// TRUE = Kennung nur mit Zahlen wird aktzeptiert
        /// FALSE = Kennung zahl und Buchstaben wird entgegen genommen
        /// Diese Kennung ist für den gesamten Export wirksam voher war diese Option mandanten Bezogen
        /// UNIDMS-2214
        /// </summary>
        public bool ALT_BU_KONTO_NumberOnlyByExport
        {
            set { SetSystemBooleanCacheProperty("ALT_BU_KONTO_NumberOnlyByExport", value); }

            get { return GetSystemBooleanCacheProperty("ALT_BU_KONTO_NumberOnlyByExport"); }
        }

        ///
        /// <summary>
        /// Speichert in der Datenbank, ob die Buchungstexte aktualisiert werden muessen auch bei leerem BuText
        /// Wenn nein, werden auch ".." Punkte geschrieben.
        /// UNIDMS 2233
        /// </summary>
        public bool DTV_PK_DescriptionNeeded
        {
            set { SetSystemBooleanCacheProperty("DTV_PK_DescriptionNeeded", value); }

            get { return GetSystemBooleanCacheProperty("DTV_PK_DescriptionNeeded", true); }
        }

        /// <summary>
        /// Thumbnail-Timer. Gibt das Intervall in ms des Threads zur Überwachung der Thumbnailgenerierung-Jobs.
        /// UNIDMS-5368
        /// </summary>
        public int THUMB_JobTickInterval
        {
            set { SetSystemIntCacheProperty("THUMB_JobTickInterval", value); }
            // The default of 15000 ms is used only when there is neither a cache entry nor a table
            // row.
            get { return GetSystemIntCacheProperty("THUMB_JobTickInterval", 15000); }
        }

        /// <summary>
        /// UNIDMS-8548 - Den Thumbnail JobName das Thumbnail Generator nach Generate (Analyse) ausführen soll
        /// Wenn leer wird nichts getriggert. Default im Setup oder per SQL.
        /// </summary>
        public string THUMB_JobName_Analyse_UD
        {
            set { SetSystemStringCacheProperty("THUMB_JobName_Analyse_UD", value); }
            get { return GetSystemStringCacheProperty("THUMB_JobName_Analyse_UD", "Analysieren"); }
        }

        /// <summary>
        /// UNIDMS-8548 - Thumbnail Generierung nach DMS-Analyse
        /// </summary>
        public bool THUMB_WITH_JobAnalyse_UD
        {
            // True unless the job name is empty. The getter falls back to "Analysieren" only when
            // loading fails, so a row stored with an empty text switches the trigger off.
            get { return !string.IsNullOrEmpty(THUMB_JobName_Analyse_UD); }
        }

        /// <summary>
        /// UNIDMS-8548 - Den Thumbnail JobName das Thumbnail Generator nach Generate (Analyse) ausführen soll
        /// Wenn leer wird nichts getriggert. Default im Setup oder per SQL.
        /// </summary>
        public string THUMB_JobName_Analyse_UC
        {
            set { SetSystemStringCacheProperty("THUMB_JobName_Analyse_UC", value); }
            get { return GetSystemStringCacheProperty("THUMB_JobName_Analyse_UC", "Analysieren"); }
        }

        /// <summary>
        /// UNIDMS-8548 - Thumbnail Generierung nach ECM-Analyse
        /// </summary>
        public bool THUMB_WITH_JobAnalyse_UC
        {
            get { return !string.IsNullOrEmpty(THUMB_JobName_Analyse_UC); }
        }

        /// <summary>
        /// @UNIDMS-8548 - OCR per Job ausführen
        /// </summary>
        public string THUMB_JobName_OCR_UD
        {
            set { SetSystemStringCacheProperty("THUMB_JobName_OCR_UD", value); }
            get { return GetSystemStringCacheProperty("THUMB_JobName_OCR_UD", "Texte erkennen"); }
        }

        /// <summary>
        /// @UNIDMS-8548 - Datenextraktion per Job ausführen
        /// </summary>
        public string THUMB_JobName_Datenextraktion_UD
        {
            set { SetSystemStringCacheProperty("THUMB_JobName_Datenextraktion_UD", value); }
            get { return GetSystemStringCacheProperty("THUMB_JobName_Datenextraktion_UD", "Datenextraktion"); }
        }

        /// <summary>
        /// UNIDMS-8548 - Datenextraktion per Job ausführen (ECM)
        /// </summary>
        public string THUMB_JobName_Datenextraktion_UC
        {
            set { SetSystemStringCacheProperty("THUMB_JobName_Datenextraktion_UC", value); }
            get { return GetSystemStringCacheProperty("THUMB_JobName_Datenextraktion_UC", "Datenextraktion"); }
        }

        /// <summary>
        /// UNIDMS-8548 - Das Programm ist gewillt OCR zu triggern.
        /// </summary>
        public bool THUMB_WITH_JobOCR_UD
        {
            get { return !string.IsNullOrEmpty(THUMB_JobName_OCR_UD); }
        }

        /// <summary>
        /// UNIDMS-8548 - Das Programm ist gewillt OCR zu triggern.
        /// </summary>
        public string THUMB_JobName_OCR_UC
        {
            set { SetSystemStringCacheProperty("THUMB_JobName_OCR_UC", value); }
            get { return GetSystemStringCacheProperty("THUMB_JobName_OCR_UC", "Texte erkennen"); }
        }

        /// <summary>
        /// UNIDMS-8548 - Das Programm ist gewillt OCR zu triggern.
        /// </summary>
        public bool THUMB_WITH_JobOCR_UC
        {
            get { return !string.IsNullOrEmpty(THUMB_JobName_OCR_UC); }
        }

        /// <summary>
        /// UNIDMS-8548 - Beim Archivieren_UD wird es auf Archivieren gesetzt.
        /// </summary>
        public string THUMB_JobName_Archiving_UD
        {
            set { SetSystemStringCacheProperty("THUMB_JobName_Archiving_UD", value); }
            get { return GetSystemStringCacheProperty("THUMB_JobName_Archiving_UD", "Archivieren"); }
        }

        /// <summary>
        /// UNIDMS-8548 - Das Programm ist gewillt nach dem Archivieren, Thumbnails zu triggern
        /// </summary>
        public bool THUMB_WITH_JobArchiving_UD
        {
            get { return !string.IsNullOrEmpty(THUMB_JobName_Archiving_UD); }
        }

        /// <summary>
        /// UNIDMS-8548 - Beim Archivieren_UC wird es auf Archivieren gesetzt.
        /// </summary>
        public string THUMB_JobName_Archiving_UC
        {
            set { SetSystemStringCacheProperty("THUMB_JobName_Archiving_UC", value); }
            get { return GetSystemStringCacheProperty("THUMB_JobName_Archiving_UC", "Archivieren"); }
        }

        /// <summary>
        /// UNIDMS-8548 - Das Programm ist gewillt nach dem Archivieren, Thumbnails zu triggern
        /// </summary>
        public bool THUMB_WITH_JobArchiving_UC
        {
            get { return !string.IsNullOrEmpty(THUMB_JobName_Archiving_UC); }
        }

        /// <summary>
        /// Zurücksetzen der aktiven Test-Selektion beim Suchen (true) oder nur weiterspringen auf das nächste markierte Dokument (false)
        /// UNIDMS-8154
        /// </summary>
        public bool TreeSelectionResetingBySearchNextDoc
        {
            set { SetSystemBooleanCacheProperty("TreeSelectionResetingBySearchNextDoc", value); }

            get { return GetSystemBooleanCacheProperty("TreeSelectionResetingBySearchNextDoc", true); }
        }

        /// <summary>
        /// Konstante für Jobname speichern
        /// </summary>
        public string THUMB_JobName_AddFiles_UD
        {
            set { SetSystemStringCacheProperty("THUMB_JobName_AddFiles_UD", value); }
            get { return GetSystemStringCacheProperty("THUMB_JobName_AddFiles_UD", "Datei hinzuladen [Farbe]"); }
        }

        /// <summary>
        /// Der Job im UniServer für die Behandlung von Auftragsdokumenten (UD) 
        /// UNIDMS-9013
        /// </summary>
        public string THUMB_JobName_XML_Export_UD
        {
            set { SetSystemStringCacheProperty("THUMB_JobName_XML_Export_UD", value); }
            get { return GetSystemStringCacheProperty("THUMB_JobName_XML_Export_UD", "WEB_XML_Export"); }
        }

        /// <summary>
        /// Der Job im UniServer für die Behandlung von Auftragsdokumenten (UC)
        /// UNIDMS-9013
        /// </summary>
        public string THUMB_JobName_XML_Export_UC
        {
            set { SetSystemStringCacheProperty("THUMB_JobName_XML_Export_UC", value); }
            get { return GetSystemStringCacheProperty("THUMB_JobName_XML_Export_UC", "WEB_XML_Export"); }
        }

        /// <summary>
        /// Der Job im UniServer für die Unterscheidung ('SaveAs' Typ) unter SaveAs und SaveAs SONDERNACHSCHLAG(UD)
        /// UNIDMS-9042
        /// </summary>
        public string THUMB_JobName_Save_As_UD
        {
            set { SetSystemStringCacheProperty("THUMB_JobName_Save_As_UD", value); }
            get { return GetSystemStringCacheProperty("THUMB_JobName_Save_As_UD", "SystemJobWithoutDelete"); }
        }

        /// <summary>
        /// UNIDMS-2818 zusätzliche Abfrage, wenn der Endnutzer eine bestehende Datei bearbeitet
        /// und sonst alle Kennungen und Datumsangaben gleich bleiben werden ihm 3 Optionen angeboten.
        /// - Nur exportieren, als neu eintragen
        /// - Exportieren und bestehnden Beleg stoniert eintragen (= exportieren in den bestehenden Beleg, Unterschied ist beim DATEV-, NICHT beim KapuDoQueue-Export)
        /// - Exportieren und bestehenden Beleg als storniert markieren (Code auf 9)
        /// </summary>
        public enum ExportSavingSettingsType
        {
            /// <summary>
            /// ExportSavingSettings_Ask
            /// ExportSavingSettings_NoFixExportType
            /// ExportSavingSettings_ExportNew
            /// ExportSavingSettings_ExportExisting_Strno
            /// ExportSavingSettings_ExportExisting_Delete
            /// ExportSavingSettings_ConfirmedExportNew
            /// ExportSavingSettings_ConfirmedExportExiting_Delete
            /// </summary>
            Ask = 0,
            NoFixExportType = 1,
            ExportNew = 2,
            ExportExisting_Strno = 3,
            ExportExisting_Delete = 4,
            ConfirmedExportNew = 5,
            ConfirmedExportExiting_Delete = 6,
            /// <summary>
            /// Path always asked (the stored default 0, as Ask)
            /// </summary>
            AlwaysAsk = Ask,
            AlwaysRelativeToKath40 = 7,
            TryAlwaysReuseLast = 8,
            AlwaysReuseLast = 9,
            /// <summary>
            /// Only relevant if no Export specified, then ExportSavingSettings are not relevant
            /// </summary>
            NONE = 10,
            /// <summary>
            /// Shows SaveFileDialog
            /// </summary>
            NOFIXPATH = 11,
            /// <summary>
            /// Saves CSV/XML automatically in Path.GetTempPath() with AD_ESTAT created filename
            /// </summary>
            FIXPATH = 12,
            /// <summary>
            /// Saves CSV/XML in folder specified in EXPORT_PATH(DIRECTORY) variable + Mandantenname + date + filename
            /// </summary>
            FIXPATH_MAND = 13
        }

        public enum ExportType
        {
            DATEV_XML = 0,
            KAPDO = 1,
            MIDI_KRITERIUM = 2,
            MIDI_LOGDATEI = 3,
            KAPTABELLE = 4,
            ASCII_KRITERIUM = 5,
            ASCII_DATEN = 6,
            MIDI_Annotationlogfile = 7,
            DATEV_XML_CREDIT = 8,
            ASCII_Annotationlogfile = 9,
            DMS_NEW = 10,
            DTV_DUO = 11,
            GDI_NEW = 12,
            SAP_XML = 13,
            SYNERGIE_SDAT = 14,
            DATEV_CEDAR = 15,
            DATEV_VERSUS_JVA = 16,
            /// <summary>
            /// (INTERNAL) Does not specify/define any export
            /// </summary>
            NONE = 17,
            /// <summary>
            /// (UI VISIBLE) CSV / XML export
            /// </summary>
            SAP_CSV_Export = 18,
            KARTHAGO_CSV_EXPORT = 19,
            WARENEINGANG_CSV_EXPORT = 20,
            WARENEINGANG_CSV_EXPORT_EXT1 = 21
        }

        /// <summary>
        /// UNIDMS-2818 
        /// holt den ausgewählten Exporttyp der Property
        /// </summary>
        /// <param name="ExportArt"></param>
        /// <returns></returns>
        public ExportSavingSettingsType GetExportSavingSettingType(ExportType ExportArt, ref string FixExportPath)
        {
            // The setting name is the enum member name, for example ExportType.KAPDO reads the row
            // "KAPDO". Renaming an enum member therefore orphans its stored setting.
            var ExportSetting = "";
            ExportSetting = ExportArt.ToString();
            int? iVal = 0;
            LoadSysPara(ExportSetting, ref iVal, ref FixExportPath);
            // The stored integer is cast to the enum without a range check; a value such as 9
            // yields an undefined ExportSavingSettingsType. A null iVal converts to 0, which is
            // Ask.
            return (ExportSavingSettingsType) Convert.ToInt32(iVal);
        }

        /// <summary>
        /// UNIDMS-2818 
        /// Speichert den ausgewählten Exporttyp der Property
        /// </summary>
        /// <param name="ExportArt"></param>
        /// <returns></returns>
        public bool SetExportSavingSettingType(ExportSavingSettingsType ExportSetting, ExportType ExportArt, string Path = null)
        {
            var ExportSettingString = "";
            ExportSettingString = ExportArt.ToString();
            try
            {
                using (var oConn = new OdbcConnection(_sBririvanConnStr))
                {
                    oConn.Open();
                    if (SaveSysPara(ExportSettingString, Convert.ToInt32(ExportSetting), Path, null, oConn))
                    {
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Maximum booking text length for the active FIBU: 60 for dtvfibu, 27 for adhoc, 254 for
        /// everything else.
        /// </summary>
        public int GetBuTextLen()
        {
            var iBuTextLen = 254;
            switch (Fibu)
            {
                case FIBU.dtvfibu:
                    iBuTextLen = 60;
                    break;
                case FIBU.adhoc:
                    iBuTextLen = 27;
                    break;
                default:
                    iBuTextLen = 254;
                    break;
            }

            return iBuTextLen;
        }

        /// <summary>
        /// wird auf true gesetzt, wenn ein Mandant in der Userstack zu löschen ist und der User noch keiner/ alle
        /// KI-Gruppe(n) zugeordnet ist.
        /// SYSPARA name = AutoKIFlagForNewMandantBySU
        /// </summary>
        public bool AutoKIFlagForNewMandantBySU_Enabled
        {
            // The key name comes from a constant defined outside this section; reads go through
            // the shared boolean cache with the default of false.
            get
            {
                return GetSystemBooleanCacheProperty(KeyName_AutoKIFlagForNewMandantBySU);
            }
        }

        /// <summary>
        /// entspricht dem Setzen von AutoKIFlagForNewMandantBySU auf "0" für alle
        /// KI-Gruppe(n)
        /// SYSPARA name = AutoKIFlagForNewMandantBySU
        /// </summary>
        public void DisableAutoKIFlagForNewMandantBySU()
        {
            SetSystemBooleanCacheProperty(KeyName_AutoKIFlagForNewMandantBySU, false);
        }

        /// <summary>
        /// entspricht dem Setzen von AutoKIFlagForNewMandantBySU auf "1" für alle
        /// KI-Gruppe(n)
        /// SYSPARA name = AutoKIFlagForNewMandantBySU
        /// </summary>
        public void EnableAutoKIFlagForNewMandantBySU()
        {
            SetSystemBooleanCacheProperty(KeyName_AutoKIFlagForNewMandantBySU, true);
        }

        //@UNIDMS-2543

        /// <summary>
        /// wird auf true gesetzt, wenn ein Mandant in der Userstack zugewiesen werden soll!
        /// SYSPARA name = AutoAddNewMandantToSU
        /// </summary>
        public bool AutoAddNewMandantToSU_Enabled
        {
            get
            {
                return GetSystemBooleanCacheProperty(KeyName_AutoAddNewMandantToSU_Enabled);
            }
        }

        public void DisableAutoAddNewMandantToSU(string sUsrKuerzel, string StrUserName)
        {
            SetSystemBooleanCacheProperty(KeyName_AutoAddNewMandantToSU_Enabled, false);
            // The log text carries the literal 0 or 1 that was written. The interpolation of
            // "Egenschaft" inserts that constant word as is.
            CLogger.WriteDBLogEntry(LogEntryType.LogToDBWithUserInfo, null, sUsrKuerzel, StrUserName, PROT_ART.MODIFY, $"Die {"Egenschaft"} {KeyName_AutoAddNewMandantToSU_Enabled} wurde auf {0} gesetzt.");
        }

        public void EnableAutoAddNewMandantToSU(string sUsrKuerzel, string StrUserName)
        {
            SetSystemBooleanCacheProperty(KeyName_AutoAddNewMandantToSU_Enabled, true);
            CLogger.WriteDBLogEntry(LogEntryType.LogToDBWithUserInfo, null, sUsrKuerzel, StrUserName, PROT_ART.MODIFY, $"Die {"Egenschaft"} {KeyName_AutoAddNewMandantToSU_Enabled} wurde auf {1} gesetzt.");
        }

        //@UNIDMS-2543
        //@UNIDMS-5905

        /// <summary>
        /// AccountGroup überprüft bei der Eingabe des Sachkontos, ob die Zugehörigkeit zur Kontenguppe richtig ist.
        /// SYSPARA name = AccountGroupTestEnabled
        /// </summary>
        public bool AccountGroupTestEnabled
        {
            set { SetSystemBooleanCacheProperty("AccountGroupTestEnabled", value); }
            get { return GetSystemBooleanCacheProperty("AccountGroupTestEnabled"); }
        }

        //@UNIDMS-5905
        /// <summary>
        /// SYSPARA name = ArcUDD_ExportCancelByErr
        /// </summary>
        public bool ArcUDD_ExportCancelByErr
        {
            set { SetSystemBooleanCacheProperty("ArcUDD_ExportCancelByErr", value); }
            get { return GetSystemBooleanCacheProperty("ArcUDD_ExportCancelByErr"); }
        }

        /// <summary>
        /// @UNIDMS-7769, SYSPARA name = IF_LEARN_AS_PROCESS
        /// </summary>
        public bool IF_LEARN_AS_PROCESS
        {
            set { SetSystemBooleanCacheProperty("IF_LEARN_AS_PROCESS", value); }
            get { return GetSystemBooleanCacheProperty("IF_LEARN_AS_PROCESS"); }
        }

        /// <summary>
        /// @UNIDMS-7770
        /// </summary>
        public bool ExportDMSAsProcess
        {
            set { SetSystemBooleanCacheProperty("ExportDMSAsProcess", value); }
            get { return GetSystemBooleanCacheProperty("ExportDMSAsProcess"); }
        }

        /// <summary>
        /// @UNIDMS-7964, Jira UNIDMS-1204
        /// </summary>
        public bool ExportDMSAsProcessUC
        {
            set { SetSystemBooleanCacheProperty("ExportDMSAsProcessUC", value); }
            get { return GetSystemBooleanCacheProperty("ExportDMSAsProcessUC"); }
        }

        /// <summary>
        /// @UNIDMS-9070, Jira UNIDMS-1204
        /// </summary>
        public bool BelegDatum4Calc
        {
            set { SetSystemBooleanCacheProperty("BelegDatum4Calc", value); }
            get { return GetSystemBooleanCacheProperty("BelegDatum4Calc"); }
        }

        /// <summary>
        /// @UNIDMS-9070
        /// </summary>
        public int DIMP_Version
        {
            set { SetSystemIntCacheProperty("DIMP_Version", value); }
            get { return GetSystemIntCacheProperty("DIMP_Version"); }
        }

        /// <summary>
        /// UNIDMS-9158 Feststellung der Existenz eines Workflow Servers
        /// diejenigen, die Keine License fuer einen WF haben haben auch keine Maske dazu
        /// im Menü-Punkt Webdienskonfiguration.
        /// 
        /// </summary>
        /// <returns></returns>
        public bool GetWorkfowServerExistFlag()
        {
            if (_WFServExist != null)
            {
                return _WFServExist.Value;
            }
            else
            {
                using (OdbcConnection odbcConnection = new OdbcConnection(DBContext.ConnStrUD))
                {
                    odbcConnection.Open();

                    ServerInfo oSrv = Server.GetByType(WCFServerType.WCFApproveServer, odbcConnection);

                    _WFServExist = (oSrv.Error == null);
                    return _WFServExist.Value;
                }


            }
        }

        /// <summary>
        /// USt-IdNr-Pruefung 
        /// UNIDMS-9129
        /// </summary>
        public bool KI_EnabledGlobal
        {
            set { SetSystemBooleanCacheProperty("KI_EnabledGlobal", value); }
            get { return GetSystemBooleanCacheProperty("KI_EnabledGlobal"); }
        }


        /// <summary>
        /// UNIDMS-9014
        /// </summary>
        public bool DTV_KrExport92ParameterModeOn
        {
            // The property name and the stored key differ ("ParameterModeOn" against
            // "ParametersOn"); the key string is what the table holds.
            set { SetSystemBooleanCacheProperty("DTV_KrExport92ParametersOn", value); }
            get { return GetSystemBooleanCacheProperty("DTV_KrExport92ParametersOn"); }
        }

        /// <summary>
        /// UNIDMS-9022
        /// </summary>
        public bool ShowLeistungsdatum
        {
            set { SetSystemBooleanCacheProperty("ShowLeistungsdatum", value); }
            get { return GetSystemBooleanCacheProperty("ShowLeistungsdatum"); }
        }

        /// <summary>
        /// UNIDMS-9140
        /// </summary>
        public bool WorkflowShowHistorieFirst
        {
            // Handled by hand instead of through the helpers: the setter matches
            // SetSystemBooleanCacheProperty, but the getter never loads from the table.
            set
            {
                RemoveDicEntry("SYSTEM_WORKFLOW_SHOW_HISTORIE_FIRST");
                DicInt["SYSTEM_WORKFLOW_SHOW_HISTORIE_FIRST"] = Convert.ToInt32(value.Equals(true));
                SetProperty("WORKFLOW_SHOW_HISTORIE_FIRST", DicInt["SYSTEM_WORKFLOW_SHOW_HISTORIE_FIRST"]);
            }
            // Reads only the caches, so the result stays false until the setter or some other code
            // fills a cache entry. A char entry overrides the int entry, and unparsable text
            // counts as 0, giving false.
            get
            {
                bool falg = false;
                if (DicInt.ContainsKey("SYSTEM_WORKFLOW_SHOW_HISTORIE_FIRST"))
                {
                    falg = Convert.ToBoolean((int)DicInt["SYSTEM_WORKFLOW_SHOW_HISTORIE_FIRST"]);
                }
                if (DicChar.ContainsKey("SYSTEM_WORKFLOW_SHOW_HISTORIE_FIRST"))
                {
                    int dummy = 0;
                    int.TryParse(DicChar["SYSTEM_WORKFLOW_SHOW_HISTORIE_FIRST"], out dummy);
                    falg = Convert.ToBoolean(dummy);
                }

                return falg;
            }
        }

        /// <summary>
        /// UNIDMS-9089
        /// </summary>
        public bool AllowWFPageManipulation
        {
            set { SetSystemBooleanCacheProperty("AllowWFPageManipulation", value); }
            get { return GetSystemBooleanCacheProperty("AllowWFPageManipulation"); }
        }

        /// <summary>
        /// UNIDMS-9118
        /// SYSPARA-Eintrag: DTV_ONLINE_SK2SK_BUCHMODUS
        /// Werte: 0 = kein Bankjournal
        ///             1 = OPOS-Bankjournal
        ///             2 = Bankjournal
        /// </summary>
        public int DTV_ONLINE_SK2SK_BUCHMODUS
        {
            set { SetSystemIntCacheProperty("DTV_ONLINE_SK2SK_BUCHMODUS", value); }
            get { return GetSystemIntCacheProperty("DTV_ONLINE_SK2SK_BUCHMODUS"); }
        }

        public bool ShowZUGFeRDSettings
        {
            set { SetSystemBooleanCacheProperty("ShowZUGFeRDSettings", value); }
            get { return GetSystemBooleanCacheProperty("ShowZUGFeRDSettings"); }
        }


    /// <summary>
    /// Scanclient zusätzlichen Start mit Modus UD, wird mit false initialisiert
    /// rückwertskompatibel.
    /// </summary>
    public bool ScanClientModusUD
        {
            get { return _ScanClientModusUD_On; }
            set { _ScanClientModusUD_On = value; }
        }
}
}
