/*
 * Data holders for one RegalInfo and a result wrapper. RegalInfo is keyed by ANAME and RNAME and
 * holds its OrdnerInfo children. RegalInfos pairs a RegalInfo array with a CManageError.
 */
using System;
using System.Xml.Serialization;
using System.Data.Odbc;
using UAManagement.Archiv;
using UAManagement;

namespace UAManagement.Archiv
{
	[Serializable]
	public class RegalInfo : CManageInfo, IXMLRegalInfo_V1
	{	
		public string ANAME { get; set; }	//id des Archivs, in welches die Config geladen werden soll	
		public string RNAME { get; set; }

		#region Normale Felder
		/// <summary>
		/// Starts as an empty array, so loops over Ordner, such as the one in Regal.SetID, run
		/// without a null check when no children were loaded.
		/// </summary>
		private OrdnerInfo[] _Ordner = new OrdnerInfo[0];
		public OrdnerInfo[] Ordner { get { return _Ordner; } set { _Ordner = value; } }
		#endregion
		
	}

	[Serializable]
	public class RegalInfos : IManageInfo
	{
		#region IManageInfos Members
		public RegalInfo[] Result { get; set; }

		public CManageError Error { get; set; }

		#endregion
	}
}
