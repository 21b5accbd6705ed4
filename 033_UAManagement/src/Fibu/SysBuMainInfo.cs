/*
 * Holds one booking record as plain auto-properties: text fields, amounts, account numbers, dates,
 * an array of SysBuSplitInfo split lines and the Error slot from IManageInfo. It has no logic of
 * its own, so every value is whatever a caller last assigned.
 */
using System;

namespace UAManagement.Fibu
{
	public class SysBuMainInfo : IManageInfo
	{
		public string HEFT_ID{get;set;}
		public string WKZ{get;set;}
		public double BRUTTO{get;set;}
		public double NETTO{get;set;}
		public string SH{get;set;}
		public string BELEGFELD1{get;set;}
		public DateTime BELEGDATUM{get;set;}
		public int KONTO{get;set;}
		public string UST_ID{get;set;}
		public DateTime FAELLIGKEIT{get;set;}
		public string SL_BU{get;set;}
		public int GKONTO{get;set;}
		public string BUTEXT{get;set;}
		public string KOST1{get;set;}
		public string KOST2{get;set;}
		public string KOSTMENGE{get;set;}
		public string BELEGFELD2{get;set;}
		public double MWST{get;set;}
		public int BELEGART{get;set;}
		public int SA{get;set;}
		public int BKZ{get;set;}
		public DateTime EING_DATUM{get;set;}
		public int MW1{get;set;}
		public double MWST_BETRAG_1{get;set;}
		public int MW2{get;set;}
		public double MWST_BETRAG_2{get;set;}
		public string KST{get;set;}
		public string KTR{get;set;}
		public int ZKZ{get;set;}
		public int N_T{get;set;}
		public double SK_PERCENT{get;set;}
		public double SK_SKONTOABZUG{get;set;}
		public int SK_T{get;set;}
		public int RA{get;set;}
		public string BLZ{get;set;}
		public string BANKKONTO{get;set;}
		public string VERWENDUNGSZWECK{get;set;}
		public DateTime SK_FRIST{get;set;}
		public string AUFTR_NR_{get;set;}
		/// <summary>
		/// Split lines for this record; it stays null until something assigns it, since the class
		/// has no constructor that fills it.
		/// </summary>
		public SysBuSplitInfo[] Splts{get;set;}


		#region IManageInfo Member
		public CManageError Error{get;set;}
		#endregion
	}
}
