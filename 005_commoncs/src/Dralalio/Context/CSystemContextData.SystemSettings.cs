/*
 * Presents system-wide settings of CSystemContextData as typed properties drawn from two stores.
 * Most flags live in the shared DicInt and DicChar dictionaries. Their getters start from a fixed
 * default, take the DicInt entry, and then usually let a DicChar string override it. The typical
 * setter calls RemoveDicEntry, stores 0 or 1 in DicInt and forwards that number to
 * base.SetProperty under the key without its SYSTEM_ prefix. The workflow monitor and redirect
 * types, AllowUVFileAdd and StackTransferByUser instead open a fresh ODBC connection on
 * _sBririvanConnStr for every access and use LoadSysPara and SaveSysPara. OEM links several
 * entries: a set SYSTEM_SBA outranks SYSTEM_OEM, and its setter either clears or reloads the
 * static custom mask.
 */
using System;
using System.Data.Odbc;
using System.Linq;
using UAManagement;
using UAManagement.Context;
using UAManagement.Helpers;
using Dralalio.Context;

namespace Dralalio.Context
{
    public partial class CSystemContextData : CBaseContext
    {
        /// <summary>
        /// This is the only dictionary flag here that defaults to true when neither dictionary has
        /// the key. DicChar is read after DicInt, so a string entry wins when both exist. A string
        /// that fails int.TryParse becomes 0 and so false. For example, "yes" gives false, while
        /// "2" gives true because Convert.ToBoolean treats any nonzero int as true.
        /// </summary>
        public bool WorkflowInquiryActivated
        {
            get
            {
                bool blnVal = true;
                if (DicInt.ContainsKey("SYSTEM_WORKFLOW_INQUIRY_ACTIVATED"))
                {
                    blnVal = Convert.ToBoolean(DicInt["SYSTEM_WORKFLOW_INQUIRY_ACTIVATED"]);
                }
                if (DicChar.ContainsKey("SYSTEM_WORKFLOW_INQUIRY_ACTIVATED"))
                {
                    int result = 0;
                    int.TryParse(DicChar["SYSTEM_WORKFLOW_INQUIRY_ACTIVATED"], out result);
                    blnVal = Convert.ToBoolean(result);
                }
                return blnVal;
            }
            set
            {
                // The flag setters share one order: RemoveDicEntry first, then the new 0 or 1 in
                // DicInt, then base.SetProperty with the same number. The DicInt entry written
                // here is what the getter reads next.
                RemoveDicEntry("SYSTEM_WORKFLOW_INQUIRY_ACTIVATED");

                DicInt["SYSTEM_WORKFLOW_INQUIRY_ACTIVATED"] = Convert.ToInt32(value.Equals(true));

                base.SetProperty<int>("WORKFLOW_INQUIRY_ACTIVATED", DicInt["SYSTEM_WORKFLOW_INQUIRY_ACTIVATED"]);
            }
        }

        /// <summary>
        /// Defaults to false. Otherwise it keeps the same DicInt-then-DicChar precedence, where a
        /// string that cannot be parsed reads as false.
        /// </summary>
        public bool ArchiveOnSendWorkflow
        {
            get
            {
                bool blnVal = false;
                if (DicInt.ContainsKey("SYSTEM_ARCHIVE_ON_SEND_WORKFLOW"))
                {
                    blnVal = Convert.ToBoolean(DicInt["SYSTEM_ARCHIVE_ON_SEND_WORKFLOW"]);
                }
                if (DicChar.ContainsKey("SYSTEM_ARCHIVE_ON_SEND_WORKFLOW"))
                {
                    int result = 0;
                    int.TryParse(DicChar["SYSTEM_ARCHIVE_ON_SEND_WORKFLOW"], out result);
                    blnVal = Convert.ToBoolean(result);
                }
                return blnVal;
            }
            set
            {
                RemoveDicEntry("SYSTEM_ARCHIVE_ON_SEND_WORKFLOW");

                DicInt["SYSTEM_ARCHIVE_ON_SEND_WORKFLOW"] = Convert.ToInt32(value.Equals(true));

                base.SetProperty<int>("ARCHIVE_ON_SEND_WORKFLOW", DicInt["SYSTEM_ARCHIVE_ON_SEND_WORKFLOW"]);

            }
        }

        /// <summary>
        /// Same pattern as ArchiveOnSendWorkflow, but under its own SYSTEM_ key and forwarded as
        /// ARCHIVE_ON_FETCH_WORKFLOW.
        /// </summary>
        public bool ArchiveOnFetchWorkflow
        {
            get
            {
                bool blnVal = false;
                if (DicInt.ContainsKey("SYSTEM_ARCHIVE_ON_FETCH_WORKFLOW"))
                {
                    blnVal = Convert.ToBoolean(DicInt["SYSTEM_ARCHIVE_ON_FETCH_WORKFLOW"]);
                }
                if (DicChar.ContainsKey("SYSTEM_ARCHIVE_ON_FETCH_WORKFLOW"))
                {
                    int result = 0;
                    int.TryParse(DicChar["SYSTEM_ARCHIVE_ON_FETCH_WORKFLOW"], out result);
                    blnVal = Convert.ToBoolean(result);
                }
                return blnVal;
            }
            set
            {
                RemoveDicEntry("SYSTEM_ARCHIVE_ON_FETCH_WORKFLOW");

                DicInt["SYSTEM_ARCHIVE_ON_FETCH_WORKFLOW"] = Convert.ToInt32(value.Equals(true));

                base.SetProperty<int>("ARCHIVE_ON_FETCH_WORKFLOW", DicInt["SYSTEM_ARCHIVE_ON_FETCH_WORKFLOW"]);

            }
        }

