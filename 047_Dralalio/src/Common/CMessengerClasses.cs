/*
 * Event argument classes for notifications. They carry a context-menu target given by GUID and
 * container type, lists of Vorgang or job UIDs, and counts of Vorgänge or jobs. They also carry
 * the details needed to fetch jobs into folders for a mandant, Kanzlei and Betrieb. The classes
 * hold data only and run no logic beyond storing their constructor arguments.
 */
using System;
using System.Collections.Generic;

namespace Dralalio.Common
{
    public class CContextMenuEventArgs : EventArgs
    {
        /// <summary>
        /// Defaults to NONE and an empty GUID; both are read-only after construction.
        /// </summary>
        private UAContainerType _ContainerType = UAContainerType.NONE;
        public UAContainerType ContainerType { get { return _ContainerType; } }

        private string _strGuid = string.Empty;
        public string Guid { get { return _strGuid; } }
        public CContextMenuEventArgs(string Guid, UAContainerType ContainerType)
        {
            _strGuid = Guid;
            _ContainerType = ContainerType;
        }
    }          

    public class CVorgangNotifyEventArgs : EventArgs
    {
        /// <summary>
        /// Stores the caller's list object itself, so later changes to that list show through here.
        /// </summary>
        private List<string> _lstVorgangUIDS = null;
        public List<string> VorgangUIds { get { return _lstVorgangUIDS; } set { _lstVorgangUIDS = value; } }

        public CVorgangNotifyEventArgs(List<string> lstVorgangUIDs)
        {
            _lstVorgangUIDS = lstVorgangUIDs;
        }
    }

    public class CVorgangCountNotifyEventArgs : EventArgs
    {
        private int _nCount = 0;
        /// <summary>
        /// The private setter is not called in this class; the count is fixed by the constructor.
        /// </summary>
        public int Count { get { return _nCount; } private set { _nCount = value; } }
        public CVorgangCountNotifyEventArgs(int nCount)
        {
            _nCount = nCount;
        }
    }

    public class CJobCountNotifierEventArgs : EventArgs
    {
        private int _nCount = 0;
        public int Count { get { return _nCount; } private set { _nCount = value; } }
        public CJobCountNotifierEventArgs(int nCount)
        {
            _nCount = nCount;
        }
    }

    public class CJobNotifyEventArgs : EventArgs
    {       
        private List<string> _lstJobUIDS = null;
        public List<string> JobUIds { get { return _lstJobUIDS; } set { _lstJobUIDS = value; } }
         
        public CJobNotifyEventArgs(List<string> lstJobUIDs)
        {
            _lstJobUIDS = lstJobUIDs;
        }
    }
    public class CJobFetchEntryEventArgs : EventArgs
    {
		private string _strFolderGuid=string.Empty;
		public string FolderGuid{	get{ return _strFolderGuid; }}
        
        private string _strJobId = string.Empty;
		public string JobId{	get{ return _strJobId; }}

		/// <summary>
		/// MandNr defaults to -1, and Kanzlei and BetriebNr default to 0, until a constructor sets
		/// them.
		/// </summary>
		private int _nMandNr = -1;
		public int MandNr{ get{ return _nMandNr; }}
				
		private int _nKanzlei=0;
		public int Kanzlei{ get{ return _nKanzlei; }}
        
		private int _nBetriebNr=0;
		public int BetriebNr{ get{ return _nBetriebNr; }}

        private string _sCollectingFolder=string.Empty;
        public string CollectingFolder { get { return _sCollectingFolder; } }


        //Key -> Job Guid
		//Value -> Folder Guid( Document Index)
        private Dictionary<string, string> _dicJobFolderID = new Dictionary<string, string>();
        public Dictionary<string, string> DicJobFolderID { get { return _dicJobFolderID; } set { _dicJobFolderID = value; } }

		private bool _bSetDocumentTabAktiv = false;
		public bool SetDocumentTabAktiv{ get{ return _bSetDocumentTabAktiv; } }

        /// <summary>
        /// Single-job form: records the one job/folder pair in the dictionary and also exposes both
        /// values as JobId and FolderGuid. Dictionary.Add throws if strJobGuid is null.
        /// </summary>
        public CJobFetchEntryEventArgs(string strJobGuid,string strFolderGuid, int nMandNr,int nKanzlei,int nBetriebNr, bool bSetDocumentTabAktiv,string sCollectingFolder="")
        {
			_dicJobFolderID.Add(strJobGuid, strFolderGuid);
			_strJobId = strJobGuid;

			_strFolderGuid = strFolderGuid;
			_nMandNr = nMandNr;
			_nKanzlei = nKanzlei;
			_nBetriebNr = nBetriebNr;
			_bSetDocumentTabAktiv = bSetDocumentTabAktiv;
			_sCollectingFolder = sCollectingFolder;
				
        }
        /// <summary>
        /// Multi-job form: adopts the caller's dictionary as it is and leaves JobId and FolderGuid
        /// empty, so consumers must read DicJobFolderID.
        /// </summary>
        public CJobFetchEntryEventArgs(Dictionary<string, string> dicJobFolder, int nMandNr, int nKanzlei, int nBetriebNr, bool bSetDocumentTabAktiv,string sCollectingFolder="")
        {
            _dicJobFolderID = dicJobFolder;
			_nMandNr = nMandNr;
            _nKanzlei = nKanzlei;
            _nBetriebNr = nBetriebNr;
			_bSetDocumentTabAktiv = bSetDocumentTabAktiv;
			_sCollectingFolder = sCollectingFolder;
        }
    }
}
