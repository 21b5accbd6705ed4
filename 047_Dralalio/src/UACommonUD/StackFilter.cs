/*
 * Holds a document filter made of archiving, exporting, editing and signal-light states, a
 * custom-filter flag and an optional container type, and stores it as a semicolon-separated string
 * of integers. SaveToDB and LoadFromDB write and read a five-field value in the user preference
 * table, keyed by module and user abbreviation. They need the constructor that receives the base
 * system context. Save and Load keep a six-field value in the user context's DocFilter or
 * DocFilter_UC field and need the constructor that receives the user context. The module, UDCAP or
 * UDMGR, selects the preference key or the field.
 */
using System;
using Dralalio.Context;
using common_cs;
using System.Data.Odbc;
using UAManagement;
using UAManagement.Helpers;
using UAManagement.Context;

namespace Dralalio.UACommonUD
{
    public class StackFilter
    {
        private UniarchModul _Modul;
        private CUserContext _userContext;
        private string _sUserKuerzel;
        private CBaseSystemContext _baseContext;

        private ArchivingState _ArchivingState ;
        private ExportingState _ExportingState ;
        private StackFilterEditingState _EditingState ;
        private StackFilterLightState _SignalLightState  = StackFilterLightState.NONE;
        private StackFilterDocContainerArt? _DocContainerType;

        /// <summary>
        /// Used for Save and Load. Only UDCAP and UDMGR are accepted, a null user context throws,
        /// and all states start at NONE with no container type; the base context and user
        /// abbreviation stay unset.
        /// </summary>
        public StackFilter(UniarchModul Modul, CUserContext userContext)
        {
            switch (Modul)
            {
                case UniarchModul.UDCAP:
                case UniarchModul.UDMGR:
                    _Modul = Modul;
                    break;
                default:
                    throw new Exception("Die Modulart nicht gültig.");
            }

            if (userContext == null)
                throw new Exception("StackFilter: UserContext nicht initialisiert.");

            this._userContext = userContext;

            _ArchivingState = ArchivingState.NONE;
            _ExportingState = ExportingState.NONE;
            _EditingState = StackFilterEditingState.NONE;
            _SignalLightState = StackFilterLightState.NONE;
            _DocContainerType = null;
        }

        /// <summary>
        /// Used for SaveToDB and LoadFromDB. The module is not checked here; an unknown module
        /// later leaves the preference key empty, so nothing is read or written.
        /// </summary>
        public StackFilter(ArchivingState archivingState, ExportingState exportingState,
                           StackFilterEditingState editingState, StackFilterLightState signalLightState, 
                           string sUserKuerzel, UniarchModul modul, CBaseSystemContext baseContext)
        {
            this._ArchivingState = archivingState;
            this._ExportingState = exportingState;
            this._EditingState = editingState;
            this._SignalLightState = signalLightState;
            this._Modul = modul;

            if (baseContext == null)
            {
                throw new Exception("Der Base-System-Context ist nicht initialisiert.");
            }

            this._baseContext = baseContext;
            this._sUserKuerzel = sUserKuerzel;
        }

        #region public Method

        /// <summary>
        /// Writes the archiving, exporting, editing and signal-light states as integers, plus 1 or
        /// 0 for ShowCustomFilter, each followed by a semicolon. For example, states 1, 0, 2 and 0
        /// with the flag set give "1;0;2;0;1;". The container type is not part of this value.
        /// </summary>
        public BoolResult SaveToDB()
        {
            BoolResult result = new BoolResult();
            result.Result = true;
            result.Error = null;

            string sKey = string.Empty;
            if (this._Modul == UniarchModul.UDCAP)
            {
                sKey = "DocFilter";
            }
            else if (this._Modul == UniarchModul.UDMGR)
            {
                sKey = "DocFilter_UC";
            }

            // The connection is opened even when no key applies; in that case nothing is written
            // and the initial success result is returned.
            using (OdbcConnection conn = new OdbcConnection(this._baseContext.ConContext.ConnStrUD))
            {
                conn.Open();

                if (!string.IsNullOrEmpty(sKey))
                {
                    string sValue = string.Format("{0};{1};{2};{3};{4};" 
                                                  , ((int)this._ArchivingState).ToString()
                                                  , ((int)this._ExportingState).ToString()
                                                  , ((int)this._EditingState).ToString()
                                                  , ((int)this._SignalLightState).ToString()
                                                  , (this.ShowCustomFilter ? "1" : "0"));

                    // The helper's result, including any error, becomes the method's result.
                    BoolResult boolResult = CHelpFunctions.WriteValueToSysUserPref(this._sUserKuerzel, sKey, sValue, conn);
                    result = boolResult;
                }
            }


            return result;
        }
        