        /// <summary>
        /// Standard dictionary flag with a false default. Note that the stored key writes
        /// EXTERNUSER as one word.
        /// </summary>
        public bool WorkflowWithExternUser
        {
            get
            {
                bool blnVal = false;
                if (DicInt.ContainsKey("SYSTEM_WORKFLOW_WITH_EXTERNUSER"))
                {
                    blnVal = Convert.ToBoolean(DicInt["SYSTEM_WORKFLOW_WITH_EXTERNUSER"]);
                }
                if (DicChar.ContainsKey("SYSTEM_WORKFLOW_WITH_EXTERNUSER"))
                {
                    int result = 0;
                    int.TryParse(DicChar["SYSTEM_WORKFLOW_WITH_EXTERNUSER"], out result);
                    blnVal = Convert.ToBoolean(result);
                }
                return blnVal;
            }
            set
            {
                RemoveDicEntry("SYSTEM_WORKFLOW_WITH_EXTERNUSER");

                DicInt["SYSTEM_WORKFLOW_WITH_EXTERNUSER"] = Convert.ToInt32(value.Equals(true));

                base.SetProperty<int>("WORKFLOW_WITH_EXTERNUSER", DicInt["SYSTEM_WORKFLOW_WITH_EXTERNUSER"]);
            }
        }

        /// <summary>
        /// Each read opens a new ODBC connection and calls LoadSysPara with the fixed argument 4.
        /// The backing field is therefore refreshed on every get and never served from memory
        /// alone. A connection or query exception reaches the caller, unlike in AllowUVFileAdd and
        /// StackTransferByUser, which catch it.
        /// </summary>
        public WorlflowMonitorViewTypes WorkflowMonitorRunningViewType
        {
            get
            {
                using (OdbcConnection netObj = new OdbcConnection(_sBririvanConnStr))
                {
                    netObj.Open();
                    _workflowMonitorViewType_Runnings = (WorlflowMonitorViewTypes)LoadSysPara("WORKFLOW_MONITOR_RUNNING_VIEWTYPE", 4, netObj);
                    return _workflowMonitorViewType_Runnings;
                }
            }
            // The enum is saved as its integer together with two empty string arguments. The field
            // is updated only after SaveSysPara returns, so a save that throws leaves the field as
            // it was.
            set
            {
                using (OdbcConnection netObj = new OdbcConnection(_sBririvanConnStr))
                {
                    netObj.Open();
                    SaveSysPara("WORKFLOW_MONITOR_RUNNING_VIEWTYPE", (int)value, "", "", netObj);
                    _workflowMonitorViewType_Runnings = value;
                }
            }
        }

        /// <summary>
        /// Same load and save pattern as WorkflowMonitorRunningViewType, but it uses its own
        /// parameter name and the _workflowMonitorViewType_Archived field.
        /// </summary>
        public WorlflowMonitorViewTypes WorkflowMonitorArchivedViewType
        {
            get
            {
                using (OdbcConnection netObj = new OdbcConnection(_sBririvanConnStr))
                {
                    netObj.Open();
                    _workflowMonitorViewType_Archived = (WorlflowMonitorViewTypes)LoadSysPara("WORKFLOW_MONITOR_ARCHIVED_VIEWTYPE", 4, netObj);
                    return _workflowMonitorViewType_Archived;
                }
            }
            set
            {
                using (OdbcConnection netObj = new OdbcConnection(_sBririvanConnStr))
                {
                    netObj.Open();
                    SaveSysPara("WORKFLOW_MONITOR_ARCHIVED_VIEWTYPE",(int)value,"","", netObj);
                    _workflowMonitorViewType_Archived = value;
                }
            }
        }

        /// <summary>
        /// WorkflowRedirect, WorkflowRueckfrage and WorkflowPostbackElapsedAction read different
        /// parameters but all assign the one _workflowRedirect field. That field holds whichever of
        /// the three was read or written last, while each getter returns its own freshly loaded
        /// value.
        /// </summary>
        public WorkflowRedirectTypes WorkflowRedirect
        {
            get
            {
                using (OdbcConnection netObj = new OdbcConnection(_sBririvanConnStr))
                {
                    netObj.Open();
                    _workflowRedirect = (WorkflowRedirectTypes)LoadSysPara("WORKFLOW_REDIRECT_ACTION", 2, netObj);
                }
                // Returning after the using block gives the same result as returning inside it:
                // the connection is disposed before the caller receives the value.
                return _workflowRedirect;
            }
            set
            {
                using (OdbcConnection netObj = new OdbcConnection(_sBririvanConnStr))
                {
                    netObj.Open();
                    SaveSysPara("WORKFLOW_REDIRECT_ACTION", (int)value, "", "", netObj);
                    _workflowRedirect = value;
                }
            }
        }

        /// <summary>
        /// Loads WORKFLOW_RUECKFRAGE_ACTION with the fixed argument 2, the same as the redirect
        /// action, then casts it to WorkflowRedirectTypes.
        /// </summary>
        public WorkflowRedirectTypes WorkflowRueckfrage
        {
            get
            {
                using (OdbcConnection netObj = new OdbcConnection(_sBririvanConnStr))
                {
                    netObj.Open();
                    _workflowRedirect = (WorkflowRedirectTypes)LoadSysPara("WORKFLOW_RUECKFRAGE_ACTION", 2, netObj);
                    return _workflowRedirect;
                }
            }
            set
            {
                using (OdbcConnection netObj = new OdbcConnection(_sBririvanConnStr))
                {
                    netObj.Open();
                    // Persists its own parameter, but it also overwrites the shared
                    // _workflowRedirect field, which WorkflowRedirect uses too.
                    SaveSysPara("WORKFLOW_RUECKFRAGE_ACTION", (int)value, "", "", netObj);
                    _workflowRedirect = value;
                }
            }
        }

