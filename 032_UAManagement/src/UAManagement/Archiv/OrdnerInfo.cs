/*
 * Serializable data carriers for a folder. OrdnerInfo holds one folder's column values plus its
 * field and entry-mask arrays. OrdnerInfos wraps an array of folders with an error slot, so a
 * lookup can report results and a CManageError together.
 */
using System;
using System.Data.Odbc;
using System.Drawing.Imaging;
using Dralalio.Context;

namespace UAManagement.Archiv
{
    [Serializable]
	public class OrdnerInfo : CManageInfo, IXMLOrdnerInfo_V1
	{	
		public string ONAME { get; set; } 
		public string RNAME { get; set; }   
		public string ANAME { get; set; } 
		public int ANZFELDER { get; set; }
		public int FARBE { get; set; }
		public int ANZDOK { get; set; }
		public int GESP { get; set; }
		public string BITMAP { get; set; }
		public char REPL { get; set; }	
		public string BENACHR { get; set; }
		public int AUTO_OCR { get; set; }

		//Querybeziehungen
		public FeldInfo[] Felder { get; set; }
		public ErfMaskeInfo[] ErfMasken { get; set; }

		public OrdnerInfo()
		{
			
		}
	}

	[Serializable]
	public class OrdnerInfos : IManageInfo
	{
		#region IManageInfos Members
		public OrdnerInfo[] Result { get; set; }
		public CManageError Error { get; set; }
		#endregion
	}
}
