/*
 * Plain data holders for an external workflow job and for a UAK data record. WFExternJobInfo
 * exposes public fields with no defaults. UAKDataInfo wraps private fields whose initial values
 * leave every string and the byte array non-null in a new instance.
 */
using System;

namespace UAManagement.WorkflowManagment
{
    /// <summary>
    /// Public fields with no logic. The string fields start as null, and Modul and Status start at
    /// their types' default values.
    /// </summary>
    public class WFExternJobInfo
    {
        public string WF_InstanceId;
        public string UAK_DATA;
        public string BookMarkId;
        public string JobDescription;
        public string ErrorMessage;
        public Int32 Modul;
        public ExternJobState Status;
    }

    public class UAKDataInfo
    {
        /// <summary>
        /// Defaults to an empty array and empty strings, so a fresh instance has no null members;
        /// the setters still accept null and store it unchanged. A new record also starts as the
        /// Scanstation type, activated, with both integer counters at 0.
        /// </summary>
        private byte[] _barData			= new byte[0];
		private string _sID					= string.Empty;
		private string _sDESCRIPTION		= string.Empty;
		private ApplicationType _appType	= ApplicationType.Scanstation;
		private Boolean _bActivated		= true;
		private String _sUAK_USR			= string.Empty;
		private String _sUAK_PASSWD		= string.Empty;
		private int _nMandantDeleted		= 0;
		private int _nKanzlei				= 0;

		// PROPERTIES:
		public byte[] Data 
		{ 
			set{_barData=value;} 
			get{return _barData;} 
		}

		public string ID 
		{ 
			set{_sID=value;} 
			get{return _sID;} 
		}

		public string DESCRIPTION 
		{ 
			set{_sDESCRIPTION=value;} 
			get{return _sDESCRIPTION;} 
		}

		public ApplicationType AppType 
		{ 
			set{_appType=value;} 
			get{return _appType;} 
		}

		public Boolean IsActivated 
		{ 
			set{_bActivated=value;} 
			get{return _bActivated;} 
		}

		public String UAK_USR 
		{ 
			set{_sUAK_USR=value;} 
			get{return _sUAK_USR;} 
		}

		public String UAK_PASSWD 
		{ 
			set{_sUAK_PASSWD=value;} 
			get{return _sUAK_PASSWD;} 
		}

		public int MandantDeleted 
		{ 
			set{_nMandantDeleted=value;} 
			get{return _nMandantDeleted;} 
		}

		public int Kanzlei 
		{ 
			set{_nKanzlei=value;} 
			get{return _nKanzlei;} 
		}

    }
}