        /// <summary>
        /// Third user of the shared _workflowRedirect field. Each get opens a connection and
        /// reloads WORKFLOW_POSTBACK_ELAPSED_ACTION.
        /// </summary>
        public WorkflowRedirectTypes WorkflowPostbackElapsedAction
        {
            get
            {
                using (OdbcConnection netObj = new OdbcConnection(_sBririvanConnStr))
                {
                    netObj.Open();
                    _workflowRedirect = (WorkflowRedirectTypes)LoadSysPara("WORKFLOW_POSTBACK_ELAPSED_ACTION", 2, netObj);
                    return _workflowRedirect;
                }
            }
            set
            {
                using (OdbcConnection netObj = new OdbcConnection(_sBririvanConnStr))
                {
                    netObj.Open();
                    SaveSysPara("WORKFLOW_POSTBACK_ELAPSED_ACTION", (int)value, "", "", netObj);
                    _workflowRedirect = value;
                }
            }
        }

        /// <summary>
        /// The getter starts at 0, takes the DicInt value, and then lets DicChar override it.
        /// int.TryParse sets its out argument to 0 on failure, so an unparsable string discards a
        /// valid int: DicInt 3 with DicChar "x" returns (DocPositionTypes)0. The cast does not
        /// check that the number is a defined member.
        /// </summary>
        public DocPositionTypes DocPosition
        {
            get
            {
                int val = 0;
                if (DicInt.ContainsKey("SYSTEM_DOC_POSITION"))
                {
                    val = DicInt["SYSTEM_DOC_POSITION"];
                }
                if (DicChar.ContainsKey("SYSTEM_DOC_POSITION"))
                {
                    int.TryParse(DicChar["SYSTEM_DOC_POSITION"], out val);
                }

                return (DocPositionTypes)val;
            }
            set
            {
                // The enum is stored as its integer and forwarded under DOC_POSITION.
                RemoveDicEntry("SYSTEM_DOC_POSITION");

                DicInt["SYSTEM_DOC_POSITION"] = (int)value;

                base.SetProperty<int>("DOC_POSITION", DicInt["SYSTEM_DOC_POSITION"]);
            }
        }

        /// <summary>
        /// Read-only and taken only from DicInt. A missing key, or a value held only in DicChar,
        /// gives 0.
        /// </summary>
        public int DBRevisionLevel
        {
            get
            {
                int val = 0;
                if (DicInt.ContainsKey("SYSTEM_DBRevisionLevel"))
                {
                    val = DicInt["SYSTEM_DBRevisionLevel"];
                }
                return val;
            }
        }
        /// <summary>
        /// These accessors return fields assigned elsewhere in the class exactly as they are, with
        /// no loading or null check.
        /// </summary>
        public CDatevContext DatevContext { get { return _datevContext; } }
        public CWacContext WacContext { get { return _wacContext; } }
        public CAdataContext AdataContext { get { return _adataContext; } }
        public CDorrinexContext AddsionContext { get { return _addsionContext; } }
        public CDBContext DBContext { get { return _dbContext; } }
        public Dirs DirectoryContext { get { return _directoryContext; } }
        public CLOContext LoContext { get { return _loContext; } }

        public FIBU Fibu { get { return _fibu; } }
        public string FibuExtension { get { return _sFibuExtension; } }

        /// <summary>
        /// True only for the exact string "1". Values such as " 1", "true" or null give false.
        /// </summary>
        public bool ServiceMode
        {
            get
            {
                return (_sServiceMode == "1");
            }
        }
        /// <summary>
        /// Read-only and taken only from DicInt. The same key in DicChar is read by LastUpdate as a
        /// date instead.
        /// </summary>
        public int ARCVER
        {
            get
            {
                int val = 0;
                if (DicInt.ContainsKey("SYSTEM_ARCVER"))
                {
                    val = DicInt["SYSTEM_ARCVER"];
                }
                return val;
            }
        }

        /// <summary>
        /// Parses the DicChar string under SYSTEM_ARCVER as a date. If the key is absent, the
        /// result is the current time at the call. If the string cannot be parsed,
        /// DateTime.TryParse sets val to DateTime.MinValue, and the DateTime.Now default is lost.
        /// </summary>
        public DateTime LastUpdate
        {
            get
            {
                DateTime val = DateTime.Now;
                if (DicChar.ContainsKey("SYSTEM_ARCVER"))
                {
                    DateTime.TryParse(DicChar["SYSTEM_ARCVER"], out val);
                }
                return val;
            }
        }

