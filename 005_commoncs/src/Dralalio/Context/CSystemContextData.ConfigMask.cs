/*
 * Exposes the system settings edited in the configuration mask and builds the lookup tables and
 * custom mask configurations that go with them. Most boolean and integer settings live under a
 * "SYSTEM_" key in two dictionaries, DicInt and DicChar; getters read DicInt first and let a
 * DicChar string override it, and setters write a number into DicInt and pass it on to
 * SetProperty. The two mail and query interval settings go straight to the database over ODBC on
 * every read and write. The column-to-title dictionaries for main and split records are built
 * according to the accounting system, and the custom mask files are looked up in the sync
 * directory or the data directory and parsed once into cached configuration objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Odbc;
using System.IO;
using Dralalio.Context;
using UAManagement;
using UAManagement.Context;
using UAManagement.Helpers;
using UAManagement.Archiv;
using UAManagement.WorkflowManagment;

namespace Dralalio.Context
{
    ///<summary>
    /// Kontextdaten des Archiv-Clients<br>
    /// InitFIBU muss auch für Unidesbenutzer ausgeführt werden
    /// </summary>
    public partial class CSystemContextData : CBaseContext
    {
        #region Konfigurations-Maske

        //*******************
        // ACHTUNG
        // Neue Systemkonfigurationen in der GetSysPara die Werte für DataExchange.KontextChanged überschreiben.
        // wird sonst bei Direktem Call der DB nicht gefunden. Daher im auch DataExchange.GetSysParaServer aktualisieren!
        //****************

        /// <summary>
        /// steuert die Zuordnung zwischen Stammdaten und Splitfeldern
        /// steuert auch die Refresh-Funktion für Splits und Durchschreiben von Vorgabewerten.
        /// 
        /// Originalbuchung mit Kostenteilung in Splits aufsplitten
        /// darauf achten, dass TRUE in der SYSPARA aktiviert ist
        /// Wird beim Rückschreiben der Stammdaten verwendet
        /// 
        /// geht auch an den Server 
        /// </summary>
        public bool KostenstellenAufteilungMapUnboundToMain
        {
            // Pure pass-through to the _bsc object's property of the same name; this class keeps
            // no copy, so reads and writes always reflect _bsc.
            get
            {
                return _bsc.KostenstellenAufteilungMapUnboundToMain;
            }
            set
            {
                _bsc.KostenstellenAufteilungMapUnboundToMain = value;
            }
        }

        /// <summary>
        /// EMail-Schnittstelle
        /// </summary>
        public CWFSammelEMailInterval WFSAMMEL_MAIL_INTERVAL
        {
            // Every read opens a new ODBC connection and reloads the "WFSAMMEL_MAIL_INTERVAL" row,
            // so the result is never served from a cache while the database can be reached.
            get
            {
                try
                {
                    using (var connection = new OdbcConnection(_sBririvanConnStr))
                    {
                        connection.Open();
                        // Starts at -1 rather than null, so if LoadSysPara leaves the value
                        // untouched, DayInterval becomes -1 and the 1-day/16:00 default below is
                        // not used.
                        int? dayInterval = -1;
                        string sTimeOfDayTO = string.Empty;
                        string sTimeOfDayT1 = string.Empty;
                        CBaseContext.LoadSysPara("WFSAMMEL_MAIL_INTERVAL", ref dayInterval, ref sTimeOfDayTO, ref sTimeOfDayT1, connection);
                        // A null day interval from LoadSysPara selects the built-in default of one
                        // day at "16:00"; otherwise the loaded day count is paired with the first
                        // time-of-day string.
                        if (dayInterval.HasValue)
                        {
                            _WFSAMMEL_MAIL_INTERVAL = new CWFSammelEMailInterval { DayInterval = dayInterval.Value, TimeOfDay = sTimeOfDayTO };
                        }
                        else
                        {
                            _WFSAMMEL_MAIL_INTERVAL = new CWFSammelEMailInterval { DayInterval = 1, TimeOfDay = "16:00" };
                        }
                    }
                }
                catch (Exception)
                {
                }
                // Any exception in opening or loading is swallowed, so on failure the value last
                // stored in the backing field is returned unchanged.
                return _WFSAMMEL_MAIL_INTERVAL;
            }
            set
            {
                // The field is set before the connection is opened, so if opening or SaveSysPara
                // throws, the in-memory value already holds the new interval while the database
                // may not; exceptions are not caught here.
                _WFSAMMEL_MAIL_INTERVAL = value;
                using (var connection = new OdbcConnection(_sBririvanConnStr))
                {
                    connection.Open();
                    // The day interval and time of day are saved under the same name the getter
                    // loads; the third value is written as an empty string.
                    SaveSysPara("WFSAMMEL_MAIL_INTERVAL", _WFSAMMEL_MAIL_INTERVAL.DayInterval, _WFSAMMEL_MAIL_INTERVAL.TimeOfDay, string.Empty, connection);
                }
            }
        }

        /// <summary>
        /// EMail-Schnittstelle
        /// </summary>
        public WFGetMyInvoiceAbfrageInterval WFGMI_QUERY_INTERVAL
        {
            // Same load-or-default logic as WFSAMMEL_MAIL_INTERVAL, but under the
            // "WFGMI_QUERY_INTERVAL" parameter and with its own backing field.
            get
            {
                try
                {
                    using (var connection = new OdbcConnection(_sBririvanConnStr))
                    {
                        connection.Open();
                        int? dayInterval = -1;
                        string sTimeOfDayTO = string.Empty;
                        string sTimeOfDayT1 = string.Empty;
                        CBaseContext.LoadSysPara("WFGMI_QUERY_INTERVAL", ref dayInterval, ref sTimeOfDayTO, ref sTimeOfDayT1, connection);
                        if (dayInterval.HasValue)
                        {
                            _WFGMI_QUERY_INTERVAL = new WFGetMyInvoiceAbfrageInterval { DayInterval = dayInterval.Value, TimeOfDay = sTimeOfDayTO };
                        }
                        else
                        {
                            _WFGMI_QUERY_INTERVAL = new WFGetMyInvoiceAbfrageInterval { DayInterval = 1, TimeOfDay = "16:00" };
                        }
                    }
                }
                catch (Exception)
                {
                }
                // On any swallowed exception the previously stored interval is returned, which may
                // differ from what the database holds.
                return _WFGMI_QUERY_INTERVAL;
            }
            set
            {
                // Updated before the save, so a failing SaveSysPara leaves the field changed and
                // the exception propagates to the caller.
                _WFGMI_QUERY_INTERVAL = value;
                using (var connection = new OdbcConnection(_sBririvanConnStr))
                {
                    connection.Open();
                    SaveSysPara("WFGMI_QUERY_INTERVAL", _WFGMI_QUERY_INTERVAL.DayInterval, _WFGMI_QUERY_INTERVAL.TimeOfDay, string.Empty, connection);
                }
            }
        }

        /// <summary>
        /// Read/write pattern shared by most flags below: DicInt is checked first, then DicChar;
        /// because DicChar is checked second, a DicChar entry wins when both exist.
        /// </summary>
        public bool WF_RejectWithNotice
        {
            get
            {
                // VS2005 Compiler Warnung bei comparison bool with '=' or '!=' operator  OPERATOR 'Equals' ERSETZUNG
                bool WF_RejectWithNotice = false;
                if (DicInt.ContainsKey("SYSTEM_WF_RejectWithNotice"))
                {
                    // Convert.ToBoolean on an int gives true for any non-zero value, so stored
                    // values such as 1 or -1 both read as true.
                    WF_RejectWithNotice = Convert.ToBoolean(DicInt["SYSTEM_WF_RejectWithNotice"]);
                }
                if (DicChar.ContainsKey("SYSTEM_WF_RejectWithNotice"))
                {
                    int value = 0;
                    // An unparsable string makes TryParse set value to 0, so text such as "yes"
                    // reads as false.
                    Int32.TryParse(DicChar["SYSTEM_WF_RejectWithNotice"], out value);
                    WF_RejectWithNotice = Convert.ToBoolean(value);
                }
                return WF_RejectWithNotice;
            }
            set
            {
                // RemoveDicEntry runs before the write; since the getter lets a DicChar entry
                // override DicInt, the value written next is only what the getter returns if no
                // DicChar entry for this key remains.
                RemoveDicEntry("SYSTEM_WF_RejectWithNotice");
                // The bool is stored as 1 for true and 0 for false.
                DicInt["SYSTEM_WF_RejectWithNotice"] = Convert.ToInt32(value.Equals(true));
                // SetProperty receives the name without the "SYSTEM_" prefix together with the 0/1
                // value just written.
                SetProperty("WF_RejectWithNotice", DicInt["SYSTEM_WF_RejectWithNotice"]);
            }
        }

        /// <summary>
        /// Same DicInt-then-DicChar read and 0/1 write as WF_RejectWithNotice, under the key
        /// "SYSTEM_WF_SubmitWithNotice".
        /// </summary>
        public bool WF_SubmitWithNotice
        {
            get
            {
                // VS2005 Compiler Warnung bei comparison bool with '=' or '!=' operator  OPERATOR 'Equals' ERSETZUNG
                bool WF_SubmitWithNotice = false;
                if (DicInt.ContainsKey("SYSTEM_WF_SubmitWithNotice"))
                {
                    WF_SubmitWithNotice = Convert.ToBoolean(DicInt["SYSTEM_WF_SubmitWithNotice"]);
                }
                if (DicChar.ContainsKey("SYSTEM_WF_SubmitWithNotice"))
                {
                    int value = 0;
                    Int32.TryParse(DicChar["SYSTEM_WF_SubmitWithNotice"], out value);
                    WF_SubmitWithNotice = Convert.ToBoolean(value);
                }
                return WF_SubmitWithNotice;
            }
            set
            {
                RemoveDicEntry("SYSTEM_WF_SubmitWithNotice");
                DicInt["SYSTEM_WF_SubmitWithNotice"] = Convert.ToInt32(value.Equals(true));
                SetProperty("WF_SubmitWithNotice", DicInt["SYSTEM_WF_SubmitWithNotice"]);
            }
        }

        /// <summary>
        /// Same read/write pattern, under the key "SYSTEM_WF_InquiryWithNotice"; missing in both
        /// dictionaries means false.
        /// </summary>
        public bool WF_InquiryWithNotice
        {
            get
            {
                // VS2005 Compiler Warnung bei comparison bool with '=' or '!=' operator  OPERATOR 'Equals' ERSETZUNG
                bool WF_InquiryWithNotice = false;
                if (DicInt.ContainsKey("SYSTEM_WF_InquiryWithNotice"))
                {
                    WF_InquiryWithNotice = Convert.ToBoolean(DicInt["SYSTEM_WF_InquiryWithNotice"]);
                }
                if (DicChar.ContainsKey("SYSTEM_WF_InquiryWithNotice"))
                {
                    int value = 0;
                    Int32.TryParse(DicChar["SYSTEM_WF_InquiryWithNotice"], out value);
                    WF_InquiryWithNotice = Convert.ToBoolean(value);
                }
                return WF_InquiryWithNotice;
            }
            set
            {
                RemoveDicEntry("SYSTEM_WF_InquiryWithNotice");
                DicInt["SYSTEM_WF_InquiryWithNotice"] = Convert.ToInt32(value.Equals(true));
                SetProperty("WF_InquiryWithNotice", DicInt["SYSTEM_WF_InquiryWithNotice"]);
            }
        }

        /// <summary>
        /// Same read/write pattern, under the key "SYSTEM_WF_RedirectOnlyGroups".
        /// </summary>
        public bool WF_RedirectOnlyGroups
        {
            get
            {
                // VS2005 Compiler Warnung bei comparison bool with '=' or '!=' operator  OPERATOR 'Equals' ERSETZUNG
                bool WF_RedirectOnlyGroups = false;
                if (DicInt.ContainsKey("SYSTEM_WF_RedirectOnlyGroups"))
                {
                    WF_RedirectOnlyGroups = Convert.ToBoolean(DicInt["SYSTEM_WF_RedirectOnlyGroups"]);
                }
                if (DicChar.ContainsKey("SYSTEM_WF_RedirectOnlyGroups"))
                {
                    int value = 0;
                    Int32.TryParse(DicChar["SYSTEM_WF_RedirectOnlyGroups"], out value);
                    WF_RedirectOnlyGroups = Convert.ToBoolean(value);
                }
                return WF_RedirectOnlyGroups;
            }
            set
            {
                RemoveDicEntry("SYSTEM_WF_RedirectOnlyGroups");
                DicInt["SYSTEM_WF_RedirectOnlyGroups"] = Convert.ToInt32(value.Equals(true));
                SetProperty("WF_RedirectOnlyGroups", DicInt["SYSTEM_WF_RedirectOnlyGroups"]);
            }
        }

        /// <summary>
        /// Same read/write pattern; note that the dictionary key is "SYSTEM_INTERN_PDV_VIEWER" and
        /// the name passed to SetProperty is "INTERN_PDV_VIEWER", not the C# property name.
        /// </summary>
        public bool InternPDVViewer
        {
            get
            {
                // VS2005 Compiler Warnung bei comparison bool with '=' or '!=' operator  OPERATOR 'Equals' ERSETZUNG
                bool InternPDVViewer = false;
                if (DicInt.ContainsKey("SYSTEM_INTERN_PDV_VIEWER"))
                {
                    InternPDVViewer = Convert.ToBoolean(DicInt["SYSTEM_INTERN_PDV_VIEWER"]);
                }
                if (DicChar.ContainsKey("SYSTEM_INTERN_PDV_VIEWER"))
                {
                    int value = 0;
                    Int32.TryParse(DicChar["SYSTEM_INTERN_PDV_VIEWER"], out value);
                    InternPDVViewer = Convert.ToBoolean(value);
                }
                return InternPDVViewer;
            }
            set
            {
                RemoveDicEntry("SYSTEM_INTERN_PDV_VIEWER");
                DicInt["SYSTEM_INTERN_PDV_VIEWER"] = Convert.ToInt32(value.Equals(true));
                SetProperty("INTERN_PDV_VIEWER", DicInt["SYSTEM_INTERN_PDV_VIEWER"]);
            }
        }

        /// <summary>
        /// Read-only: the value can only come from an existing DicInt or DicChar entry for
        /// "SYSTEM_OCR_SELECTION", and is false when neither exists.
        /// </summary>
        public bool OCR_SELECTION
        {
            get
            {
                // VS2005 Compiler Warnung bei comparison bool with '=' or '!=' operator  OPERATOR 'Equals' ERSETZUNG
                bool OCR_SELECTION = false;
                if (DicInt.ContainsKey("SYSTEM_OCR_SELECTION"))
                {
                    OCR_SELECTION = Convert.ToBoolean(DicInt["SYSTEM_OCR_SELECTION"]);
                }
                if (DicChar.ContainsKey("SYSTEM_OCR_SELECTION"))
                {
                    int value = 0;
                    Int32.TryParse(DicChar["SYSTEM_OCR_SELECTION"], out value);
                    OCR_SELECTION = Convert.ToBoolean(value);
                }
                return OCR_SELECTION;
            }
        }

        /// <summary>
        /// Same read/write pattern, under the key "SYSTEM_NoKontoKosStDescription".
        /// </summary>
        public bool NoKontoKosStDescription
        {
            get
            {
                // VS2005 Compiler Warnung bei comparison bool with '=' or '!=' operator  OPERATOR 'Equals' ERSETZUNG
                bool NoKontoKosStDescription = false;
                if (DicInt.ContainsKey("SYSTEM_NoKontoKosStDescription"))
                {
                    NoKontoKosStDescription = Convert.ToBoolean(DicInt["SYSTEM_NoKontoKosStDescription"]);
                }
                if (DicChar.ContainsKey("SYSTEM_NoKontoKosStDescription"))
                {
                    int value = 0;
                    Int32.TryParse(DicChar["SYSTEM_NoKontoKosStDescription"], out value);
                    NoKontoKosStDescription = Convert.ToBoolean(value);
                }
                return NoKontoKosStDescription;
            }
            set
            {
                RemoveDicEntry("SYSTEM_NoKontoKosStDescription");
                DicInt["SYSTEM_NoKontoKosStDescription"] = Convert.ToInt32(value.Equals(true));
                SetProperty("NoKontoKosStDescription", DicInt["SYSTEM_NoKontoKosStDescription"]);
            }
        }

        /// <summary>
        /// Same read/write pattern, under the key "SYSTEM_KostenstellenDlgReadonly".
        /// </summary>
        public bool KostenstellenDlgReadonly
        {
            get
            {
                // VS2005 Compiler Warnung bei comparison bool with '=' or '!=' operator  OPERATOR 'Equals' ERSETZUNG
                bool KostenstellenDlgReadonly = false;
                if (DicInt.ContainsKey("SYSTEM_KostenstellenDlgReadonly"))
                {
                    KostenstellenDlgReadonly = Convert.ToBoolean(DicInt["SYSTEM_KostenstellenDlgReadonly"]);
                }
                if (DicChar.ContainsKey("SYSTEM_KostenstellenDlgReadonly"))
                {
                    int value = 0;
                    Int32.TryParse(DicChar["SYSTEM_KostenstellenDlgReadonly"], out value);
                    KostenstellenDlgReadonly = Convert.ToBoolean(value);
                }
                return KostenstellenDlgReadonly;
            }
            set
            {
                RemoveDicEntry("SYSTEM_KostenstellenDlgReadonly");
                DicInt["SYSTEM_KostenstellenDlgReadonly"] = Convert.ToInt32(value.Equals(true));
                SetProperty("KostenstellenDlgReadonly", DicInt["SYSTEM_KostenstellenDlgReadonly"]);
            }
        }

        /// <summary>
        /// Same read/write pattern; the key and SetProperty name keep the spelling
        /// "UDDInmportRevisionFree" exactly, so any lookup must use it as written.
        /// </summary>
        public bool UDDInmportRevisionFree
        {
            get
            {
                // VS2005 Compiler Warnung bei comparison bool with '=' or '!=' operator  OPERATOR 'Equals' ERSETZUNG
                bool UDDInmportRevisionFree = false;
                if (DicInt.ContainsKey("SYSTEM_UDDInmportRevisionFree"))
                {
                    UDDInmportRevisionFree = Convert.ToBoolean(DicInt["SYSTEM_UDDInmportRevisionFree"]);
                }
                if (DicChar.ContainsKey("SYSTEM_UDDInmportRevisionFree"))
                {
                    int value = 0;
                    Int32.TryParse(DicChar["SYSTEM_UDDInmportRevisionFree"], out value);
                    UDDInmportRevisionFree = Convert.ToBoolean(value);
                }
                return UDDInmportRevisionFree;
            }
            set
            {
                RemoveDicEntry("SYSTEM_UDDInmportRevisionFree");
                DicInt["SYSTEM_UDDInmportRevisionFree"] = Convert.ToInt32(value.Equals(true));
                SetProperty("UDDInmportRevisionFree", DicInt["SYSTEM_UDDInmportRevisionFree"]);
            }
        }

        /// <summary>
        /// Integer setting with a default of 100 when the key is absent from both dictionaries; a
        /// DicInt value is used as stored, with no range check.
        /// </summary>
        public int SplitRuleMaxCount
        {
            get
            {
                int count = 100;
                if (DicInt.ContainsKey("SYSTEM_SplitRuleMaxCount"))
                {
                    count = DicInt["SYSTEM_SplitRuleMaxCount"];
                }
                if (DicChar.ContainsKey("SYSTEM_SplitRuleMaxCount"))
                {
                    // TryParse writes 0 into count when the DicChar string is unparsable, so for
                    // example "abc" yields 0, not the default 100.
                    Int32.TryParse(DicChar["SYSTEM_SplitRuleMaxCount"], out count);
                }
                return count;
            }
            set
            {
                RemoveDicEntry("SYSTEM_SplitRuleMaxCount");
                // The value is stored unchanged, including zero or negative numbers.
                DicInt["SYSTEM_SplitRuleMaxCount"] = value;
                SetProperty("SplitRuleMaxCount", DicInt["SYSTEM_SplitRuleMaxCount"]);
            }
        }

        /// <summary>
        /// Belegart Nummern für den Upload an UD-Med Gateway
        /// </summary>
        public string[] UDMED_Vorlagen
        {
            // Loads the template numbers from a text file once, one entry per line, and caches the
            // array for all later reads.
            get
            {
                // Only the first access reads the file; once cached, later changes to the file are
                // not seen, and an empty result is cached too.
                if (_UDMED_Vorlagen == null)
                {
                    List<string> lst = new List<string>();
                    try
                    {
                        // The file path is read from the ini file under section "DIR" and key
                        // "MEDVRLG", with a literal path also passed in, using the ini path from
                        // the directory context.
                        FileInfo fi = new FileInfo(CHelpFunctions.GetValueFromBririvanIni("DIR", "MEDVRLG", @"c:\dralalio\EXP\plus-iso.vor", _directoryContext.UnidesIniPath));
                        if (fi.Exists)
                        {
                            // Read with the system's default ANSI code page, so the file is
                            // expected in that encoding, not necessarily UTF-8.
                            using (StreamReader sr = new StreamReader(File.OpenRead(fi.FullName), Encoding.Default))
                            {
                                string sLine;
                                while ((sLine = sr.ReadLine()) != null)
                                {
                                    // Each line is trimmed; blank lines are kept as empty strings
                                    // in the result.
                                    lst.Add(sLine.Trim());
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    // Any exception while locating or reading is swallowed, so the cached array
                    // holds the lines read before the failure, or none.
                    _UDMED_Vorlagen = lst.ToArray();
                }
                return _UDMED_Vorlagen;
            }
        }

        /// <summary>
        /// Maps a database column name to the index title shown for main records; filled by
        /// initZuordnungDictionarys.
        /// </summary>
        public Dictionary<string, string> DicDBColIndexZuordnungMain
        {
            get { return _dicDBColIndexZuordnungMain; }
        }

        /// <summary>
        /// Reverse of DicDBColIndexZuordnungMain: index title back to database column name.
        /// </summary>
        public Dictionary<string, string> DicIndexDBColZuordnungMain
        {
            get { return _dicIndexDBColZuordnungMain; }
        }

        /// <summary>
        /// Maps a database column name to the index title for split records.
        /// </summary>
        public Dictionary<string, string> DicDBColIndexZuordnungSplit
        {
            get { return _dicDBColIndexZuordnungSplit; }
        }

        /// <summary>
        /// Reverse of DicDBColIndexZuordnungSplit: index title back to database column name.
        /// </summary>
        public Dictionary<string, string> DicIndexDBColZuordnungSplit
        {
            get { return _dicIndexDBColZuordnungSplit; }
        }

        /// <summary>
        /// Rebuilds all four mapping fields from scratch for the given accounting system and this
        /// instance's FibuExtension; overridable so a derived context can supply other mappings.
        /// </summary>
        protected virtual void initZuordnungDictionarys(FIBU fibu)
        {
            initZuordnungDictionary(fibu,this.FibuExtension,out this._dicDBColIndexZuordnungMain, out this._dicIndexDBColZuordnungMain, out this._dicDBColIndexZuordnungSplit, out this._dicIndexDBColZuordnungSplit);
        }

        /// <summary>
        /// Builds the four maps: first the main column-to-title map, whose titles depend on fibu
        /// and sFibuExtension, then its reverse, then the fixed split map and its reverse.
        /// Dictionary.Add throws on a duplicate key, so a column added twice, or two columns
        /// sharing one title, raises an ArgumentException in the forward or the reverse loop.
        /// </summary>
        public static void initZuordnungDictionary(FIBU fibu, string sFibuExtension, out Dictionary<string, string> dicDBColIndexZuordnungMain, out Dictionary<string, string> dicIndexDBColZuordnungMain, out Dictionary<string, string> dicDBColIndexZuordnungSplit, out Dictionary<string, string> dicIndexDBColZuordnungSplit)
        {
            dicDBColIndexZuordnungMain = new Dictionary<string, string>();
            dicIndexDBColZuordnungMain = new Dictionary<string, string>();

            dicDBColIndexZuordnungSplit = new Dictionary<string, string>();
            dicIndexDBColZuordnungSplit = new Dictionary<string, string>();


            // HEFT_ID maps to itself and is added before any accounting-specific entry.
            dicDBColIndexZuordnungMain.Add("HEFT_ID", "HEFT_ID");
            // FIBU_NIKE gets its own titles, e.g. "BRUTTO" maps to "Brutto" and "GKONTO" to
            // "G-Konto"; every other system gets "Umsatz" and "Gegenkonto" instead.
            if (fibu == FIBU.FIBU_NIKE)
            {
                dicDBColIndexZuordnungMain.Add("WKZ", "WKZ");
                dicDBColIndexZuordnungMain.Add("BRUTTO", "Brutto");
                dicDBColIndexZuordnungMain.Add("BELEGDATUM", "Belegdatum");
                dicDBColIndexZuordnungMain.Add("BUTEXT", "Buchungstext");
                dicDBColIndexZuordnungMain.Add("BELEGFELD2", "Beleg/2");
                dicDBColIndexZuordnungMain.Add("BELEGFELD1", "Belegfeld1");
                dicDBColIndexZuordnungMain.Add("GKONTO", "G-Konto");
            }
            else
            {
                dicDBColIndexZuordnungMain.Add("WKZ", "Währung");
                dicDBColIndexZuordnungMain.Add("BELEGDATUM", "Datum");
                dicDBColIndexZuordnungMain.Add("BRUTTO", "Umsatz");
                dicDBColIndexZuordnungMain.Add("BUTEXT", "Text");
                dicDBColIndexZuordnungMain.Add("BELEGFELD2", "Belegfeld 2");
                dicDBColIndexZuordnungMain.Add("BELEGFELD1", "Belegfeld 1");
                dicDBColIndexZuordnungMain.Add("GKONTO", "Gegenkonto");
            }
            dicDBColIndexZuordnungMain.Add("SH", "SH");
            dicDBColIndexZuordnungMain.Add("SL_BU", "BU");
            dicDBColIndexZuordnungMain.Add("NETTO", "Netto");
            dicDBColIndexZuordnungMain.Add("KONTO", "Konto");
            dicDBColIndexZuordnungMain.Add("UST_ID", "U.St.Id");
            dicDBColIndexZuordnungMain.Add("FAELLIGKEIT", "Fälligkeit");
            dicDBColIndexZuordnungMain.Add("KOST1", "Kost 1");
            dicDBColIndexZuordnungMain.Add("KOST2", "Kost 2");
            dicDBColIndexZuordnungMain.Add("KOSTMENGE", "Kost Wert");
            dicDBColIndexZuordnungMain.Add("UKNR", "UKNR");
            // MWST is added to the main map only for FIBU_BMD; for other systems the main map has
            // no MWST column. sFibuExtension must not be null here, because ToUpper is called on
            // it.
            if (fibu == FIBU.FIBU_BMD)
            {
                // The comparison is case-insensitive through ToUpper, so an extension "bmd" maps
                // MWST to "MWST_INT", while any other extension maps it to "MWST".
                if (sFibuExtension.ToUpper() == "BMD")
                {
                    dicDBColIndexZuordnungMain.Add("MWST", "MWST_INT");
                }
                else
                {
                    dicDBColIndexZuordnungMain.Add("MWST", "MWST");
                }
            }

            dicDBColIndexZuordnungMain.Add("GKONTO_BEZ_", "GKonto Bez.");
            dicDBColIndexZuordnungMain.Add("KONTO_BEZ_", "Konto Bez.");
            dicDBColIndexZuordnungMain.Add("KOST_1_BEZ_", "Kost 1 Bez.");
            dicDBColIndexZuordnungMain.Add("KOST_2_BEZ_", "Kost 2 Bez.");
            dicDBColIndexZuordnungMain.Add("SA", "SA");
            dicDBColIndexZuordnungMain.Add("BKZ", "BKZ");
            dicDBColIndexZuordnungMain.Add("EING_DATUM", "Eing.Datum");
            dicDBColIndexZuordnungMain.Add("MW1", "Mw1");
            dicDBColIndexZuordnungMain.Add("MWST_BETRAG_1", "MwSt-Betrag 1");
            dicDBColIndexZuordnungMain.Add("MW2", "Mw2");
            dicDBColIndexZuordnungMain.Add("MWST_BETRAG_2", "MwSt-Betrag 2");
            dicDBColIndexZuordnungMain.Add("KST", "KST");
            dicDBColIndexZuordnungMain.Add("KTR", "KTR");
            dicDBColIndexZuordnungMain.Add("ZKZ", "ZKZ");
            dicDBColIndexZuordnungMain.Add("N_T", "N-T");
            dicDBColIndexZuordnungMain.Add("SK_PERCENT", "Sk-%");
            dicDBColIndexZuordnungMain.Add("SK_SKONTOABZUG", "Skontoabzug");
            dicDBColIndexZuordnungMain.Add("SK_T", "SK-T");
            dicDBColIndexZuordnungMain.Add("RA", "RA");
            dicDBColIndexZuordnungMain.Add("BLZ", "BLZ");
            dicDBColIndexZuordnungMain.Add("BANKKONTO", "Bankkonto");
            dicDBColIndexZuordnungMain.Add("VERWENDUNGSZWECK", "Verwendungszweck");
            dicDBColIndexZuordnungMain.Add("SK_FRIST", "Sk-Frist");
            dicDBColIndexZuordnungMain.Add("AUFTR_NR_", "Auftr.Nr.");
            dicDBColIndexZuordnungMain.Add("SYS_STRING_01", "SYS_STRING_01");
            dicDBColIndexZuordnungMain.Add("SYS_STRING_02", "SYS_STRING_02");
            dicDBColIndexZuordnungMain.Add("SYS_STRING_03", "SYS_STRING_03");
            dicDBColIndexZuordnungMain.Add("SYS_STRING_04", "SYS_STRING_04");
            dicDBColIndexZuordnungMain.Add("SYS_STRING_05", "SYS_STRING_05");
            dicDBColIndexZuordnungMain.Add("SYS_STRING_06", "SYS_STRING_06");
            dicDBColIndexZuordnungMain.Add("SYS_STRING_07", "SYS_STRING_07");
            dicDBColIndexZuordnungMain.Add("SYS_STRING_08", "SYS_STRING_08");
            dicDBColIndexZuordnungMain.Add("SYS_STRING_09", "SYS_STRING_09");
            dicDBColIndexZuordnungMain.Add("SYS_STRING_10", "SYS_STRING_10");
            dicDBColIndexZuordnungMain.Add("SYS_DATUM_01", "SYS_DATUM_01");
            dicDBColIndexZuordnungMain.Add("SYS_DATUM_02", "SYS_DATUM_02");
            dicDBColIndexZuordnungMain.Add("SYS_DATUM_03", "SYS_DATUM_03");
            dicDBColIndexZuordnungMain.Add("SYS_DATUM_04", "SYS_DATUM_04");
            dicDBColIndexZuordnungMain.Add("SYS_DATUM_05", "SYS_DATUM_05");
            // FIBU_BMD titles the service date "Leist.Datum"; all other systems use
            // "Leistungsdatum".
            if (fibu == FIBU.FIBU_BMD)
            {
                dicDBColIndexZuordnungMain.Add("LEISTUNGSDATUM", "Leist.Datum");
            }
            else
            {
                dicDBColIndexZuordnungMain.Add("LEISTUNGSDATUM", "Leistungsdatum");
            }

            // zweite Spalte mit den Titeln wird erzeugt
            foreach (KeyValuePair<string, string> kv in dicDBColIndexZuordnungMain)
            {
                // Turns each title into a key pointing back at its column, e.g. "Umsatz" maps back
                // to "BRUTTO"; every title must therefore be unique.
                dicIndexDBColZuordnungMain.Add(kv.Value, kv.Key);
            }

            #region Zuordnung für Split-Felder
            // The split map is the same for every accounting system and always uses the non-NIKE
            // titles, e.g. "GKONTO" maps to "Gegenkonto" and "BRUTTO" to "Umsatz".
            dicDBColIndexZuordnungSplit.Add("HEFT_ID", "HEFT_ID");
            dicDBColIndexZuordnungSplit.Add("SL_BU", "BU");
            dicDBColIndexZuordnungSplit.Add("GKONTO", "Gegenkonto");
            dicDBColIndexZuordnungSplit.Add("BUTEXT", "Text");
            dicDBColIndexZuordnungSplit.Add("KOST1", "Kost 1");
            dicDBColIndexZuordnungSplit.Add("KOST2", "Kost 2");
            dicDBColIndexZuordnungSplit.Add("KOSTMENGE", "Kost Wert");
            dicDBColIndexZuordnungSplit.Add("BELEGFELD2", "Belegfeld 2");
            dicDBColIndexZuordnungSplit.Add("BRUTTO", "Umsatz");
            dicDBColIndexZuordnungSplit.Add("NETTO", "Netto");
            // Unlike the main map, the split map always contains MWST, titled "MWST", whatever the
            // accounting system.
            dicDBColIndexZuordnungSplit.Add("MWST", "MWST");
            dicDBColIndexZuordnungSplit.Add("KST", "KST");
            dicDBColIndexZuordnungSplit.Add("KTR", "KTR");
            dicDBColIndexZuordnungSplit.Add("GKONTO_BEZ_", "GKonto Bez.");
            dicDBColIndexZuordnungSplit.Add("KOST_1_BEZ_", "Kost 1 Bez.");
            dicDBColIndexZuordnungSplit.Add("KOST_2_BEZ_", "Kost 2 Bez.");
            dicDBColIndexZuordnungSplit.Add("LEISTUNGSDATUM", "Leistungsdatum");

            // zweite Spalte mit den Titeln wird erzeugt
            foreach (KeyValuePair<string, string> kv in dicDBColIndexZuordnungSplit)
            {
                // Reverse split map, built the same way as the main one; titles must not repeat.
                dicIndexDBColZuordnungSplit.Add(kv.Value, kv.Key);
            }
            #endregion
        }

        /// <summary>
        /// Resolves StaticCustomMask to a file and caches its parsed configuration; if the file is
        /// missing, the stored mask name is blanked instead.
        /// </summary>
        private void InitStaticCustomMaskFields()
        {
            // Custom masks are not used for the AO_ValdaLia OEM; for it the mask config is always
            // cleared.
            if (!String.IsNullOrEmpty(this.StaticCustomMask) && this.OEM != OEM_TYPE.AO_ValdaLia)
            {
                string sCustomMaskPath = string.Empty;
                // The sync directory is used only when it is set and exists on disk; otherwise the
                // mask file is looked up in the data directory.
                if (!String.IsNullOrEmpty(DirectoryContext.DEF_SYNC) && Directory.Exists(DirectoryContext.DEF_SYNC))
                {
                    sCustomMaskPath = Path.Combine(DirectoryContext.DEF_SYNC, this.StaticCustomMask);
                }
                else
                {
                    sCustomMaskPath = Path.Combine(DirectoryContext.DEF_DATA, this.StaticCustomMask);
                }
                if (File.Exists(sCustomMaskPath))
                {
                    // Parses the mask file and keeps the result for GetStaticCustomMaskConfig.
                    _CustomStaticMaskConfigObject = Feld.GetFieldInputMaskConfigData(sCustomMaskPath);
                }
                else
                {
                    // The configured file is missing, so its name is blanked; the cached
                    // configuration object is not changed in this branch and keeps whatever it
                    // held before.
                    if (DicChar.ContainsKey("SYSTEM_StaticCustomMask"))
                    {
                        DicChar["SYSTEM_StaticCustomMask"] = "";
                    }
                }
            }
            else
            {
                // This branch only has a name set in the AO_ValdaLia case; that name is cleared
                // because those masks are not used there.
                if (!String.IsNullOrEmpty(this.StaticCustomMask))
                {
                    DicChar["SYSTEM_StaticCustomMask"] = "";
                }
                // Clears the cached configuration, so GetStaticCustomMaskConfig returns null
                // afterwards.
                _CustomStaticMaskConfigObject = null;
            }
        }

        /// <summary>
        /// Static lookup of the custom mask file path straight from the database, without a context
        /// instance; sCustomMaskPath stays null for AO_ValdaLia, when no active entry exists, when
        /// the name is blank, or when the file does not exist.
        /// </summary>
        public static void GetCustomMaskName(string sConnectionstring, Dirs directoryContext, out string sCustomMaskPath, int nOEM_Flag)
        {
            sCustomMaskPath = null;
            if (nOEM_Flag != (int)OEM_TYPE.AO_ValdaLia)
            {
                using (var connection = new OdbcConnection(sConnectionstring))
                {
                    connection.Open();
                    // Only rows whose INT_WERT is 1 count, so a mask name that is stored but
                    // switched off is ignored.
                    using (var command = new OdbcCommand("select CHAR_WERT, NAME FROM SYSPARA_ where NAME = 'StaticCustomMask' and INT_WERT = 1", connection))
                    {
                        using (var reader = command.ExecuteReader())
                        {
                            // Only the first row returned is used; the NAME check repeats the
                            // query's filter.
                            if (reader.Read() && reader["NAME"].ToString() == "StaticCustomMask")
                            {
                                string sCustomMaskName = reader["CHAR_WERT"].ToString().Trim();
                                if (!String.IsNullOrEmpty(sCustomMaskName))
                                {
                                    string sCustomMaskPathTemp = string.Empty;
                                    // Same directory rule as InitStaticCustomMaskFields: sync
                                    // directory if set and present, otherwise the data directory.
                                    if (!String.IsNullOrEmpty(directoryContext.DEF_SYNC) && Directory.Exists(directoryContext.DEF_SYNC))
                                    {
                                        sCustomMaskPathTemp = Path.Combine(directoryContext.DEF_SYNC, sCustomMaskName);
                                    }
                                    else
                                    {
                                        sCustomMaskPathTemp = Path.Combine(directoryContext.DEF_DATA, sCustomMaskName);
                                    }
                                    // The path is returned only if the file actually exists, so
                                    // callers can treat a non-null result as an existing file.
                                    if (File.Exists(sCustomMaskPathTemp))
                                    {
                                        sCustomMaskPath = sCustomMaskPathTemp;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Web-mask counterpart of InitStaticCustomMaskFields, with the same directory rule and the
        /// same blanking of a missing file's name, but with no OEM exclusion.
        /// </summary>
        private void InitStaticCustomWebMaskFields()
        {
            if (!String.IsNullOrEmpty(this.StaticCustomWebMask))
            {
                string sCustomMaskPath = string.Empty;
                if (!String.IsNullOrEmpty(DirectoryContext.DEF_SYNC) && Directory.Exists(DirectoryContext.DEF_SYNC))
                {
                    sCustomMaskPath = Path.Combine(DirectoryContext.DEF_SYNC, this.StaticCustomWebMask);
                }
                else
                {
                    sCustomMaskPath = Path.Combine(DirectoryContext.DEF_DATA, this.StaticCustomWebMask);
                }
                if (File.Exists(sCustomMaskPath))
                {
                    // Parses the web mask file and caches it for GetStaticCustomWebMaskConfig.
                    _CustomStaticWebMaskConfigObject = Feld.GetFieldInputMaskConfigData(sCustomMaskPath);
                }
                else
                {
                    // Missing file: the stored name is blanked while the cached web configuration
                    // object keeps its previous value.
                    if (DicChar.ContainsKey("SYSTEM_StaticCustomWebMask"))
                    {
                        DicChar["SYSTEM_StaticCustomWebMask"] = "";
                    }
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(this.StaticCustomWebMask))
                {
                    DicChar["SYSTEM_StaticCustomWebMask"] = "";
                }
                // No web mask name is set, so the cached web configuration is cleared to null.
                _CustomStaticWebMaskConfigObject = null;
            }
        }

        /// <summary>
        /// Returns the configuration cached by InitStaticCustomMaskFields; null until it has loaded
        /// one, or after it cleared it.
        /// </summary>
        public FieldInputMaskConfig GetStaticCustomMaskConfig()
        {
            return _CustomStaticMaskConfigObject;
        }

        /// <summary>
        /// Returns the configuration cached by InitStaticCustomWebMaskFields; null until it has
        /// loaded one, or after it cleared it.
        /// </summary>
        public FieldInputMaskConfig GetStaticCustomWebMaskConfig()
        {
            return _CustomStaticWebMaskConfigObject;
        }
        #endregion

        /// <summary>
        /// Export-Schnittstelle
        /// </summary>
        /// <remarks>Export-Schnittstelle</remarks>
        public bool FBASCExport
        {
            // Same DicInt-then-DicChar read, with DicChar winning, and the same 0/1 write under
            // the key "SYSTEM_FBASCExport".
            get
            {
                // VS2005 Compiler Warnung bei comparison bool with '=' or '!=' operator  OPERATOR 'Equals' ERSETZUNG
                bool FBASCExport = false;
                if (DicInt.ContainsKey("SYSTEM_FBASCExport"))
                {
                    FBASCExport = Convert.ToBoolean(DicInt["SYSTEM_FBASCExport"]);
                }
                if (DicChar.ContainsKey("SYSTEM_FBASCExport"))
                {
                    int value = 0;
                    Int32.TryParse(DicChar["SYSTEM_FBASCExport"], out value);
                    FBASCExport = Convert.ToBoolean(value);
                }
                return FBASCExport;
            }
            set
            {
                RemoveDicEntry("SYSTEM_FBASCExport");
                DicInt["SYSTEM_FBASCExport"] = Convert.ToInt32(value.Equals(true));
                SetProperty("FBASCExport", DicInt["SYSTEM_FBASCExport"]);
            }
        }

        /// <summary>
        /// XML Export Version-Schnittstelle
        /// </summary>
        /// <remarks>XML Export Version-Schnittstelle</remarks>
        public int XMLExportVersion
        {
            // Integer setting defaulting to 0; a DicChar string overrides DicInt, and an
            // unparsable string also gives 0.
            get
            {
                int XMLExportVersion = 0;
                if (DicInt.ContainsKey("SYSTEM_XMLExportVersion"))
                {
                    XMLExportVersion = DicInt["SYSTEM_XMLExportVersion"];
                }
                if (DicChar.ContainsKey("SYSTEM_XMLExportVersion"))
                {
                    int value = 0;
                    Int32.TryParse(DicChar["SYSTEM_XMLExportVersion"], out value);
                    XMLExportVersion = value;
                }
                return XMLExportVersion;
            }
            set
            {
                RemoveDicEntry("SYSTEM_XMLExportVersion");
                // Stored without validation; SetProperty receives the name "XMLExportVersion".
                DicInt["SYSTEM_XMLExportVersion"] = value;
                SetProperty("XMLExportVersion", DicInt["SYSTEM_XMLExportVersion"]);
            }
        }


        /// <summary>
        /// ExtDms exportiere onlineAnnotations und Branding (obwohl REPACE_ALLE_DOC ist true)
        /// <remarks>für AT</remarks>
        /// </summary>
        public bool ExtDmsExportWithAnnoBranding
        {
            // Unlike the other flags, the DicChar value is only consulted when DicInt has no
            // entry, so here a DicInt value takes precedence over DicChar.
            get
            {
                bool bExtDmsExportWithAnnoBranding = false;
                if (DicInt.ContainsKey("SYSTEM_EXTDMS_ANNOBRANDING"))
                {
                    bExtDmsExportWithAnnoBranding = Convert.ToBoolean(DicInt["SYSTEM_EXTDMS_ANNOBRANDING"]);
                }
                else if (DicChar.ContainsKey("SYSTEM_EXTDMS_ANNOBRANDING"))
                {
                    int value = 0;
                    Int32.TryParse(DicChar["SYSTEM_EXTDMS_ANNOBRANDING"], out value);
                    bExtDmsExportWithAnnoBranding = Convert.ToBoolean(value);
                }
                return bExtDmsExportWithAnnoBranding;
            }
            set
            {
                RemoveDicEntry("SYSTEM_EXTDMS_ANNOBRANDING");
                DicInt["SYSTEM_EXTDMS_ANNOBRANDING"] = Convert.ToInt32(value.Equals(true));
                // The name passed to SetProperty is "EXTDMS_ANNOBRANDING", which differs from the
                // C# property name.
                SetProperty("EXTDMS_ANNOBRANDING", DicInt["SYSTEM_EXTDMS_ANNOBRANDING"]);
            }
        }

        /// <summary>
        /// Unicode-Wörter werden mit Suchtext gespeichert, nicht mit Trefferliste aus Suche für Uniview
        /// </summary>
        public bool UV_SEARCH_LIKE_HINT
        {
            // Read through the boolean cache helper under "UV_SEARCH_LIKE_HINT", with false as the
            // value when nothing is stored.
            get
            {
                return GetSystemBooleanCacheProperty("UV_SEARCH_LIKE_HINT", false);
            }
            set
            {
                SetSystemBooleanCacheProperty("UV_SEARCH_LIKE_HINT", value);
            }
        }

        /// <summary>
        /// DenyOCRParallel verhindert die parallele Ausführung der OCR-Abfrage auf Dokument-Ebene und File-Ebene.
        /// </summary>
        public bool DenyOCRParallel
        {
            // Plain auto-property held only in memory; it is not read from or written to DicInt,
            // DicChar or SetProperty.
            get;
            set;
        }

        /// <summary>
        /// Definiert ob in der Konfigurations-Maske die Felder der BuKonto im Fussbereich ausgegeben werden.
        /// ACHTUNG Performance: Das laden der Kostenstelle bzw. des Sachkontos ist zeitlich aufwendig.
        /// </summary>
        /// <remarks>ACHTUNG Performance: Das Laden von SK Kostenstelle und Sachkonto ist zeitlich aufwendig</remarks>
        public bool ApendedFieldsInMask
        {
            // For FIBU_NIKE the getter always returns false without looking at the dictionaries;
            // for other systems it uses the usual DicInt-then-DicChar read.
            get
            {
                if (Fibu == FIBU.FIBU_NIKE) return false;
                // VS2005 Compiler Warnung bei comparison bool with '=' or '!=' operator  OPERATOR 'Equals' ERSETZUNG
                bool ApendedFieldsInMask = false;
                if (DicInt.ContainsKey("SYSTEM_ApendedFieldsInMask"))
                {
                    ApendedFieldsInMask = Convert.ToBoolean(DicInt["SYSTEM_ApendedFieldsInMask"]);
                }
                if (DicChar.ContainsKey("SYSTEM_ApendedFieldsInMask"))
                {
                    int value = 0;
                    Int32.TryParse(DicChar["SYSTEM_ApendedFieldsInMask"], out value);
                    ApendedFieldsInMask = Convert.ToBoolean(value);
                }
                return ApendedFieldsInMask;
            }
            set
            {
                // Writes are ignored entirely for FIBU_NIKE, so nothing is stored or passed to
                // SetProperty in that case.
                if (Fibu == FIBU.FIBU_NIKE) return;
                RemoveDicEntry("SYSTEM_ApendedFieldsInMask");
                DicInt["SYSTEM_ApendedFieldsInMask"] = Convert.ToInt32(value.Equals(true));
                SetProperty("ApendedFieldsInMask", DicInt["SYSTEM_ApendedFieldsInMask"]);
            }
        }

        /// <summary>
        /// ShowLoginUserList (true = Benutzernamen im Login-Dialog anzeigen; false = Benutzernamen im Login-Dialog nicht anzeigen)
        /// </summary>
        public bool ShowLoginUserList
        {
            get
            {
                // Defaults to true, so user names are shown in the login dialog unless the cached
                // setting says otherwise.
                return GetSystemBooleanCacheProperty("SHOW_LOGIN_USER_LIST", true);
            }
            set
            {
                SetSystemBooleanCacheProperty("SHOW_LOGIN_USER_LIST", value);
            }
        }

        /// <summary>
        /// Multibuchungsschnittstelle aktivieren
        /// </summary>
        /// <remarks>true = -1 im NETWORKINI ist auszuwerten und EG zu aktivieren, weils im Outlook dauert</remarks>
        public bool MBS_Flag
        {
            // Same read/write pattern under the key "SYSTEM_MBS_Flag"; any non-zero stored number,
            // including -1, reads as true.
            get
            {
                // VS2005 Compiler Warnung bei comparison bool with '=' or '!=' operator  OPERATOR 'Equals' ERSETZUNG
                bool bProperty = false;
                if (DicInt.ContainsKey("SYSTEM_MBS_Flag"))
                {
                    bProperty = Convert.ToBoolean(DicInt["SYSTEM_MBS_Flag"]);
                }
                if (DicChar.ContainsKey("SYSTEM_MBS_Flag"))
                {
                    int value = 0;
                    Int32.TryParse(DicChar["SYSTEM_MBS_Flag"], out value);
                    bProperty = Convert.ToBoolean(value);
                }
                return bProperty;
            }
            set
            {
                // Written like the other flags: any stale DicChar entry must be gone, then 0 or 1
                // goes into DicInt and on to SetProperty as "MBS_Flag".
                RemoveDicEntry("SYSTEM_MBS_Flag");
                DicInt["SYSTEM_MBS_Flag"] = Convert.ToInt32(value.Equals(true));
                SetProperty("MBS_Flag", DicInt["SYSTEM_MBS_Flag"]);
            }
        }
    }
}
