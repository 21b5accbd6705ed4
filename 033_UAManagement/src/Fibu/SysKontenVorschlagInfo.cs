/*
 * Declares the data holder for one SYS_KONTEN_VORSCHLAG row, which Sys_Konten_Vorschlag reads and
 * writes. It also declares two field-only classes for a keyword record and its key.
 */
using System.ComponentModel;

namespace UAManagement.Fibu
{
	public class Sys_Konten_VorschlagInfo : IManageInfo
	{
		/// <summary>
		/// True only when both cost strings are null or empty and all five numbers are 0 or below.
		/// A newly constructed object, whose ints start at 0, therefore counts as empty.
		/// </summary>
		public bool IsEmpty()
		{
			bool bRes = false;
			if (string.IsNullOrEmpty(this.KOST1) && string.IsNullOrEmpty(this.KOST2)
				&& this.BU <= 0 && this.KONTO <= 0 && this.BETRAG_TYP <= 0 && this.STEUER_SATZ <= 0
				&& this.MINUS_GUTSCHRIFT <= 0)
			{
				bRes = true;
			}
			return bRes;
		}
	
		public string UID { get; set; }
		/// <summary>
		/// DefaultValue is metadata only; the property still starts at 0, not -1.
		/// </summary>
		[DefaultValue(-1)]
		public int KONTO { get; set; }
		[DefaultValue(-1)]
		public int BU { get; set; }
		public string KOST1 { get; set; }
		public string KOST2 { get; set; }
		[DefaultValue(0)]
		public int BETRAG_TYP { get; set; }
		[DefaultValue(0)]
		public int STEUER_SATZ { get; set; }
		[DefaultValue(0)]
		public int MINUS_GUTSCHRIFT { get; set; }

		#region IManageInfo Member
		public CManageError Error { get; set; }
		#endregion
	}


	/// <summary>
	/// Klasse zur Deklaration der Variablen, die einen Primary Key bilden
	/// </summary>
	public class CSys_SchlagwortKey : IDBRecordKey
	{
		public string ID;
	}


	/// <summary>
	/// Info-Klasse
	/// Klasse zur Deklaration von wertetragenden öffentlichen Variablen
	/// </summary>
	public class CSys_SchlagwortInfo : IDBRecord<CSys_SchlagwortKey>
	{
		public string ID_GRUPPE;
		public string SCHLAGWORT;
	}

}