        /// <summary>
        /// Any exception while opening the connection or loading the parameter is caught and
        /// treated as 0. Only a stored value of exactly 1 gives true, so 2 or -1 give false, unlike
        /// the dictionary flags, where any nonzero value counts.
        /// </summary>
        public bool AllowUVFileAdd
        {
            get
            {
                int result = 0;
                try
                {
                    using (OdbcConnection netObj = new OdbcConnection(_sBririvanConnStr))
                    {
                        netObj.Open();
                        result = LoadSysPara("ALLOW_UV_FILE_ADD", 0, netObj);
                    }
                }
                catch
                {
                    result = 0;
                }
                return result == 1;
            }
        }
        /// <summary>
        /// Standard dictionary flag with a false default. The setter forwards the DicInt value
        /// under FR.
        /// </summary>
        public bool FieldRightEnabled
        {
            get
            {
                bool blnVal = false;
                if (DicInt.ContainsKey("SYSTEM_FR"))
                {
                    blnVal = Convert.ToBoolean(DicInt["SYSTEM_FR"]);
                }
                if (DicChar.ContainsKey("SYSTEM_FR"))
                {
                    int result = 0;
                    int.TryParse(DicChar["SYSTEM_FR"], out result);
                    blnVal = Convert.ToBoolean(result);
                }
                return blnVal;
            }
            set
            {
                RemoveDicEntry("SYSTEM_FR");

                DicInt["SYSTEM_FR"] = Convert.ToInt32(value.Equals(true));

                base.SetProperty("FR", DicInt["SYSTEM_FR"]);
            }
        }
        /// <summary>
        /// Precedence here differs from most flags. Because of the else-if, DicChar is consulted
        /// only when DicInt lacks MODUS_ARCHIVE_INT, so an int entry beats a string entry. The key
        /// has no SYSTEM_ prefix and is forwarded as ARCHIVE_INT.
        /// </summary>
        public bool ArchiveIntern
        {
            get
            {
                bool blnVal = false;
                if (DicInt.ContainsKey("MODUS_ARCHIVE_INT"))
                {
                    blnVal = Convert.ToBoolean(DicInt["MODUS_ARCHIVE_INT"]);
                }
                else if (DicChar.ContainsKey("MODUS_ARCHIVE_INT"))
                {
                    int result = 0;
                    int.TryParse(DicChar["MODUS_ARCHIVE_INT"], out result);
                    blnVal = Convert.ToBoolean(result);
                }
                return blnVal;
            }
            set
            {
                RemoveDicEntry("MODUS_ARCHIVE_INT");

                DicInt["MODUS_ARCHIVE_INT"] = Convert.ToInt32(value.Equals(true));

                base.SetProperty("ARCHIVE_INT", DicInt["MODUS_ARCHIVE_INT"]);
            }
        }
        /// <summary>
        /// A view over OEM that is true only when OEM is SBA. Assigning false always switches OEM
        /// to NONE, so a NOVA setting is replaced too.
        /// </summary>
        public bool SBA
        {
            get
            {
                var val = OEM == OEM_TYPE.SBA;
                return val;
            }
            set
            {
                if (value)
                {
                    OEM = OEM_TYPE.SBA;
                }
                else
                {
                    OEM = OEM_TYPE.NONE;
                }

            }
        }
        /// <summary>
        /// Gets or Sets the current client modfe.
        /// </summary>
        public OEM_TYPE OEM
        {
            // SYSTEM_SBA is checked first in both dictionaries. If either holds a nonzero value,
            // the result is SBA and SYSTEM_OEM is never consulted.
            get //SYSTEM_OEM
            {
                var result = OEM_TYPE.NONE;
                if (DicInt.ContainsKey("SYSTEM_SBA") && Convert.ToBoolean(DicInt["SYSTEM_SBA"]))
                {
                    result = OEM_TYPE.SBA;
                }
                if (DicChar.ContainsKey("SYSTEM_SBA"))
                {
                    int value = 0;
                    int.TryParse(DicChar["SYSTEM_SBA"], out value);
                    if (Convert.ToBoolean(value))
                    {
                        result = OEM_TYPE.SBA;
                    }
                }
                // SYSTEM_OEM decides only when SBA is not set: the DicInt number is cast, then a
                // DicChar string overrides it. Enum.TryParse accepts member names or numeric
                // strings, so "2" maps to the member with value 2, which the setter writes for
                // NOVA. A string that does not parse sets result to the enum's zero value,
                // discarding the DicInt result.
                if (result != OEM_TYPE.SBA)
                {
                    if (DicInt.ContainsKey("SYSTEM_OEM"))
                    {
                        result = (OEM_TYPE)DicInt["SYSTEM_OEM"];
                    }
                    if (DicChar.ContainsKey("SYSTEM_OEM"))
                    {
                        Enum.TryParse(DicChar["SYSTEM_OEM"], out result);
                    }
                }
                return result;
            }
            set
            {
                //OEM value is an Enum
                RemoveDicEntry("SYSTEM_OEM");

                //Start: Temp. soely for Backwards compatibility
                RemoveDicEntry("SYSTEM_SBA");
                // Both keys are written so that code reading SYSTEM_SBA and code reading
                // SYSTEM_OEM agree. For a value outside these three cases, nothing new is written
                // after the removals. This setter changes only the dictionaries and never calls
                // base.SetProperty.
                switch (value)
                {
                    case OEM_TYPE.NONE:
                        DicInt["SYSTEM_SBA"] = 0;
                        DicInt["SYSTEM_OEM"] = 0;
                        break;
                    case OEM_TYPE.SBA:
                        DicInt["SYSTEM_SBA"] = 1;
                        DicInt["SYSTEM_OEM"] = 1;
                        break;
                    case OEM_TYPE.NOVA:
                        DicInt["SYSTEM_SBA"] = 0;
                        DicInt["SYSTEM_OEM"] = 2;
                        break;
                    default:
                        break;
                }
                //End: Temp. soely for Backwards compatibility

                if (value == OEM_TYPE.SBA)
                {
                    // Switching to SBA blanks the static custom mask string and drops the cached
                    // mask config object.
                    DicChar["SYSTEM_StaticCustomMask"] = "";

                    if (_CustomStaticMaskConfigObject != null)
                    {
                        _CustomStaticMaskConfigObject = null;
                    }
                }
                else
                {

                    // Any non-SBA value, including NONE and NOVA, reloads the StaticCustomMask
                    // parameter over a fresh connection and keeps only its values string; the
                    // active flag and config string are not used. InitStaticCustomMaskFields runs
                    // after the string is stored so it sees the new mask. Because the catch only
                    // rethrows, a database failure skips that initialisation and reaches the
                    // caller.
                    try
                    {
                        //Move from context to property
                        int? dbIsActive = -1;
                        string dbMaskValuesString = string.Empty;
                        string dbMaskConfigString = string.Empty;
                        using (OdbcConnection netObj = new OdbcConnection(_sBririvanConnStr))
                        {
                            netObj.Open();
                            LoadSysPara("StaticCustomMask", ref dbIsActive, ref dbMaskValuesString, ref dbMaskConfigString, netObj);
                        }
                        DicChar["SYSTEM_StaticCustomMask"] = dbMaskValuesString;
                    }
                    catch (Exception)
                    {
                        throw;
                    }

                    InitStaticCustomMaskFields();
                }

            } //SYSTEM_OEM
        }
        /// <summary>
        /// Standard dictionary flag with a false default, where DicChar overrides DicInt.
        /// </summary>
        public bool SBA_EXTERN
        {
            get
            {
                bool val = false;
                if (DicInt.ContainsKey("SYSTEM_SBA_EXTERN"))
                {
                    val = Convert.ToBoolean(DicInt["SYSTEM_SBA_EXTERN"]);
                }
                if (DicChar.ContainsKey("SYSTEM_SBA_EXTERN"))
                {
                    int result = 0;
                    int.TryParse(DicChar["SYSTEM_SBA_EXTERN"], out result);
                    val = Convert.ToBoolean(result);
                }
                return val;
            }
            set
            {
                // This setter updates only DicInt and does not call base.SetProperty, unlike most
                // flags here.
                RemoveDicEntry("SYSTEM_SBA_EXTERN");

                DicInt["SYSTEM_SBA_EXTERN"] = Convert.ToInt32(value.Equals(true));
            }
        }
        /// <summary>
        /// The SBAFix setter also assigns this flag, so any change to SBAFix changes this one as
        /// well.
        /// </summary>
        public bool DeleteFixDocOnlyAfterExportMode
        {
            get //DELETE_ONLY_AFTER_EXPORT_MODE
            {
                bool val = false;
                if (DicInt.ContainsKey("SYSTEM_DELETE_ONLY_AFTER_EXPORT_MODE"))
                {
                    val = Convert.ToBoolean(DicInt["SYSTEM_DELETE_ONLY_AFTER_EXPORT_MODE"]);
                }
                if (DicChar.ContainsKey("SYSTEM_DELETE_ONLY_AFTER_EXPORT_MODE"))
                {
                    int result = 0;
                    int.TryParse(DicChar["SYSTEM_DELETE_ONLY_AFTER_EXPORT_MODE"], out result);
                    val = Convert.ToBoolean(result);
                }
                return val;
            }
            set
            {
                RemoveDicEntry("SYSTEM_DELETE_ONLY_AFTER_EXPORT_MODE");

                DicInt["SYSTEM_DELETE_ONLY_AFTER_EXPORT_MODE"] = Convert.ToInt32(value.Equals(true));

                base.SetProperty("DELETE_ONLY_AFTER_EXPORT_MODE", DicInt["SYSTEM_DELETE_ONLY_AFTER_EXPORT_MODE"]);
            } //DELETE_ONLY_AFTER_EXPORT_MODE
        }

