/*
 * Property set for a Sachkonto view, with numeric keys, cost fields, keywords and an array of
 * sub-account entries.
 */
using UAManagement.Fibu;

namespace Dralalio.UACommonUD
{
	interface ISachKontoInfoViewBase
	{
		int BETRIEBNR { get; set; }
		int FIBU { get; set; }
		int KANZLEI { get; set; }
		string KST { get; set; }
		string KTR { get; set; }
		int MANDNR { get; set; }
		long NR { get; set; }
		/// <summary>
		/// Nullable, so the absence of a sub-account number can be told apart from 0.
		/// </summary>
		long? UKNR { get; set; }
		string V_ID { get; set; }
		string SCHLAGWOERTER { get; set; }
		UKNRInfo[] Unterkonten { get; set; }
		
	}
}
