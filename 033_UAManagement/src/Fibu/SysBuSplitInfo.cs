/*
 * One line of SYS_BU_SPLIT as plain properties plus an Error slot. SysBuSplit.Add builds it for an
 * insert, and GetByHeftId fills it from a row.
 */
namespace UAManagement.Fibu
{
	public class SysBuSplitInfo : IManageInfo
	{
		/// <summary>
		/// Set only within the assembly: Add leaves it at 0, and GetByHeftId reads it from the row.
		/// </summary>
		public int BU_SPLIT_ID { get; internal set; }
		public string HEFT_ID { get; set; }
		public string SL_BU{get;set;}
		public int GKONTO{get;set;}
		public string BUTEXT{get;set;}
		public string KOST1{get;set;}
		public string KOST2{get;set;}
		public string KOSTMENGE{get;set;}
		public string BELEGFELD2{get;set;}
		public double BRUTTO{get;set;}
		public double NETTO{get;set;}
		public double MWST{get;set;}
		public int BUCHFLAG{get;set;}
		public int SPLITNR{get;set;}
		public string KST{get;set;}
		public string KTR{get;set;}


		#region IManageInfo Member
		public CManageError Error{get;set;}
		#endregion
	}
}