        /// <summary>
        /// Returns an empty string when the key is absent. The setter writes DicChar directly
        /// without calling RemoveDicEntry first and forwards the raw value under UA_WEB_HOST_URI.
        /// </summary>
        public string UAWebHostUri
        {
            get
            {
                var val = "";
                if (DicChar.ContainsKey("SYSTEM_UA_WEB_HOST_URI"))//UA_WEB_HOST_URI 
                {
                    val = DicChar["SYSTEM_UA_WEB_HOST_URI"];
                }
                return val;
            }
            set
            {
                DicChar["SYSTEM_UA_WEB_HOST_URI"] = value;
                base.SetProperty("UA_WEB_HOST_URI", value);
            }
        }

        /// <summary>
        /// Both directions go through the shared string cache helpers under WIN_KTO_STD_DOMAIN
        /// instead of touching the dictionaries here.
        /// </summary>
        public string WinKtoStdDomain
        {
            get
            {
                return GetSystemStringCacheProperty("WIN_KTO_STD_DOMAIN", "");
            }
            set
            {
                SetSystemStringCacheProperty("WIN_KTO_STD_DOMAIN", value);
            }

        }

        /// <summary>
        /// Standard dictionary flag with a false default, forwarded as
        /// DELETE_ONLY_AFTER_EXPORT_DMS_TYPE.
        /// </summary>
        public bool DeleteFixDocOnlyAfterExportDMSType
        {
            get //DELETE_ONLY_AFTER_EXPORT_DMS_TYPE
            {
                bool val = false;
                if (DicInt.ContainsKey("SYSTEM_DELETE_ONLY_AFTER_EXPORT_DMS_TYPE"))
                {
                    val = Convert.ToBoolean(DicInt["SYSTEM_DELETE_ONLY_AFTER_EXPORT_DMS_TYPE"]);
                }
                if (DicChar.ContainsKey("SYSTEM_DELETE_ONLY_AFTER_EXPORT_DMS_TYPE"))
                {
                    int result = 0;
                    int.TryParse(DicChar["SYSTEM_DELETE_ONLY_AFTER_EXPORT_DMS_TYPE"], out result);
                    val = Convert.ToBoolean(result);
                }
                return val;
            }
            set
            {
                RemoveDicEntry("SYSTEM_DELETE_ONLY_AFTER_EXPORT_DMS_TYPE");

                DicInt["SYSTEM_DELETE_ONLY_AFTER_EXPORT_DMS_TYPE"] = Convert.ToInt32(value.Equals(true));

                base.SetProperty("DELETE_ONLY_AFTER_EXPORT_DMS_TYPE", DicInt["SYSTEM_DELETE_ONLY_AFTER_EXPORT_DMS_TYPE"]);
            } //DELETE_ONLY_AFTER_EXPORT_DMS_TYPE
        }
        /// <summary>
        /// Standard dictionary flag read, where DicChar overrides DicInt and the default is false.
        /// </summary>
        public bool SBAFix
        {
            get
            {
                bool val = false;
                if (DicInt.ContainsKey("SYSTEM_SBA_FIX"))
                {
                    val = Convert.ToBoolean(DicInt["SYSTEM_SBA_FIX"]);
                }
                if (DicChar.ContainsKey("SYSTEM_SBA_FIX"))
                {
                    int result = 0;
                    int.TryParse(DicChar["SYSTEM_SBA_FIX"], out result);
                    val = Convert.ToBoolean(result);
                }
                return val;
            }
            // The linked flag follows in both directions: assigning false here also clears
            // DeleteFixDocOnlyAfterExportMode, even if it had been turned on separately. It is
            // assigned before SYSTEM_SBA_FIX, so if that assignment throws, SBA_FIX keeps its old
            // value.
            set
            {
                //Ist der Modi SBA_FIX aktiv, wird automatisch der Modi DELETE_ONLY_AFTER_EXPORT_MODE auch aktiv
                DeleteFixDocOnlyAfterExportMode = value;

                RemoveDicEntry("SYSTEM_SBA_FIX");

                DicInt["SYSTEM_SBA_FIX"] = Convert.ToInt32(value.Equals(true));

                base.SetProperty("SBA_FIX", DicInt["SYSTEM_SBA_FIX"]);
            }
        }
        /// <summary>
        /// If loading throws, the getter returns UNDEFINED and also stores it in
        /// _StackTransferUser. A loaded integer is cast to the enum without a range check.
        /// </summary>
        public STACK_TRANSFER_RIGHTS StackTransferByUser
        {
            get
            {
                try
                {
                    using (OdbcConnection netObj = new OdbcConnection(_sBririvanConnStr))
                    {
                        netObj.Open();
                        _StackTransferUser = (STACK_TRANSFER_RIGHTS)LoadSysPara("STACK_TRANSFER_RIGHTS", 0, netObj);
                    }
                }
                catch
                {
                    _StackTransferUser = STACK_TRANSFER_RIGHTS.UNDEFINED;
                }
                return _StackTransferUser;
            }
            set
            {
                // The field is assigned before the connection opens. If the save throws, the
                // in-memory value already shows the new setting while the database does not.
                _StackTransferUser = value;
                using (OdbcConnection netObj = new OdbcConnection(_sBririvanConnStr))
                {
                    netObj.Open();
                    SaveSysPara("STACK_TRANSFER_RIGHTS", (int)_StackTransferUser, string.Empty, string.Empty, netObj);

                }
            }
        }
        /// <summary>
        /// Standard dictionary flag, where DicChar overrides DicInt and the default is false.
        /// </summary>
        public bool AutoArcOcr
        {
            get
            {
                bool blnVal = false;
                if (DicInt.ContainsKey("SYSTEM_AUTO_ARC_OCR"))
                {
                    blnVal = Convert.ToBoolean(DicInt["SYSTEM_AUTO_ARC_OCR"]);
                }
                if (DicChar.ContainsKey("SYSTEM_AUTO_ARC_OCR"))
                {
                    int result = 0;
                    int.TryParse(DicChar["SYSTEM_AUTO_ARC_OCR"], out result);
                    blnVal = Convert.ToBoolean(result);
                }
                return blnVal;
            }
            set
            {
                RemoveDicEntry("SYSTEM_AUTO_ARC_OCR");

                DicInt["SYSTEM_AUTO_ARC_OCR"] = Convert.ToInt32(value.Equals(true));

                base.SetProperty("AUTO_ARC_OCR", DicInt["SYSTEM_AUTO_ARC_OCR"]);

            }
        }
        /// <summary>
        /// The property name differs from its key, ShowLicDaysMsg. The setter forwards that key
        /// without the SYSTEM_ prefix.
        /// </summary>
        public bool AllowShowLicenceMsg
        {
            get
            {
                bool blnVal = false;
                if (DicInt.ContainsKey("SYSTEM_ShowLicDaysMsg"))
                {
                    blnVal = Convert.ToBoolean(DicInt["SYSTEM_ShowLicDaysMsg"]);
                }
                if (DicChar.ContainsKey("SYSTEM_ShowLicDaysMsg"))
                {
                    int result = 0;
                    int.TryParse(DicChar["SYSTEM_ShowLicDaysMsg"], out result);
                    blnVal = Convert.ToBoolean(result);
                }
                return blnVal;
            }
            set
            {
                RemoveDicEntry("SYSTEM_ShowLicDaysMsg");

                DicInt["SYSTEM_ShowLicDaysMsg"] = Convert.ToInt32(value.Equals(true));

                base.SetProperty("ShowLicDaysMsg", DicInt["SYSTEM_ShowLicDaysMsg"]);
            }
        }