        /// <summary>
        /// Reads the value written by SaveToDB and updates the four states, plus ShowCustomFilter
        /// when five fields are present; DocContainerType is not touched.
        /// </summary>
        public BoolResult LoadFromDB()
        {
            BoolResult boR = new BoolResult();
            boR.Result = true;
            boR.Error = null;

            string sKey = string.Empty;
            if (this._Modul == UniarchModul.UDCAP)
            {
                sKey = "DocFilter";
            }
            else if (this._Modul == UniarchModul.UDMGR)
            {
                sKey = "DocFilter_UC";
            }

            using (OdbcConnection conn = new OdbcConnection(this._baseContext.ConContext.ConnStrUD))
            {
                conn.Open();

                if (!string.IsNullOrWhiteSpace(sKey))
                {
                    StringResult stRes = CHelpFunctions.GetValueFromSysUserPref(this._sUserKuerzel, sKey, conn);

                    if (stRes.Error != null)
                    {
                        boR.Error = stRes.Error;
                        boR.Result = false;
                    }
                    else 
                    {
                        // A missing or blank stored value resets the four states to NONE but
                        // leaves ShowCustomFilter as it was, and it still counts as success.
                        if (string.IsNullOrWhiteSpace(stRes.Result))
                        {
                            this._ArchivingState = ArchivingState.NONE;
                            this._EditingState = StackFilterEditingState.NONE;
                            this._ExportingState = ExportingState.NONE;
                            this._SignalLightState = StackFilterLightState.NONE;
                        }
                        else 
                        {
                            // RemoveEmptyEntries drops the empty piece after the trailing
                            // semicolon, so "1;0;2;0;1;" yields five parts.
                            string[] parts = stRes.Result.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            // Any other part count, such as the six-field format of Save, is
                            // ignored: the states stay unchanged and the result is still success.
                            if ((parts.Length == 4) || (parts.Length == 5))
                            {

                                try
                                {
                                    object objRes;

                                    // Enum.Parse accepts the stored integers as well as enum
                                    // names. An invalid part throws, and states parsed before it
                                    // keep their new values.
                                    objRes = System.Enum.Parse(this.ArchivingState.GetType(), parts[0]);
                                    if (objRes != null)
                                        this._ArchivingState = (ArchivingState)objRes;

                                    objRes = System.Enum.Parse(this.ExportingState.GetType(), parts[1]);
                                    if (objRes != null)
                                        this._ExportingState = (ExportingState)objRes;

                                    objRes = System.Enum.Parse(this.EditingState.GetType(), parts[2]);
                                    if (objRes != null)
                                        this._EditingState = (StackFilterEditingState)objRes;

                                    objRes = System.Enum.Parse(this.SignalLightState.GetType(), parts[3]);
                                    if (objRes != null)
                                        this._SignalLightState = (StackFilterLightState)objRes;

                                    if (parts.Length == 5)
                                        this.ShowCustomFilter = parts[4] == "1";

                                }
                                catch (Exception exc)
                                {
                                    // A parse failure is returned in the result with the exception
                                    // text instead of being thrown.
                                    boR.Result = false;
                                    boR.Error = new CManageError(exc.ToString());
                                }
                            }
                        }
                    }
                }
            }

            return boR;
        }

        #endregion

        #region Properties

        public ArchivingState ArchivingState
        {
            get { return _ArchivingState; }
            set
            {
                _ArchivingState = value;
            }
        }

        public ExportingState ExportingState
        {
            get { return _ExportingState; }
            set
            {
                _ExportingState = value;
            }
        }
       
        public StackFilterEditingState EditingState
        {
            get { return _EditingState; }
            set
            {
                _EditingState = value;
            }
        }
      
        public StackFilterLightState SignalLightState 
        {
            get { return _SignalLightState; }
            set
            {
                _SignalLightState = value;
            }
        }

