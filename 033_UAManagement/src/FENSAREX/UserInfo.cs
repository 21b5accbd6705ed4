/*
 * Holds one user's account data, rights and folder rights, and UserInfos wraps an array of users
 * with an optional error. KUERZEL is kept in upper case on both set and get.
 */
using System;

namespace UAManagement.FENSAREX
{
    //##############################################################################
    //===========================================================================    
    public class UserInfo : IManageInfo
    {
        private string _KUERZEL = null;
        
        public string KUERZEL 
        {
            get { return _KUERZEL == null ? null : _KUERZEL.ToUpper(); }
            // The setter requires a non-null value because it calls ToUpper on it.
            set { _KUERZEL = value.ToUpper(); }
        }

        public string NAME { get; set; }
        public int BERATERNR { get; set; }
        public string PASSWORT { get; set; }
        public GlobaleRechteInfo RECHTE { get; set; }

        public string WIN_KTO_NAME { get; set; }
        public int USE_WIN_ACC { get; set; }
        public int REQUEST_PASS { get; set; }
        public string EMAIL { get; set; }
        public int DMS_EMAIL_BENACHR { get; set; }
        public int DMS_ONLY_PRIVATE { get; set; }
        public string FIBUUSER { get; set; }
        public string FIBUPWD { get; set; }

        public string WIN_KTO_PASSWD { get; set; }
        public int INAKTIV { get; set; }

        public RechteInfo[] OrdnerRechte { get; set; }

        public CManageError Error { get; set; }

        public string CombinedUserString
        {
            get {
                // For example, KUERZEL "ab" and NAME "Team" give "Team (AB)". An empty short code
                // or a null name gives an empty string.
                if (string.IsNullOrEmpty(this.KUERZEL) || this.NAME == null)
                    return "";
                else
                    return string.Format("{1} ({0})", this.KUERZEL, this.NAME); 
            }
        }

        public int MBF { get; set; }
    }

    //---------------------------------------------------------------------------
    public class UserInfos : IManageInfo
    {
        /// <summary>
        /// Result holds the users found, and Error is set when loading them failed.
        /// </summary>
        public UserInfo[] Result { get; set; }
        public CManageError Error { get; set; }
    }
    //===========================================================================    
    //##############################################################################
}
