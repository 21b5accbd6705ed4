namespace Dralalio.UACommonUD
{
	/// <summary>
	/// This interface provides read access to mandant information stored in the fibu.
	/// </summary>
	public interface IMandantExport
	{
		/// <summary>
		/// Provides read access to mandant information.
		/// </summary>
		void GetMandantInfo( int nMandNr, int nKanzlei, out string sBESCHR, out int nWIRT_JAHR, out int sBUCHUNGSMONAT,
			out string sSTEUERNR, out string sUSTID, out string sBANKKONTO, out string sBANKKONTO2, out string sBLZ, out string sBLZ2,
			out string sIBAN, out string sIBAN2,
			out string sFIRMENBEZ, out string sSTRASSE, out int nPLZ, out string sORT,  out string sLAND, out string sTEL1, out string sTEL2,
			out string sFAX, out string sEMAIL, out string sPOSTFACH );

	}

	/// <summary>
	/// This interface provides read access to mandant information stored in the fibu.
	/// </summary>
	public interface IMandantExportV2 : IMandantExport
	{
		/// <summary>
		/// Provides read access to mandant information.
		/// </summary>
		void GetMandantInfo( int nMandNr, int nKanzlei, out string sBESCHR, out int nWIRT_JAHR, out int sBUCHUNGSMONAT,
			out string sSTEUERNR, out string sUSTID, out string sBANKKONTO, out string sBANKKONTO2, out string sBLZ, out string sBLZ2,
			out string sIBAN, out string sIBAN2,
			out string sFIRMENBEZ, out string sSTRASSE, out string nPLZ, out string sORT,  out string sLAND, out string sTEL1, out string sTEL2,
			out string sFAX, out string sEMAIL, out string sPOSTFACH, out string sLKZ );
	}
}
