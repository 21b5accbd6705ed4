using System.Collections.Generic;

namespace Dralalio.UACommonUD
{
	/// <summary>
	/// Read-only access to the bookkeeping master data, keyed by mandant, kanzlei and betrieb
	/// number.
	/// </summary>
	public interface IStammDatenExport
	{
		/// <summary>
		/// Lists kreditor accounts
		/// </summary>
		/// <param name="nMandNr">number of the mandant to list kreditor accounts for</param>
		/// <param name="nKanzlei">number of the kanzlei whom the mandant belongs</param>
		/// <param name="nBetriebNr">number of the betrieb whom the mandant belongs</param>
		/// <returns>array of custom accounts with kreditor data</returns>
		CCustomKonto[] GetKreditorList( int nMandNr, int nKanzlei, int nBetriebNr );

		/// <summary>
		/// Provides read access to kreditor account information.
		/// </summary>
		void GetKreditorInfo( long nNR, out string sBEZEICHNUNG, out string sU_ST_ID, out string sSTEUERNR, out string sKOST_1, out string sKOST_2, out string sKOST_WERT,
							  out string sBANKKONTO, out string sBLZ, out string sBANKKONTO2, out string sBLZ2, out string sIBAN, out string sIBAN2,
							  out string sSTRASSE, out int nPLZ, out string sORT, out string sPOSTFACH, out string sLAND, out string sTEL1, out string sTEL2,
							  out string sFAX, out string sEMAIL, out string sKUNDENNR, out string sFIRMENBEZ, out int nUKNR, out string sBIC1, out string sBIC2 );

		/// <summary>
		/// Lists debitor accounts
		/// </summary>
		/// <param name="nMandNr">number of mandant to list debitor accounts for</param>
		/// <param name="nKanzlei">number of the kanzlei whom the mandant belongs</param>
		/// <param name="nBetriebNr">number of the betrieb whom the mandant belongs</param>
		/// <returns>array of custom accounts with debitor data</returns>
		CCustomKonto[] GetDebitorList( int nMandNr, int nKanzlei, int nBetriebNr );

		/// <summary>
		/// Provides read access to debitor account information.
		/// </summary>
		void GetDebitorInfo( long nNR, out string sBEZEICHNUNG, out string sU_ST_ID, out string sSTEUERNR, out string sKOST_1, out string sKOST_2, out string sKOST_WERT,
							  out string sBANKKONTO, out string sBLZ, out string sBANKKONTO2, out string sBLZ2, out string sIBAN, out string sIBAN2,
							  out string sSTRASSE, out int nPLZ, out string sORT, out string sPOSTFACH, out string sLAND, out string sTEL1, out string sTEL2,
							  out string sFAX, out string sEMAIL, out string sKUNDENNR, out string sFIRMENBEZ, out int nUKNR, out string sBIC1, out string sBIC2 );

		/// <summary>
		/// Lists skonto accounts
		/// </summary>
		/// <param name="nMandNr">number of mandant to list skonto accounts for</param>
		/// <param name="nKanzlei">number of the kanzlei whom the mandant belongs</param>
		/// <param name="nBetriebNr">number of the betrieb whom the mandant belongs</param>
		/// <returns>array of custom accounts with skonto data. In this case besides nr, description and number type only default number type is used</returns>
		CCustomKonto[] GetSachkontoList( int nMandNr, int nKanzlei, int nBetriebNr );

		/// <summary>
		/// Returns only the description of the general ledger account with the given number.
		/// </summary>
		void GetSachkontoInfo( long nNumber, out string sBeschreibung );
	}

	/// <summary>
	/// Version 2 adds the cost-centre list; callers test for this interface before asking for cost
	/// centres.
	/// </summary>
	public interface IStammDatenExportV2 : IStammDatenExport
	{
		/// <summary>
		/// Read access to a list of cost accounts.
		/// </summary>
		/// <param name="nMandNr">number of the mandant</param>
		/// <param name="nKanzlei">number of the kanzlei whom the mandant belongs</param>
		/// <param name="nBetriebNr">number of the betrieb whom the mandant belongs</param>
		/// <returns>List of the cost accounts</returns>
		UDKostenStelleInfo[] GetKostenstellenList( int nMandNr, int nKanzlei, int nBetriebNr );
	}

	/// <summary>
	/// Version 3 adds extended general ledger records, either as a list or as a single account by
	/// number.
	/// </summary>
	public interface IStammDatenExportV3 : IStammDatenExportV2, IStammDatenExport
	{
		CExtSachkonto[] GetSachkontoListExt( int nMandNr, int nKanzlei, int nBetriebNr );

		CExtSachkonto GetSachkontoExt( int nMandNr, int nKanzleiNr, int nBetriebNr, long nNummer );
	}

	/// <summary>
	/// Version 4 restates the kreditor and debitor lookups with a postcode string in place of an
	/// int and an added sLKZ output. Implementers must provide both signatures.
	/// </summary>
	public interface IStammDatenExportV4 : IStammDatenExportV3, IStammDatenExportV2, IStammDatenExport
	{
		/// <summary>
		/// The postcode is returned as a string, so alphanumeric and leading-zero postcodes survive
		/// that the int overload cannot carry.
		/// </summary>
		void GetKreditorInfo( long nNR, out string sBEZEICHNUNG, out string sU_ST_ID, out string sSTEUERNR, out string sKOST_1, out string sKOST_2, out string sKOST_WERT,
							  out string sBANKKONTO, out string sBLZ, out string sBANKKONTO2, out string sBLZ2, out string sIBAN, out string sIBAN2,
							  out string sSTRASSE, out string sPLZ_AN, out string sORT, out string sPOSTFACH, out string sLAND, out string sTEL1, out string sTEL2,
							  out string sFAX, out string sEMAIL, out string sKUNDENNR, out string sFIRMENBEZ, out int nUKNR, out string sBIC1, out string sBIC2,
							  out string sLKZ );

		void GetDebitorInfo( long nNR, out string sBEZEICHNUNG, out string sU_ST_ID, out string sSTEUERNR, out string sKOST_1, out string sKOST_2, out string sKOST_WERT,
							  out string sBANKKONTO, out string sBLZ, out string sBANKKONTO2, out string sBLZ2, out string sIBAN, out string sIBAN2,
							  out string sSTRASSE, out string sPLZ_AN, out string sORT, out string sPOSTFACH, out string sLAND, out string sTEL1, out string sTEL2,
							  out string sFAX, out string sEMAIL, out string sKUNDENNR, out string sFIRMENBEZ, out int nUKNR, out string sBIC1, out string sBIC2,
							  out string sLKZ );

		/// <summary>
		/// Same signature as in the base interface, restated here; one implementation serves both.
		/// </summary>
		CCustomKonto[] GetSachkontoList( int nMandNr, int nKanzlei, int nBetriebNr );

		void GetSachkontoInfo( long nNumber, out string sBeschreibung );
	}
}
