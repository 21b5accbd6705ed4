using System;
using Dralalio.Context;

namespace common_cs
{
    /// <summary>
    /// One row of SYS_SESSIONS as CSessionMng keeps it in its cache and the session viewer shows
    /// it (the grid binds to the property names).
    /// </summary>
    public class SessionInfo
    {
        public string SessionUID { get; set; }
        public string ParentSessionUID { get; set; }
        public string UserID { get; set; }
        public UniarchModul Modul { get; set; }
        public DralalioModulClient ClientType { get; set; }
        public LOCK_TYPE ModulLockTyp { get; set; }
        public LOCK_TYPE MandLockTyp { get; set; }
        public DateTime? LoginTime { get; set; }
        public DateTime? LastPing { get; set; }
        public int PingInterval { get; set; }

        public int MandNr { get; set; }
        public int Kanzlei { get; set; }
        public int Betrieb { get; set; }
        public FIBU Fibu { get; set; }

        public LicenseModel LicModel { get; set; }
        public LicenseType LicType { get; set; }
        public string SN { get; set; }
        public string Info { get; set; }

        public string MachineName { get; set; }
        public string WinUserName { get; set; }
        public string AppName { get; set; }
        public int ProcessID { get; set; }
        public string AssemblyVersion { get; set; }

        public SESSION_STATE SessionState { get; set; }
        /// <summary>State of the last event raised for this session.</summary>
        public SESSION_STATE LAST_SESSION_STATE { get; set; }
        /// <summary>Set once the missing licence of this session has been logged.</summary>
        public bool NO_LIC_EXIST_ERR_LOGGED { get; set; }

        public SessionInfo()
        {
        }

        public SessionInfo(string sessionUID, string parentSessionUID, string userID, UniarchModul modul,
                           DralalioModulClient clientType, LOCK_TYPE modulLockTyp, DateTime? loginTime)
        {
            SetBaseInfo(sessionUID, parentSessionUID, userID, modul, clientType, modulLockTyp, loginTime);
        }

        public void SetBaseInfo(string sessionUID, string parentSessionUID, string userID, UniarchModul modul,
                                DralalioModulClient clientType, LOCK_TYPE modulLockTyp, DateTime? loginTime)
        {
            SessionUID = sessionUID;
            ParentSessionUID = parentSessionUID;
            UserID = userID;
            Modul = modul;
            ClientType = clientType;
            ModulLockTyp = modulLockTyp;
            LoginTime = loginTime;
        }
    }
}
