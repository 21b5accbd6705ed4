/*
 * Plain data carriers for users: a basic part with the kürzel and the name, a full record with
 * account, permission and login fields, and an array wrapper with a single Error. Only KUERZEL and
 * CombinedUserString contain logic.
 */
using System;

namespace UAManagement.FENSAREX
{
    public class UserBasicInfo
    {
        /// <summary>
        /// Holds the kürzel in upper case; both the setter and the getter apply ToUpper, so "abc"
        /// and "ABC" are stored and read identically.
        /// </summary>
        private string _KUERZEL;
        public string KUERZEL
        {
            get
            {
                return _KUERZEL.ToUpper();
            }
            set
            {
                _KUERZEL = value.ToUpper();
            }
        }

        public string NAME
        {
            get;
            set;
        }

        /// <summary>
        /// Formats the name followed by the upper-case kürzel in parentheses: NAME "Support" and
        /// KUERZEL "sup" give "Support (SUP)". An empty NAME still gives " (SUP)"; only a null NAME
        /// or an empty kürzel gives "".
        /// </summary>
        public string CombinedUserString
        {
            get
            {
                if (string.IsNullOrEmpty(KUERZEL) || NAME == null)
                    return "";

                return string.Format("{1} ({0})", KUERZEL, NAME);
            }
        }
    }

    public class UserInfo : UserBasicInfo, IManageInfo
    {
        public int BERATERNR
        {
            get;
            set;
        }
        public string PASSWORT
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the global flags as an object; CGlobaleRechte converts this to and from the
        /// 255-character '0'/'1' string.
        /// </summary>
        public GlobaleRechteInfo RECHTE
        {
            get;
            set;
        }

        public string WIN_KTO_NAME
        {
            get;
            set;
        }

        public int USE_WIN_ACC
        {
            get;
            set;
        }

        public int REQUEST_PASS
        {
            get;
            set;
        }

        public string EMAIL
        {
            get;
            set;
        }

        public int DMS_EMAIL_BENACHR
        {
            get;
            set;
        }

        public int DMS_ONLY_PRIVATE
        {
            get;
            set;
        }

        public string FIBUUSER
        {
            get;
            set;
        }

        public string FIBUPWD
        {
            get;
            set;
        }

        public string WIN_KTO_PASSWD
        {
            get;
            set;
        }

        public int INAKTIV
        {
            get;
            set;
        }

        /// <summary>
        /// Per-entry rights as RechteInfo records, each with its own read, write and delete flags.
        /// </summary>
        public RechteInfo[] OrdnerRechte
        {
            get;
            set;
        }

        public CManageError Error
        {
            get;
            set;
        }

        public int MBF
        {
            get;
            set;
        }

        public int CAN_RECEIVE_REDIRECT
        {
            get;
            set;
        }

        public int CAN_RECEIVE_INQUIRY
        {
            get;
            set;
        }

        public int CAN_WORK_AS_DEPUTY
        {
            get;
            set;
        }

        public string GMI_API_KEY
        {
            get;
            set;
        }

        public int LOGIN_TRY_COUNT
        {
            get;
            set;
        }

        public DateTime LAST_LOGIN_TIME
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Carries an array of UserInfo together with one Error for the whole result, so a failure can
    /// be returned while Result stays null.
    /// </summary>
    public class UserInfos : IManageInfo
    {
        UserInfo[] _Result;

        public UserInfo[] Result
        {
            get
            {
                return _Result;
            }
            set
            {
                _Result = value;
            }
        }

        CManageError _Error;

        public CManageError Error
        {
            get
            {
                return _Error;
            }
            set
            {
                _Error = value;
            }

        }
    }



  
}
