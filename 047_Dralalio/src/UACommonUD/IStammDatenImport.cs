using Dralalio.UACommonUD.Konten;

namespace Dralalio.UACommonUD
{
	/// <summary>
	/// Writes account master data from the archive into the bookkeeping; each call returns true
	/// only on success.
	/// </summary>
	public interface IStammDatenImport
	{
		/// <summary>
		/// Sets data for a given kreditor account according to the given custom account.
		/// </summary>
		/// <param name="pk">CPersonenkonto</param>
		/// <returns>true if the operation succeded</returns>
		bool SetKreditorKonto( CPersonenkonto pk );

		/// <summary>
		/// Sets data for a given debitor account according to the given custom account.
		/// </summary>
		/// <param name="pk">CPersonenkonto</param>
		/// <returns>true if the operation succeded</returns>
		bool SetDebitorKonto( CPersonenkonto pk );
		
		/// <summary>
		/// Sets data for a given name account according to the given custom account.
		/// </summary>
		/// <param name="sk">CSachkonto</param>
		/// <returns>true if the operation succeded</returns>
		bool SetSachkonto( CSachkonto sk );
	}

	/// <summary>
	/// Version 2 adds cost-centre import. The caller must fill every field with defaults first, and
	/// there is no return value to signal failure.
	/// </summary>
	public interface IStammDatenImportV2 : IStammDatenImport
	{
		/// <summary>
		/// Sets data for a given cost account. The client (dralalio clientside) has to fill all fields
		/// with default informations before calling this function.
		/// </summary>
		/// <param name="nMandNr">mandant number</param>
		/// <param name="nKanzlei">number of the kanzlei whom the mandant belongs</param>
		/// <param name="nBetriebNr">number of the betrieb whom the mandant belongs</param>
		/// <param name="kostenstelle">cost account to import</param>
		void SetKostenstelle( int nMandNr, int nKanzlei, int nBetriebNr, UDKostenStelleInfo kostenstelle );
	}
}