        /// <summary>
        /// Kept by Save and Load but not by SaveToDB or LoadFromDB; null means no container type
        /// and is written as -1.
        /// </summary>
        public StackFilterDocContainerArt? DocContainerType
        {
            get
            {
                if (_DocContainerType.HasValue)
                    return _DocContainerType.Value;
                else
                    return null;
            }
            set
            {
                _DocContainerType = value;
            }
        }

        public bool ShowCustomFilter { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Compares all six filter settings, including ShowCustomFilter and DocContainerType. Both
        /// arguments must be non-null because their properties are read directly.
        /// </summary>
        public static bool Equals(StackFilter a, StackFilter b)
        {
            if (a.SignalLightState == b.SignalLightState
                && a.ArchivingState == b.ArchivingState
                && a.EditingState == b.EditingState
                && a.ExportingState == b.ExportingState
                && a.ShowCustomFilter == b.ShowCustomFilter
                && a.DocContainerType == b.DocContainerType)
                return true;
            else
                return false;
        }

        #endregion

        #region Messages

        /// <summary>
        /// Builds six fields: the five of SaveToDB plus the container type as an integer, or -1
        /// when none is set, with no trailing semicolon. It stores the string in the module's user
        /// context field, always returns true, and stores nothing for any other module.
        /// </summary>
        public bool Save()
        {
            
            string sValue = string.Format("{0};{1};{2};{3};{4};{5}",
                                ((int)this._ArchivingState).ToString(),
                                ((int)this._ExportingState).ToString(),
                                ((int)this._EditingState).ToString(),
                                ((int)this._SignalLightState).ToString(),
                                (this.ShowCustomFilter ? "1" : "0"),
                                (this._DocContainerType.HasValue ? ((int)this._DocContainerType.Value).ToString() : "-1"));

            if (this._Modul == UniarchModul.UDCAP)
                _userContext.Data.DocFilter = sValue;
            else if (this._Modul == UniarchModul.UDMGR)
                _userContext.Data.DocFilter_UC = sValue;
            
            return true;
        }

        /// <summary>
        /// Reads the module's user context field and accepts four, five or six fields; it returns
        /// true only when every field present parses.
        /// </summary>
        public bool Load()
        {
            // ACHTUNG !!! Sollten die Default-Filter-Werte ungleich "- 1; -1; -1; 0;" sein, muss dieser Wert im Method
            // LoadDocFilter_by_UserID in der clsQNMessageGateway.cs angepasst werden.

            string sValue = "- 1; -1; -1; 0;";
            // For UDCAP or UDMGR the default string is replaced by the user context value; only
            // another module keeps the default.
            if (this._Modul == UniarchModul.UDCAP)
                sValue = _userContext.Data.DocFilter;
            else if (this._Modul == UniarchModul.UDMGR)
                sValue = _userContext.Data.DocFilter_UC;


            bool bRes = false;

            // A null or empty value returns false without changing any setting.
            if (!String.IsNullOrEmpty(sValue))
            {
                string[] parts = sValue.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                if ((parts.Length == 4) || (parts.Length == 5) || (parts.Length == 6))
                {
                    try
                    {
                        object objRes = System.Enum.Parse(this.ArchivingState.GetType(), parts[0]);
                        this._ArchivingState = (ArchivingState)objRes;

                        objRes = System.Enum.Parse(this.ExportingState.GetType(), parts[1]);
                        this._ExportingState = (ExportingState)objRes;

                        objRes = System.Enum.Parse(this.EditingState.GetType(), parts[2]);
                        this._EditingState = (StackFilterEditingState)objRes;

                        objRes = System.Enum.Parse(this.SignalLightState.GetType(), parts[3]);
                        this._SignalLightState = (StackFilterLightState)objRes;

                        if (parts.Length >= 5)
                            this.ShowCustomFilter = parts[4] == "1";

                        // A sixth field of -1 leaves DocContainerType as it was instead of
                        // clearing it, and the same holds when fewer than six fields are present.
                        if (parts.Length == 6)
                        {
                            if (parts[5] != "-1")
                            {
                                objRes = System.Enum.Parse(typeof(StackFilterDocContainerArt), parts[5]);
                                this._DocContainerType = (StackFilterDocContainerArt)objRes;
                            }
                        }

                        bRes = true;
                    }
                    catch (Exception)
                    {
                        // Parse errors are swallowed and reported only as false; settings parsed
                        // before the failing field keep their new values.
                        bRes = false;
                    }
                }
            }


            return bRes;
        }

        #endregion
    }


   
}