        /// <summary>
        /// Read-only and, unlike the other getters, it indexes DicChar directly with no ContainsKey
        /// check and no default.
        /// </summary>
        public string SystemUID
        {
            get
            {
                return DicChar["SYSTEM_SystemUID"];
            }
        }

        /// <summary>
        /// Standard dictionary flag with a false default, forwarded as LinkWinAcc.
        /// </summary>
        public bool LinkWinAcc
        {
            get
            {
                bool val = false;
                if (DicInt.ContainsKey("SYSTEM_LinkWinAcc"))
                {
                    val = Convert.ToBoolean(DicInt["SYSTEM_LinkWinAcc"]);
                }
                if (DicChar.ContainsKey("SYSTEM_LinkWinAcc"))
                {
                    int result = 0;
                    int.TryParse(DicChar["SYSTEM_LinkWinAcc"], out result);
                    val = Convert.ToBoolean(result);
                }
                return val;
            }
            set
            {
                RemoveDicEntry("SYSTEM_LinkWinAcc");

                DicInt["SYSTEM_LinkWinAcc"] = Convert.ToInt32(value.Equals(true));

                base.SetProperty("LinkWinAcc", DicInt["SYSTEM_LinkWinAcc"]);
            }
        }
        /// <summary>
        /// Uses the same else-if precedence as ArchiveIntern, so an int EXTDMS_FLAG beats a string
        /// one. The key has no SYSTEM_ prefix and is passed to SetProperty unchanged.
        /// </summary>
        public bool ArchiveExtern
        {
            get
            {
                bool blnVal = false;
                if (DicInt.ContainsKey("EXTDMS_FLAG"))
                {
                    blnVal = Convert.ToBoolean(DicInt["EXTDMS_FLAG"]);
                }
                else if (DicChar.ContainsKey("EXTDMS_FLAG"))
                {
                    int result = 0;
                    int.TryParse(DicChar["EXTDMS_FLAG"], out result);
                    blnVal = Convert.ToBoolean(result);
                }
                return blnVal;
            }
            set
            {
                RemoveDicEntry("EXTDMS_FLAG");

                DicInt["EXTDMS_FLAG"] = Convert.ToInt32(value.Equals(true));

                base.SetProperty("EXTDMS_FLAG", DicInt["EXTDMS_FLAG"]);

                // After SetProperty, the flag is also written as "0" or "1" to key EXT_DMS in
                // section MODUS through CHelpFunctions.SetValueUnidesIni.
                UAManagement.Helpers.CHelpFunctions.SetValueUnidesIni("MODUS", "EXT_DMS", DicInt["EXTDMS_FLAG"].ToString());

            }
        }
        /// <summary>
        /// Uses else-if precedence as well: a DicInt entry beats a DicChar one, and the setter
        /// forwards EXTDMS_ORIGINS.
        /// </summary>
        public bool ExtDMSExportWithOrigins
        {
            get
            {
                bool blnVal = false;
                if (DicInt.ContainsKey("SYSTEM_EXTDMS_ORIGINS")) //EXTDMS_ORIGINS
                {
                    blnVal = Convert.ToBoolean(DicInt["SYSTEM_EXTDMS_ORIGINS"]);
                }
                else if (DicChar.ContainsKey("SYSTEM_EXTDMS_ORIGINS"))
                {
                    int result = 0;
                    int.TryParse(DicChar["SYSTEM_EXTDMS_ORIGINS"], out result);
                    blnVal = Convert.ToBoolean(result);
                }
                return blnVal;
            }
            set
            {
                RemoveDicEntry("SYSTEM_EXTDMS_ORIGINS");

                DicInt["SYSTEM_EXTDMS_ORIGINS"] = Convert.ToInt32(value.Equals(true));

                base.SetProperty("EXTDMS_ORIGINS", DicInt["SYSTEM_EXTDMS_ORIGINS"]);

            }
        }

        /// <summary>
        /// Read-only. Returns an empty string when the key is absent.
        /// </summary>
        public string FELD_MND_NAME
        {
            get
            {
                string Name = String.Empty;
                if (DicChar.ContainsKey("SYSTEM_FELD_MND_NAME"))
                {
                    Name = DicChar["SYSTEM_FELD_MND_NAME"];
                }
                return Name;
            }
        }

        /// <summary>
        /// Read-only. Returns an empty string when the key is absent.
        /// </summary>
        public string FELD_MND_NR
        {
            get
            {
                string nr = string.Empty;
                if (DicChar.ContainsKey("SYSTEM_FELD_MND_NR"))
                {
                    nr = DicChar["SYSTEM_FELD_MND_NR"];
                }
                return nr;
            }
        }

        /// <summary>
        /// Standard dictionary flag with a false default, forwarded as MANDRECHTE.
        /// </summary>
        public bool MANDRECHTE
        {
            get
            {
                bool blnVal = false;
                if (DicInt.ContainsKey("SYSTEM_MANDRECHTE"))
                {
                    blnVal = Convert.ToBoolean(DicInt["SYSTEM_MANDRECHTE"]);
                }
                if (DicChar.ContainsKey("SYSTEM_MANDRECHTE"))
                {
                    int result = 0;
                    int.TryParse(DicChar["SYSTEM_MANDRECHTE"], out result);
                    blnVal = Convert.ToBoolean(result);
                }
                return blnVal;
            }
            set
            {
                RemoveDicEntry("SYSTEM_MANDRECHTE");

                DicInt["SYSTEM_MANDRECHTE"] = Convert.ToInt32(value.Equals(true));

                base.SetProperty("MANDRECHTE", DicInt["SYSTEM_MANDRECHTE"]);
            }
        }

        /// <summary>
        /// The setter stores the value in DicChar without calling RemoveDicEntry and forwards the
        /// stored string.
        /// </summary>
        public string PROJEKTNUMMER
        {
            get
            {
                string Name = string.Empty;
                if (DicChar.ContainsKey("SYSTEM_PROJEKTNUMMER"))
                {
                    Name = DicChar["SYSTEM_PROJEKTNUMMER"];
                }
                return Name;
            }
            set
            {
                DicChar["SYSTEM_PROJEKTNUMMER"] = value;
                base.SetProperty("PROJEKTNUMMER", DicChar["SYSTEM_PROJEKTNUMMER"]);
            }
        }

        /// <summary>
        /// Standard dictionary flag with a false default, forwarded as UA_SHOWSPLASHSCREEN.
        /// </summary>
        public bool UA_SHOWSPLASHSCREEN
        {
            get
            {
                bool blnVal = false;
                if (DicInt.ContainsKey("SYSTEM_UA_SHOWSPLASHSCREEN"))
                {
                    blnVal = Convert.ToBoolean(DicInt["SYSTEM_UA_SHOWSPLASHSCREEN"]);
                }
                if (DicChar.ContainsKey("SYSTEM_UA_SHOWSPLASHSCREEN"))
                {
                    int result = 0;
                    int.TryParse(DicChar["SYSTEM_UA_SHOWSPLASHSCREEN"], out result);
                    blnVal = Convert.ToBoolean(result);
                }
                return blnVal;
            }
            set
            {
                RemoveDicEntry("SYSTEM_UA_SHOWSPLASHSCREEN");

                DicInt["SYSTEM_UA_SHOWSPLASHSCREEN"] = Convert.ToInt32(value.Equals(true));

                base.SetProperty("UA_SHOWSPLASHSCREEN", DicInt["SYSTEM_UA_SHOWSPLASHSCREEN"]);
            }
        }

        /// <summary>
        /// A stored -1 in either dictionary marks the value as not yet chosen. The getter resolves
        /// it from OEM, giving 0 for SBA and 1 otherwise, and writes the result back, so a read can
        /// change state. The resolved value stays in memory only; it is not sent to
        /// base.SetProperty.
        /// </summary>
        public bool ShowWorkflowTab_UD
        {
            get
            {
                bool blnVal = false;
                if (DicInt.ContainsKey("SYSTEM_SHOW_WORKFLOW_TAB_UD") && DicInt["SYSTEM_SHOW_WORKFLOW_TAB_UD"] == -1)
                {
                    //Check the OEM type to set the default
                    if (OEM == OEM_TYPE.SBA)
                    {
                        DicInt["SYSTEM_SHOW_WORKFLOW_TAB_UD"] = 0;
                    }
                    else
                    {
                        DicInt["SYSTEM_SHOW_WORKFLOW_TAB_UD"] = 1;
                    }
                }
                // The string marker must be exactly "-1". A value such as " -1" skips this step,
                // parses to -1 and reads as true.
                if (DicChar.ContainsKey("SYSTEM_SHOW_WORKFLOW_TAB_UD") && DicChar["SYSTEM_SHOW_WORKFLOW_TAB_UD"].Equals("-1"))
                {
                    //Check the OEM type to set the default
                    if (OEM == OEM_TYPE.SBA)
                    {
                        DicChar["SYSTEM_SHOW_WORKFLOW_TAB_UD"] = "0";
                    }
                    else
                    {
                        DicChar["SYSTEM_SHOW_WORKFLOW_TAB_UD"] = "1";
                    }
                }

                // After resolution the usual precedence applies, with DicChar overriding DicInt.
                // For example, DicInt -1 under SBA becomes 0 and reads false unless DicChar holds
                // a nonzero string.
                if (DicInt.ContainsKey("SYSTEM_SHOW_WORKFLOW_TAB_UD"))
                {
                    blnVal = Convert.ToBoolean(DicInt["SYSTEM_SHOW_WORKFLOW_TAB_UD"]);
                }
                if (DicChar.ContainsKey("SYSTEM_SHOW_WORKFLOW_TAB_UD"))
                {
                    int result = 0;
                    int.TryParse(DicChar["SYSTEM_SHOW_WORKFLOW_TAB_UD"], out result);
                    blnVal = Convert.ToBoolean(result);
                }
                return blnVal;
            }
            set
            {
                RemoveDicEntry("SYSTEM_SHOW_WORKFLOW_TAB_UD");

                DicInt["SYSTEM_SHOW_WORKFLOW_TAB_UD"] = Convert.ToInt32(value.Equals(true));
                base.SetProperty("SHOW_WORKFLOW_TAB_UD", DicInt["SYSTEM_SHOW_WORKFLOW_TAB_UD"]);

            }
        }

        /// <summary>
        /// The property name differs from its key, UD_MandantImport. Otherwise it is a standard
        /// flag with a false default.
        /// </summary>
        public bool AutoMandantImport
        {
            get
            {
                bool blnVal = false;
                if (DicInt.ContainsKey("SYSTEM_UD_MandantImport"))
                {
                    blnVal = Convert.ToBoolean(DicInt["SYSTEM_UD_MandantImport"]);
                }
                if (DicChar.ContainsKey("SYSTEM_UD_MandantImport"))
                {
                    int result = 0;
                    int.TryParse(DicChar["SYSTEM_UD_MandantImport"], out result);
                    blnVal = Convert.ToBoolean(result);
                }
                return blnVal;
            }
            set
            {
                RemoveDicEntry("SYSTEM_UD_MandantImport");

                DicInt["SYSTEM_UD_MandantImport"] = Convert.ToInt32(value.Equals(true));
                base.SetProperty("UD_MandantImport", DicInt["SYSTEM_UD_MandantImport"]);

            }
        }

    }
}
